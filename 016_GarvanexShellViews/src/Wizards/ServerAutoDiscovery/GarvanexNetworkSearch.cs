/*
 * Looks for servers through the current session's data manager on a task, passing each result to
 * the handler that was set when the search started. StartSearch first cancels any earlier search,
 * then captures a new token source and the current handler. This way a later SetHandler or
 * StartSearch does not redirect a search that is already running. The token is checked only
 * between reported servers, so the server call itself always runs to its end once the task starts.
 * Dispose stops the search and drops the handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using CentralServer;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// A server search run by the central server: StartSearch asks the server on a worker thread
    /// and hands each server it reports to the handler; StopSearch drops the answers still to come.
    /// </summary>
    public class GarvanexNetworkSearch : IGarvanexNetworkSearch
    {
        private readonly Func<AdminSession, System.Collections.Generic.List<FoundNetworkServer>> _search;
        private IGarvanexNetworkServerSearchHandler _handler;
        private CancellationTokenSource _cancellation;

        /// <summary>
        /// By default the search is the session's SearchServers; the other constructor lets a
        /// caller supply the function.
        /// </summary>
        public GarvanexNetworkSearch()
            : this(x => x.SearchServers())
        {
        }

        public GarvanexNetworkSearch(Func<AdminSession, System.Collections.Generic.List<FoundNetworkServer>> search)
        {
            _search = search;
        }

        public Task SearchTask { get; private set; }

        public void SetHandler(IGarvanexNetworkServerSearchHandler handler)
        {
            _handler = handler;
        }

        public void StartSearch()
        {
            StopSearch();
            var cancellation = new CancellationTokenSource();
            _cancellation = cancellation;
            // Local copies: StopSearch cancels the same source this task checks, even though the
            // field is reset to null.
            var handler = _handler;
            // If cancel comes before the task starts, the token keeps the body from running at
            // all.
            SearchTask = Task.Factory.StartNew(() =>
            {
                var found = Globals.CurrentSession.DataManager.Do(_search);
                if (found == null)
                    return;
                foreach (var server in found)
                {
                    if (cancellation.IsCancellationRequested)
                        return;
                    // The handler is called on the worker thread, once per server, in the order
                    // the search returns them.
                    if (handler != null)
                        handler.OnServerSearchProgress(new FoundServer(server));
                }
            }, cancellation.Token);
        }

        public void StopSearch()
        {
            if (_cancellation != null)
            {
                _cancellation.Cancel();
                // Resetting to null makes a second StopSearch do nothing.
                _cancellation = null;
            }
        }

        public void Dispose()
        {
            StopSearch();
            _handler = null;
        }

        /// <summary>
        /// Copies host, port and server id, so the handler gets plain values rather than the
        /// search's own objects.
        /// </summary>
        private class FoundServer : IGarvanexFoundNetworkServer
        {
            public FoundServer(FoundNetworkServer server)
            {
                Host = server.Host;
                Port = server.Port;
                ServerId = server.ServerId;
            }

            public string Host { get; private set; }
            public int Port { get; private set; }
            public string ServerId { get; private set; }
        }
    }
}
