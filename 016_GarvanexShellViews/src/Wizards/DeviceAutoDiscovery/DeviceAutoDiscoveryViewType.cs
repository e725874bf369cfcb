/*
 * Lists device discovery views, device parameters and channel settings, after an implicitly used
 * None.
 */
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery
{
	public enum DeviceAutoDiscoveryViewType
	{
		[UsedImplicitly]
		None = 0,
		DeviceParameters,
		ChannelSettings,
	}
}
