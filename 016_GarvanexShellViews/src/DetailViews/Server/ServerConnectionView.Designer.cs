namespace Garvanex.Shell.Views.DetailViews.Server
{
    partial class ServerConnectionView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Controls.UserControls.GarvanexTextBox _serverHttpsPort;
        private Controls.UserControls.GarvanexTextBox _snmpCommunity;
        private Controls.UserControls.GarvanexTextBox _snmpPort;
        private Controls.UserControls.GarvanexTextBox _serverHttpPort;
        private Controls.UserControls.GarvanexTextBox _serverVmsPort;
        private Controls.UserControls.GarvanexTextBox _serverIp;
        private Controls.UserControls.GarvanexIconEditBox _network;
        private Controls.UserControls.GarvanexCheckBox _serverEnableMulticastMode;
        private Controls.UserControls.GarvanexTextBox _internetIp;
        private Controls.UserControls.GarvanexTextBox _internetVmsPort;
        private Controls.UserControls.GarvanexTextBox _internetHttpPort;
        private Controls.UserControls.GarvanexTextBox _internetHttpsPort;
        private Controls.UserControls.GarvanexCheckBox _enableHttps;
        private Controls.UserControls.GarvanexIconEditBox _serverCertificate;
        private Controls.Controls.GarvanexScrollableControl _scrollable;
        private Controls.UserControls.GarvanexHeading2 _internetCaption;
        private Controls.UserControls.GarvanexHeading2 _serverCaption;
        private Controls.UserControls.GarvanexCheckBox _isConnectionEncryptionEnabled;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ServerConnectionView));
            this._table = new Controls.Layouts.GarvanexTableLayoutPanel();
            this._serverHttpsPort = new Controls.UserControls.GarvanexTextBox();
            this._snmpCommunity = new Controls.UserControls.GarvanexTextBox();
            this._snmpPort = new Controls.UserControls.GarvanexTextBox();
            this._serverHttpPort = new Controls.UserControls.GarvanexTextBox();
            this._serverVmsPort = new Controls.UserControls.GarvanexTextBox();
            this._serverIp = new Controls.UserControls.GarvanexTextBox();
            this._network = new Controls.UserControls.GarvanexIconEditBox();
            this._serverEnableMulticastMode = new Controls.UserControls.GarvanexCheckBox();
            this._internetIp = new Controls.UserControls.GarvanexTextBox();
            this._internetVmsPort = new Controls.UserControls.GarvanexTextBox();
            this._internetHttpPort = new Controls.UserControls.GarvanexTextBox();
            this._internetHttpsPort = new Controls.UserControls.GarvanexTextBox();
            this._enableHttps = new Controls.UserControls.GarvanexCheckBox();
            this._serverCertificate = new Controls.UserControls.GarvanexIconEditBox();
            this._internetCaption = new Controls.UserControls.GarvanexHeading2();
            this._serverCaption = new Controls.UserControls.GarvanexHeading2();
            this._scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._isConnectionEncryptionEnabled = new Controls.UserControls.GarvanexCheckBox();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverHttpsPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snmpCommunity.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._snmpPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverHttpPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverVmsPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverIp.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._network.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverEnableMulticastMode.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetIp.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetVmsPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetHttpPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetHttpsPort.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._enableHttps.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverCertificate.IconTextEditProperties)).BeginInit();
            this._scrollable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._isConnectionEncryptionEnabled.CheckEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._isConnectionEncryptionEnabled, 0, 6);
            this._table.Controls.Add(this._serverHttpsPort, 0, 8);
            this._table.Controls.Add(this._snmpCommunity, 0, 11);
            this._table.Controls.Add(this._snmpPort, 0, 10);
            this._table.Controls.Add(this._serverHttpPort, 0, 5);
            this._table.Controls.Add(this._serverVmsPort, 0, 3);
            this._table.Controls.Add(this._serverIp, 0, 2);
            this._table.Controls.Add(this._network, 0, 0);
            this._table.Controls.Add(this._serverEnableMulticastMode, 0, 4);
            this._table.Controls.Add(this._internetIp, 1, 2);
            this._table.Controls.Add(this._internetVmsPort, 1, 3);
            this._table.Controls.Add(this._internetHttpPort, 1, 5);
            this._table.Controls.Add(this._internetHttpsPort, 1, 8);
            this._table.Controls.Add(this._enableHttps, 0, 7);
            this._table.Controls.Add(this._serverCertificate, 0, 9);
            this._table.Controls.Add(this._internetCaption, 1, 1);
            this._table.Controls.Add(this._serverCaption, 0, 1);
            this._table.Name = "_table";
            this._table.ColumnCount = 2;
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this._table.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            // 
            // _serverHttpsPort
            // 
            resources.ApplyResources(this._serverHttpsPort, "_serverHttpsPort");
            this._serverHttpsPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._serverHttpsPort.Name = "_serverHttpsPort";
            this._serverHttpsPort.OverridePreferredSize = true;
            // 
            // _snmpCommunity
            // 
            resources.ApplyResources(this._snmpCommunity, "_snmpCommunity");
            this._snmpCommunity.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._snmpCommunity.Name = "_snmpCommunity";
            this._snmpCommunity.OverridePreferredSize = true;
            this._snmpCommunity.TextEditProperties.MaxLength = 32;
            // 
            // _snmpPort
            // 
            resources.ApplyResources(this._snmpPort, "_snmpPort");
            this._snmpPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._snmpPort.Name = "_snmpPort";
            this._snmpPort.OverridePreferredSize = true;
            // 
            // _serverHttpPort
            // 
            resources.ApplyResources(this._serverHttpPort, "_serverHttpPort");
            this._serverHttpPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._serverHttpPort.Name = "_serverHttpPort";
            this._serverHttpPort.OverridePreferredSize = true;
            // 
            // _serverVmsPort
            // 
            resources.ApplyResources(this._serverVmsPort, "_serverVmsPort");
            this._serverVmsPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._serverVmsPort.Name = "_serverVmsPort";
            this._serverVmsPort.OverridePreferredSize = true;
            // 
            // _serverIp
            // 
            resources.ApplyResources(this._serverIp, "_serverIp");
            this._serverIp.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._serverIp.Name = "_serverIp";
            this._serverIp.OverridePreferredSize = true;
            // 
            // _network
            // 
            resources.ApplyResources(this._network, "_network");
            this._table.SetColumnSpan(this._network, 2);
            this._network.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._network.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._network.IconTextEditProperties.Image = null;
            this._network.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._network.IconTextEditProperties.ReadOnly = true;
            this._network.IsButtonVisible = true;
            this._network.Name = "_network";
            // 
            // _serverEnableMulticastMode
            // 
            this._serverEnableMulticastMode.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_serverEnableMulticastMode.Appearance.BackColor")));
            this._serverEnableMulticastMode.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._serverEnableMulticastMode, "_serverEnableMulticastMode");
            this._serverEnableMulticastMode.Checked = false;
            this._serverEnableMulticastMode.CheckEditProperties.Caption = resources.GetString("_serverEnableMulticastMode.CheckEditProperties.Caption");
            this._serverEnableMulticastMode.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Default | DevExpress.XtraEditors.Controls.CheckStyles.Style3D) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Radio)));
            this._serverEnableMulticastMode.IsDescriptionVisible = true;
            this._serverEnableMulticastMode.Name = "_serverEnableMulticastMode";
            // 
            // _internetIp
            // 
            resources.ApplyResources(this._internetIp, "_internetIp");
            this._internetIp.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._internetIp.Name = "_internetIp";
            // 
            // _internetVmsPort
            // 
            resources.ApplyResources(this._internetVmsPort, "_internetVmsPort");
            this._internetVmsPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._internetVmsPort.Name = "_internetVmsPort";
            // 
            // _internetHttpPort
            // 
            resources.ApplyResources(this._internetHttpPort, "_internetHttpPort");
            this._internetHttpPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._internetHttpPort.Name = "_internetHttpPort";
            // 
            // _internetHttpsPort
            // 
            resources.ApplyResources(this._internetHttpsPort, "_internetHttpsPort");
            this._internetHttpsPort.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._internetHttpsPort.Name = "_internetHttpsPort";
            // 
            // _enableHttps
            // 
            this._enableHttps.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_enableHttps.Appearance.BackColor")));
            this._enableHttps.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._enableHttps, "_enableHttps");
            this._enableHttps.Checked = false;
            this._enableHttps.CheckEditProperties.Caption = resources.GetString("_enableHttps.CheckEditProperties.Caption");
            this._enableHttps.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Default | DevExpress.XtraEditors.Controls.CheckStyles.Style3D) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Radio)));
            this._table.SetColumnSpan(this._enableHttps, 2);
            this._enableHttps.IsDescriptionVisible = true;
            this._enableHttps.Name = "_enableHttps";
            // 
            // _serverCertificate
            // 
            resources.ApplyResources(this._serverCertificate, "_serverCertificate");
            this._table.SetColumnSpan(this._serverCertificate, 2);
            this._serverCertificate.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._serverCertificate.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._serverCertificate.IconTextEditProperties.Image = null;
            this._serverCertificate.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._serverCertificate.IconTextEditProperties.ReadOnly = true;
            this._serverCertificate.IsButtonVisible = true;
            this._serverCertificate.Name = "_serverCertificate";
            this._serverCertificate.OverridePreferredSize = true;
            // 
            // _internetCaption
            // 
            resources.ApplyResources(this._internetCaption, "_internetCaption");
            this._internetCaption.Name = "_internetCaption";
            // 
            // _serverCaption
            // 
            resources.ApplyResources(this._serverCaption, "_serverCaption");
            this._serverCaption.Name = "_serverCaption";
            // 
            // _scrollable
            // 
            this._scrollable.Control = this._table;
            this._scrollable.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._scrollable.Controls.Add(this._table);
            resources.ApplyResources(this._scrollable, "_scrollable");
            this._scrollable.Name = "_scrollable";
            this._scrollable.TabStop = false;
            // 
            // _isConnectionEncryptionEnabled
            // 
            this._isConnectionEncryptionEnabled.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("_isConnectionEncryptionEnabled.Appearance.BackColor")));
            this._isConnectionEncryptionEnabled.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this._isConnectionEncryptionEnabled, "_isConnectionEncryptionEnabled");
            this._isConnectionEncryptionEnabled.Checked = false;
            this._isConnectionEncryptionEnabled.CheckEditProperties.AutoHeight = ((bool)(resources.GetObject("_isConnectionEncryptionEnabled.CheckEditProperties.AutoHeight")));
            this._isConnectionEncryptionEnabled.CheckEditProperties.AutoWidth = true;
            this._isConnectionEncryptionEnabled.CheckEditProperties.Caption = resources.GetString("_isConnectionEncryptionEnabled.CheckEditProperties.Caption");
            this._isConnectionEncryptionEnabled.CheckEditProperties.FullFocusRect = true;
            this._isConnectionEncryptionEnabled.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(((DevExpress.XtraEditors.Controls.CheckStyles.Default | DevExpress.XtraEditors.Controls.CheckStyles.Style3D) 
            | DevExpress.XtraEditors.Controls.CheckStyles.Radio)));
            this._table.SetColumnSpan(this._isConnectionEncryptionEnabled, 2);
            this._isConnectionEncryptionEnabled.IsDescriptionVisible = true;
            this._isConnectionEncryptionEnabled.Name = "_isConnectionEncryptionEnabled";
            // 
            // ServerConnectionView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._scrollable);
            this.Name = "ServerConnectionView";
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverHttpsPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snmpCommunity.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._snmpPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverHttpPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverVmsPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverIp.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._network.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverEnableMulticastMode.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetIp.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetVmsPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetHttpPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._internetHttpsPort.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._enableHttps.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._serverCertificate.IconTextEditProperties)).EndInit();
            this._scrollable.ResumeLayout(false);
            this._scrollable.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._isConnectionEncryptionEnabled.CheckEditProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
