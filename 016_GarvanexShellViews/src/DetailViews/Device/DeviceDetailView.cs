/*
 * Lays out the device Details page as four captioned fields and ties each one to a
 * DeviceDetailViewModel when the view model is bound. Only the title text is bound both ways, and
 * the title box is enabled only while IsTitleEditable is true. Model and server show a name and an
 * image read from the view model and change only through their picker buttons' commands. The
 * hardware id text is only read from the view model.
 */
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Device
{
    /// <summary>
    /// The device's Details page: title, model, the server it is assigned to and its hardware id.
    /// </summary>
    public class DeviceDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _title;
        private readonly GarvanexIconEditBox _model;
        private readonly GarvanexIconEditBox _server;
        private readonly GarvanexTextBox _hardwareId;

        public DeviceDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
            _model = AddPickerBox(Resources.DeviceDetailView_Model_Caption);
            _server = AddPickerBox(Resources.DataSourceDetailPageView_Server_Caption);
            _hardwareId = AddTextBox(Resources.DeviceDetailView_HardwareId_Caption, true);
        }

        protected override void OnBindViewModel()
        {
            // The cast requires a DeviceDetailViewModel; any other view model throws
            // InvalidCastException here.
            var vm = (DeviceDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
            ControlBindings.AddOneWayBinding(_title, x => x.Enabled, vm, x => x.IsTitleEditable);
            ControlBindings.AddOneWayBinding(_model.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.DeviceModelName);
            ControlBindings.AddOneWayBinding(_model.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.DeviceModelImage);
            ControlBindings.AddCommandBinding(_model.GarvanexIconTextEditButton.SimpleButton, vm.SelectDeviceModelCommand);
            ControlBindings.AddOneWayBinding(_server.GarvanexIconTextEditButton.IconTextEdit, x => x.Text, vm, x => x.ServerName);
            ControlBindings.AddOneWayBinding(_server.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.ServerImage);
            ControlBindings.AddCommandBinding(_server.GarvanexIconTextEditButton.SimpleButton, vm.SelectServerCommand);
            ControlBindings.AddOneWayBinding(_hardwareId.TextEdit, x => x.Text, vm, x => x.HardwareId);
        }
    }
}
