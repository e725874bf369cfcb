/*
 * Binds a two-column server connection form to a ServerConnectionViewModel and shows or hides its
 * fields as the settings change. The left column holds the server's own address and ports, the
 * right column the internet address and ports, and the SNMP fields sit below. When
 * ViewModelBinding fires, the view sizes the table, wires every editor, command and caption to the
 * view model, and registers an error manager. UpdateControls decides which fields are visible. It
 * runs from the constructor, from the HTTPS checkbox and from the HasNetwork action, and it does
 * nothing until ViewModel is set.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.DetailViews.Server
{
    /// <summary>
    /// Implements the view for <see cref="ServerConnectionViewModel"/>.
    /// </summary>
    public partial class ServerConnectionView : Controls.Controls.GarvanexXtraView
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServerConnectionView"/> class.
        /// </summary>
        public ServerConnectionView()
        {
            InitializeComponent();
            // Bindings can only be made once a view model is attached, so they are deferred to
            // this event rather than made here.
            ViewModelBinding += ServerConnectionView2_ViewModelBinding;

            // The HTTPS-only fields depend on the checkbox's own state, so each change of it
            // re-runs the visibility pass.
            _enableHttps.CheckEdit.EditValueChanged += CheckEdit_EditValueChanged;
            // If ViewModel is not yet set, this returns at the null check without changing
            // anything.
            UpdateControls();
        }

        void CheckEdit_EditValueChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Sizes the table for the view model and then adds all bindings. The error manager is
        /// registered last, after every field and caption is in place.
        /// </summary>
        private void ServerConnectionView2_ViewModelBinding(object sender, EventArgs e)
        {
            var vm = (ServerConnectionViewModel)ViewModel;

            // One column's width is the preferred width of a port editor plus the certificate
            // box's horizontal margin. For example, a preferred width of 380 with a margin of 6
            // gives 386.
            var controlWidth = _serverHttpPort.GetPreferredSize(new System.Drawing.Size()).Width + _serverCertificate.Margin.Horizontal;

            // The sizing changes run inside the table's NoLayout scope, and the using block
            // disposes that scope even if a step throws.
            using (_table.NoLayout(true))
            {
                if (!vm.IsLimited)
                {
                    // Full mode allows two columns side by side and splits them 50/50. With the
                    // example above and no padding, the limit is 2 × 386 = 772.
                    _table.MaximumSize = new System.Drawing.Size((2 * controlWidth) + _table.Padding.Horizontal, 0);

                    _table.ColumnStyles[0].SizeType = System.Windows.Forms.SizeType.Percent;
                    _table.ColumnStyles[0].Width = 50;
                    _table.ColumnStyles[1].SizeType = System.Windows.Forms.SizeType.Percent;
                    _table.ColumnStyles[1].Width = 50;
                }
                else
                {
                    // Limited mode caps the table at a single column's width, 386 in the example.
                    _table.MaximumSize = new System.Drawing.Size(controlWidth + _table.Padding.Horizontal, 0);

                    // A 0 percent second column against column 0's 50 percent gives column 0 all
                    // the percent-sized width, which collapses the internet column.
                    _table.ColumnStyles[1].SizeType = SizeType.Percent;
                    _table.ColumnStyles[1].Width = 0;
                }
            }

            // The network box shows the NetworkId text and image. OnPropertyChanged pushes each
            // edit to the view model as it happens.
            ControlBindings.AddBinding(_network.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.NetworkId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_network.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.NetworkId.Image, DataSourceUpdateMode.OnPropertyChanged);
            // A click on the box's button runs ChangeNetworkCommand.
            ControlBindings.AddCommandBinding(this._network.GarvanexIconTextEditButton.SimpleButton, vm.ChangeNetworkCommand, BindingOptions.MouseClick);

            // Only show the network controls if the network is applicable.
            ControlBindings.AddBinding(_network, x => x.Visible, vm, x => x.NetworkId.IsApplicable, DataSourceUpdateMode.OnPropertyChanged);

            // When HasNetwork changes, the network or no-network layout is applied again.
            ControlBindings.AddActionBinding(this, vm, x => x.HasNetwork, (a, b) =>
            {
                UpdateControls();
            });

            // server controls
            ControlBindings.AddBinding(_serverIp.TextEdit, x => x.EditValue, vm, x => x.ServerIp, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_serverVmsPort.TextEdit, x => x.EditValue, vm, x => x.ServerVmsPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_serverHttpPort.TextEdit, x => x.EditValue, vm, x => x.ServerHttpPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_serverHttpsPort.TextEdit, x => x.EditValue, vm, x => x.ServerHttpsPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_serverEnableMulticastMode.CheckEdit, x => x.EditValue, vm, x => x.EnableMulticastMode, DataSourceUpdateMode.OnPropertyChanged);
            // The checkbox is bound to the wrapper's Value, and its visibility is bound to the
            // same wrapper's IsApplicable.
            ControlBindings.AddBinding(_isConnectionEncryptionEnabled.CheckEdit, x => x.EditValue, vm, x => x.IsConnectionEncryptionEnabled.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_isConnectionEncryptionEnabled, x => x.Visible, vm, x => x.IsConnectionEncryptionEnabled.IsApplicable, DataSourceUpdateMode.OnPropertyChanged);
            
            // internet controls
            ControlBindings.AddBinding(_internetIp.TextEdit, x => x.EditValue, vm, x => x.InternetIp, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_internetVmsPort.TextEdit, x => x.EditValue, vm, x => x.InternetVmsPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_internetHttpPort.TextEdit, x => x.EditValue, vm, x => x.InternetHttpPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_internetHttpsPort.TextEdit, x => x.EditValue, vm, x => x.InternetHttpsPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_enableHttps.CheckEdit, x => x.EditValue, vm, x => x.EnableHttps, DataSourceUpdateMode.OnPropertyChanged);
            // The certificate box is read-only in the designer, so its text and image come only
            // from DigitalCertificateId.
            ControlBindings.AddBinding(_serverCertificate.GarvanexIconTextEditButton.IconTextEdit, x => x.EditValue, vm, x => x.DigitalCertificateId.Text, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_serverCertificate.GarvanexIconTextEditButton.IconTextEdit, x => x.Image, vm, x => x.DigitalCertificateId.Image, DataSourceUpdateMode.OnPropertyChanged);

            // The certificate is changed through SelectSslCertificateCommand on the button, not by
            // typing.
            ControlBindings.AddCommandBinding(_serverCertificate.GarvanexIconTextEditButton.SimpleButton, vm.SelectSslCertificateCommand, BindingOptions.MouseClick);

            // snmp
            ControlBindings.AddBinding(_snmpPort.TextEdit, x => x.EditValue, vm, x => x.SnmpPort, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_snmpCommunity.TextEdit, x => x.EditValue, vm, x => x.SnmpCommunity, DataSourceUpdateMode.OnPropertyChanged);

            // set the captions
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.ServerHttpsPort)] = _serverHttpsPort.Caption;
            // FieldNames maps a property name, taken from the lambda by ReflectionHelpers, to the
            // caption shown on screen. The six port properties get captions here.
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.ServerHttpPort)] = _serverHttpPort.Caption;
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.ServerVmsPort)] = _serverVmsPort.Caption;
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.InternetHttpPort)] = _internetHttpPort.Caption;
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.InternetHttpsPort)] = _internetHttpsPort.Caption;
            vm.FieldNames[ReflectionHelpers.GetPropertyName<ServerConnectionViewModel, int>(c => c.InternetVmsPort)] = _internetVmsPort.Caption;

            // NetworkId and DigitalCertificateId keep their own FieldNames, keyed by their Text
            // property.
            vm.NetworkId.FieldNames[ReflectionHelpers.GetPropertyName<ImageTextProperty, string>(c => c.Text)] = _network.Caption;
            vm.DigitalCertificateId.FieldNames[ReflectionHelpers.GetPropertyName<ImageTextProperty, string>(c => c.Text)] = _serverCertificate.Caption;

            // dx property error manager
            ControlBindings.Register(new DxPropertyErrorManager(this)
            {
                DataSource = vm
            });
        }

        /// <summary>
        /// Applies field visibility and captions from the HTTPS checkbox, HasNetwork and IsLimited.
        /// </summary>
        private void UpdateControls()
        {
            var vm = (ServerConnectionViewModel)ViewModel;

            // The constructor calls this before any view model exists.
            if (vm == null)
            {
                return;
            }

            using (_table.NoLayout(true))
            {
                // ishttps
                _serverHttpsPort.Visible = _enableHttps.CheckEdit.Checked;
                // The HTTPS port and the certificate follow the checkbox state, not the view
                // model's EnableHttps value.
                _serverCertificate.Visible = _enableHttps.CheckEdit.Checked;

                // With a network, the server column uses the network captions and the internet
                // column is shown.
                if (vm.HasNetwork)
                {
                    _serverIp.Visible = true;
                    _serverIp.Caption = Resources.ServerConnectionView_HasNetwork_Caption;
                    _serverIp.Description = Resources.ServerConnectionView_HasNetwork_Description;
                    _serverCaption.Caption = Resources.ServerConnectionView_HasNetwork_ColumnCaption;

                    _internetCaption.Visible = true;
                    _internetIp.Visible = true;
                    _internetVmsPort.Visible = true;
                    _internetHttpPort.Visible = true;
                    _internetHttpsPort.Visible = _enableHttps.CheckEdit.Checked;

                    // The internet IP stays visible but cannot be edited; both branches leave it
                    // disabled.
                    _internetIp.TextEdit.Enabled = false;
                    // Multicast appears only when the global feature set includes Multicast.
                    _serverEnableMulticastMode.Visible = Globals.Features.Contains(Garvanex.Data.Feature.Multicast);
                }
                else
                {
                    // Without a network, limited mode also hides the server IP and its column
                    // heading.
                    _serverIp.Visible = !vm.IsLimited;
                    _serverIp.Caption = Resources.ServerConnectionView_HasNotNetwork_Caption;
                    _serverIp.Description = Resources.ServerConnectionView_HasNotNetwork_Description;
                    _serverCaption.Caption = Resources.ServerConnectionView_HasNotNetwork_ColumnCaption;
                    _serverCaption.Visible = !vm.IsLimited;

                    _internetCaption.Visible = false;
                    _internetIp.Visible = false;
                    _internetVmsPort.Visible = false;
                    _internetHttpPort.Visible = false;
                    _internetHttpsPort.Visible = false;

                    // The whole internet column and the multicast option are hidden in this
                    // branch.
                    _internetIp.TextEdit.Enabled = false;
                    _serverEnableMulticastMode.Visible = false;
                }
            }
        }

        #endregion
    }
}
