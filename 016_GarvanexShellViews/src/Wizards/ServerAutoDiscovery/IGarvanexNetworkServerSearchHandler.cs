/*
 * Receives found servers, one per progress callback.
 */
namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
	public interface IGarvanexNetworkServerSearchHandler
	{
		void OnServerSearchProgress(IGarvanexFoundNetworkServer server);
	}
}
