namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
	partial class UserGroupResourcesPageView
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
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._listView = new Garvanex.Shell.Views.Wizards.InitialSetup.ListView();
			this.garvanexSplitterControl1 = new Garvanex.Controls.Controls.GarvanexSplitterControl();
			this._resourcesView = new Garvanex.Shell.Views.DetailViews.Shared.Permissions.PermissionsView();
			this.SuspendLayout();
			// 
			// _header
			// 
			this._header.AutoSize = true;
			this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			// 
			// _header.ControlPanel
			// 
			this._header.ControlPanel.Location = new System.Drawing.Point(3, 3);
			this._header.ControlPanel.Name = "Panel";
			this._header.ControlPanel.Size = new System.Drawing.Size(12, 13);
			this._header.ControlPanel.TabIndex = 17;
			this._header.Dock = System.Windows.Forms.DockStyle.Top;
			this._header.IsFormHeader = true;
			this._header.Location = new System.Drawing.Point(0, 0);
			this._header.Margin = new System.Windows.Forms.Padding(0);
			this._header.Name = "_header";
			this._header.Size = new System.Drawing.Size(796, 50);
			this._header.TabIndex = 4;
			this._header.Text = "Resources";
			// 
			// _listView
			// 
			this._listView.Caption = "User groups";
			this._listView.Dock = System.Windows.Forms.DockStyle.Left;
			this._listView.Location = new System.Drawing.Point(0, 50);
			this._listView.Name = "_listView";
			this._listView.Size = new System.Drawing.Size(300, 224);
			this._listView.TabIndex = 0;
			// 
			// garvanexSplitterControl1
			// 
			this.garvanexSplitterControl1.Location = new System.Drawing.Point(300, 50);
			this.garvanexSplitterControl1.Name = "garvanexSplitterControl1";
			this.garvanexSplitterControl1.Size = new System.Drawing.Size(1, 224);
			this.garvanexSplitterControl1.TabIndex = 1;
			this.garvanexSplitterControl1.TabStop = false;
			// 
			// _resourcesView
			// 
			this._resourcesView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._resourcesView.LeftHeadingText = "Selected resources";
			this._resourcesView.Location = new System.Drawing.Point(301, 50);
			this._resourcesView.Margin = new System.Windows.Forms.Padding(0);
			this._resourcesView.Name = "_resourcesView";
			this._resourcesView.RightHeadingText = "Available resources";
			this._resourcesView.Size = new System.Drawing.Size(495, 224);
			this._resourcesView.TabIndex = 2;
			// 
			// UserGroupResourcesPageView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._resourcesView);
			this.Controls.Add(this.garvanexSplitterControl1);
			this.Controls.Add(this._listView);
			this.Controls.Add(this._header);
			this.Name = "UserGroupResourcesPageView";
			this.Size = new System.Drawing.Size(796, 274);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private ListView _listView;
		private Garvanex.Controls.Controls.GarvanexSplitterControl garvanexSplitterControl1;
		private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
		private Shell.Views.DetailViews.Shared.Permissions.PermissionsView _resourcesView;
	}
}
