/*
 * Builds the device Network page from four text fields and two buttons in the constructor, then
 * ties them to a NetworkPageDetailViewModel on binding. Host, port, user name and password are
 * bound both ways. The two buttons run the view model's ping and open-in-browser commands. Because
 * the controls exist before OnBindViewModel runs, binding only has to wire them.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Device
{
    /// <summary>
    /// The device's Network page: host, port, user and password, with buttons that ping the host
    /// and open the device's web page.
    /// </summary>
    public class NetworkPageDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _host;
        private readonly GarvanexTextBox _port;
        private readonly GarvanexTextBox _username;
        private readonly GarvanexTextBox _password;
        private readonly GarvanexSimpleButton _ping;
        private readonly GarvanexSimpleButton _openInBrowser;

        public NetworkPageDetailView()
        {
            _host = AddTextBox(Resources.DataSourceDetailPageView_Host_Caption);
            _port = AddTextBox(Resources.DataSourceDetailPageView_Port_Caption);
            _username = AddTextBox(Resources.SharedChannelDetailPageView_Username_Caption);
            _password = AddPasswordBox(Resources.SharedChannelDetailPageView_Password_Caption);
            _ping = AddButton(Resources.NetworkPageDetailView_Ping_Text);
            _openInBrowser = AddButton(Resources.NetworkPageDetailView_OpenInBrowser_Text);
        }

        protected override void OnBindViewModel()
        {
            var vm = (NetworkPageDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_host.TextEdit, x => x.Text, vm, x => x.Host);
            // Port is bound through EditValue instead of Text, so the view model's Port exchanges
            // the editor's value object rather than its display string.
            ControlBindings.AddBinding(_port.TextEdit, x => x.EditValue, vm, x => x.Port);
            ControlBindings.AddBinding(_username.TextEdit, x => x.Text, vm, x => x.Username);
            ControlBindings.AddBinding(_password.TextEdit, x => x.Text, vm, x => x.Password);
            ControlBindings.AddCommandBinding(_ping, vm.PingDeviceCommand);
            ControlBindings.AddCommandBinding(_openInBrowser, vm.OpenDeviceInBrowserCommand);
        }
    }
}
