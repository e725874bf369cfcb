namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
  partial class PermissionsView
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissionsView));
      this.tableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
      this._availableResourcesGrid = new Garvanex.Shell.Views.Common.ResourceGridControl();
      this.line5 = new Garvanex.Controls.UserControls.GarvanexLine();
      this.line4 = new Garvanex.Controls.UserControls.GarvanexLine();
      this.line3 = new Garvanex.Controls.UserControls.GarvanexLine();
      this._assignedResourcesGrid = new Garvanex.Shell.Views.Common.ResourceGridControl();
      this.line2 = new Garvanex.Controls.UserControls.GarvanexLine();
      this.line1 = new Garvanex.Controls.UserControls.GarvanexLine();
      this._verbsGrid = new ResourcePermissionTreeListView();
      this._leftHeading = new Garvanex.Controls.UserControls.GarvanexHeading2();
      this._rightHeading = new Garvanex.Controls.UserControls.GarvanexHeading2();
      this._permissionsHeader = new Garvanex.Controls.UserControls.GarvanexHeading2();
      this.tableLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      // 
      // tableLayoutPanel1
      // 
      resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
      this.tableLayoutPanel1.Controls.Add(this._availableResourcesGrid, 4, 2);
      this.tableLayoutPanel1.Controls.Add(this.line5, 3, 2);
      this.tableLayoutPanel1.Controls.Add(this.line4, 1, 2);
      this.tableLayoutPanel1.Controls.Add(this.line3, 3, 0);
      this.tableLayoutPanel1.Controls.Add(this._assignedResourcesGrid, 0, 2);
      this.tableLayoutPanel1.Controls.Add(this.line2, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.line1, 1, 0);
      this.tableLayoutPanel1.Controls.Add(this._verbsGrid, 2, 2);
      this.tableLayoutPanel1.Controls.Add(this._leftHeading, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this._rightHeading, 4, 0);
      this.tableLayoutPanel1.Controls.Add(this._permissionsHeader, 2, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      // 
      // _availableResourcesGrid
      // 
      resources.ApplyResources(this._availableResourcesGrid, "_availableResourcesGrid");
      this._availableResourcesGrid.Name = "_availableResourcesGrid";
      // 
      // line5
      // 
      resources.ApplyResources(this.line5, "line5");
      this.line5.LineWidth = 1;
      this.line5.Name = "line5";
      this.line5.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      // 
      // line4
      // 
      resources.ApplyResources(this.line4, "line4");
      this.line4.LineWidth = 1;
      this.line4.Name = "line4";
      this.line4.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      // 
      // line3
      // 
      resources.ApplyResources(this.line3, "line3");
      this.line3.LineWidth = 1;
      this.line3.Name = "line3";
      this.line3.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      // 
      // _assignedResourcesGrid
      // 
      resources.ApplyResources(this._assignedResourcesGrid, "_assignedResourcesGrid");
      this._assignedResourcesGrid.Name = "_assignedResourcesGrid";
      // 
      // line2
      // 
      resources.ApplyResources(this.line2, "line2");
      this.tableLayoutPanel1.SetColumnSpan(this.line2, 5);
      this.line2.LineWidth = 1;
      this.line2.Name = "line2";
      this.line2.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
      // 
      // line1
      // 
      resources.ApplyResources(this.line1, "line1");
      this.line1.LineWidth = 1;
      this.line1.Name = "line1";
      this.line1.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
      // 
      // _verbsGrid
      // 
      this._verbsGrid.DataSource = null;
      resources.ApplyResources(this._verbsGrid, "_verbsGrid");
      this._verbsGrid.IsInheritedColumnVisible = true;
      this._verbsGrid.Name = "_verbsGrid";
      // 
      // _leftHeading
      // 
      resources.ApplyResources(this._leftHeading, "_leftHeading");
      this._leftHeading.IsLineVisible = false;
      this._leftHeading.Name = "_leftHeading";
      // 
      // _rightHeading
      // 
      resources.ApplyResources(this._rightHeading, "_rightHeading");
      this._rightHeading.IsLineVisible = false;
      this._rightHeading.Name = "_rightHeading";
      // 
      // _permissionsHeader
      // 
      resources.ApplyResources(this._permissionsHeader, "_permissionsHeader");
      this._permissionsHeader.IsLineVisible = false;
      this._permissionsHeader.Name = "_permissionsHeader";
      // 
      // PermissionsView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "PermissionsView";
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel tableLayoutPanel1;
    private Garvanex.Shell.Views.Common.ResourceGridControl _availableResourcesGrid;
    private Garvanex.Shell.Views.Common.ResourceGridControl _assignedResourcesGrid;
    private Garvanex.Controls.UserControls.GarvanexLine line2;
    private Garvanex.Controls.UserControls.GarvanexLine line5;
    private Garvanex.Controls.UserControls.GarvanexLine line4;
    private Garvanex.Controls.UserControls.GarvanexLine line3;
    private Garvanex.Controls.UserControls.GarvanexLine line1;
    private ResourcePermissionTreeListView _verbsGrid;
    protected Garvanex.Controls.UserControls.GarvanexHeading2 _leftHeading;
    protected Garvanex.Controls.UserControls.GarvanexHeading2 _rightHeading;
    protected Garvanex.Controls.UserControls.GarvanexHeading2 _permissionsHeader;
  }
}
