/*
 * Lists parameter kinds for the event-action rule wizard, with None at zero. Each member is tied
 * to a display-name resource key and an ImageType icon through attributes.
 */
using System.ComponentModel.DataAnnotations;

using Garvanex.Data;

namespace Garvanex.Shell.Views.Wizards.EventActionRules
{
	public enum ParamType
	{
		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_None")]
		[ImageType(ImageType.None)]
		None = 0,

		/// <summary>
		/// ChannelForSnapshot takes its display name from the ChannelForSendMail resource key and
		/// its icon from ActionSendMail. Its shown text and image therefore match the send-mail
		/// wording.
		/// </summary>
		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_ChannelForSendMail")]
		[ImageType(ImageType.ActionSendMail)]
		ChannelForSnapshot,

		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_ChannelForSendEventToClient")]
		[ImageType(ImageType.ActionSendEventToClient)]
		ChannelForSendEventToClient,

		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_ChannelForCreateBookmark")]
		[ImageType(ImageType.ActionCreateBookmark)]
		ChannelForCreateBookmark,

		/// <summary>
		/// Renaming a member leaves its resource key and icon unchanged, because both are fixed in
		/// the attributes and not derived from the name.
		/// </summary>
		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_ChannelForBolidOrionCamera")]
		[ImageType(ImageType.BolidOrionCamera)]
		ChannelForBolidOrionCamera,

		[Display(ResourceType = typeof(Properties.Resources), Name = "RuleWizardParamType_DoorForManageAccessControlDoor")]
		[ImageType(ImageType.ActionManageAccessControlDoor)]
		DoorForManageAccessControlDoor,
	}
}
