/*
 * Builds the shared channel's details page in code, with eight controls stacked in a one-column
 * table, and binds them to a SharedChannelDetailViewModel. The source channel appears in a
 * read-only box: its text and icon are bound to the view model's SourceChannel, and its button
 * runs the channel-picker command. Whether the credential rows show is decided once, when the view
 * model is bound.
 */
using System.Windows.Forms;
using CentralServer;
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.SharedChannel
{
    /// <summary>
    /// The shared channel's details page: the service it is shared to, the source channel, the
    /// address, the stream and audio choices and the credentials.
    /// </summary>
    public class SharedChannelDetailPageView : DetailPageView
    {
        private GarvanexTableLayoutPanel _table;
        private GarvanexImageComboBox _type;
        private GarvanexIconEditBox _sourceChannel;
        private GarvanexTextBox _url;
        private GarvanexCheckBox _useSubstream;
        private GarvanexCheckBox _useAudio;
        private GarvanexCheckBox _useAuthentication;
        private GarvanexTextBox _username;
        private GarvanexTextBox _password;

        public SharedChannelDetailPageView()
        {
            InitializeComponent();
        }

        protected override void OnBindViewModel()
        {
            var vm = (SharedChannelDetailViewModel)ViewModel;
            ControlBindings.AddBinding(_type.ImageComboBoxEdit, x => x.EditValue, vm, x => x.SharedChannelType);
            // Text and image are bound separately, each with OnPropertyChanged mode. A change in
            // the editor is therefore written to SourceChannel at once, not when the control
            // validates.
            ControlBindings.AddBinding(_sourceChannel.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.SourceChannel.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_sourceChannel.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.SourceChannel.Image, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddCommandBinding(_sourceChannel.GarvanexIconTextEditButton.SimpleButton, vm.SelectChannelCommand);
            ControlBindings.AddBinding(_url.TextEdit, x => x.Text, vm, x => x.Url);
            ControlBindings.AddBinding(_useSubstream.CheckEdit, x => x.Checked, vm, x => x.UseSubstream);
            ControlBindings.AddBinding(_useAudio.CheckEdit, x => x.Checked, vm, x => x.UseAudio);
            ControlBindings.AddBinding(_useAuthentication.CheckEdit, x => x.Checked, vm, x => x.UseAthentification);
            ControlBindings.AddBinding(_username.TextEdit, x => x.Text, vm, x => x.Username);
            ControlBindings.AddBinding(_password.TextEdit, x => x.Text, vm, x => x.Password);

            // The credentials apply only to services that take them.
            _useAuthentication.Visible = _username.Visible = _password.Visible = vm.IsAuthenticationApplicable;
        }

        /// <summary>
        /// Rows are added in the order of the array, and RowCount is then set to the final count of
        /// eight. The type picker offers only GenericRTMP, Youtube and Wowza, each with its enum
        /// value as EditValue. The password box masks its input with '*'.
        /// </summary>
        private void InitializeComponent()
        {
            _table = new GarvanexTableLayoutPanel();
            _type = new GarvanexImageComboBox();
            _sourceChannel = new GarvanexIconEditBox();
            _url = new GarvanexTextBox();
            _useSubstream = new GarvanexCheckBox();
            _useAudio = new GarvanexCheckBox();
            _useAuthentication = new GarvanexCheckBox();
            _username = new GarvanexTextBox();
            _password = new GarvanexTextBox();
            _table.SuspendLayout();
            SuspendLayout();

            _table.ColumnCount = 1;
            _table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _table.Dock = DockStyle.Top;
            _table.AutoSize = true;
            _table.Name = "_table";
            var row = 0;
            foreach (Control control in new Control[] { _type, _sourceChannel, _url, _useSubstream, _useAudio, _useAuthentication, _username, _password })
            {
                _table.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                _table.Controls.Add(control, 0, row++);
                control.Dock = DockStyle.Fill;
                Shared.SimpleDetailPageView.HideDescription(control);
            }
            _table.RowCount = row;
            // These fields have no description line.
            _type.IsDescriptionVisible = _sourceChannel.IsDescriptionVisible = _url.IsDescriptionVisible = _username.IsDescriptionVisible = _password.IsDescriptionVisible = false;
            _useSubstream.IsDescriptionVisible = _useAudio.IsDescriptionVisible = _useAuthentication.IsDescriptionVisible = false;

            _type.Name = "_type";
            _type.Caption = Resources.SharedChannelDetailPageView_Type_Caption;
            foreach (SharedChannelTypes type in new[] { SharedChannelTypes.GenericRTMP, SharedChannelTypes.Youtube, SharedChannelTypes.Wowza })
            {
                _type.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(type.ToString(), type));
            }
            _sourceChannel.Name = "_sourceChannel";
            _sourceChannel.Caption = Resources.SharedChannelDetailPageView_SourceChannel_Caption;
            _sourceChannel.IconTextEditProperties.ReadOnly = true;
            _sourceChannel.IsButtonVisible = true;
            _url.Name = "_url";
            _url.Caption = Resources.SharedChannelDetailPageView_Url_Caption;
            _useSubstream.Name = "_useSubstream";
            _useSubstream.CheckEdit.Text = Resources.SharedChannelDetailPageView_UseSubstream_Caption;
            _useAudio.Name = "_useAudio";
            _useAudio.CheckEdit.Text = Resources.SharedChannelDetailPageView_UseAudio_Caption;
            _useAuthentication.Name = "_useAuthentication";
            _useAuthentication.CheckEdit.Text = Resources.SharedChannelDetailPageView_UseAuthentication_Caption;
            _username.Name = "_username";
            _username.Caption = Resources.SharedChannelDetailPageView_Username_Caption;
            _password.Name = "_password";
            _password.Caption = Resources.SharedChannelDetailPageView_Password_Caption;
            _password.TextEditProperties.PasswordChar = '*';

            Panel.Controls.Add(_table);
            Name = "SharedChannelDetailPageView";
            _table.ResumeLayout(false);
            _table.PerformLayout();
            ResumeLayout(false);
        }
    }
}
