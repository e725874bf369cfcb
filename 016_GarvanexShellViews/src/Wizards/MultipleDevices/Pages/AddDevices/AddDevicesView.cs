/*
 * Shows the device models offered by AddDevicesViewModel in a read-only, single-select grid and
 * turns the user's choice into add commands. The constructor sets up the grid's columns and
 * events; the view model arrives only through the second constructor. OnLoad then binds the name
 * box, the amount spin edit and the add button to the view model and gives Models to the grid.
 * Focusing a row sets SelectedModel, double-clicking a row adds one device, and key input and
 * search text are passed on to the grid and its binder.
 */
using System;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using static Garvanex.Controls.UiGlobals;
using DevExpress.XtraGrid;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings.Generic;
using Garvanex.Shell.Properties;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Garvanex.Controls.Editors;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.Wizards.MultipleDevices.Pages.AddDevices
    {
    public partial class AddDevicesView : GarvanexXtraUserControl, IView, ISearchable, IInputEventPerformer
    {
    /// <summary>
    /// Holds the column definitions and the search filter for _gridView; Search passes its text
    /// here.
    /// </summary>
    private readonly GridViewBinder _gridViewBinder;

    public AddDevicesView()
        {
        InitializeComponent();
        _gridView.DefaultUi();
        _gridViewBinder = new GridViewBinder(_gridView);

                // ReSharper disable once PossibleNullReferenceException
                _gridViewBinder
            .AddColumn(c => c.NewColumn<DeviceModelWrapper, string>(Resources.AddDevicesView_VendorColumn_Caption, 100, x => x.Vendor)
                .CompareWith(Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
            .AddColumn(c => c.NewColumn<DeviceModelWrapper, string>(Resources.AddDevicesView_TitleColumn_Caption, 200, x => x.Title)
                .CompareWith(Comparers.DefaultStringComparer, ColumnSortMode.DisplayText))
            .AddColumn(c => c.NewColumn<DeviceModelWrapper, int>(Resources.AddDevicesView_ChannelCountColumn_Caption, 100, x => x.ChannelCount))
            .SetDefaultRowVisibility();

        _gridView.ColumnAutoWidth(true)
            .Readonly()
            .SingleSelect()
            .CapitalizeColumnCaptions();

        // A double-click always passes 1, so it adds exactly one device whatever amount the spin
        // edit shows.
        _gridView.RowDoubleClicked += GridViewManagerRowDoubleClicked;

        _gridView.FocusedRowChanged += _gridView_FocusedRowChanged;
        }

    public AddDevicesView(AddDevicesViewModel viewModel)
        : this()
        {
        ViewModel = viewModel;
        }

    public AddDevicesViewModel ViewModel { get; private set; }

    #region IInputEventPerformer Members

    public void PerformOnKeyDown(KeyEventArgs e)
        {
        _grid.PerformKeyDown(e);
        // Marks the key as consumed once the grid has processed it, so it is not handled again
        // further up.
        e.Handled = true;
        }

    public bool CanPerformOnKeyDown(KeyEventArgs e)
        {
        return _grid.CanPerformKeyDown(e);
        }
        #endregion

    #region ISearchable Members

    public void Search(string criteria)
        {
        _gridViewBinder.SetSearchString(criteria);
        }

    #endregion

    #region IView Members

    /// <summary>
    /// The setter discards any value, so the only way to attach a view model is the constructor
    /// that takes one.
    /// </summary>
    object IView.ViewModel
        {
        get { return ViewModel; }
        // ReSharper disable once ValueParameterNotUsed
        set { }
        }
        #endregion

    private void GridViewManagerRowDoubleClicked(object sender, RowDoubleClickedEventArgs e)
        {
            ViewModel.AddCommand.Execute(1);
        }

    private void _gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
        GridView view = (GridView)sender;
        int handle = e.FocusedRowHandle;
        // If GetRow yields null, SelectedModel becomes null, which makes CanExecuteAddCommand
        // false while ModelName keeps its last text.
        DeviceModelWrapper model = (DeviceModelWrapper)view.GetRow(handle);
        ViewModel.SelectedModel = model;
        }

    protected override void OnLoad(EventArgs e)
        {
        if (DesignMode)
            {
            return;
            }
        base.OnLoad(e);

        BindViewModel();
        }

    #region private methods

    private void BindViewModel()
        {
        // The amount lives only in this local observable, starting at 1. The spin edit writes into
        // it, and the add button passes its current value to AddCommand as the parameter.
        ObservableProperty<int> amountEditValue = new ObservableProperty<int>(1);
        ControlBindings.AddParameterizedCommandBinding(_addButton, ViewModel.AddCommand, ViewModel.AddCommand.DefaultBindingOptions(), amountEditValue);
        ControlBindings.AddBinding(_deviceDetailedTextbox.TextEdit, x => x.Text, ViewModel, x => x.ModelName);
        ControlBindings.AddBinding(_amount, x => x.EditValue, amountEditValue);
        _grid.DataSource = ViewModel.Models;
        }
        #endregion
    }
    }
