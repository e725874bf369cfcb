/*
 * Read-only single-select grid of device-group migrations. After the designer code sets the
 * appearance and turns off editing, filtering, grouping and column moving, the constructor adds
 * four columns: icon, title, migration action and selection checkbox.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Grids;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Migration.Properties;
using Garvanex.Views;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views.DeviceGroups
{
    public class DeviceGroupTableView: TableView
    {
        #region Construction

        public DeviceGroupTableView()
        {
            InitializeComponent();

            _gridView.DefaultUi();
            // Together with SingleSelect below, the selection follows the focused row only.
            _gridView.IsSelectionRestrictedToFocused = true;

            // Icon column, 30 pixels wide and fixed, drawing ImageType as HTML with the 16-pixel
            // image collection; it cannot be searched or sorted.
            GridViewBinder.AddColumn(c => c.NewColumn(GridColumnType.Image, null, 30, (DeviceGroupMigration x) => x.ImageType)
                .FormatWith(FormaterCollection.ImageTypeToHtmlStringFormatter).AllowHtmlDraw(ImageStore16.ImageCollection).SetFixedWidth().Search(false).Sort(false))
            .AddColumn(c => c.NewTextColumn((DeviceGroupMigration x) => x.Title))
            .AddColumn(c => c.NewTextColumn(Properties.Resources.DeviceGroupTableView_Action_ColumnCaption, 100, (DeviceGroupMigration x) => x.MigrationAction).FormatWith(FormaterCollection.EnumDisplayNameFormatter))
            .AddColumn(c => c.NewCheckedColumn((DeviceGroupMigration x) => x.IsSelected));

            // Applied after the columns are added, so the caption and width settings also cover
            // them.
            _gridView.SingleSelect().Readonly().ColumnAutoWidth(true).CapitalizeColumnCaptions();
        }

        #endregion

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeviceGroupTableView));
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
            // $this
            // 
            this.Name = "DeviceGroupTableView";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Only Dispose uses this; InitializeComponent never assigns it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #endregion
    }
}
