/*
 * Shows the upgrade tasks as a grid with a command bar under it. The constructor adds the buttons
 * and defines seven columns, each reading one UpgradeTaskGridItem property at a fixed width.
 * Binding keeps the base table's bindings and adds the four buttons. Install, Upgrade and Cancel
 * task all run the model's single Command and differ only in the InstallationTaskCommands value
 * passed to it. Reset server runs its own command.
 */
using System.Windows.Forms;
using CentralServer;
using Garvanex.Controls.Controls;
using Garvanex.Views.Grids;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    /// <summary>
    /// The servers and their installation state, with the buttons that install, upgrade or cancel
    /// the task of the current server and reset a remote server's configuration.
    /// </summary>
    public class UpgradeTasksTableView : TableView
    {
        private FlowLayoutPanel _commands;
        private GarvanexSimpleButton _install;
        private GarvanexSimpleButton _upgrade;
        private GarvanexSimpleButton _cancel;
        private GarvanexSimpleButton _resetConfiguration;

        public UpgradeTasksTableView()
        {
            InitializeCommands();
            ViewModelType = typeof(UpgradeTasksTableViewModel);

            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, string>("Server", 160, x => x.Title));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, string>("Connection", 120, x => x.Connection));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, System.Version>("Version", 90, x => x.ProductVersion));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, System.Version>("Target version", 90, x => x.TargetVersion));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, InstallationStates?>("State", 100, x => x.InstalationState));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, int?>("Progress", 70, x => x.Progress));
            GridViewBinder.AddColumn(GridViewBinder.NewTextColumn<UpgradeTaskGridItem, string>("Message", 200, x => x.Message));
        }

        private UpgradeTasksTableViewModel UpgradeTasksTableViewModel
        {
            get { return (UpgradeTasksTableViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            // The base binding runs first so the grid is bound as the base table does it; the
            // button bindings are then added alongside.
            base.BindViewModel();
            var viewModel = UpgradeTasksTableViewModel;
            // The three task buttons share one command. For example, _upgrade calls Command with
            // InstallationTaskCommands.Upgrade, and the model acts on that value.
            ControlBindings.AddCommandBinding(_install, viewModel.Command, commandParameter: InstallationTaskCommands.Install);
            ControlBindings.AddCommandBinding(_upgrade, viewModel.Command, commandParameter: InstallationTaskCommands.Upgrade);
            ControlBindings.AddCommandBinding(_cancel, viewModel.Command, commandParameter: InstallationTaskCommands.Cancel);
            ControlBindings.AddCommandBinding(_resetConfiguration, viewModel.ResetConfigurationCommand);
        }

        /// <summary>
        /// Builds the command bar: four buttons of 90, 90, 90 and 110 pixels in a flow panel, in
        /// the order they are added. The panel is docked at the bottom, 34 pixels high, inside this
        /// control.
        /// </summary>
        private void InitializeCommands()
        {
            _commands = new FlowLayoutPanel();
            _install = new GarvanexSimpleButton { Name = "_install", Text = "Install", Width = 90 };
            _upgrade = new GarvanexSimpleButton { Name = "_upgrade", Text = "Upgrade", Width = 90 };
            _cancel = new GarvanexSimpleButton { Name = "_cancel", Text = "Cancel task", Width = 90 };
            _resetConfiguration = new GarvanexSimpleButton { Name = "_resetConfiguration", Text = "Reset server", Width = 110 };
            _commands.Controls.Add(_install);
            _commands.Controls.Add(_upgrade);
            _commands.Controls.Add(_cancel);
            _commands.Controls.Add(_resetConfiguration);
            _commands.Dock = DockStyle.Bottom;
            _commands.Height = 34;
            _commands.Name = "_commands";
            Controls.Add(_commands);
        }
    }
}
