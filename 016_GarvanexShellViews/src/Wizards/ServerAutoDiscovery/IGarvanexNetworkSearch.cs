/*
 * A disposable server search with a handler setter and calls to start and stop.
 */
using System;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
	public interface IGarvanexNetworkSearch : IDisposable
	{
		void SetHandler(IGarvanexNetworkServerSearchHandler handler);
		void StartSearch();
		void StopSearch();
	}
}
