using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery.Grids;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.DeviceAutoDiscovery
{
    /// <summary>
    /// The device discovery dialog: the devices the server found, with their model, address,
    /// login and channel count, and the buttons that search again, add the chosen devices or close.
    /// </summary>
    public class DeviceAutoDiscoveryView : GarvanexXtraView, IDialogView
    {
        private FoundDevicesTableView _table;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _searchButton;
        private GarvanexSimpleButton _addButton;
        private GarvanexSimpleButton _cancelButton;

        public DeviceAutoDiscoveryView()
        {
            InitializeComponent();
            ViewModelType = typeof(DeviceAutoDiscoveryViewModel);
            ViewModel = new DeviceAutoDiscoveryViewModel();
        }

        public new DeviceAutoDiscoveryViewModel ViewModel
        {
            get { return (DeviceAutoDiscoveryViewModel)base.ViewModel; }
            set { base.ViewModel = value; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _addButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancelButton; }
        }

        protected override void BindViewModel()
        {
            var viewModel = ViewModel;
            _table.ViewModel = viewModel.TableViewModel;
            ControlBindings.AddCommandBinding(_searchButton, viewModel.StartScanCommand);
            ControlBindings.AddCommandBinding(_addButton, viewModel.AddCommand);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            ControlBindings.Clear();
        }

        private void InitializeComponent()
        {
            _table = new FoundDevicesTableView();
            _buttons = new FlowLayoutPanel();
            _searchButton = new GarvanexSimpleButton { Name = "_searchButton", Text = "Search again", Width = 110 };
            _addButton = new GarvanexSimpleButton { Name = "_addButton", Text = "Add", Width = 90 };
            _cancelButton = new GarvanexSimpleButton { Name = "_cancelButton", Text = "Close", Width = 90 };
            _buttons.SuspendLayout();
            SuspendLayout();

            _table.Dock = DockStyle.Fill;
            _table.Name = "_table";
            _buttons.Controls.Add(_cancelButton);
            _buttons.Controls.Add(_addButton);
            _buttons.Controls.Add(_searchButton);
            _buttons.Dock = DockStyle.Bottom;
            _buttons.FlowDirection = FlowDirection.RightToLeft;
            _buttons.Height = 36;
            _buttons.Name = "_buttons";

            Controls.Add(_table);
            Controls.Add(_buttons);
            Name = "DeviceAutoDiscoveryView";
            Size = new Size(760, 420);

            _buttons.ResumeLayout(false);
            ResumeLayout(false);
        }

        private class FoundDevicesTableView : TableView
        {
            public FoundDevicesTableView()
            {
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
