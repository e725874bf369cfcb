/*
 * Hosts the exclusion grid editor inside a dialog. When the view model is bound, an
 * ExclusionGridController is created over the video control. It gets the model's stored grid, or a
 * fresh grid of the requested size. A MotionExclusionGridManager is then started to draw that grid
 * over the channel's video. Each edit the controller reports sets the grid model's changed flag,
 * which the dialog model turns into an enabled Apply. Unbinding detaches both handlers, then
 * disposes the manager and the controller created at binding.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Layouts;
using Garvanex.Controls.UserControls;
using Garvanex.D2D;
using Garvanex.D2D.ExclusionGrid;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities.Controls;
using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// The motion exclusion grid drawn over the channel's video: dragging over cells excludes them
    /// from motion detection, or includes them again when the drag starts on an excluded cell.
    /// </summary>
    public class MotionExclusionGridView : GarvanexXtraView, IDialogView
    {
        private GarvanexViewHeaderControl _header;
        private CustomDrawControl _video;
        private GarvanexViewFooterControl _footer;
        private GarvanexFlowLayoutPanel _buttons;
        private GarvanexSimpleButton _ok;
        private GarvanexSimpleButton _cancel;
        private GarvanexSimpleButton _apply;
        private ExclusionGridController _controller;
        private MotionExclusionGridManager _videoHostManager;

        public MotionExclusionGridView()
        {
            InitializeComponent();
            ViewModelBinding += MotionExclusionGridView_ViewModelBinding;
            ViewModelUnbinding += MotionExclusionGridView_ViewModelUnbinding;
        }

        private MotionExclusionGridDialogViewModel DialogModel
        {
            get { return (MotionExclusionGridDialogViewModel)ViewModel; }
        }

        private void MotionExclusionGridView_ViewModelBinding(object sender, EventArgs e)
        {
            var gridModel = DialogModel.ViewModel;

            ControlBindings.AddBinding<GarvanexViewHeaderControl, string, MotionExclusionGridDialogViewModel, string>(
                _header,
                x => x.Text,
                DialogModel,
                x => x.Caption,
                DataSourceUpdateMode.OnPropertyChanged);

            ControlBindings.AddCommandBinding(_ok, DialogModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancel, DialogModel.CancelCommand);
            ControlBindings.AddCommandBinding(_apply, DialogModel.ApplyCommand);

            // A new controller is made on each binding, taking its input events from the video
            // control.
            _controller = new ExclusionGridController(new WfUiEventSource(_video));
            // Without stored data the controller's own grid is used at the requested size.
            if (gridModel.ExclusionGridData != null)
                _controller.SetData(gridModel.ExclusionGridData);
            else
            {
                // The controller's own grid is written back to the model, so from here on
                // ExclusionGridData is not null and refers to the controller's Data.
                _controller.Resize(gridModel.ColumnCount, gridModel.RowCount);
                gridModel.ExclusionGridData = _controller.Data;
            }
            // The controller gets the drawing area before the manager starts; later sizes come
            // from Video_Resize.
            UpdateClientRect();

            _videoHostManager = new MotionExclusionGridManager(_video, gridModel.VideoSource, _controller);
            _videoHostManager.Initialize();

            _controller.DataUpdated += Controller_DataUpdated;
            _video.Resize += Video_Resize;
            _video.Select();
        }

        private void MotionExclusionGridView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // The handlers come off before the manager and controller are disposed, so neither
            // event reaches a disposed object.
            _video.Resize -= Video_Resize;
            _controller.DataUpdated -= Controller_DataUpdated;

            _videoHostManager.Dispose();
            _controller.Dispose();

            ControlBindings.Clear();
        }

        private void Controller_DataUpdated(object sender, EventArgs e)
        {
            // SafeBeginInvoke queues the call on the view's thread; SetIsChanged ignores a
            // repeated true, so a burst of updates raises one state change.
            this.SafeBeginInvoke(() => DialogModel.ViewModel.SetIsChanged(true));
        }

        private void Video_Resize(object sender, EventArgs e)
        {
            UpdateClientRect();
        }

        private void UpdateClientRect()
        {
            // Math.Max keeps each side at least 1: a collapsed 0 by 0 control gives Rect(0, 0, 1,
            // 1).
            _controller.ClientRect = new Rect(0, 0, Math.Max(1, _video.ClientSize.Width), Math.Max(1, _video.ClientSize.Height));
        }

        IDialogViewModel IDialogView.DialogViewModel
        {
            get { return (IDialogViewModel)ViewModel; }
        }

        /// <summary>
        /// Both buttons are null, so the dialog form maps neither Enter nor Esc to OK or Cancel
        /// through this view.
        /// </summary>
        IButtonControl IDialogView.AcceptButton
        {
            get { return null; }
        }

        IButtonControl IDialogView.CancelButton
        {
            get { return null; }
        }

        private void InitializeComponent()
        {
            _header = new GarvanexViewHeaderControl();
            _video = new CustomDrawControl();
            _footer = new GarvanexViewFooterControl();
            _buttons = new GarvanexFlowLayoutPanel();
            _ok = new GarvanexSimpleButton();
            _cancel = new GarvanexSimpleButton();
            _apply = new GarvanexSimpleButton();
            _footer.SuspendLayout();
            _buttons.SuspendLayout();
            SuspendLayout();

            _header.Dock = DockStyle.Top;
            _header.AutoSize = true;
            _header.HeaderMode = GarvanexViewHeaderControl.ViewHeaderControlMode.Title;
            _header.IsFormHeader = true;
            _header.Name = "_header";

            _video.Dock = DockStyle.Fill;
            _video.Name = "_video";

            _ok.Name = "_ok";
            _ok.Text = Resources.GarvanexObjectView_OkButtonText;
            _cancel.Name = "_cancel";
            _cancel.Text = Resources.GarvanexObjectView_CancelButtonText;
            _apply.Name = "_apply";
            _apply.Text = Resources.GarvanexObjectView_ApplyButtonText;

            _buttons.Dock = DockStyle.Right;
            _buttons.AutoSize = true;
            _buttons.WrapContents = false;
            _buttons.Name = "_buttons";
            _buttons.Controls.Add(_ok);
            _buttons.Controls.Add(_cancel);
            _buttons.Controls.Add(_apply);

            _footer.Dock = DockStyle.Bottom;
            _footer.Name = "_footer";
            _footer.Panel.Controls.Add(_buttons);

            Controls.Add(_video);
            Controls.Add(_footer);
            Controls.Add(_header);
            Name = "MotionExclusionGridView";
            Size = new System.Drawing.Size(800, 600);
            _buttons.ResumeLayout(false);
            _footer.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
