using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.Wizards.ServerAutoDiscovery
{
    /// <summary>
    /// The server search dialog: the servers found so far, and the buttons that search again, add
    /// the chosen servers or close. The search starts when the dialog opens.
    /// </summary>
    public class ServerAutoDiscoveryView : GarvanexXtraView, IDialogView
    {
        private FoundServersTableView _table;
        private FlowLayoutPanel _buttons;
        private GarvanexSimpleButton _searchButton;
        private GarvanexSimpleButton _addButton;
        private GarvanexSimpleButton _cancelButton;

        public ServerAutoDiscoveryView()
        {
            InitializeComponent();
            ViewModelType = typeof(ServerAutoDiscoveryViewModel);
            ViewModel = new ServerAutoDiscoveryViewModel();
        }

        public new ServerAutoDiscoveryViewModel ViewModel
        {
            get { return (ServerAutoDiscoveryViewModel)base.ViewModel; }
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
            ControlBindings.AddCommandBinding(_searchButton, viewModel.StartSearchCommand);
            ControlBindings.AddCommandBinding(_addButton, viewModel.AddCommand);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);
            if (!viewModel.IsSearching && viewModel.Items.Count == 0)
            {
                viewModel.StartSearch();
            }
        }

        protected override void UnbindViewModel()
        {
            _table.ViewModel = null;
            ControlBindings.Clear();
        }

        private void InitializeComponent()
        {
            _table = new FoundServersTableView();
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
            Name = "ServerAutoDiscoveryView";
            Size = new Size(560, 360);

            _buttons.ResumeLayout(false);
            ResumeLayout(false);
        }

        private class FoundServersTableView : TableView
        {
            public FoundServersTableView()
            {
                GridViewBinder.AddColumn(GridViewBinder.NewColumn("Add", 50, "IsSelected"));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<FoundServerGridItem, string>("Host", 200, x => x.Host));
                GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<FoundServerGridItem, int>("Port", 80, x => x.Port));
                GridViewBinder.AddColumn(GridViewBinder.NewColumn("Known", 60, "IsKnown"));
            }
        }
    }
}
