namespace Garvanex.Controls.Controls
{
    using Garvanex.Controls.Grids.CustomTreeList;
    using DevExpress.XtraTreeList.Columns;

    partial class GarvanexComponentTree
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private GarvanexTreeList _garvanexTreeList;
        private TreeListColumn _textColumn;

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
            _garvanexTreeList = new GarvanexTreeList();
            _textColumn = new TreeListColumn();
            ((System.ComponentModel.ISupportInitialize)(_garvanexTreeList)).BeginInit();
            SuspendLayout();
            // 
            // _garvanexTreeList
            // 
            _garvanexTreeList.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            _garvanexTreeList.Columns.AddRange(new[] { _textColumn });
            _garvanexTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            _garvanexTreeList.KeyFieldName = "Id";
            _garvanexTreeList.Location = new System.Drawing.Point(0, 0);
            _garvanexTreeList.Margin = new System.Windows.Forms.Padding(0);
            _garvanexTreeList.Name = "GarvanexTreeListView";
            _garvanexTreeList.OptionsBehavior.AllowCopyToClipboard = false;
            _garvanexTreeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            _garvanexTreeList.OptionsBehavior.AutoPopulateColumns = false;
            _garvanexTreeList.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            _garvanexTreeList.OptionsBehavior.Editable = false;
            _garvanexTreeList.OptionsBehavior.PopulateServiceColumns = true;
            _garvanexTreeList.OptionsBehavior.ReadOnly = true;
            _garvanexTreeList.OptionsCustomization.AllowBandMoving = false;
            _garvanexTreeList.OptionsCustomization.AllowBandResizing = false;
            _garvanexTreeList.OptionsCustomization.AllowColumnMoving = false;
            _garvanexTreeList.OptionsCustomization.AllowColumnResizing = false;
            _garvanexTreeList.OptionsCustomization.AllowQuickHideColumns = false;
            _garvanexTreeList.OptionsCustomization.ShowBandsInCustomizationForm = false;
            _garvanexTreeList.OptionsFilter.AllowFilterEditor = false;
            _garvanexTreeList.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            _garvanexTreeList.OptionsLayout.AddNewColumns = false;
            _garvanexTreeList.OptionsMenu.EnableColumnMenu = false;
            _garvanexTreeList.OptionsMenu.EnableFooterMenu = false;
            _garvanexTreeList.OptionsMenu.ShowAutoFilterRowItem = false;
            _garvanexTreeList.OptionsNavigation.AutoMoveRowFocus = true;
            _garvanexTreeList.OptionsNavigation.UseTabKey = true;
            _garvanexTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            _garvanexTreeList.OptionsSelection.EnableAppearanceFocusedRow = false;
            _garvanexTreeList.OptionsView.AllowGlyphSkinning = true;
            _garvanexTreeList.OptionsView.AllowHtmlDrawHeaders = true;
            _garvanexTreeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            _garvanexTreeList.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            _garvanexTreeList.OptionsView.ShowCheckBoxes = true;
            _garvanexTreeList.OptionsView.ShowColumns = false;
            _garvanexTreeList.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            _garvanexTreeList.OptionsView.ShowHorzLines = false;
            _garvanexTreeList.OptionsView.ShowIndicator = false;
            _garvanexTreeList.OptionsView.ShowVertLines = false;
            _garvanexTreeList.ParentFieldName = "ParentId";
            _garvanexTreeList.PreviewFieldName = "Preview";
            _garvanexTreeList.Size = new System.Drawing.Size(401, 288);
            _garvanexTreeList.TabIndex = 0;
            // 
            // _textColumn
            // 
            _textColumn.Caption = "Text";
            _textColumn.FieldName = "Text";
            _textColumn.MinWidth = 32;
            _textColumn.Name = "_textColumn";
            _textColumn.Visible = true;
            _textColumn.VisibleIndex = 0;
            // 
            // GarvanexComponentTree
            // 
            Appearance.BackColor = System.Drawing.SystemColors.Control;
            Appearance.Options.UseBackColor = true;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_garvanexTreeList);
            Name = "GarvanexComponentTree";
            Size = new System.Drawing.Size(401, 288);
            ((System.ComponentModel.ISupportInitialize)(_garvanexTreeList)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
