/*
 * Lists views for server discovery; ServerParameters is the only member after None.
 */
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
	public enum ServerAutoDiscoveryViewType
	{
		[UsedImplicitly]
		None = 0,
		ServerParameters,
	}
}
