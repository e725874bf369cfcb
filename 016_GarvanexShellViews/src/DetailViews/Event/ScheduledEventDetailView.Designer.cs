namespace Garvanex.Shell.Views.DetailViews.Event
{
    partial class ScheduledEventDetailView
    {
        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.Controls.GarvanexPanel Panel;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel Table;
        protected Garvanex.Controls.UserControls.GarvanexImageComboBox _eventType;
        private Garvanex.Controls.UserControls.GarvanexIconEditBox _source;
        private Garvanex.Controls.UserControls.GarvanexTextBox _title;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _scheduled;
        private Garvanex.Controls.UserControls.GarvanexTextBox _interval;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel _scheduledTable;
        private Garvanex.Controls.UserControls.GarvanexLine _line2;
        private Garvanex.Controls.Layouts.GarvanexTableLayoutPanel tableLayoutPanel1;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _leftFlowLayout;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _addProfileButton;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _editProfileButton;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _rightFlowLayout;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _removeProfileButton;
        private Garvanex.Controls.Controls.GarvanexScrollableControl Scrollable;
        private Garvanex.Controls.UserControls.GarvanexCheckBox _periodical;
        private Garvanex.Controls.UserControls.GarvanexTableHeaderControl garvanexTableHeaderControl1;
        private Garvanex.Controls.UserControls.GarvanexBorder garvanexBorder1;
        private Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl _grid;
        private Garvanex.Controls.Grids.CustomGrid.GarvanexGridView _gridView;
        private Garvanex.Controls.Grids.CustomGrid.GarvanexGridView garvanexGridView1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledEventDetailView));
            this.Panel = new Garvanex.Controls.Controls.GarvanexPanel();
            this.Table = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._eventType = new Garvanex.Controls.UserControls.GarvanexImageComboBox();
            this._source = new Garvanex.Controls.UserControls.GarvanexIconEditBox();
            this._title = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._periodical = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._scheduled = new Garvanex.Controls.UserControls.GarvanexCheckBox();
            this._interval = new Garvanex.Controls.UserControls.GarvanexTextBox();
            this._scheduledTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._line2 = new Garvanex.Controls.UserControls.GarvanexLine();
            this.tableLayoutPanel1 = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._leftFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._addProfileButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._editProfileButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._rightFlowLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._removeProfileButton = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this.Scrollable = new Garvanex.Controls.Controls.GarvanexScrollableControl();
            this.garvanexTableHeaderControl1 = new Garvanex.Controls.UserControls.GarvanexTableHeaderControl();
            this.garvanexBorder1 = new Garvanex.Controls.UserControls.GarvanexBorder();
            this._grid = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl();
            this._gridView = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridView();
            this.garvanexGridView1 = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridView();
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).BeginInit();
            this.Panel.SuspendLayout();
            this.Table.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodical.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._scheduled.CheckEditProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._interval.TextEditProperties)).BeginInit();
            this._scheduledTable.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this._leftFlowLayout.SuspendLayout();
            this._rightFlowLayout.SuspendLayout();
            this.Scrollable.SuspendLayout();
            this.garvanexBorder1.Panel.SuspendLayout();
            this.garvanexBorder1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // Panel
            // 
            resources.ApplyResources(this.Panel, "Panel");
            this.Panel.BindMinimumSizeToParent = true;
            this.Panel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.Panel.ContentImageOffset = new System.Drawing.Point(0, 0);
            this.Panel.Controls.Add(this.Table);
            this.Panel.Name = "Panel";
            // 
            // Table
            // 
            resources.ApplyResources(this.Table, "Table");
            this.Table.Controls.Add(this._periodical, 0, 3);
            this.Table.Controls.Add(this._eventType, 0, 0);
            this.Table.Controls.Add(this._scheduled, 0, 5);
            this.Table.Controls.Add(this._source, 0, 2);
            this.Table.Controls.Add(this._title, 0, 1);
            this.Table.Controls.Add(this._scheduledTable, 0, 6);
            this.Table.Controls.Add(this._interval, 0, 4);
            this.Table.Name = "Table";
            // 
            // _eventType
            // 
            resources.ApplyResources(this._eventType, "_eventType");
            this._eventType.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._eventType.Name = "_eventType";
            // 
            // _source
            // 
            resources.ApplyResources(this._source, "_source");
            this._source.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._source.IconTextEditButtonMaximumSize = new System.Drawing.Size(0, 0);
            this._source.IconTextEditProperties.Image = null;
            this._source.IconTextEditProperties.ImageHorizontalAlignment = Garvanex.Controls.Editors.CustomIconTextEdit.ImageHorizontalAlignment.Left;
            this._source.IconTextEditProperties.ReadOnly = true;
            this._source.IsButtonVisible = true;
            this._source.Name = "_source";
            // 
            // _title
            // 
            resources.ApplyResources(this._title, "_title");
            this._title.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._title.Name = "_title";
            // 
            // _periodical
            // 
            resources.ApplyResources(this._periodical, "_periodical");
            this._periodical.Checked = false;
            this._periodical.CheckEditProperties.Caption = resources.GetString("_periodical.CheckEditProperties.Caption");
            this._periodical.CheckEditProperties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._periodical.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._periodical.IsDescriptionVisible = true;
            this._periodical.Name = "_periodical";
            // 
            // _scheduled
            // 
            resources.ApplyResources(this._scheduled, "_scheduled");
            this._scheduled.Checked = false;
            this._scheduled.CheckEditProperties.Caption = resources.GetString("_scheduled.CheckEditProperties.Caption");
            this._scheduled.CheckEditProperties.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._scheduled.CheckStyle = ((DevExpress.XtraEditors.Controls.CheckStyles)(-1));
            this._scheduled.IsDescriptionVisible = true;
            this._scheduled.Name = "_scheduled";
            // 
            // _interval
            // 
            resources.ApplyResources(this._interval, "_interval");
            this._interval.EditMaximumSize = new System.Drawing.Size(380, 0);
            this._interval.Name = "_interval";
            this._interval.TextEditProperties.AutoHeight = ((bool)(resources.GetObject("_interval.TextEditProperties.AutoHeight")));
            // 
            // _scheduledTable
            // 
            resources.ApplyResources(this._scheduledTable, "_scheduledTable");
            this._scheduledTable.Controls.Add(this._line2, 0, 4);
            this._scheduledTable.Controls.Add(this.tableLayoutPanel1, 0, 3);
            this._scheduledTable.Controls.Add(this.garvanexTableHeaderControl1, 0, 0);
            this._scheduledTable.Controls.Add(this.garvanexBorder1, 0, 1);
            this._scheduledTable.Name = "_scheduledTable";
            // 
            // _line2
            // 
            resources.ApplyResources(this._line2, "_line2");
            this._line2.LineWidth = 1;
            this._line2.Name = "_line2";
            this._line2.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this._leftFlowLayout, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this._rightFlowLayout, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // _leftFlowLayout
            // 
            resources.ApplyResources(this._leftFlowLayout, "_leftFlowLayout");
            this._leftFlowLayout.Controls.Add(this._addProfileButton);
            this._leftFlowLayout.Controls.Add(this._editProfileButton);
            this._leftFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonBar;
            this._leftFlowLayout.Name = "_leftFlowLayout";
            // 
            // _addProfileButton
            // 
            resources.ApplyResources(this._addProfileButton, "_addProfileButton");
            this._addProfileButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GridButton;
            this._addProfileButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GridButton;
            this._addProfileButton.Name = "_addProfileButton";
            this._addProfileButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _editProfileButton
            // 
            resources.ApplyResources(this._editProfileButton, "_editProfileButton");
            this._editProfileButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GridButton;
            this._editProfileButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GridButton;
            this._editProfileButton.Name = "_editProfileButton";
            this._editProfileButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // _rightFlowLayout
            // 
            resources.ApplyResources(this._rightFlowLayout, "_rightFlowLayout");
            this._rightFlowLayout.Controls.Add(this._removeProfileButton);
            this._rightFlowLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ButtonBar;
            this._rightFlowLayout.Name = "_rightFlowLayout";
            // 
            // _removeProfileButton
            // 
            resources.ApplyResources(this._removeProfileButton, "_removeProfileButton");
            this._removeProfileButton.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.GridButton;
            this._removeProfileButton.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.GridButton;
            this._removeProfileButton.Name = "_removeProfileButton";
            this._removeProfileButton.ShowFocusRectangle = DevExpress.Utils.DefaultBoolean.True;
            // 
            // Scrollable
            // 
            this.Scrollable.Controls.Add(this.Panel);
            resources.ApplyResources(this.Scrollable, "Scrollable");
            this.Scrollable.Name = "Scrollable";
            this.Scrollable.TabStop = false;
            // 
            // garvanexTableHeaderControl1
            // 
            resources.ApplyResources(this.garvanexTableHeaderControl1, "garvanexTableHeaderControl1");
            resources.ApplyResources(this.garvanexTableHeaderControl1.ControlPanel, "garvanexTableHeaderControl1.Panel");
            this.garvanexTableHeaderControl1.ControlPanel.Name = "Panel";
            this.garvanexTableHeaderControl1.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.TableHeader;
            this.garvanexTableHeaderControl1.IsButtonPanelVisible = false;
            this.garvanexTableHeaderControl1.IsFormHeader = false;
            this.garvanexTableHeaderControl1.LineVisiblity = false;
            this.garvanexTableHeaderControl1.Name = "garvanexTableHeaderControl1";
            // 
            // garvanexBorder1
            // 
            this.garvanexBorder1.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("garvanexBorder1.Appearance.BackColor")));
            this.garvanexBorder1.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.garvanexBorder1, "garvanexBorder1");
            this.garvanexBorder1.Borders = Garvanex.Controls.UserControls.Borders.Left | Garvanex.Controls.UserControls.Borders.Right;
            this.garvanexBorder1.Name = "garvanexBorder1";
            // 
            // garvanexBorder1.Panel
            // 
            this.garvanexBorder1.Panel.BackColor = System.Drawing.Color.Transparent;
            this.garvanexBorder1.Panel.Controls.Add(this._grid);
            resources.ApplyResources(this.garvanexBorder1.Panel, "garvanexBorder1.Panel");
            this.garvanexBorder1.Panel.Name = "Panel";
            // 
            // _grid
            // 
            this._grid.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._grid, "_grid");
            this._grid.MainView = this._gridView;
            this._grid.Name = "_grid";
            this._grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView,
            this.garvanexGridView1});
            // 
            // _gridView
            // 
            this._gridView.AllowGroupSelectionWhenNoChildrenSelected = false;
            this._gridView.GridControl = this._grid;
            this._gridView.HotTrackBackColor = System.Drawing.Color.Empty;
            this._gridView.IsGroupHotTrackEnabled = true;
            this._gridView.IsHotTrackEnabled = true;
            this._gridView.MinRowHeight = 0;
            this._gridView.Name = "_gridView";
            // 
            // garvanexGridView1
            // 
            this.garvanexGridView1.AllowGroupSelectionWhenNoChildrenSelected = false;
            this.garvanexGridView1.GridControl = this._grid;
            this.garvanexGridView1.HotTrackBackColor = System.Drawing.Color.Empty;
            this.garvanexGridView1.IsGroupHotTrackEnabled = true;
            this.garvanexGridView1.IsHotTrackEnabled = true;
            this.garvanexGridView1.MinRowHeight = 0;
            this.garvanexGridView1.Name = "garvanexGridView1";
            // 
            // ScheduledEventDetailView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Scrollable);
            this.Name = "ScheduledEventDetailView";
            ((System.ComponentModel.ISupportInitialize)(this.Panel)).EndInit();
            this.Panel.ResumeLayout(false);
            this.Panel.PerformLayout();
            this.Table.ResumeLayout(false);
            this.Table.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._source.IconTextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._title.TextEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._periodical.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._scheduled.CheckEditProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._interval.TextEditProperties)).EndInit();
            this._scheduledTable.ResumeLayout(false);
            this._scheduledTable.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this._leftFlowLayout.ResumeLayout(false);
            this._leftFlowLayout.PerformLayout();
            this._rightFlowLayout.ResumeLayout(false);
            this._rightFlowLayout.PerformLayout();
            this.Scrollable.ResumeLayout(false);
            this.Scrollable.PerformLayout();
            this.garvanexBorder1.Panel.ResumeLayout(false);
            this.garvanexBorder1.ResumeLayout(false);
            this.garvanexBorder1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.garvanexGridView1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
