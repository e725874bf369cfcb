/*
 * Shows storage directories as a read-only, single-select grid of DirectoriesTableItem rows, with
 * delete, move up, move down and a "New" drop-down for local or shared directories. The
 * constructor first builds the controls, then declares the columns through GridViewBinder and
 * turns sorting off. BindViewModel connects the grid and buttons to a DirectoriesTableViewModel,
 * and UnbindViewModel detaches them again. A RowStyle handler greys out rows whose directory
 * belongs to the disabled storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CentralServer;
using Garvanex.Controls;
using Garvanex.Controls.Buttons;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Shell.Views.DetailViews.Storage
{
    public class DirectoriesTableView : GarvanexXtraView
    {
        #region Components

        protected readonly GridViewBinder GridViewBinder;
        protected readonly GridViewHandler GridViewHandler;
        private IContainer components = null;

        #endregion

        #region Controls

        protected GarvanexGridControl _grid;
        protected GarvanexGridView _gridView;
        protected GarvanexTableLayoutPanel _topTable;
        protected GarvanexFlowLayoutPanel _rightActionLayout;
        protected GarvanexIconButton _delete;
        protected GarvanexFlowLayoutPanel _leftActionLayout;
        protected GarvanexLabel _caption;
        protected GarvanexLine garvanexLine1;
        private GarvanexLine garvanexLine2;
        private GarvanexTableLayoutPanel _rightTable;
        private GarvanexSimpleButton _up;
        private GarvanexSimpleButton _down;
        private GarvanexDropDownButton _new;

        #endregion

        /// <summary>
        /// Standard constructor that initializes the UI.
        /// </summary>
        public DirectoriesTableView()
        {
            // This must run first, because it creates _gridView and every other control that the
            // following lines configure.
            InitializeComponent();

            _gridView.DefaultUi();

            // Quota is shown in bytes: QuotaSpace 10 becomes 10 * 1048576 = 10485760 before
            // BytesFormatter formats it. The icon column shows the server storage image only when
            // StorageId >= 0, and ImageType.None otherwise. The row visibility delegate reads
            // IsVisible, which returns true for every DirectoriesTableItem.
            GridViewBinder = new GridViewBinder(_gridView)
                .SetRowVisibility(x => ((DirectoriesTableItem)x).IsVisible)
                .AddColumn(c => c.NewFillerColumn(0, "_dummy"))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, int>(null, 30, x => x.Directory.PriorityIndex))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, string>(Resources.DirectoriesTableView_PathColumn_Caption, 200, x => x.Directory.Path))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, ImageType>(GridColumnType.SimpleHtmlText, null, 30, p => p.ServerStorageImageType).FormatWith(Globals.Formatters.ImageTypeToHtmlStringFormatter).AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection).SetFixedWidth().Search(false).Sort(false))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, int>(GridColumnType.Auto, "Storage", 100, x => x.Directory.StorageId).AlignText(DevExpress.Utils.HorzAlignment.Near).FormatWith(Globals.Formatters.ServerStorageDisplayNameFormatter))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, long>(Resources.DirectoriesTableView_QuotaColumn_Caption, 100, x => x.Quota).FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, long?>(Resources.DirectoriesTableView_FreeSpaceColumn_Caption, 100, x => x.FreeSpace).FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near))
                .AddColumn(c => c.NewColumn<DirectoriesTableItem, long?>(Resources.DirectoriesTableView_TotalSizeColumn_Caption, 100, x => x.TotalSpace).FormatWith(Globals.Formatters.BytesFormatter).AlignText(DevExpress.Utils.HorzAlignment.Near));
         

            _gridView.SingleSelect().Readonly().CapitalizeColumnCaptions();
            // With sorting cleared and header sorting disallowed, rows appear in the order of the
            // bound Items list. The priority index is shown only as a column.
            _gridView.ClearSorting();
            _gridView.OptionsCustomization.AllowSort = false;

            GridViewHandler = new GridViewHandler(_gridView);
            // The handler greys out rows on the disabled storage. It is attached after the columns
            // exist so styling applies to the configured view.
            _gridView.RowStyle += _gridView_RowStyle;
        }

        public DirectoriesTableViewModel DirectoriesTableViewModel
        {
            // The cast assumes a DirectoriesTableViewModel is bound. Reading this before binding,
            // or with another view model type, fails.
            get { return (DirectoriesTableViewModel)ViewModel; }
        }

        /// <summary>
        /// Establishes all of the UI bindings when the view model is bound.
        /// </summary>
        protected override void BindViewModel()
        {
            GridViewHandler.DataSource = DirectoriesTableViewModel;

            // These buttons use BindingOptions.Enabled, so each stays visible and its command
            // controls only whether it can be clicked.
            ControlBindings.AddCommandBinding(_delete, DirectoriesTableViewModel.DeleteCommand, BindingOptions.Enabled);
            ControlBindings.AddCommandBinding(_up, DirectoriesTableViewModel.MoveUpCommand, BindingOptions.Enabled);
            ControlBindings.AddCommandBinding(_down, DirectoriesTableViewModel.MoveDownCommand, BindingOptions.Enabled);

            // The two creation entries bind with BindingOptions.Visible instead, so each command
            // controls whether its entry appears in the "New" drop-down.
            var actions = new List<UserAction>
            {
                new UserAction(DirectoriesTableViewModel.CreateLocalDirectoryCommand){Text = "New local directory", BindingOption = BindingOptions.Visible},
                new UserAction(DirectoriesTableViewModel.CreateSharedDirectoryCommand){Text = "New shared directory", BindingOption = BindingOptions.Visible},
            };
            var itHandler = new UserActionGroupHandler2(ControlBindings, _new, actions) { Text = "New" };
            // The handler is registered with ControlBindings, so the Clear call in UnbindViewModel
            // removes it together with the command bindings.
            ControlBindings.Register(itHandler);       
     
            // The grid gets its rows last, after the handler and command bindings are in place.
            _grid.DataSource = DirectoriesTableViewModel.Items;
        }

        /// <summary>
        /// Clears all of the UI bindings when the view model is unbound.
        /// </summary>
        protected override void UnbindViewModel()
        {
            // Both data sources are detached before the bindings are cleared, so the grid holds no
            // reference to the old view model.
            GridViewHandler.DataSource = null;
            _grid.DataSource = null;
            ControlBindings.Clear();
        }

        private void _gridView_RowStyle(object sender, RowStyleEventArgs e)
        {
            // GetRow can return something other than a DirectoriesTableItem, for example for a
            // handle without a data row. The as-cast and null check skip such rows.
            var item = _gridView.GetRow(e.RowHandle) as DirectoriesTableItem;
            if (item != null)
            {
                if (item.Directory.StorageId == SystemId.DisabledStorageId)
                {
                    e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
                    // HighPriority lets the grey text override other row appearances, such as
                    // selection highlighting.
                    e.HighPriority = true;
                }
            }
        }

        #region Autogenerated

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here. The child controls are released
            // through base.Dispose.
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DirectoriesTableView));
            this._grid = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridControl();
            this._gridView = new Garvanex.Controls.Grids.CustomGrid.GarvanexGridView();
            this._topTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._rightActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._delete = new Garvanex.Controls.Controls.GarvanexIconButton();
            this._leftActionLayout = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._new = new Garvanex.Controls.Controls.GarvanexDropDownButton();
            this._caption = new Garvanex.Controls.Controls.GarvanexLabel();
            this.garvanexLine1 = new Garvanex.Controls.UserControls.GarvanexLine();
            this.garvanexLine2 = new Garvanex.Controls.UserControls.GarvanexLine();
            this._rightTable = new Garvanex.Controls.Layouts.GarvanexTableLayoutPanel();
            this._up = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._down = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this._grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).BeginInit();
            this._topTable.SuspendLayout();
            this._rightActionLayout.SuspendLayout();
            this._leftActionLayout.SuspendLayout();
            this._rightTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // _grid
            // 
            this._grid.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._grid, "_grid");
            this._grid.MainView = this._gridView;
            this._grid.Name = "_grid";
            this._grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._gridView});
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
            // _topTable
            // 
            resources.ApplyResources(this._topTable, "_topTable");
            this._topTable.Controls.Add(this._rightActionLayout, 2, 0);
            this._topTable.Controls.Add(this._leftActionLayout, 0, 0);
            this._topTable.Name = "_topTable";
            // 
            // _rightActionLayout
            // 
            resources.ApplyResources(this._rightActionLayout, "_rightActionLayout");
            this._rightActionLayout.Controls.Add(this._delete);
            this._rightActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
            this._rightActionLayout.Name = "_rightActionLayout";
            // 
            // _delete
            // 
            this._delete.Appearance.DisabledImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.DisabledImage")));
            this._delete.Appearance.HoverImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.HoverImage")));
            this._delete.Appearance.Image = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.Image")));
            this._delete.Appearance.PressedImage = ((System.Drawing.Image)(resources.GetObject("_delete.Appearance.PressedImage")));
            resources.ApplyResources(this._delete, "_delete");
            this._delete.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._delete.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Normal;
            this._delete.DialogResult = System.Windows.Forms.DialogResult.None;
            this._delete.Image = global::Garvanex.Images.icon_16_delete;
            this._delete.ImageAlignToText = DevExpress.XtraEditors.ImageAlignToText.RightCenter;
            this._delete.Inflate = 0;
            this._delete.IsRounded = false;
            this._delete.Name = "_delete";
            // 
            // _leftActionLayout
            // 
            resources.ApplyResources(this._leftActionLayout, "_leftActionLayout");
            this._leftActionLayout.Controls.Add(this._new);
            this._leftActionLayout.Controls.Add(this._caption);
            this._leftActionLayout.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
            this._leftActionLayout.Name = "_leftActionLayout";
            // 
            // _new
            // 
            resources.ApplyResources(this._new, "_new");
            this._new.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._new.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Actions;
            this._new.DropDownArrowStyle = DevExpress.XtraEditors.DropDownArrowStyle.SplitButton;
            this._new.Image = global::Garvanex.Images.icon_16_add;
            this._new.Name = "_new";
            // 
            // _caption
            // 
            resources.ApplyResources(this._caption, "_caption");
            this._caption.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.CaptionLabel;
            this._caption.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Caption;
            this._caption.Name = "_caption";
            // 
            // garvanexLine1
            // 
            resources.ApplyResources(this.garvanexLine1, "garvanexLine1");
            this.garvanexLine1.LineWidth = 1;
            this.garvanexLine1.Name = "garvanexLine1";
            this.garvanexLine1.Orientation = Garvanex.Controls.Editors.Orientation.Horizontal;
            // 
            // garvanexLine2
            // 
            resources.ApplyResources(this.garvanexLine2, "garvanexLine2");
            this.garvanexLine2.LineWidth = 1;
            this.garvanexLine2.Name = "garvanexLine2";
            this.garvanexLine2.Orientation = Garvanex.Controls.Editors.Orientation.Vertical;
            // 
            // _rightTable
            // 
            resources.ApplyResources(this._rightTable, "_rightTable");
            this._rightTable.Controls.Add(this._up, 0, 1);
            this._rightTable.Controls.Add(this._down, 0, 2);
            this._rightTable.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Control;
            this._rightTable.Name = "_rightTable";
            // 
            // _up
            // 
            this._up.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ExceptionButton;
            this._up.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Actions;
            this._up.Image = global::Garvanex.Images.icon_16_move_up;
            this._up.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this._up, "_up");
            this._up.Name = "_up";
            // 
            // _down
            // 
            this._down.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.ExceptionButton;
            this._down.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.Actions;
            this._down.Image = global::Garvanex.Images.icon_16_move_down;
            this._down.ImageLocation = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this._down, "_down");
            this._down.Name = "_down";
            // 
            // DirectoriesTableView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._grid);
            this.Controls.Add(this.garvanexLine2);
            this.Controls.Add(this._rightTable);
            this.Controls.Add(this.garvanexLine1);
            this.Controls.Add(this._topTable);
            this.Name = "DirectoriesTableView";
            ((System.ComponentModel.ISupportInitialize)(this._grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridView)).EndInit();
            this._topTable.ResumeLayout(false);
            this._topTable.PerformLayout();
            this._rightActionLayout.ResumeLayout(false);
            this._rightActionLayout.PerformLayout();
            this._leftActionLayout.ResumeLayout(false);
            this._leftActionLayout.PerformLayout();
            this._rightTable.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        #endregion
    }
}
