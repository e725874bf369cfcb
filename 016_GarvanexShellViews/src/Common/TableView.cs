/*
 * Shows the rows of an IGridViewModel in a grid under a header with a search box. The constructor
 * attaches a GridViewBinder and a GridViewHandler to the grid view. It asks the binder to show
 * each row only when the view model reports that data-source index as visible. Text typed in the
 * search box goes to the view model's Search. Each Refreshed event makes the grid view re-read its
 * data. BindViewModel and UnbindViewModel attach and detach the data source, the handler and the
 * Refreshed subscription, so derived views only add columns.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Views.Grids
{
    /// <summary>
    /// A header with a search box above a grid of the rows of an IGridViewModel. Derived views add
    /// their columns through GridViewBinder; the current and selected rows go back to the view
    /// model, and the search hides the rows it does not match.
    /// </summary>
    public class TableView : GarvanexXtraView, ISearchable
    {
        protected GarvanexViewHeaderControl _header;
        protected GarvanexGridControl _grid;
        protected GarvanexGridView _gridView;
        private readonly GridViewBinder _gridViewBinder;
        private readonly GridViewHandler _gridViewHandler;

        public TableView()
        {
            InitializeComponent();

            _gridViewBinder = new GridViewBinder(_gridView);
            _gridViewHandler = new GridViewHandler(_gridView);
            // Visibility is asked per data-source row index. Before binding, GetIsRowVisible
            // reports every row as visible.
            _gridViewBinder.SetRowVisibilityByDataSourceRowIndex(GetIsRowVisible);

            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        public GridViewBinder GridViewBinder
        {
            get { return _gridViewBinder; }
        }

        public GridViewHandler GridViewHandler
        {
            get { return _gridViewHandler; }
        }

        public IGridViewModel GridViewModel
        {
            get { return ViewModel as IGridViewModel; }
        }

        public void Search(string criteria)
        {
            // A search before binding is dropped rather than stored, so it has no effect once a
            // view model is bound.
            if (IsBound)
            {
                GridViewModel.Search(criteria);
            }
        }

        protected override void BindViewModel()
        {
            base.BindViewModel();
            var viewModel = GridViewModel;
            // A view model that is not an IGridViewModel leaves the grid without data.
            if (viewModel == null)
                return;

            viewModel.Refreshed += GridViewModel_Refreshed;
            // The grid gets the item list as its rows, while the handler gets the view model
            // itself.
            _grid.DataSource = viewModel.ItemsSource;
            _gridViewHandler.DataSource = viewModel;
        }

        protected override void UnbindViewModel()
        {
            var viewModel = GridViewModel;
            if (viewModel != null)
            {
                // The subscription is removed before base.UnbindViewModel runs, while
                // GridViewModel still returns the bound object.
                viewModel.Refreshed -= GridViewModel_Refreshed;
            }
            _gridViewHandler.DataSource = null;
            _grid.DataSource = null;
            ControlBindings.Clear();
            base.UnbindViewModel();
        }

        private bool GetIsRowVisible(int index)
        {
            var viewModel = GridViewModel;
            // With no view model bound, every row counts as visible.
            return viewModel == null || viewModel.GetIsItemVisible(index);
        }

        private void GridViewModel_Refreshed(object sender, EventArgs e)
        {
            _gridView.RefreshData();
        }

        private void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            Search(e.SearchString);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The handler is disposed only on an explicit Dispose, not from a finalizer.
                _gridViewHandler.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _header = new GarvanexViewHeaderControl();
            _grid = new GarvanexGridControl();
            _gridView = new GarvanexGridView();
            ((System.ComponentModel.ISupportInitialize)_grid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_gridView).BeginInit();
            SuspendLayout();

            _header.Dock = DockStyle.Top;
            _header.Name = "_header";

            _grid.Dock = DockStyle.Fill;
            _grid.MainView = _gridView;
            _grid.Name = "_grid";
            _grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { _gridView });

            _gridView.GridControl = _grid;
            _gridView.Name = "_gridView";

            Controls.Add(_grid);
            Controls.Add(_header);
            Name = "TableView";
            Size = new System.Drawing.Size(640, 400);

            ((System.ComponentModel.ISupportInitialize)_grid).EndInit();
            ((System.ComponentModel.ISupportInitialize)_gridView).EndInit();
            ResumeLayout(false);
        }
    }
}
