/*
 * Lists page groups for device discovery; Default is the only member and is zero.
 */
namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery
{
	public enum DeviceAutoDiscoveryPageGroupType
	{
		Default = 0,
	}
}
