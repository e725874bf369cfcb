/*
 * Shows a read-only grid of DeviceMigration rows with four columns: an HTML-drawn image, the
 * target model title, the migration action as a formatted enum, and a check-mark column bound to
 * IsSelected. The constructor first runs the designer setup and then builds the columns through
 * GridViewBinder. It then applies grid-wide settings and hooks the check-mark binder's per-row
 * state event. Rows whose IsValid read is false keep their check mark disabled.
 */
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views.Grids;
using DevExpress.Utils;
using DevExpress.XtraGrid.ColumnFilter;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls;
using System;
using System.Windows.Forms;

namespace Garvanex.Migration.Views.Devices
{
    public class DeviceTableView : TableView
    {
        /// <summary>
        /// Captured inside the AddColumn lambda for the IsSelected column, so it is only usable
        /// after that binder chain has run.
        /// </summary>
        private GridCheckMarkColumnBinder _checkMarkColumnBinder;
        public DeviceTableView()
        {
            InitializeComponent();

            _gridView.DefaultUi();
            _gridView.IsSelectionRestrictedToFocused = true;

            // The image column is fixed at 30 and excluded from search and sort, while the model
            // column sorts by display text through the shared string comparer.
            GridViewBinder
                .AddColumn(c => c
                    .NewColumn<DeviceMigration, ImageType>(GridColumnType.Image, null, 30,
                        x => x.ImageType)
                    .FormatWith(UiGlobals.FormaterCollection.ImageTypeToHtmlStringFormatter)
                    .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                    .SetFixedWidth()
                    .Search(false)
                    .Sort(false)
                )
                .AddColumn(c => c
                    .NewColumn<DeviceMigration, string>(Resources.DeviceTableView_Model_ColumnCaption, 200,
                        x => x.TargetModelDisplayTitle)
                    .CompareWith(UiGlobals.Comparers.DefaultStringComparer, DevExpress.XtraGrid.ColumnSortMode.DisplayText)
                )
                .AddColumn(c => c
                    .NewTextColumn<DeviceMigration, MigrationAction>(Resources.DeviceTableView_Action_ColumnCaption, 100,
                        x => x.MigrationAction)
                    .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter)
                )
                .AddColumn(c => _checkMarkColumnBinder = c.NewCheckedColumn<DeviceMigration, bool>(x => x.IsSelected));

            _gridView.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();
            // These two lines read the field assigned in the last AddColumn lambda and must stay
            // after that chain, or they would hit a null binder.
            _checkMarkColumnBinder.DisabledItemDrawMode = DisabledItemDrawMode.Default;
            _checkMarkColumnBinder.RowStateRequested += CheckMarkColumnBinderRowStateRequested;
        }

        void CheckMarkColumnBinderRowStateRequested(object sender, GridCheckMarkColumnBinder.RowStateEventArgs e)
        {
            var row = (DeviceMigration)e.Row;
            // False is passed as the fallback, so a row whose validity cannot be read is treated
            // like an invalid one and its check mark is disabled.
            if(!row.Get(x => x.IsValid, false))
            {
                // Only ever switched off here; valid rows keep whatever state the binder supplied.
                e.IsEnabled = false;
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
            // Runs even when disposing is false, so the base view always gets its own cleanup
            // call.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceTableView));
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
            this._gridView.OptionsView.ShowHorizontalLines = DefaultBoolean.False;
            this._gridView.OptionsView.ShowIndicator = false;
            this._gridView.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            // 
            // _header
            // 
            resources.ApplyResources(this._header, "_header");
            // 
            // DeviceTableView
            // 
            this.Name = "DeviceTableView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


    }
}
