/*
 * Lists views of the multiple device wizard: adding devices, device parameters, IPs and channel
 * settings.
 */
namespace Garvanex.Shell.Views.Wizards.MultipleDevices
{
	public enum MultipleDeviceViewType
	{
		None = 0,
		AddDevices,
		DeviceParameters,
		Ips,
		ChannelSettings
	}
}
