/*
 * Builds the motion detection editing page in code, as a two-column table with a caption and an
 * editor on each row. BindViewModel fills the mode lookup from UpdateModes and binds all four
 * editors with OnPropertyChanged, so each edit reaches the page view model as it is made.
 * UnbindViewModel removes every binding at once.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.BulkEdit.Channel
{
    /// <summary>
    /// The bulk motion detection page: the detection mode, the minimal frame interval, the
    /// sensitivity and whether the low-resolution stream is used.
    /// </summary>
    public class MotionDetector : DetailPageView
    {
        private TableLayoutPanel _layout;
        private LookUpEdit _updateMode;
        private SpinEdit _minimalFrameInterval;
        private SpinEdit _sensitivity;
        private CheckEdit _useLowResolutionStream;

        public MotionDetector()
        {
            InitializeComponent();
            ViewModelType = typeof(MotionDetectorDetailViewModel);
        }

        private MotionDetectorDetailViewModel PageViewModel
        {
            get { return (MotionDetectorDetailViewModel)ViewModel; }
        }

        protected override void BindViewModel()
        {
            var viewModel = PageViewModel;
            // The lookup is filled before EditValue is bound, so the bound mode can match an
            // entry.
            _updateMode.Properties.BindLookupEditSource(viewModel.UpdateModes);
            ControlBindings.AddBinding(_updateMode, x => x.EditValue, viewModel, x => x.UpdateMode.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_minimalFrameInterval, x => x.EditValue, viewModel, x => x.MDMinimalFrameInterval.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_sensitivity, x => x.EditValue, viewModel, x => x.MDSensitivity.Value, DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_useLowResolutionStream, x => x.EditValue, viewModel, x => x.MDUseLowResolutionStream.Value, DataSourceUpdateMode.OnPropertyChanged);
        }

        protected override void UnbindViewModel()
        {
            ControlBindings.Clear();
        }

        private void AddRow(string caption, Control control)
        {
            // The post-increment returns the old count as the row index: the first call uses row 0
            // and leaves RowCount at 1.
            int row = _layout.RowCount++;
            // Four rows of 28 pixels take 112 of the table's 130-pixel height.
            _layout.RowStyles.Add(new RowStyle(SizeType.Absolute, 28));
            // The check box row gets an empty caption because the CheckEdit carries its own text.
            _layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            control.Dock = DockStyle.Fill;
            _layout.Controls.Add(control, 1, row);
        }

        private void InitializeComponent()
        {
            _layout = new TableLayoutPanel();
            _updateMode = new LookUpEdit { Name = "_updateMode" };
            _minimalFrameInterval = new SpinEdit { Name = "_minimalFrameInterval" };
            _sensitivity = new SpinEdit { Name = "_sensitivity" };
            _useLowResolutionStream = new CheckEdit { Name = "_useLowResolutionStream", Text = "Use the low-resolution stream" };

            _layout.ColumnCount = 2;
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170));
            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            _layout.Dock = DockStyle.Top;
            _layout.Height = 130;
            _layout.Name = "_layout";
            AddRow("Motion detection", _updateMode);
            AddRow("Minimal frame interval", _minimalFrameInterval);
            AddRow("Sensitivity", _sensitivity);
            AddRow(string.Empty, _useLowResolutionStream);

            Panel.Controls.Add(_layout);
            Name = "MotionDetector";
            Size = new Size(480, 200);
        }
    }
}
