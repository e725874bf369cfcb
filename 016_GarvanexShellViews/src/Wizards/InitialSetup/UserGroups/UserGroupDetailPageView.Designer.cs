namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
	partial class UserGroupDetailPageView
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserGroupDetailPageView));
			this._splitter = new Garvanex.Controls.Controls.GarvanexSplitterControl();
			this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
			this._tableView = new Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups.UserGroupTableView();
			this._editorView = new Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups.UserGroupEditorView();
			this.SuspendLayout();
			// 
			// _splitter
			// 
			resources.ApplyResources(this._splitter, "_splitter");
			this._splitter.Name = "_splitter";
			this._splitter.TabStop = false;
			// 
			// _header
			// 
			resources.ApplyResources(this._header, "_header");
			// 
			// _header.ControlPanel
			// 
			resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
			this._header.ControlPanel.Name = "Panel";
			this._header.IsFormHeader = true;
			this._header.Name = "_header";
			// 
			// _tableView
			// 
			resources.ApplyResources(this._tableView, "_tableView");
			this._tableView.Name = "_tableView";
			// 
			// _editorView
			// 
			resources.ApplyResources(this._editorView, "_editorView");
			this._editorView.Name = "_editorView";
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._tableView);
			this.Controls.Add(this._splitter);
			this.Controls.Add(this._editorView);
			this.Controls.Add(this._header);
			this.Name = "UserGroupDetailPageView";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private UserGroupEditorView _editorView;
		private Garvanex.Controls.Controls.GarvanexSplitterControl _splitter;
		private UserGroupTableView _tableView;
		private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
	}
}
