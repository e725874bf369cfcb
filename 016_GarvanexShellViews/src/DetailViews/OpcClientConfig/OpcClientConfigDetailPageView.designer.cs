namespace Garvanex.Shell.Views.DetailViews.OpcClientConfig
{
    partial class OpcClientConfigDetailPageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OpcClientConfigDetailPageView));
            this.Header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._host = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._progId = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._username = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._password = new Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._server = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._container.SuspendLayout();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._host.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._progId.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._server.IconTextEditProperties)).BeginInit();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            resources.ApplyResources(this.Header.ControlPanel, "Header.Panel");
            this.Header.ControlPanel.Name = "Panel";
            this.Header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Double;
            this.Header.IsFormHeader = true;
            this.Header.Name = "Header";
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._container.Controls.Add(this._table);
            this._container.Controls.Add(this.Header);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.BackColor = System.Drawing.Color.Transparent;
            this._table.Controls.Add(this._server, 0, 1);
            this._table.Controls.Add(this._host, 0, 2);
            this._table.Controls.Add(this._progId, 0, 3);
            this._table.Controls.Add(this._username, 0, 4);
            this._table.Controls.Add(this._password, 0, 5);
            this._table.Controls.Add(this._title, 0, 0);
            this._table.Name = "_table";
            // 
            // _host
            // 
            resources.ApplyResources(this._host, "_host");
            this._host.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._host.Name = "_host";
            // 
            // _progId
            // 
            resources.ApplyResources(this._progId, "_progId");
            this._progId.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._progId.Name = "_progId";
            // 
            // _username
            // 
            resources.ApplyResources(this._username, "_username");
            this._username.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._username.Name = "_username";
            // 
            // _password
            // 
            resources.ApplyResources(this._password, "_password");
            this._password.CheckEditProperties.Caption = resources.GetString("_password.CheckEditProperties.Caption");
            this._password.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._password.IsDescriptionVisible = true;
            this._password.IsPanelAutoDisabled = false;
            this._password.IsReenterPasswordEnabled = false;
            this._password.Name = "_password";
            this._password.TextEdit1Properties.UseChangedBackColor = true;
            this._password.TextEdit2Properties.UseChangedBackColor = true;
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _server
            // 
            resources.ApplyResources(this._server, "_server");
            this._server.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._server.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._server.IconTextEditProperties.Image = null;
            this._server.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._server.IconTextEditProperties.ReadOnly = true;
            this._server.IsButtonVisible = true;
            this._server.Name = "_server";
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "OpcClientConfigDetailPageView";
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._host.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._progId.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._server.IconTextEditProperties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Garvanex.Controls.Controls.GarvanexScrollableControl _container;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        public Garvanex.Controls.UserControls.GarvanexViewHeaderControl Header;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        private Garvanex.Controls.UserControls.GarvanexTextBox _host;
        private Garvanex.Controls.UserControls.GarvanexTextBox _progId;
        private Garvanex.Controls.UserControls.GarvanexTextBox _username;
        private Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2 _password;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _server;
    }
}
