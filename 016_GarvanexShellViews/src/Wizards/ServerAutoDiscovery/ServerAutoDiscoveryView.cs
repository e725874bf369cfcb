/*
 * Builds the server search dialog on AutoDiscoveryView, with a four-column grid of found servers
 * and a ServerAutoDiscoveryViewModel created in the constructor. Binding connects the grid and the
 * search, add and cancel commands to that view model, and also starts the first search.
 */
using System.Drawing;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// The server search dialog: the servers found so far, and the buttons that search again, add
    /// the chosen servers or close. The search starts when the dialog opens.
    /// </summary>
    public class ServerAutoDiscoveryView : AutoDiscoveryView
    {
        public ServerAutoDiscoveryView()
            : base(new FoundServersTableView(), "ServerAutoDiscoveryView", new Size(560, 360))
        {
            ViewModelType = typeof(ServerAutoDiscoveryViewModel);
            // The view model comes from its parameterless constructor, so each dialog gets its own
            // GarvanexNetworkSearch and its own result object.
            ViewModel = new ServerAutoDiscoveryViewModel();
        }

        public new ServerAutoDiscoveryViewModel ViewModel
        {
            get { return (ServerAutoDiscoveryViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void BindViewModel()
        {
            var viewModel = ViewModel;
            Bind(viewModel.TableViewModel, viewModel.StartSearchCommand, viewModel.AddCommand, viewModel.CancelCommand);
            // StartSearch empties the grid first, so it runs only when no search is running and
            // nothing has been found yet; binding again after a search keeps its rows.
            if (!viewModel.IsSearching && viewModel.Items.Count == 0)
            {
                viewModel.StartSearch();
            }
        }

        private class FoundServersTableView : TableView
        {
            public FoundServersTableView()
            {
                // The Add and Known columns bind to IsSelected and IsKnown by property name, while
                // Host and Port read the grid item through lambdas.
                GridViewBinder.AddColumn(GridViewBinder.NewColumn("Add", 50, "IsSelected"));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<FoundServerGridItem, string>("Host", 200, x => x.Host));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<FoundServerGridItem, int>("Port", 80, x => x.Port));
                GridViewBinder.AddColumn(GridViewBinder.NewColumn("Known", 60, "IsKnown"));
            }
        }
    }
}
