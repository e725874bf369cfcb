/*
 * Lists page groups for the multiple device wizard; Default is the only member and is zero.
 */
namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
	public enum MultipleDevicesPageGroupType
	{
		Default = 0,
	}
}
