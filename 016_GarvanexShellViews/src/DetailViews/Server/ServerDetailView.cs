/*
 * Builds the server's details page from five stacked rows and binds them to a
 * ServerDetailViewModel: title, read-only key, failover check box, sync-mode picker and a license
 * button. The constructor fills the picker's items from the ServerSyncMode enum before any binding
 * runs.
 */
using System;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// The server's Details page: title, key, failover membership and how it synchronizes.
    /// </summary>
    public class ServerDetailView : SimpleDetailPageView
    {
        private readonly GarvanexTextBox _title;
        private readonly GarvanexTextBox _key;
        private readonly GarvanexCheckBox _isFailoverNode;
        private readonly GarvanexImageComboBox _syncMode;
        private readonly GarvanexSimpleButton _vcaLicense;

        public ServerDetailView()
        {
            _title = AddTextBox(Resources.TableView_TitleColumn_Caption);
            // The second argument makes the key box read-only. Its binding below is one-way to
            // match, so the page never writes the key back.
            _key = AddTextBox(Resources.ServerDetailView_Key_Caption, true);
            _isFailoverNode = AddCheckBox(Resources.ServerDetailView_IsFailoverNode_Caption);
            _syncMode = AddComboBox(Resources.ServerDetailView_SyncMode_Caption);
            // Every ServerSyncMode member becomes an item with its name as text and the enum value
            // itself as value, so EditValue carries a ServerSyncMode. A member added to the enum
            // shows up here with no other change.
            foreach (ServerSyncMode mode in Enum.GetValues(typeof(ServerSyncMode)))
                _syncMode.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(mode.ToString(), mode));
            _vcaLicense = AddButton(Resources.ServerDetailView_VcaLicense_Text);
        }

        protected override void OnBindViewModel()
        {
            var vm = (ServerDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_title.TextEdit, x => x.Text, vm, x => x.Title);
            ControlBindings.AddOneWayBinding(_key.TextEdit, x => x.Text, vm, x => x.Key);
            ControlBindings.AddBinding(_isFailoverNode.CheckEdit, x => x.Checked, vm, x => x.IsFailoverNode);
            ControlBindings.AddBinding(_syncMode.ImageComboBoxEdit, x => x.EditValue, vm, x => x.SyncMode);
            // The button runs the view model's command instead of a click handler in this view.
            ControlBindings.AddCommandBinding(_vcaLicense, vm.ShowOpenVcaLicenseCommand);
        }
    }
}
