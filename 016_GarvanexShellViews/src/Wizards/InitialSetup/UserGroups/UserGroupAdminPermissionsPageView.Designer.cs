namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    partial class UserGroupAdminPermissionsPageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private ListView _listView;
        private Garvanex.Controls.Controls.GarvanexSplitterControl garvanexSplitterControl1;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile.AdministrationProfilePageView _administrationProfile;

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
            this.garvanexSplitterControl1 = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._listView = new Garvanex.Shell.Views.Wizards.InitialSetup.ListView();
            this._administrationProfile = new Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile.AdministrationProfilePageView();
            this.SuspendLayout();
            // 
            // garvanexSplitterControl1
            // 
            this.garvanexSplitterControl1.Location = new System.Drawing.Point(300, 50);
            this.garvanexSplitterControl1.Name = "garvanexSplitterControl1";
            this.garvanexSplitterControl1.Size = new System.Drawing.Size(1, 344);
            this.garvanexSplitterControl1.TabIndex = 1;
            this.garvanexSplitterControl1.TabStop = false;
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // 
            // 
            this._header.ControlPanel.Location = new System.Drawing.Point(3, 3);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(27, 19);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.IsFormHeader = true;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(678, 50);
            this._header.TabIndex = 4;
            this._header.Text = "Administration profile";
            // 
            // _listView
            // 
            this._listView.Caption = "User groups";
            this._listView.Dock = System.Windows.Forms.DockStyle.Left;
            this._listView.Location = new System.Drawing.Point(0, 50);
            this._listView.Name = "_listView";
            this._listView.Size = new System.Drawing.Size(300, 344);
            this._listView.TabIndex = 0;
            // 
            // _administrationProfile
            // 
            this._administrationProfile.Dock = System.Windows.Forms.DockStyle.Fill;
            this._administrationProfile.IsHeaderVisible = false;
            this._administrationProfile.IsInheritedFromVisible = false;
            this._administrationProfile.Location = new System.Drawing.Point(301, 50);
            this._administrationProfile.Margin = new System.Windows.Forms.Padding(0);
            this._administrationProfile.Name = "_administrationProfile";
            this._administrationProfile.Size = new System.Drawing.Size(377, 344);
            this._administrationProfile.TabIndex = 5;
            // 
            // UserGroupAdminPermissionsPageView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._administrationProfile);
            this.Controls.Add(this.garvanexSplitterControl1);
            this.Controls.Add(this._listView);
            this.Controls.Add(this._header);
            this.Name = "UserGroupAdminPermissionsPageView";
            this.Size = new System.Drawing.Size(678, 394);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
