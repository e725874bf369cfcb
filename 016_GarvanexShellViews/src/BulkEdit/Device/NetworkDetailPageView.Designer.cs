namespace Garvanex.Shell.Views.BulkEdit.Device
{
    partial class NetworkDetailPageView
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkDetailPageView));
            this._table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._host = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._port = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._username = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._password = new Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2();
            this._container = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this._table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._host.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._port.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).BeginInit();
            this._container.SuspendLayout();
            this.SuspendLayout();
            // 
            // Header
            // 
            resources.ApplyResources(this.Header, "Header");
            // 
            // _table
            // 
            resources.ApplyResources(this._table, "_table");
            this._table.Controls.Add(this._host, 0, 0);
            this._table.Controls.Add(this._port, 0, 1);
            this._table.Controls.Add(this._username, 0, 2);
            this._table.Controls.Add(this._password, 0, 3);
            this._table.Name = "_table";
            // 
            // _host
            // 
            resources.ApplyResources(this._host, "_host");
            this._host.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._host.Name = "_host";
            this._host.TextEditProperties.NullText = resources.GetString("_host.TextEditProperties.NullText");
            this._host.TextEditProperties.UseChangedBackColor = true;
            // 
            // _port
            // 
            resources.ApplyResources(this._port, "_port");
            this._port.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._port.Name = "_port";
            this._port.TextEditProperties.NullText = resources.GetString("_port.TextEditProperties.NullText");
            this._port.TextEditProperties.ShowNullValuePromptWhenFocused = true;
            this._port.TextEditProperties.UseChangedBackColor = true;
            // 
            // _username
            // 
            resources.ApplyResources(this._username, "_username");
            this._username.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._username.Name = "_username";
            this._username.TextEditProperties.NullText = resources.GetString("_username.TextEditProperties.NullText");
            this._username.TextEditProperties.ShowNullValuePromptWhenFocused = true;
            this._username.TextEditProperties.UseChangedBackColor = true;
            // 
            // _password
            // 
            resources.ApplyResources(this._password, "_password");
            this._password.CheckEditProperties.Caption = resources.GetString("_password.CheckEditProperties.Caption");
            this._password.CheckEditProperties.UseChangedBackColor = true;
            this._password.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._password.IsDescriptionVisible = true;
            this._password.IsPanelAutoDisabled = false;
            this._password.IsReenterPasswordEnabled = false;
            this._password.Name = "_password";
            this._password.TextEdit1Properties.UseChangedBackColor = true;
            this._password.TextEdit2Properties.UseChangedBackColor = true;
            // 
            // _container
            // 
            this._container.Control = this._table;
            this._container.ControlDockStyle = System.Windows.Forms.DockStyle.Top;
            this._container.Controls.Add(this._table);
            resources.ApplyResources(this._container, "_container");
            this._container.Name = "_container";
            this._container.TabStop = false;
            // 
            // NetworkDetailPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._container);
            this.Name = "NetworkDetailPageView";
            this.Controls.SetChildIndex(this.Header, 0);
            this.Controls.SetChildIndex(this._container, 0);
            this._table.ResumeLayout(false);
            this._table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._host.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._port.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._username.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit1Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._password.TextEdit2Properties)).EndInit();
            this._container.ResumeLayout(false);
            this._container.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _table;
        private Garvanex.Controls.UserControls.GarvanexTextBox _host;
        private Garvanex.Controls.UserControls.GarvanexTextBox _port;
        private Garvanex.Controls.UserControls.GarvanexTextBox _username;
        private Garvanex.Controls.UserControls.GarvanexCheckedPasswordBox2 _password;
        private Garvanex.Controls.Controls.GarvanexScrollableControl _container;
    }
}
