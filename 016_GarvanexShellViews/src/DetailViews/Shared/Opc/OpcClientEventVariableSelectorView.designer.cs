namespace Garvanex.Shell.Views.DetailViews.Shared.Opc
{
    partial class OpcClientEventVariableSelectorView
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
            this._tree = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            this._title = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._opcDataType = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._dataType = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._units = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._accessRights = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._quality = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._description = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._value = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._header = new Garvanex.Controls.UserControls.GarvanexTableHeaderControl();
            this._footer = new Garvanex.Controls.Controls.DialogViewFooterControl();
            ((System.ComponentModel.ISupportInitialize)(this._tree)).BeginInit();
            this._footer.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tree
            // 
            this._tree.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Empty.Options.UseBackColor = true;
            this._tree.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.Appearance.FocusedRow.Options.UseBackColor = true;
            this._tree.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._tree.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Gray;
            this._tree.Appearance.HeaderPanel.Options.UseFont = true;
            this._tree.Appearance.HeaderPanel.Options.UseForeColor = true;
            this._tree.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this._tree.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this._tree.Appearance.Row.Options.UseBackColor = true;
            this._tree.Appearance.Row.Options.UseFont = true;
            this._tree.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(236)))), ((int)(((byte)(215)))));
            this._tree.Appearance.SelectedRow.Options.UseBackColor = true;
            this._tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this._title,
            this._opcDataType,
            this._dataType,
            this._units,
            this._accessRights,
            this._quality,
            this._value,
            this._description});
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.HotTrackBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.KeyFieldName = "Id";
            this._tree.Location = new System.Drawing.Point(0, 51);
            this._tree.Name = "_tree";
            this._tree.OptionsBehavior.AllowCopyToClipboard = false;
            this._tree.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this._tree.OptionsBehavior.AutoPopulateColumns = false;
            this._tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._tree.OptionsBehavior.Editable = false;
            this._tree.OptionsBehavior.PopulateServiceColumns = true;
            this._tree.OptionsBehavior.ReadOnly = true;
            this._tree.OptionsCustomization.AllowBandMoving = false;
            this._tree.OptionsCustomization.AllowColumnMoving = false;
            this._tree.OptionsCustomization.AllowQuickHideColumns = false;
            this._tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this._tree.OptionsFilter.AllowFilterEditor = false;
            this._tree.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this._tree.OptionsLayout.AddNewColumns = false;
            this._tree.OptionsMenu.EnableColumnMenu = false;
            this._tree.OptionsMenu.EnableFooterMenu = false;
            this._tree.OptionsMenu.ShowAutoFilterRowItem = false;
            this._tree.OptionsNavigation.AutoMoveRowFocus = true;
            this._tree.OptionsNavigation.UseTabKey = true;
            this._tree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._tree.OptionsView.AllowGlyphSkinning = true;
            this._tree.OptionsView.AllowHtmlDrawHeaders = true;
            this._tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this._tree.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this._tree.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this._tree.OptionsView.ShowHorzLines = false;
            this._tree.OptionsView.ShowIndicator = false;
            this._tree.OptionsView.ShowVertLines = false;
            this._tree.ParentFieldName = "ParentId";
            this._tree.PreviewFieldName = "Preview";
            this._tree.RowHeight = 32;
            this._tree.Size = new System.Drawing.Size(635, 320);
            this._tree.TabIndex = 0;
            // 
            // _title
            // 
            this._title.AppearanceCell.Options.UseTextOptions = true;
            this._title.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._title.AppearanceHeader.Options.UseTextOptions = true;
            this._title.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._title.Caption = "NAME";
            this._title.FieldName = "Title";
            this._title.MinWidth = 32;
            this._title.Name = "_title";
            this._title.Visible = true;
            this._title.VisibleIndex = 0;
            this._title.Width = 200;
            // 
            // _opcDataType
            // 
            this._opcDataType.AppearanceCell.Options.UseTextOptions = true;
            this._opcDataType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._opcDataType.AppearanceHeader.Options.UseTextOptions = true;
            this._opcDataType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._opcDataType.Caption = "OPC DATA TYPE";
            this._opcDataType.FieldName = "OpcDataType";
            this._opcDataType.Name = "_opcDataType";
            this._opcDataType.Visible = true;
            this._opcDataType.VisibleIndex = 1;
            // 
            // _dataType
            // 
            this._dataType.AppearanceCell.Options.UseTextOptions = true;
            this._dataType.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._dataType.AppearanceHeader.Options.UseTextOptions = true;
            this._dataType.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._dataType.Caption = "DATA TYPE";
            this._dataType.FieldName = "DataType";
            this._dataType.Name = "_dataType";
            this._dataType.Visible = true;
            this._dataType.VisibleIndex = 2;
            // 
            // _units
            // 
            this._units.AppearanceCell.Options.UseTextOptions = true;
            this._units.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._units.AppearanceHeader.Options.UseTextOptions = true;
            this._units.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._units.Caption = "UNITS";
            this._units.FieldName = "Units";
            this._units.Name = "_units";
            this._units.Visible = true;
            this._units.VisibleIndex = 3;
            // 
            // _accessRights
            // 
            this._accessRights.AppearanceCell.Options.UseTextOptions = true;
            this._accessRights.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._accessRights.AppearanceHeader.Options.UseTextOptions = true;
            this._accessRights.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._accessRights.Caption = "ACCESS RIGHTS";
            this._accessRights.FieldName = "AccessRights";
            this._accessRights.Name = "_accessRights";
            this._accessRights.Visible = true;
            this._accessRights.VisibleIndex = 4;
            // 
            // _quality
            // 
            this._quality.AppearanceCell.Options.UseTextOptions = true;
            this._quality.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._quality.AppearanceHeader.Options.UseTextOptions = true;
            this._quality.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._quality.Caption = "QUALITY";
            this._quality.FieldName = "Quality";
            this._quality.Name = "_quality";
            this._quality.Visible = true;
            this._quality.VisibleIndex = 5;
            // 
            // _description
            // 
            this._description.AppearanceCell.Options.UseTextOptions = true;
            this._description.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._description.AppearanceHeader.Options.UseTextOptions = true;
            this._description.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._description.Caption = "DESCRIPTION";
            this._description.FieldName = "Description";
            this._description.Name = "_description";
            this._description.Visible = true;
            this._description.VisibleIndex = 6;
            // 
            // _value
            // 
            this._value.AppearanceCell.Options.UseTextOptions = true;
            this._value.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this._value.AppearanceHeader.Options.UseTextOptions = true;
            this._value.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._value.Caption = "VALUE";
            this._value.FieldName = "Value";
            this._value.Name = "_value";
            this._value.Visible = true;
            this._value.VisibleIndex = 7;
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // _header.ControlPanel
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this._header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.HeaderAndLine;
            this._header.IsButtonPanelVisible = false;
            this._header.IsFormHeader = false;
            this._header.LineVisiblity = true;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(635, 51);
            this._header.TabIndex = 1;
            this._header.Text = "OPC nodes";
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 371);
            this._footer.Name = "_footer";
            // 
            // _footer.Panel
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.WhiteSmoke;
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(635, 60);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(635, 61);
            this._footer.TabIndex = 2;
            // 
            // OpcClientEventVariableSelectorView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._tree);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "OpcClientEventVariableSelectorView";
            this.Size = new System.Drawing.Size(635, 432);
            ((System.ComponentModel.ISupportInitialize)(this._tree)).EndInit();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2 _tree;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _title;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _opcDataType;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _accessRights;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _quality;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _units;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _description;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _dataType;
        private Garvanex.Controls.UserControls.GarvanexTableHeaderControl _header;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _value;
        private Garvanex.Controls.Controls.DialogViewFooterControl _footer;
    }
}
