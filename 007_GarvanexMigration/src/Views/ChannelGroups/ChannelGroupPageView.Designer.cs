namespace Garvanex.Migration.Views.ChannelGroups
{
  public partial class ChannelGroupPageView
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Garvanex.Migration.Views.Channels.ChannelPageView));
      this.garvanexSplitContainer1 = new Garvanex.Controls.Controls.GarvanexSplitContainer();
      this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
      this._importAction = new Garvanex.Migration.Views.ImportActionView();
      this.garvanexSplitContainer2 = new Garvanex.Controls.Controls.GarvanexSplitContainer();
      this.garvanexSplitContainer3 = new Garvanex.Controls.Controls.GarvanexSplitContainer();
      this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
      this._table = new Garvanex.Migration.Views.ChannelGroups.ChannelGroupTableView();
      this._members = new Garvanex.Migration.Views.RelationTableView();
      this._detail = new Garvanex.Migration.Views.ChannelGroups.ChannelGroupDetailView();
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer1)).BeginInit();
      this.garvanexSplitContainer1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer2)).BeginInit();
      this.garvanexSplitContainer2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer3)).BeginInit();
      this.garvanexSplitContainer3.SuspendLayout();
      this.SuspendLayout();
      // 
      // garvanexSplitContainer1
      // 
      resources.ApplyResources(this.garvanexSplitContainer1, "garvanexSplitContainer1");
      this.garvanexSplitContainer1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.garvanexSplitContainer1.Name = "garvanexSplitContainer1";
      // 
      // garvanexSplitContainer1.Panel1
      // 
      this.garvanexSplitContainer1.Panel1.Controls.Add(this._table);
      this.garvanexSplitContainer1.Panel1.Controls.Add(this.garvanexLine1);
      this.garvanexSplitContainer1.Panel1.Controls.Add(this._importAction);
      resources.ApplyResources(this.garvanexSplitContainer1.Panel1, "garvanexSplitContainer1.Panel1");
      // 
      // garvanexSplitContainer1.Panel2
      // 
      this.garvanexSplitContainer1.Panel2.Controls.Add(this.garvanexSplitContainer2);
      resources.ApplyResources(this.garvanexSplitContainer1.Panel2, "garvanexSplitContainer1.Panel2");
      this.garvanexSplitContainer1.SplitterPosition = 207;
      // 
      // garvanexLine1
      // 
      resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
      this.garvanexLine1.LineWidth = 1;
      this.garvanexLine1.Name = "garvanexLine1";
      this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
      // 
      // _importAction
      // 
      resources.ApplyResources(this._importAction, "_importAction");
      this._importAction.Name = "_importAction";
      // 
      // garvanexSplitContainer2
      // 
      resources.ApplyResources(this.garvanexSplitContainer2, "garvanexSplitContainer2");
      this.garvanexSplitContainer2.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.garvanexSplitContainer2.Name = "garvanexSplitContainer2";
      // 
      // garvanexSplitContainer2.Panel1
      // 
      this.garvanexSplitContainer2.Panel1.Controls.Add(this._detail);
      resources.ApplyResources(this.garvanexSplitContainer2.Panel1, "garvanexSplitContainer2.Panel1");
      // 
      // garvanexSplitContainer2.Panel2
      // 
      this.garvanexSplitContainer2.Panel2.Controls.Add(this.garvanexSplitContainer3);
      resources.ApplyResources(this.garvanexSplitContainer2.Panel2, "garvanexSplitContainer2.Panel2");
      this.garvanexSplitContainer2.SplitterPosition = 208;
      // 
      // garvanexSplitContainer3
      // 
      resources.ApplyResources(this.garvanexSplitContainer3, "garvanexSplitContainer3");
      this.garvanexSplitContainer3.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.garvanexSplitContainer3.Name = "garvanexSplitContainer3";
      // 
      // garvanexSplitContainer3.Panel1
      // 
      this.garvanexSplitContainer3.Panel1.Controls.Add(this._members);
      resources.ApplyResources(this.garvanexSplitContainer3.Panel1, "garvanexSplitContainer3.Panel1");
      resources.ApplyResources(this.garvanexSplitContainer3.Panel2, "garvanexSplitContainer3.Panel2");
      this.garvanexSplitContainer3.SplitterPosition = 209;
      // 
      // _header
      // 
      resources.ApplyResources(this._header, "_header");
      this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Heading;
      this._header.IsFormHeader = true;
      this._header.Name = "_header";
      // 
      // _table
      // 
      resources.ApplyResources(this._table, "_table");
      this._table.Name = "_table";
      // 
      // _members
      // 
      resources.ApplyResources(this._members, "_members");
      this._members.Name = "_members";
      // 
      // _detail
      // 
      resources.ApplyResources(this._detail, "_detail");
      this._detail.Name = "_detail";
      // 
      // ChannelGroupPageView
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.garvanexSplitContainer1);
      this.Controls.Add(this._header);
      this.Name = "ChannelPageView";
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer1)).EndInit();
      this.garvanexSplitContainer1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer2)).EndInit();
      this.garvanexSplitContainer2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.garvanexSplitContainer3)).EndInit();
      this.garvanexSplitContainer3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    

    #endregion

    private Garvanex.Controls.Controls.GarvanexSplitContainer garvanexSplitContainer1;
    private Garvanex.Controls.Controls.GarvanexSplitContainer garvanexSplitContainer2;
    private Garvanex.Controls.Controls.GarvanexSplitContainer garvanexSplitContainer3;
    private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
    private ImportActionView _importAction;
    private Garvanex.Controls.UserControls.GarvanexLine garvanexLine1;
    private ChannelGroupTableView _table;
    private RelationTableView _members;
    private ChannelGroupDetailView _detail;

  }
}
