/*
 * Shows a device's channels as a checkbox list. Binding fills the list from the page view model's
 * items, with each item checked when its channel is enabled, and every check change goes back to
 * the view model by index.
 */
using System.Windows.Forms;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Device
{
    /// <summary>
    /// The device's Channels page: a checked list of its channels, checked ones enabled.
    /// </summary>
    public class DeviceChannelsPageView : DetailPageView
    {
        private readonly CheckedListBox _channels;

        public DeviceChannelsPageView()
        {
            _channels = new CheckedListBox { Name = "_channels", Dock = DockStyle.Fill, CheckOnClick = true };
            Panel.Controls.Add(_channels);
        }

        protected override void OnBindViewModel()
        {
            var vm = (DeviceChannelsPageViewModel)ViewModel;
            Header.Text = Resources.DeviceChannelsPageView_TitleColumn_Caption;
            _channels.Items.Clear();
            foreach (var item in vm.Items)
                _channels.Items.Add(item, item.IsEnabled);
            // The event index matches the view model's item index because the list is filled in
            // the same order. NewValue is read because the checked state has not yet changed when
            // ItemCheck fires.
            _channels.ItemCheck += (sender, e) => vm.SetEnabled(e.Index, e.NewValue == CheckState.Checked);
        }
    }
}
