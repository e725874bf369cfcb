/*
 * Shows the server's watchdog page as an enable check box and a timeout box, both bound two ways
 * to a WatchdogViewModel.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// The server's Watchdog page.
    /// </summary>
    public class WatchdogView : SimpleDetailPageView
    {
        private readonly GarvanexCheckBox _isEnabled;
        private readonly GarvanexTextBox _timeout;

        public WatchdogView()
        {
            _isEnabled = AddCheckBox(Resources.WatchdogView_IsEnabled_Caption);
            _timeout = AddTextBox(Resources.WatchdogView_Timeout_Caption);
        }

        protected override void OnBindViewModel()
        {
            var vm = (WatchdogViewModel)ViewModel;
            ControlBindings.AddBinding(_isEnabled.CheckEdit, x => x.Checked, vm, x => x.IsEnabled);
            ControlBindings.AddBinding(_timeout.TextEdit, x => x.EditValue, vm, x => x.Timeout);
            // This extra one-way binding drives the timeout box's Enabled state from IsEnabled, so
            // the timeout can be edited only while the watchdog is on. The view model likewise
            // checks the timeout only in that case.
            ControlBindings.AddOneWayBinding(_timeout, x => x.Enabled, vm, x => x.IsEnabled);
        }
    }
}
