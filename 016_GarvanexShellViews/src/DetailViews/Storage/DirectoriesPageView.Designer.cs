namespace Garvanex.Shell.Views.DetailViews.Storage
{
    partial class DirectoriesPageView : Garvanex.Controls.Controls.GarvanexXtraView
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoriesPageView));
            this._splitter = new Garvanex.Controls.Controls.GarvanexSplitterControl();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._tableView = new DirectoriesTableView();
            this._editorView = new DirectoryEditorView();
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
            resources.ApplyResources(this._header.ControlPanel, "_header.Panel");
            this._header.ControlPanel.Name = "Panel";
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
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
            // DirectoriesPageView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tableView);
            this.Controls.Add(this._splitter);
            this.Controls.Add(this._editorView);
            this.Controls.Add(this._header);
            this.Name = "DirectoriesPageView";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DirectoryEditorView _editorView;
        private Garvanex.Controls.Controls.GarvanexSplitterControl _splitter;
        private DirectoriesTableView _tableView;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
    }
}
