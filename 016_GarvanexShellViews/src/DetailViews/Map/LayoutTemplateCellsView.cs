/*
 * Edits the cell layout of a layout template on a scene hosted in the page. The controller holds
 * the cells; the page shows the model's data in it, turns the spin edits into grid sizes and the
 * buttons into merge and split. Each controller change makes the model recheck its state, which
 * compares the saved form of the data with what was loaded. A flag stops the spin edits from
 * writing back while data is being shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.LayoutTemplate;
using Garvanex.Controls.Layouts;
using Garvanex.D2D.LayoutTemplate;

namespace Garvanex.Shell.Views.DetailViews.LayoutTemplate
{
    /// <summary>
    /// The cells of a layout template drawn by 003's layout-template scene: the grid size is set
    /// with the columns and rows, a drag over the cells selects a block of them, Merge joins the
    /// block into one cell and Split breaks it back into single cells.
    /// </summary>
    public class LayoutTemplateCellsView : DetailPageView
    {
        private GarvanexFlowLayoutPanel _tools;
        private GarvanexLabel _columnsLabel;
        private GarvanexSpinEdit _columns;
        private GarvanexLabel _rowsLabel;
        private GarvanexSpinEdit _rows;
        private GarvanexSimpleButton _merge;
        private GarvanexSimpleButton _split;
        private GarvanexLayoutTemplate _template;
        private readonly LayoutTemplateController _controller;
        private LayoutTemplateCellsViewModel _viewModel;
        /// <summary>
        /// Set while ShowData fills the spin edits, so their change handler does not resize the
        /// grid.
        /// </summary>
        private bool _showing;

        public LayoutTemplateCellsView()
        {
            InitializeComponent();

            // The host must be given its scene before its handle is made.
            _template.WfHost.Initiaize(new LayoutTemplateFactory());
            // The controller comes from the host once its scene factory is set, so this must
            // follow the call above.
            _controller = (LayoutTemplateController)_template.WfHost.Controller;
            _controller.DataUpdated += Controller_DataUpdated;
            // Runs after the controller's own resize handler: the viewports are laid out anew for
            // the new size.
            _template.WfHost.Resize += (sender, e) => _controller.Normalize();
            // Both spin edits share one handler, which passes both values to the controller at
            // once.
            _columns.ValueChanged += GridSize_ValueChanged;
            _rows.ValueChanged += GridSize_ValueChanged;
            _merge.Click += (sender, e) =>
            {
                // Merge needs at least two selected cells; split works on any selection.
                if (_controller.SelectedItems.Count > 1)
                    _controller.Merge();
            };
            _split.Click += (sender, e) =>
            {
                if (_controller.SelectedItems.Count > 0)
                    _controller.Unmerge();
            };
        }

        public override object ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = (LayoutTemplateCellsViewModel)value; }
        }

        protected override void OnBindViewModel()
        {
            // The scene is shown again for every template the model loads, and once now for data
            // already loaded.
            _viewModel.Loaded += (sender, e) => ShowData();
            ShowData();
        }

        private void ShowData()
        {
            // Before any template is loaded there is nothing to show.
            if (_viewModel.Data == null)
                return;
            _showing = true;
            try
            {
                _controller.SetData(_viewModel.Data);
                // The viewports are laid out for the new data and the old selection is cleared
                // before the grid size is shown.
                _controller.Normalize();
                _controller.ClearSelection();
                _columns.Value = _viewModel.Data.GridSize.Width;
                _rows.Value = _viewModel.Data.GridSize.Height;
            }
            finally
            {
                _showing = false;
            }
            // Runs after the flag is cleared, so the model's change check sees the shown data.
            _viewModel.UpdateState();
        }

        private void GridSize_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while showing data or before data exists, so only user changes resize the
            // grid.
            if (_showing || _viewModel == null || _viewModel.Data == null)
                return;
            _controller.SetGridSize((int)_columns.Value, (int)_rows.Value);
        }

        private void Controller_DataUpdated(object sender, EventArgs e)
        {
            if (_viewModel != null)
                _viewModel.UpdateState();
        }

        private static GarvanexSpinEdit CreateSpinEdit(string name)
        {
            var edit = new GarvanexSpinEdit { Name = name, Width = 60 };
            // A grid side is 1 to 16 cells, in whole numbers only.
            edit.Properties.MinValue = 1;
            edit.Properties.MaxValue = 16;
            edit.Properties.IsFloatValue = false;
            edit.Value = 1;
            return edit;
        }

        private void InitializeComponent()
        {
            _tools = new GarvanexFlowLayoutPanel();
            _columnsLabel = new GarvanexLabel { Text = "Columns", AutoSize = true, Margin = new Padding(0, 6, 4, 0) };
            _columns = CreateSpinEdit("_columns");
            _rowsLabel = new GarvanexLabel { Text = "Rows", AutoSize = true, Margin = new Padding(12, 6, 4, 0) };
            _rows = CreateSpinEdit("_rows");
            _merge = new GarvanexSimpleButton { Name = "_merge", Text = "Merge", Margin = new Padding(12, 0, 0, 0) };
            _split = new GarvanexSimpleButton { Name = "_split", Text = "Split", Margin = new Padding(4, 0, 0, 0) };
            _template = new GarvanexLayoutTemplate();
            ((System.ComponentModel.ISupportInitialize)Panel).BeginInit();
            Panel.SuspendLayout();
            _tools.SuspendLayout();
            SuspendLayout();

            _tools.Dock = DockStyle.Top;
            _tools.AutoSize = true;
            _tools.WrapContents = false;
            _tools.Name = "_tools";
            _tools.Controls.Add(_columnsLabel);
            _tools.Controls.Add(_columns);
            _tools.Controls.Add(_rowsLabel);
            _tools.Controls.Add(_rows);
            _tools.Controls.Add(_merge);
            _tools.Controls.Add(_split);

            _template.Dock = DockStyle.Fill;
            _template.Name = "_template";

            Panel.Controls.Add(_template);
            Panel.Controls.Add(_tools);
            Panel.Padding = new Padding(10);
            Name = "LayoutTemplateCellsView";
            Size = new Size(808, 499);
            ((System.ComponentModel.ISupportInitialize)Panel).EndInit();
            _tools.ResumeLayout(false);
            _tools.PerformLayout();
            Panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
