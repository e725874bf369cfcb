/*
 * Holds the upgrade-tasks table view model for the system-upgrade parent. Load resets changes,
 * rebuilds the table from a cleared state and then raises Loaded, so subscribers see filled rows.
 * Save is empty because this page only sends commands and has no edits to save.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.MainView.SystemUpgrade
{
    [View(typeof(UpgradeTasksPageView))]
    public class UpgradeTasksPageViewModel : PageViewModel
    {
        public UpgradeTasksPageViewModel(SystemUpgradeViewModel parent)
        {
            Parent = parent;
            TableViewModel = new UpgradeTasksTableViewModel(null);
        }

        public SystemUpgradeViewModel Parent { get; private set; }

        public UpgradeTasksTableViewModel TableViewModel { get; private set; }

        public override void Load()
        {
            ResetChanges();
            // The true argument clears any old rows before rebuilding, so each load starts from
            // current server status only.
            TableViewModel.RefreshData(true);
            OnLoaded();
        }

        public event EventHandler Loaded;

        public override void Save()
        {

        }

        protected virtual void OnLoaded()
        {
            // Copying the handler to a local first means a subscriber removed between the check
            // and the call cannot cause a null invocation.
            var handler = Loaded;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
