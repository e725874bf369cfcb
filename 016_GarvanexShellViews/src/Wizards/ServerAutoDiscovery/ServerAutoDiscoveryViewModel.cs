/*
 * Runs a network server search for a dialog and turns the chosen results into new server objects
 * in the configuration. The search reports each server through OnServerSearchProgress on its own
 * thread. Post moves each report to the thread that built the view model, where the server joins
 * both the grid rows and the result's FoundServers list. StartSearch resets both lists. Add stops
 * the search and sends one create request for all checked rows. A successful Add, or Cancel,
 * refreshes the result's Servers list from the session before closing, and closing disposes the
 * search.
 */
using System;
using System.ComponentModel;
using System.Linq;
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Views.Common;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// Searches the network for servers and adds the chosen ones to the configuration. A found
    /// server is known when a configured server has its id (key or guid) or its host.
    /// </summary>
    public class ServerAutoDiscoveryViewModel : DialogViewModel, IGarvanexNetworkServerSearchHandler
    {
        private readonly IGarvanexNetworkSearch _search;
        /// <summary>
        /// This is captured when the view model is built; it is null when that happens on a thread
        /// with no context, and Post then runs actions on the caller's thread.
        /// </summary>
        private readonly System.Threading.SynchronizationContext _context;
        private bool _isSearching;

        public ServerAutoDiscoveryViewModel()
            : this(new GarvanexNetworkSearch())
        {
        }

        public ServerAutoDiscoveryViewModel(IGarvanexNetworkSearch search)
        {
            Caption = Garvanex.Shell.Properties.Resources.ServersTableViewModel_Actions_PerformServerSearch;
            Result = new ServerAutoDiscoveryResult();
            Items = new BindingList<FoundServerGridItem>();
            TableViewModel = new GridViewModel<FoundServerGridItem>(Items);
            _context = System.Threading.SynchronizationContext.Current;
            _search = search;
            // Registers this object as the search's handler, so found servers arrive through
            // OnServerSearchProgress.
            _search.SetHandler(this);

            var startSearchCommand = new HardCommand(StartSearch, () => !IsSearching);
            StartSearchCommand = startSearchCommand;
            RegisterCommand(startSearchCommand);

            // Add is enabled only while at least one row is checked.
            var addCommand = new HardCommand(ExecuteAddCommand, () => Items.Any(x => x.IsSelected));
            AddCommand = addCommand;
            RegisterCommand(addCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // Each change to the row list calls Update, including the Reset that Clear raises.
            Items.ListChanged += (sender, e) => Update();
        }

        public ServerAutoDiscoveryResult ServerAutoDiscoveryResult
        {
            get { return (ServerAutoDiscoveryResult)Result; }
        }

        public BindingList<FoundServerGridItem> Items { get; private set; }

        public GridViewModel<FoundServerGridItem> TableViewModel { get; private set; }

        public ICommand StartSearchCommand { get; private set; }

        public ICommand AddCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public bool IsSearching
        {
            get { return _isSearching; }
            private set { SetProperty2(ref _isSearching, value, "IsSearching"); }
        }

        public void StartSearch()
        {
            // Both lists are emptied before the search starts, so a second search replaces the
            // first one's results instead of adding to them.
            Items.Clear();
            ServerAutoDiscoveryResult.FoundServers.Clear();
            IsSearching = true;
            _search.StartSearch();
            // Only a GarvanexNetworkSearch exposes a task; with any other search, or with no task,
            // IsSearching stays true until StopSearch.
            var task = (_search as GarvanexNetworkSearch)?.SearchTask;
            if (task != null)
            {
                // The continuation may run on another thread, so the flag is reset through Post;
                // it runs whether the task completed, faulted or was cancelled.
                task.ContinueWith(x => Post(() => IsSearching = false));
            }
        }

        public void StopSearch()
        {
            _search.StopSearch();
            // The flag is cleared here directly, without waiting for the task's continuation.
            IsSearching = false;
        }

        /// <summary>
        /// Called from the search's thread; the found server joins the grid on the UI thread.
        /// </summary>
        public void OnServerSearchProgress(IGarvanexFoundNetworkServer server)
        {
            Post(() => AddFoundServer(server));
        }

        public void AddFoundServer(IGarvanexFoundNetworkServer server)
        {
            ServerAutoDiscoveryResult.FoundServers.Add(server);
            // IsKnown is evaluated once, when the row is added, so servers configured later do not
            // change it.
            Items.Add(new FoundServerGridItem(server, IsKnown(server)));
        }

        private static bool IsKnown(IGarvanexFoundNetworkServer found)
        {
            // A match on any of three fields is enough, each compared ignoring case: the
            // configured Key against the found ServerId, the text of the configured ServerGuid
            // against the found ServerId, or the two hosts. A configured host SRV01 therefore
            // marks a found host srv01 as known.
            return Globals.CurrentSession.DataReader.GetData<Server>().Values.Any(x =>
                string.Equals(x.Key, found.ServerId, StringComparison.OrdinalIgnoreCase)
                || string.Equals(x.ServerGuid.ToString(), found.ServerId, StringComparison.OrdinalIgnoreCase)
                || string.Equals(x.Host, found.Host, StringComparison.OrdinalIgnoreCase));
        }

        private void Post(System.Action action)
        {
            // Post queues the action on the context without waiting for it. Without a context the
            // action runs at once on the calling thread, which for progress reports is the
            // search's thread.
            if (_context != null)
                _context.Post(x => action(), null);
            else
                action();
        }

        /// <summary>
        /// Creates a server object for each chosen server; ids come from the object factory.
        /// </summary>
        private void ExecuteAddCommand()
        {
            // The search stops first, so no more servers are added while the request is built.
            StopSearch();
            var request = new UpdateRequest();
            foreach (var item in Items.Where(x => x.IsSelected))
            {
                // Host fills both Title and Host, and the found ServerId becomes the Key that
                // IsKnown later matches.
                var server = new Server
                {
                    Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                    Title = item.Host,
                    Host = item.Host,
                    Key = item.Server.ServerId,
                };
                request.UpdateRequestObjects.Add(new UpdateRequestObject(RequestOperationType.Create, server));
            }
            // All checked servers go in one request. A null result or any non-zero ErrorCode
            // returns here, which leaves the dialog open with the search stopped and Servers
            // unchanged.
            var result = Utils.UpdateObjects(request);
            if (result == null || result.ErrorCode != 0)
            {
                return;
            }
            // Servers is read back from the session after the update, so it holds every configured
            // server, not only the ones just added.
            FillServers();
            Close(true);
        }

        private void ExecuteCancelCommand()
        {
            StopSearch();
            // Cancel also refreshes Servers, then closes unsuccessfully; the result still holds
            // FoundServers.
            FillServers();
            Close(false);
        }

        private void FillServers()
        {
            ServerAutoDiscoveryResult.Servers.Clear();
            ServerAutoDiscoveryResult.Servers.AddRange(Globals.CurrentSession.DataReader.GetData<Server>().Values);
        }

        protected override void OnClosed(ClosedEventArgs e)
        {
            // The search is disposed whether the dialog closed through Add or Cancel, before the
            // base handles the event.
            _search.Dispose();
            base.OnClosed(e);
        }
    }
}
