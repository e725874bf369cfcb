namespace Garvanex.Shell.Views.DetailViews.Shared.Relations
{
  partial class RelatedResourcesPageView
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Releases the resources used by the control.
    /// </summary>
    /// <param name="disposing">True if managed resources should be
    /// disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatedResourcesPageView));
        this._treeList = new Garvanex.Shell.Views.Common.CsObjectTreeListView();
        this.SuspendLayout();
        // 
        // _treeList
        // 
        resources.ApplyResources(this._treeList, "_treeList");
        this._treeList.HeaderOptions.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Object;
        this._treeList.HeaderOptions.IsFormHeader = false;
        this._treeList.HeaderOptions.Text = "Resources";
        this._treeList.Name = "_treeList";
        resources.ApplyResources(this, "$this");
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this._treeList);
        this.Name = "RelatedResourcesPageView";
        this.ResumeLayout(false);
    }

    #endregion

    private Common.CsObjectTreeListView _treeList;
  }
}
