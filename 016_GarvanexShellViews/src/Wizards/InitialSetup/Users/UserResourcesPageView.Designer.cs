using CentralServer;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    partial class UserResourcesPageView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Garvanex.Shell.Views.Wizards.InitialSetup.ListView _listView;
        private Garvanex.Controls.Controls.GarvanexSplitterControl garvanexSplitterControl1;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private PermissionsView _resourcesView;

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
            garvanexSplitterControl1 = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            _header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            _listView = new Garvanex.Shell.Views.Wizards.InitialSetup.ListView();
            _resourcesView = new PermissionsView();
            SuspendLayout();
            // 
            // garvanexSplitterControl1
            // 
            garvanexSplitterControl1.Location = new System.Drawing.Point(300, 50);
            garvanexSplitterControl1.Name = "garvanexSplitterControl1";
            garvanexSplitterControl1.Size = new System.Drawing.Size(1, 257);
            garvanexSplitterControl1.TabIndex = 1;
            garvanexSplitterControl1.TabStop = false;
            // 
            // _header
            // 
            _header.AutoSize = true;
            _header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            _header.ControlPanel.Location = new System.Drawing.Point(3, 3);
            _header.ControlPanel.Name = "Panel";
            _header.ControlPanel.Size = new System.Drawing.Size(27, 19);
            _header.ControlPanel.TabIndex = 17;
            _header.Dock = System.Windows.Forms.DockStyle.Top;
            _header.IsFormHeader = true;
            _header.Location = new System.Drawing.Point(0, 0);
            _header.Margin = new System.Windows.Forms.Padding(0);
            _header.Name = "_header";
            _header.Size = new System.Drawing.Size(658, 50);
            _header.TabIndex = 4;
            _header.Text = "Resources";
            // 
            // _listView
            // 
            _listView.Caption = "Users";
            _listView.Dock = System.Windows.Forms.DockStyle.Left;
            _listView.Location = new System.Drawing.Point(0, 50);
            _listView.Name = "_listView";
            _listView.Size = new System.Drawing.Size(300, 257);
            _listView.TabIndex = 0;
            // 
            // _resourcesView
            // 
            _resourcesView.Dock = System.Windows.Forms.DockStyle.Fill;
            _resourcesView.LeftHeadingText = "Selected resources";
            _resourcesView.Location = new System.Drawing.Point(301, 50);
            _resourcesView.Margin = new System.Windows.Forms.Padding(0);
            _resourcesView.Name = "_resourcesView";
            _resourcesView.RightHeadingText = "Available resources";
            _resourcesView.Size = new System.Drawing.Size(357, 257);
            _resourcesView.TabIndex = 5;
            // 
            // UserResourcesPageView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_resourcesView);
            Controls.Add(garvanexSplitterControl1);
            Controls.Add(_listView);
            Controls.Add(_header);
            Name = "UserResourcesPageView";
            Size = new System.Drawing.Size(658, 307);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
