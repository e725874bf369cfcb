/*
 * Makes the device discovery dialog by handing the base a grid of found devices and a 760 by 420
 * size. It creates its own view model and binds that view model's table and its scan, add and
 * cancel commands to the base's buttons.
 */
using System.Drawing;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery
{
    /// <summary>
    /// The device discovery dialog: the devices the server found, with their model, address,
    /// login and channel count, and the buttons that search again, add the chosen devices or close.
    /// </summary>
    public class DeviceAutoDiscoveryView : AutoDiscoveryView
    {
        public DeviceAutoDiscoveryView()
            : base(new FoundDevicesTableView(), "DeviceAutoDiscoveryView", new Size(760, 420))
        {
            ViewModelType = typeof(DeviceAutoDiscoveryViewModel);
            ViewModel = new DeviceAutoDiscoveryViewModel();
        }

        /// <summary>
        /// Hides the base property with the typed view model; reading it casts, which throws if a
        /// view model of another type was assigned.
        /// </summary>
        public new DeviceAutoDiscoveryViewModel ViewModel
        {
            get { return (DeviceAutoDiscoveryViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        protected override void BindViewModel()
        {
            var viewModel = ViewModel;
            // The start-scan command goes to the Search again button, AddCommand to Add and
            // CancelCommand to Close.
            Bind(viewModel.TableViewModel, viewModel.StartScanCommand, viewModel.AddCommand, viewModel.CancelCommand);
        }

        private class FoundDevicesTableView : TableView
        {
            public FoundDevicesTableView()
            {
                // The Add column binds by property name, IsSelected, while the other columns bind
                // through typed lambdas over DeviceGridItem.
                GridViewBinder.AddColumn(GridViewBinder.NewColumn("Add", 50, "IsSelected"));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, string>("Title", 200, x => x.DeviceTitle));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, string>("Model", 160, x => x.ModelDisplayTitle));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, string>("Address", 120, x => x.Host));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, int>("Port", 60, x => x.Port));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, string>("User", 90, x => x.Username));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<DeviceGridItem, int>("Channels", 70, x => x.ChannelCount));
            }
        }
    }
}
