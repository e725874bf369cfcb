/*
 * Shows channel migrations in a read-only, single-select grid. The grid has five columns: an image
 * icon, the title, the device title, the migration action and a selection checkbox. The
 * constructor first runs the designer setup and then declares the columns through GridViewBinder.
 * It keeps the device-title column binder so the RowCellStyle handler can find that column. That
 * handler greys the device title when the row's device migration is missing or not selected, which
 * shows that the channel's device is not part of the migration.
 */
namespace Garvanex.Migration.Views.Channels
{
    using System.ComponentModel;
    using System.Drawing;
    using Garvanex.Controls;
    using Garvanex.Controls.Grids.Heplers;
    using static Garvanex.Controls.UiGlobals;
    using Garvanex.Infrastructure.Bindings;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Migration.Migrations;
    using Garvanex.Migration.Properties;
    using Garvanex.Views.Grids;
    using DevExpress.Utils;
    using DevExpress.XtraGrid.Views.Grid;

    public class ChannelTableView : TableView
    {
        #region Data

        /// <summary>
        /// Saved while the columns are built, so the cell style handler can compare each cell's
        /// column with the device title column.
        /// </summary>
        private GridColumnBinder _deviceTitleBinder;
        private IContainer components;

        #endregion


        #region Initialization

        public ChannelTableView() : base()
        {
            this.InitializeComponent();

            this._gridView.DefaultUi();

            // Selection is limited to the focused row.
            this._gridView.IsSelectionRestrictedToFocused = true;

            // The image column is 30 wide and fixed, and it is excluded from search and sorting.
            // The device title column is 200 wide and sorts with the default string comparer. The
            // action column is 100 wide and shows enum display names.
            this.GridViewBinder
                .AddColumn(binder => binder.NewColumn<ChannelMigration, ImageType>(GridColumnType.Image, null, 30, x => x.ImageType)
                                .FormatWith(FormaterCollection.ImageTypeToHtmlStringFormatter)
                                .AllowHtmlDraw(ImageStore16.ImageCollection)
                                .SetFixedWidth()
                                .Search(false)
                                .Sort(false))
                .AddColumn(binder => binder.NewColumn<ChannelMigration, string>(Resources.ChannelTableView_Title_ColumnCaption,
                                0,
                                x => x.Title))
                .AddColumn(binder => this._deviceTitleBinder =
                                    binder.NewColumn<ChannelMigration, string>(Resources.ChannelTableView_DeviceTitle_ColumnCaption,
                                            200,
                                            x => x.DeviceTitle)
                                        .CompareWith(Comparers.DefaultStringComparer))
                .AddColumn(binder => binder.NewColumn<ChannelMigration, MigrationAction>(Resources.ChannelTableView_Action_ColumnCaption,
                                100,
                                x => x.MigrationAction)
                                .FormatWith(FormaterCollection.EnumDisplayNameFormatter))
                .AddColumn(binder => binder.NewCheckedColumn<ChannelMigration, bool>(x => x.IsSelected));

            this._gridView
                .SingleSelect()
                .Readonly()
                .ColumnAutoWidth(true)
                .CapitalizeColumnCaptions();

            // Hooks the handler after the columns exist, because the handler reads
            // _deviceTitleBinder.
            this._gridView.RowCellStyle += this._gridView_RowCellStyle;
        }

        private void _gridView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Only cells in the device title column are restyled.
            if (e.Column == this._deviceTitleBinder.GridColumn)
            {
                // The "as" cast gives null for any row that is not a ChannelMigration, and such
                // rows keep their default style.
                var migration = this._gridView.GetRow(e.RowHandle) as ChannelMigration;
                if (migration != null)
                {
                    // A missing DeviceMigration falls back to false, so it is greyed just like an
                    // unselected device.
                    if (!migration.Get(x => x.DeviceMigration, (DeviceMigration)null).Get(x => x.IsSelected, false))
                    {
                        e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                    }
                }
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer container is disposed only on an explicit Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChannelTableView));
            ((ISupportInitialize)(this._grid)).BeginInit();
            ((ISupportInitialize)(this._gridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _grid
            // 
            resources.ApplyResources(this._grid, "_grid");
            // 
            // _gridView
            // 
            this._gridView.Appearance.FocusedRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.FocusedRow.BackColor")));
            this._gridView.Appearance.FocusedRow.Options.UseBackColor = true;
            this._gridView.Appearance.HeaderPanel.Font = ((Font)(resources.GetObject("_gridView.Appearance.HeaderPanel.Font")));
            this._gridView.Appearance.HeaderPanel.ForeColor = ((Color)(resources.GetObject("_gridView.Appearance.HeaderPanel.ForeColor")));
            this._gridView.Appearance.HeaderPanel.Options.UseFont = true;
            this._gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
            this._gridView.Appearance.HideSelectionRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.HideSelectionRow.BackColor")));
            this._gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this._gridView.Appearance.Row.Font = ((Font)(resources.GetObject("_gridView.Appearance.Row.Font")));
            this._gridView.Appearance.Row.Options.UseFont = true;
            this._gridView.Appearance.SelectedRow.BackColor = ((Color)(resources.GetObject("_gridView.Appearance.SelectedRow.BackColor")));
            this._gridView.Appearance.SelectedRow.Options.UseBackColor = true;
            this._gridView.HotTrackBackColor = Color.Empty;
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
            // $this
            // 
            this.Name = "ChannelTableView";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize)(this._grid)).EndInit();
            ((ISupportInitialize)(this._gridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
