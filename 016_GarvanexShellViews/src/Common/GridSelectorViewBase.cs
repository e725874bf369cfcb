/*
 * Lays out a caption, a grid and an OK/Cancel footer. On binding it fills the grid from the
 * selector view model's Items, and a GridViewHandler keeps the focused row and the view model's
 * Current in step. Derived views add their columns through GridViewBinder. OK and Cancel are
 * exposed as the dialog's accept and cancel buttons and are bound to the view model's commands.
 * Unbinding detaches the handler and the rows, then clears every control binding, including those
 * that derived views added.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomGrid;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.Common
{
    /// <summary>
    /// Dialog view that picks items of T from a grid. Derived views add their columns through
    /// GridViewBinder; the rows, the current row and the OK and Cancel commands come from a
    /// GridSelectorViewModelBase&lt;T&gt;. A double click on a row is OK.
    /// </summary>
    public class GridSelectorViewBase<T> : GarvanexXtraView, IDialogView
    {
        protected GarvanexGridControl _gridControl;
        protected GarvanexGridView _gridView;
        private GarvanexLabel _caption;
        private Panel _footer;
        private GarvanexSimpleButton _ok;
        private GarvanexSimpleButton _cancel;
        private readonly GridViewBinder _gridViewBinder;
        private readonly GridViewHandler _gridViewHandler;

        public GridSelectorViewBase()
        {
            InitializeComponent();

            _ok.Text = "OK";
            _cancel.Text = "Cancel";

            // The binder and the handler wrap the same grid view; only the handler is disposed
            // with the view.
            _gridViewBinder = new GridViewBinder(_gridView);
            _gridViewHandler = new GridViewHandler(_gridView);

            _gridView.DoubleClick += _gridView_DoubleClick;
            ViewModelBinding += GridSelectorViewBase_ViewModelBinding;
            ViewModelUnbinding += GridSelectorViewBase_ViewModelUnbinding;
        }

        public GridViewBinder GridViewBinder
        {
            get { return _gridViewBinder; }
        }

        public GridViewHandler GridViewHandler
        {
            get { return _gridViewHandler; }
        }

        /// <summary>
        /// Text shown above the grid; hidden when empty.
        /// </summary>
        public string TableCaption
        {
            get { return _caption.Text; }
            set
            {
                _caption.Text = value;
                _caption.Visible = !string.IsNullOrEmpty(value);
            }
        }

        protected GridSelectorViewModelBase<T> SelectorViewModel
        {
            // This is a hard cast, so a view model that is not a GridSelectorViewModelBase<T>
            // throws here, whereas DialogViewModel below uses as and yields null.
            get { return (GridSelectorViewModelBase<T>)ViewModel; }
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel as IDialogViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _ok; }
        }

        public IButtonControl CancelButton
        {
            get { return _cancel; }
        }

        private void GridSelectorViewBase_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = SelectorViewModel;
            _gridControl.DataSource = viewModel.Items;
            _gridViewHandler.DataSource = viewModel;
            // An existing Current wins and the grid focus moves to it. In multi-select with no
            // Current nothing is pushed back, so the first row does not become Current just by
            // being focused.
            if (viewModel.Current != null)
            {
                _gridViewHandler.SetFocusedItem(viewModel.Current);
            }
            else if (!viewModel.IsMultiSelect)
            {
                // The grid focused its first row before the handler listened: that row is Current.
                _gridViewHandler.UpdateDataSource();
            }

            // The command bindings are made again on every bind and removed by
            // ControlBindings.Clear on unbind.
            ControlBindings.AddCommandBinding(_ok, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, viewModel.CancelCommand);
        }

        private void GridSelectorViewBase_ViewModelUnbinding(object sender, EventArgs e)
        {
            // The handler is detached before the rows are removed, so the focus change caused by
            // emptying the grid does not reach the old view model.
            _gridViewHandler.DataSource = null;
            _gridControl.DataSource = null;
            ControlBindings.Clear();
        }

        private void _gridView_DoubleClick(object sender, EventArgs e)
        {
            // A double click with no bound view model has no OK command to run.
            if (!IsBound)
                return;

            var okCommand = SelectorViewModel.OkCommand;
            // CanExecute is checked first, so a double click accepts only when the OK command
            // allows it.
            if (okCommand.CanExecute(null))
            {
                okCommand.Execute(null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _gridViewHandler.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The controls are added as grid, caption, footer, so docking places the footer and the
        /// caption first and the grid fills the rest. The caption stays hidden until TableCaption
        /// gets a non-empty text.
        /// </summary>
        private void InitializeComponent()
        {
            _gridControl = new GarvanexGridControl();
            _gridView = new GarvanexGridView();
            _caption = new GarvanexLabel();
            _footer = new Panel();
            _ok = new GarvanexSimpleButton();
            _cancel = new GarvanexSimpleButton();
            ((System.ComponentModel.ISupportInitialize)_gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_gridView).BeginInit();
            _footer.SuspendLayout();
            SuspendLayout();

            _caption.Dock = DockStyle.Top;
            _caption.Name = "_caption";
            _caption.Padding = new Padding(0, 0, 0, 4);
            _caption.Visible = false;

            _gridControl.Dock = DockStyle.Fill;
            _gridControl.MainView = _gridView;
            _gridControl.Name = "_gridControl";
            _gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { _gridView });

            _gridView.GridControl = _gridControl;
            _gridView.Name = "_gridView";

            _cancel.Dock = DockStyle.Right;
            _cancel.Name = "_cancel";
            _ok.Dock = DockStyle.Right;
            _ok.Name = "_ok";

            _footer.Controls.Add(_ok);
            _footer.Controls.Add(_cancel);
            _footer.Dock = DockStyle.Bottom;
            _footer.Height = 32;
            _footer.Name = "_footer";

            Controls.Add(_gridControl);
            Controls.Add(_caption);
            Controls.Add(_footer);
            Name = "GridSelectorViewBase";
            Size = new System.Drawing.Size(480, 360);

            ((System.ComponentModel.ISupportInitialize)_gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)_gridView).EndInit();
            _footer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
