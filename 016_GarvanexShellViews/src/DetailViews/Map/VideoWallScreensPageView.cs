/*
 * Hosts a video-wall scene editor and keeps a page view model's VideoWallData in step with it.
 * Binding hands the data to the host's controller, copies its grid size into the column and row
 * spin edits and rebuilds the screens. Only then are events wired: spin-edit changes resize the
 * grid, host resizes rebuild the screens, and the three buttons act on the current selection.
 * Edits the controller reports mark the view model changed, except those raised while rebuilding.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.D2D;
using Garvanex.D2D.VideoWall;

namespace Garvanex.Shell.Views.DetailViews.Map
{
    /// <summary>
    /// The video-wall scene of a wall's dialog: the grid size is set above it, a drag over the
    /// screens selects them, and the buttons use the selection on the wall, merge it into one
    /// screen or split it back into single cells.
    /// </summary>
    public class VideoWallScreensPageView : DetailPageView
    {
        private GarvanexFlowLayoutPanel _tools;
        private GarvanexSpinEdit _columns;
        private GarvanexSpinEdit _rows;
        private GarvanexSimpleButton _use;
        private GarvanexSimpleButton _merge;
        private GarvanexSimpleButton _split;
        private BetterWfHost _host;
        private readonly VideoWallController _controller;
        private VideoWallScreensPageViewModel _viewModel;
        /// <summary>
        /// Set only while Rebuild runs, so DataUpdated raised by that re-layout is not counted as a
        /// user edit.
        /// </summary>
        private bool _rebuilding;

        public VideoWallScreensPageView()
        {
            InitializeComponent();
            _host.Initiaize(new VideoWallFactory());
            // The controller is read from the host after Initiaize, so that call must come first;
            // the cast expects the factory to make a VideoWallController.
            _controller = (VideoWallController)_host.Controller;
        }

        public override object ViewModel
        {
            get { return _viewModel; }
            set { _viewModel = (VideoWallScreensPageViewModel)value; }
        }

        protected override void OnBindViewModel()
        {
            _controller.SetData(_viewModel.Data);
            // The spin edits get their values before their ValueChanged handlers are attached, so
            // loading the grid size neither calls Resize nor marks the page changed.
            _columns.Value = _viewModel.Data.GridSize.Width;
            _rows.Value = _viewModel.Data.GridSize.Height;
            Rebuild();

            _controller.DataUpdated += Controller_DataUpdated;
            _columns.ValueChanged += GridSize_ValueChanged;
            _rows.ValueChanged += GridSize_ValueChanged;
            // A new host size changes the screens' pixel bounds, so the screens are made again.
            _host.Resize += (sender, e) => Rebuild();
            // Add, Merge and Remove are passed as method groups, and WithSelection runs them only
            // when something is selected.
            _use.Click += (sender, e) => WithSelection(_controller.Add);
            _merge.Click += (sender, e) => WithSelection(_controller.Merge);
            _split.Click += (sender, e) => WithSelection(_controller.Remove);
        }

        /// <summary>
        /// Screens keep the pixel bounds of the size they were made at, so they are made again for
        /// the current size; that alone is no edit.
        /// </summary>
        private void Rebuild()
        {
            _rebuilding = true;
            _controller.Normalize(false);
            _rebuilding = false;
        }

        private void WithSelection(System.Action action)
        {
            // With no selection, a button click does nothing.
            if (_controller.SelectedItems.Count > 0)
                action();
        }

        private void GridSize_ValueChanged(object sender, EventArgs e)
        {
            // The spin values are whole numbers from 1 to 16 (see SpinEdit), so the casts to int
            // keep them unchanged.
            _controller.Resize((int)_columns.Value, (int)_rows.Value, false);
        }

        private void Controller_DataUpdated(object sender, EventArgs e)
        {
            // Updates caused by Rebuild are skipped; any other update sets IsChanged, and
            // SetIsChanged acts only when the value differs.
            if (!_rebuilding)
                _viewModel.SetIsChanged(true);
        }

        private static GarvanexSpinEdit SpinEdit(string name)
        {
            // Columns and rows both range from 1 to 16 whole cells.
            var edit = new GarvanexSpinEdit { Name = name, Width = 60 };
            edit.Properties.MinValue = 1;
            edit.Properties.MaxValue = 16;
            edit.Properties.IsFloatValue = false;
            return edit;
        }

        private static Label Caption(string text)
        {
            return new Label { Text = text, AutoSize = true, Margin = new Padding(3, 6, 3, 3) };
        }

        private void InitializeComponent()
        {
            _tools = new GarvanexFlowLayoutPanel();
            _columns = SpinEdit("_columns");
            _rows = SpinEdit("_rows");
            _use = new GarvanexSimpleButton { Name = "_use", Text = "Use on the wall", AutoSize = true };
            _merge = new GarvanexSimpleButton { Name = "_merge", Text = "Merge", AutoSize = true };
            _split = new GarvanexSimpleButton { Name = "_split", Text = "Split", AutoSize = true };
            _host = new BetterWfHost();
            Panel.SuspendLayout();
            _tools.SuspendLayout();
            SuspendLayout();

            _tools.Dock = DockStyle.Top;
            _tools.AutoSize = true;
            _tools.WrapContents = false;
            _tools.Name = "_tools";
            _tools.Controls.Add(Caption("Columns"));
            _tools.Controls.Add(_columns);
            _tools.Controls.Add(Caption("Rows"));
            _tools.Controls.Add(_rows);
            _tools.Controls.Add(_use);
            _tools.Controls.Add(_merge);
            _tools.Controls.Add(_split);

            _host.Dock = DockStyle.Fill;
            _host.BackColor = Color.White;
            _host.Name = "_host";

            Panel.AutoScroll = false;
            Panel.Controls.Add(_host);
            Panel.Controls.Add(_tools);
            Name = "VideoWallScreensPageView";
            Size = new Size(808, 499);
            _tools.ResumeLayout(false);
            _tools.PerformLayout();
            Panel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
