/*
 * Shows a read-only grid of PermissionMigration rows with three columns: an HTML-drawn image, the
 * resource title and the verb. The constructor runs the designer setup, builds the columns through
 * GridViewBinder and applies grid-wide settings. It then hooks RowStyle so rows whose resource is
 * not selected are drawn in the disabled text color. Unlike the device view, it has no check-mark
 * column, so the greyed look is its only cue.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views
{
    public class PermissionTableView : TableView
    {
        public PermissionTableView()
        {
            InitializeComponent();

            _gridView.DefaultUi();
            _gridView.IsSelectionRestrictedToFocused = true;
            // Turned on alongside the RowStyle handler, which changes row fore colors.
            _gridView.OptionsView.AllowGlyphSkinning = true;

            GridViewBinder
                .AddColumn(c => c
                    .NewColumn<PermissionMigration, ImageType>(GridColumnType.Image, null, 30,
                        x => x.ImageType)
                    .FormatWith(UiGlobals.FormaterCollection.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false)
                )
                .AddColumn(c => c
                    .NewColumn<PermissionMigration, string>(Resources.PermissionTableView_Title_ColumnCaption, 200,
                        x => x.ResourceTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                )
                .AddColumn(c => c
                    .NewColumn<PermissionMigration, string>(Resources.PermissionTableView_Verb_ColumnCaption, 100,
                        x => x.Verb)
                );

            _gridView.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();

            // Subscribed after the columns exist, because the handler reads each row's bound
            // object.
            _gridView.RowStyle += _gridView_RowStyle;
        }

        void _gridView_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            // The as-cast yields null for a handle that does not map to a PermissionMigration, and
            // the next check then skips styling that row.
            var row = _gridView.GetRow(e.RowHandle) as PermissionMigration;
            if(row != null && !row.IsResourceSelected)
            {
                e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                // High priority lets the grey fore color win over the view's other row
                // appearances, such as the focused and selected colors set in InitializeComponent.
                e.HighPriority = true;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PermissionTableView));
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _grid
            // 
            resources.ApplyResources(this._grid, "_grid");
            // 
            // _gridView
            // 
            this._gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.FocusedRow.BackColor")));
            this._gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this._gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font)(resources.GetObject("_gridView.Appearance.HeaderPanel.Font")));
            this._gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.HeaderPanel.ForeColor")));
            this._gridView.Appearance.HeaderPanel.Options.UseFont = true;
            this._gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this._gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.HideSelectionRow.BackColor")));
            this._gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this._gridView.Appearance.Row.Font = ((System.Drawing.Font)(resources.GetObject("_gridView.Appearance.Row.Font")));
            this._gridView.Appearance.Row.Options.UseFont = true;
            this._gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color)(resources.GetObject("_gridView.Appearance.SelectedRow.BackColor")));
            this._gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this._gridView.HotTrackBackColor = System.Drawing.Color.Empty;
            this._gridView.MinRowHeight = 0;
            this._gridView.OptionsBehavior.Editable = false;
            this._gridView.OptionsBehavior.ReadOnly = true;
            this._gridView.OptionsCustomization.AllowColumnMoving = false;
            this._gridView.OptionsCustomization.AllowFilter = false;
            this._gridView.OptionsCustomization.AllowGroup = false;
            this._gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this._gridView.OptionsDetail.EnableMasterViewMode = false;
            this._gridView.OptionsFilter.AllowFilterEditor = false;
            this._gridView.OptionsFind.AllowFindPanel = false;
            this._gridView.OptionsNavigation.UseTabKey = false;
            this._gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._gridView.OptionsSelection.EnableAppearanceHideSelection = false;
            this._gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
            this._gridView.OptionsView.ShowGroupPanel = false;
            this._gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            this._gridView.OptionsView.ShowIndicator = false;
            this._gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // PermissionTableView
            // 
            this.Name = "PermissionTableView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
