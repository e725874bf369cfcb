/*
 * A server found on the network, given by its host, port and server id string.
 */
namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
	public interface IGarvanexFoundNetworkServer
	{
		string Host { get; }
		int Port { get; }
		string ServerId { get; }
	}
}
