/*
 * Shows migration items in a read-only, single-select grid with a check-box column, action, type,
 * source, target and an image column. The constructor builds the columns through GridViewBinder,
 * applies grid options, then hooks two handlers: RowStyle greys out rows whose item is invalid,
 * and the check-box binder's RowStateRequested disables the box on those rows. BindViewModel lets
 * the base class bind first and then auto-fits the columns.
 */
using System;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls;
using Garvanex.Data.Properties;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation.Generic;
using Garvanex.Views.Grids;
using Resources = Garvanex.Data.Properties.Resources;
using DevExpress.XtraGrid.Views.Grid;

namespace Garvanex.Migration.Views
{
  public class MigrationObjecstGridView : TableView
  {
    public MigrationObjecstGridView()
    {
      InitializeComponent();
      ViewModelType = typeof (MigrationObjectsGridViewModel);

      _gridView.DefaultUi();

      _gridView.IsSelectionRestrictedToFocused = true;

      // The check column's binder is captured into _checkMarkColumnBinder through AssignTo(out
      // ...), which the constructor needs further down to wire the row-state handler.
      GridViewBinder
        .AddColumn(it => it.NewCheckedColumn<MigrationObjectGridItem, Boolean>(x => x.IsSelected)
          .AssignTo(out _checkMarkColumnBinder))
        .AddColumn(it => it.NewTextColumn<MigrationObjectGridItem, MigrationAction?>(Resources.MigrationObjecstGridView_Action_Column, 100,
                                                                                      x => x.MigrationAction)
                        .FormatWith(UiGlobals.FormaterCollection.EnumDisplayNameFormatter))

        .AddColumn(it => it.NewTextColumn<MigrationObjectGridItem, String>(
          Resources.MigrationObjecstGridView_Type_Column,
          200,
          x => x.ObjectTypeName)
                      .CompareWith(UiGlobals.Comparers.DefaultStringComparer))
        .AddColumn(it => it.NewTextColumn<MigrationObjectGridItem, String>(Resources.MigrationObjecstGridView_Source_title_Column,
                                                                            100,
                                                                            x => x.SourceText)
                        .CompareWith(UiGlobals.Comparers.DefaultStringComparer))

        .AddColumn(it => it.NewTextColumn<MigrationObjectGridItem, String>(Resources.MigrationObjecstGridView_Target_title_Column,
                                                                            100,
                                                                            x => x.TargetText).CompareWith(UiGlobals.Comparers.DefaultStringComparer))

        .AddColumn(it => it.NewColumn<MigrationObjectGridItem, ImageType>(
          GridColumnType.Image,
          null, 30, x => x.ImageType)
                      .FormatWith(UiGlobals.FormaterCollection.ImageTypeToHtmlStringFormatter)
                      .AllowHtmlDraw(UiGlobals.ImageStore16.ImageCollection)
                      .SetFixedWidth()
                      .Search(false)
                      .Sort(false));

      _gridView.SingleSelect()
               .Readonly()
               .ColumnAutoWidth(true)
               .CapitalizeColumnCaptions();

      _gridView.RowStyle += _gridView_RowStyle;

      // The binder is only reachable through the out variable set while the columns were built, so
      // hooking is skipped if it was never assigned.
      if(_checkMarkColumnBinder != null)
      {
        _checkMarkColumnBinder.DisabledItemDrawMode = DisabledItemDrawMode.Default;
        _checkMarkColumnBinder.RowStateRequested += CheckMarkColumnBinderRowStateRequested;
      }

    }

    /// <summary>
    /// GetRow is read through "as", so any row object that is not a MigrationObjectGridItem yields
    /// null and keeps its default style.
    /// </summary>
    void _gridView_RowStyle(object sender, RowStyleEventArgs e)
    {
      var item = _gridView.GetRow(e.RowHandle) as MigrationObjectGridItem;

      if(item == null)
        return;

      if(!item.IsValid)
      {
        e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
        // HighPriority lets this row colour take precedence over other appearance settings, so the
        // disabled colour stays visible.
        e.HighPriority = true;
      }
    }

    protected override void BindViewModel()
    {
      base.BindViewModel();

      // AutoFit runs after the base binding so that column widths are measured against the rows
      // just bound.
      _gridView.AutoFit();
    }

    /// <summary>
    /// The row is cast directly, so a row object of any other type throws here instead of being
    /// skipped as in the RowStyle handler.
    /// </summary>
    private void CheckMarkColumnBinderRowStateRequested(object sender,
      GridCheckMarkColumnBinder.RowStateEventArgs e)
    {
      var item = (MigrationObjectGridItem) e.Row;
      // When IsValid reads false, or false is the fallback Get returns, the check box on that row
      // is reported as disabled.
      if(!item.Get(x => x.IsValid, false))
        e.IsEnabled = false;
    }

    #region Designer
    /// <summary>
    /// Disposes the designer-owned container before the base control releases its own resources.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof (MigrationObjecstGridView));
      ((System.ComponentModel.ISupportInitialize) (_grid)).BeginInit();
      ((System.ComponentModel.ISupportInitialize) (_gridView)).BeginInit();
      SuspendLayout();
      // 
      // _grid
      // 
      resources.ApplyResources(_grid, "_grid");
      // 
      // _gridView
      // 
      _gridView.Appearance.FocusedRow.BackColor = ((System.Drawing.Color) (resources.GetObject("_gridView.Appearance.FocusedRow.BackColor")));
      _gridView.Appearance.FocusedRow.Options.UseBackColor = true;
      _gridView.Appearance.HeaderPanel.Font = ((System.Drawing.Font) (resources.GetObject("_gridView.Appearance.HeaderPanel.Font")));
      _gridView.Appearance.HeaderPanel.ForeColor = ((System.Drawing.Color) (resources.GetObject("_gridView.Appearance.HeaderPanel.ForeColor")));
      _gridView.Appearance.HeaderPanel.Options.UseFont = true;
      _gridView.Appearance.HeaderPanel.Options.UseForeColor = true;
      _gridView.Appearance.HideSelectionRow.BackColor = ((System.Drawing.Color) (resources.GetObject("_gridView.Appearance.HideSelectionRow.BackColor")));
      _gridView.Appearance.HideSelectionRow.Options.UseBackColor = true;
      _gridView.Appearance.Row.Font = ((System.Drawing.Font) (resources.GetObject("_gridView.Appearance.Row.Font")));
      _gridView.Appearance.Row.Options.UseFont = true;
      _gridView.Appearance.SelectedRow.BackColor = ((System.Drawing.Color) (resources.GetObject("_gridView.Appearance.SelectedRow.BackColor")));
      _gridView.Appearance.SelectedRow.Options.UseBackColor = true;
      _gridView.OptionsBehavior.Editable = false;
      _gridView.OptionsBehavior.ReadOnly = true;
      _gridView.OptionsCustomization.AllowColumnMoving = false;
      _gridView.OptionsCustomization.AllowFilter = false;
      _gridView.OptionsCustomization.AllowGroup = false;
      _gridView.OptionsCustomization.AllowQuickHideColumns = false;
      _gridView.OptionsDetail.EnableMasterViewMode = false;
      _gridView.OptionsFilter.AllowFilterEditor = false;
      _gridView.OptionsFind.AllowFindPanel = false;
      _gridView.OptionsMenu.EnableFooterMenu = false;
      _gridView.OptionsMenu.EnableGroupPanelMenu = false;
      _gridView.OptionsMenu.ShowSplitItem = false;
      _gridView.OptionsNavigation.UseTabKey = false;
      _gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
      _gridView.OptionsSelection.EnableAppearanceHideSelection = false;
      _gridView.OptionsView.ShowGroupExpandCollapseButtons = false;
      _gridView.OptionsView.ShowGroupPanel = false;
      _gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
      _gridView.OptionsView.ShowIndicator = false;
      _gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
      // 
      // _header
      // 
      _header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.Heading;
      _header.IsButtonPanelVisible = false;
      _header.IsFormHeader = true;
      resources.ApplyResources(_header, "_header");
      // 
      // $this
      // 
      resources.ApplyResources(this, "$this");
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      Name = "MigrationObjecstGridView";
      ((System.ComponentModel.ISupportInitialize) (_grid)).EndInit();
      ((System.ComponentModel.ISupportInitialize) (_gridView)).EndInit();
      ResumeLayout(false);
      PerformLayout();

    }

    /// <summary>
    /// Set while the check column is created in the constructor and used there to subscribe to its
    /// row-state requests.
    /// </summary>
    private GridCheckMarkColumnBinder _checkMarkColumnBinder;
    private System.ComponentModel.IContainer components;
    #endregion
  }
}
