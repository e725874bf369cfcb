using System;
using System.Linq;
using CentralServer;
using Garvanex.Controls.Controls;
using UiGlobals = Garvanex.Controls.UiGlobals;
using Garvanex.Controls.Editors;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using GridControl = DevExpress.XtraGrid.GridControl;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Shell.Views.Common;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
  public partial class PermissionsView : GarvanexXtraView, ISearchable
  {
    #region Fields

    private GridControl _activeGridControl;

    #endregion

    #region Constructors

    public PermissionsView()
    {
      InitializeComponent();

      // Since we are using both lists in the same control, we need to remove multiple selections.
      _assignedResourcesGrid.GridView.SingleSelect();
      _availableResourcesGrid.GridView.SingleSelect();

      // Both grids start hidden. UpdateGridAppearance shows the active one once a grid is entered
      // or the state changes.
      _assignedResourcesGrid.GridView.OptionsSelection.EnableAppearanceHideSelection = true;
      _availableResourcesGrid.GridView.OptionsSelection.EnableAppearanceHideSelection = true;

      ViewModelType = typeof (IPermissionsViewModel);

      _verbsGrid.ClearButton.Click += ClearButton_Click;

      // Bind this control's events to view model specific events.
      ViewModelBinding += PermissionsView_ViewModelBinding;
      ViewModelUnbinding += PermissionsView_ViewModelUnbinding;
    }

    #endregion

    #region Properties

    [UsedImplicitly]
    public string LeftHeadingText
    {
      get { return _leftHeading.Caption; }
      set { _leftHeading.Caption = value; }
    }

    public IPermissionsViewModel PermissionsViewModel
    {
      // The cast throws if the bound view model does not implement IPermissionsViewModel, which
      // ViewModelType requires.
      get { return (IPermissionsViewModel) ViewModel; }
    }

    [UsedImplicitly]
    public string RightHeadingText
    {
      get { return _rightHeading.Caption; }
      set { _rightHeading.Caption = value; }
    }

    #endregion

    #region Methods
    
    /// <summary>
    /// The same criteria filter both resource lists.
    /// </summary>
    public void Search(string criteria)
    {
      _assignedResourcesGrid.GridViewBinder.SetSearchString(criteria);
      _availableResourcesGrid.GridViewBinder.SetSearchString(criteria);
    }

    #endregion

    #region Event Handlers

    /// <summary>
    /// GetNextVisibleRow returns int.MinValue when the focused row is the last one. Clearing all
    /// items can drop the focused resource from this grid. The rows below it then move up one
    /// handle, so the next row's handle minus one is where focus lands.
    /// </summary>
    void _assignedResourcesGrid_ItemDoubleClick(object sender, ResourceGridControl.ItemDoubleClickEventArgs e)
    {
      int nextHandle = _assignedResourcesGrid.GridView.GetNextVisibleRow(_assignedResourcesGrid.GridView.FocusedRowHandle);

      // If no next handle is available we'll use the previous handle offset by one.
      if (nextHandle == int.MinValue)
        nextHandle = _assignedResourcesGrid.GridView.GetPrevVisibleRow(_assignedResourcesGrid.GridView.FocusedRowHandle);
      else
        nextHandle--; // We are not interested in the next row, but the row before it.

      // List change notifications are suspended while every item is cleared, and the same applies
      // in ClearButton_Click.
      using (PermissionsViewModel.PermissionGridItems.SuspendListChangedEvents())
      {
        foreach (PermissionGridItem item in PermissionsViewModel.PermissionGridItems)
          item.IsSelected = false;
      }

      _assignedResourcesGrid.GridView.FocusedRowHandle = nextHandle;

      // Since the grid changes we need to give focus to the active grid.
      _activeGridControl.Focus();
    }

    private void ClearButton_Click(object sender, EventArgs e)
    {
      using (PermissionsViewModel.PermissionGridItems.SuspendListChangedEvents())
      {
        foreach (PermissionGridItem item in PermissionsViewModel.PermissionGridItems)
          item.IsSelected = false;
      }
    }

    void GridControl_Enter(object sender, EventArgs e)
    {
      GridControl controlHavingFocus = (GridControl) sender;

      // Keep track of the active grid control.
      _activeGridControl = controlHavingFocus;

      GarvanexGridView activeGridView = controlHavingFocus == _availableResourcesGrid.GridControl
                                     ? _availableResourcesGrid.GridView
                                     : _assignedResourcesGrid.GridView;

      int rowHandle = activeGridView.FocusedRowHandle;
      Resource resource = (Resource) activeGridView.GetRow(rowHandle);
      PermissionsViewModel.SelectedResource = resource;

      UpdateGridAppearance();
    }
    
    /// <summary>
    /// Both grids share PermissionsViewModel.Resources, so ListSourceRow indexes that one list.
    /// Each resource that passes belongs to exactly one grid: assigned when selected or inherited,
    /// available otherwise.
    /// </summary>
    void GridView_CustomRowFilter(object sender, RowFilterEventArgs e)
    {
      if (!e.Visible)
        return;

      // Resources cannot be deselected if a default is assigned.
      IResource resource = (IResource) PermissionsViewModel.Resources[e.ListSourceRow];
      bool isSelectedOrInherited = PermissionsViewModel.GetIsSelected(resource) ||
                          PermissionsViewModel.GetIsInherited(resource);

      // Determine visibility.
      e.Visible = sender == _availableResourcesGrid.GridView
                    ? !isSelectedOrInherited
                    : isSelectedOrInherited;

      // A hidden row is final. A visible row is left unhandled so the grid's own filter, such as
      // the search string, can still hide it.
      e.Handled = !e.Visible;
    }

    void GridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      GridView focusedGridView = (GridView) sender;
      
      // Avoid changing the Focused value if this grid is not the focused grid.
      if (_activeGridControl != focusedGridView.GridControl)
        return;

      int rowHandle = focusedGridView.FocusedRowHandle;
      Resource resource = (Resource) focusedGridView.GetRow(rowHandle);
      PermissionsViewModel.SelectedResource = resource;
    }

    void GridView_RowStyle(object sender, RowStyleEventArgs e)
    {
      Resource resource = ((GridView) sender).GetRow(e.RowHandle) as Resource;
      if (resource == null)
        return;

      // We want to deemphasize the resource names coming out of the 'Assigned' grid if they
      // have in-inherited permissions.
      if (!PermissionsViewModel.GetIsSelected(resource) && PermissionsViewModel.GetIsInherited(resource))
      {
        e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
        // HighPriority lets the grey text override the focused and selected row appearance.
        e.HighPriority = true;
      }
    }

    void PermissionsView_ViewModelBinding(object sender, EventArgs e)
    {
      // The filter is attached before the data sources are set, so the first load is already split
      // between the two grids.
      _assignedResourcesGrid.ItemDoubleClick += _assignedResourcesGrid_ItemDoubleClick;
      _availableResourcesGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
      _assignedResourcesGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
      _availableResourcesGrid.GridView.CustomRowFilter += GridView_CustomRowFilter;
      _assignedResourcesGrid.GridView.CustomRowFilter += GridView_CustomRowFilter;
      _availableResourcesGrid.GridControl.Enter += GridControl_Enter;
      _assignedResourcesGrid.GridControl.Enter += GridControl_Enter;
      _assignedResourcesGrid.GridView.RowStyle += GridView_RowStyle;
      PermissionsViewModel.StateChanged += ViewModel_StateChanged;

      _assignedResourcesGrid.GridControl.DataSource = PermissionsViewModel.Resources;
      _assignedResourcesGrid.GridViewHandler.DataSource = PermissionsViewModel;
      _availableResourcesGrid.GridControl.DataSource = PermissionsViewModel.Resources;
      _availableResourcesGrid.GridViewHandler.DataSource = PermissionsViewModel;
      _verbsGrid.IsInheritedColumnVisible = PermissionsViewModel.SupportsPermissionInheritance;
      _verbsGrid.DataSource = PermissionsViewModel.PermissionGridItems;

      // Get the most sensible item to set the SelectedResource to:
      // 1.) Select a resource that is already selected or that has inherited permissions.
      // 2.) Select the first resource in the list.
      IResource resourceToSelect = PermissionsViewModel.Resources.FirstOrDefault(
        x => PermissionsViewModel.GetIsSelected(x) || PermissionsViewModel.GetIsInherited(x)) ??
                                PermissionsViewModel.Resources.FirstOrDefault();

      // This is set last, after both grids and the verbs grid have their data.
      PermissionsViewModel.SelectedResource = resourceToSelect;
    }

    void PermissionsView_ViewModelUnbinding(object sender, EventArgs e)
    {
      _assignedResourcesGrid.ItemDoubleClick -= _assignedResourcesGrid_ItemDoubleClick;
      _availableResourcesGrid.GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      _assignedResourcesGrid.GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      _availableResourcesGrid.GridView.CustomRowFilter -= GridView_CustomRowFilter;
      _assignedResourcesGrid.GridView.CustomRowFilter -= GridView_CustomRowFilter;
      _availableResourcesGrid.GridControl.Enter -= GridControl_Enter;
      _assignedResourcesGrid.GridControl.Enter -= GridControl_Enter;
      _assignedResourcesGrid.GridView.RowStyle -= GridView_RowStyle;
      PermissionsViewModel.StateChanged -= ViewModel_StateChanged;

      _assignedResourcesGrid.GridControl.DataSource = null;
      _assignedResourcesGrid.GridViewHandler.DataSource = null;
      _availableResourcesGrid.GridControl.DataSource = null;
      _availableResourcesGrid.GridViewHandler.DataSource = null;
      _verbsGrid.DataSource = null;
    }

    /// <summary>
    /// With both grids hiding selection, a grid without focus would show no focused row. Only the
    /// active grid keeps its focus appearance visible.
    /// </summary>
    void UpdateGridAppearance()
    {
      // Update the EnableAppearanceHideSelection property based on their visibility.
      // We cannot hide the row focus appearance since this would be very difficult to find the focused row when
      // the grid has no focus. The best approach is therefore to have the focus appearance always visible on one
      // grid, while keeping the focus appearance hidden in the other grid.

      GarvanexGridView activeGrid = _activeGridControl == _availableResourcesGrid.GridControl
                                 ? _availableResourcesGrid.GridView
                                 : _assignedResourcesGrid.GridView;

      GarvanexGridView inactiveGrid = _activeGridControl == _assignedResourcesGrid.GridControl
                                   ? _availableResourcesGrid.GridView
                                   : _assignedResourcesGrid.GridView;

      activeGrid.OptionsSelection.EnableAppearanceHideSelection = false;
      inactiveGrid.OptionsSelection.EnableAppearanceHideSelection = true;
    }

    /// <summary>
    /// Refreshing both grids can move their focused rows. With the handlers detached, those moves
    /// are not pushed back into SelectedResource, so the view model's selection survives and is
    /// applied below.
    /// </summary>
    private void ViewModel_StateChanged(object sender, EventArgs e)
    {
      // Unbind the FocusedRowChanged event to avoid double navigation.
      _availableResourcesGrid.GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      _assignedResourcesGrid.GridView.FocusedRowChanged -= GridView_FocusedRowChanged;
      
      _assignedResourcesGrid.GridControl.RefreshDataSource();
      _availableResourcesGrid.GridControl.RefreshDataSource();

      // Now rebind the event handler.
      _availableResourcesGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;
      _assignedResourcesGrid.GridView.FocusedRowChanged += GridView_FocusedRowChanged;

      IResource resource = PermissionsViewModel.SelectedResource;
      if (resource == null)
        return;

        // Update the FocusedRowHandle of the proper grid to match the selected row and set
        // the active grid control to the same grid.
      GarvanexGridView grid = PermissionsViewModel.GetIsSelected(resource) ||
                    PermissionsViewModel.GetIsInherited(resource)
                      ? _assignedResourcesGrid.GridView
                      : _availableResourcesGrid.GridView;

      int rowHandle = grid.FindRowHandle(resource);
      // This must be set before FocusedRowHandle, because GridView_FocusedRowChanged ignores grids
      // other than _activeGridControl.
      _activeGridControl = grid.GridControl;
      grid.FocusedRowHandle = rowHandle;

      UpdateGridAppearance();
    }

    #endregion
  }
}
