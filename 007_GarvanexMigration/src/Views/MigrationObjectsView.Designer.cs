namespace Garvanex.Migration.Views
{
  partial class MigrationObjectsView
  {
    private System.ComponentModel.IContainer components = null;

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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MigrationObjectsView));
      this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
      this._flowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
      this._cancel = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._ok = new Garvanex.Controls.Controls.GarvanexSimpleButton();
      this._treeList = new Garvanex.Migration.Views.MigrationsListView();
      this._footer.Panel.SuspendLayout();
      this._footer.SuspendLayout();
      this._flowLayout.SuspendLayout();
      this.SuspendLayout();
      // 
      // _footer
      // 
      resources.ApplyResources(this._footer, "_footer");
      this._footer.Name = "_footer";
      // 
      // _footer.Panel
      // 
      resources.ApplyResources(this._footer.Panel, "_footer.Panel");
      this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
      this._footer.Panel.Controls.Add(this._flowLayout);
      this._footer.Panel.Name = "Panel";
      // 
      // _flowLayout
      // 
      resources.ApplyResources(this._flowLayout, "_flowLayout");
      this._flowLayout.Controls.Add(this._cancel);
      this._flowLayout.Controls.Add(this._ok);
      this._flowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FlowPanelOkCancelButtonStyle;
      this._flowLayout.Name = "_flowLayout";
      // 
      // _cancel
      // 
      this._cancel.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonDefaultStyle;
      this._cancel.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      resources.ApplyResources(this._cancel, "_cancel");
      this._cancel.Name = "_cancel";
      // 
      // _ok
      // 
      this._ok.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonDefaultStyle;
      this._ok.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Button;
      resources.ApplyResources(this._ok, "_ok");
      this._ok.Name = "_ok";
      // 
      // _treeList
      // 
      resources.ApplyResources(this._treeList, "_treeList");
      this._treeList.Name = "_treeList";
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this._treeList);
      this.Controls.Add(this._footer);
      this.Name = "MigrationObjectsView";
      this._footer.Panel.ResumeLayout(false);
      this._footer.Panel.PerformLayout();
      this._footer.ResumeLayout(false);
      this._footer.PerformLayout();
      this._flowLayout.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
    private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _flowLayout;
    private Garvanex.Controls.Controls.GarvanexSimpleButton _cancel;
    private Garvanex.Controls.Controls.GarvanexSimpleButton _ok;
    private MigrationsListView _treeList;
  }
}
