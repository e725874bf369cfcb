/*
 * Lists grid kinds for adding multiple devices, device or channel, after None.
 */
namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
	public enum MultipleDeviceGridViewType
	{
		None = 0,
		Device,
		Channel
	}
}
