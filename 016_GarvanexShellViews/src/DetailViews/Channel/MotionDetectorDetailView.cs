/*
 * The channel's motion detector page. The constructor lays out a mode combo, sensitivity and
 * interval text boxes, a low-resolution-stream check box and two buttons. Binding a
 * MotionDetectorDetailViewModel fills the mode list and connects the fields to its properties and
 * the buttons to its commands.
 */
using DevExpress.XtraEditors.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared;

namespace Garvanex.Shell.Views.DetailViews.Channel
{
    /// <summary>
    /// The channel's Motion detector page: the mode, its sensitivity and frame interval, the
    /// stream analysed and the buttons that open the exclusion grid and the data overlay.
    /// </summary>
    public class MotionDetectorDetailView : SimpleDetailPageView
    {
        private readonly GarvanexImageComboBox _mode;
        private readonly GarvanexTextBox _sensitivity;
        private readonly GarvanexTextBox _interval;
        private readonly GarvanexCheckBox _useLowResolutionStream;
        private readonly GarvanexSimpleButton _exclusionGrid;
        private readonly GarvanexSimpleButton _dataOverlay;

        /// <summary>
        /// Creates the mode combo empty. Its items come from the view model at binding time.
        /// </summary>
        public MotionDetectorDetailView()
        {
            _mode = AddComboBox(Resources.MotionDetectorDetailView_Mode_Caption);
            _sensitivity = AddTextBox(Resources.MotionDetectorDetailView_Sensitivity_Caption);
            _interval = AddTextBox(Resources.MotionDetectorDetailView_Interval_Caption);
            _useLowResolutionStream = AddCheckBox(Resources.MotionDetectorDetailView_UseLowResolutionStream_Caption);
            _exclusionGrid = AddButton(Resources.MotionDetectorDetailView_ExclusionGrid_Text);
            _dataOverlay = AddButton(Resources.MotionDetectorDetailView_DataOverlay_Text);
        }

        /// <summary>
        /// The mode list is built from the view model's ApplicableModes, so the choices depend on
        /// the bound view model. Each item's value is the entry's Key, which is what the Mode
        /// binding reads and writes.
        /// </summary>
        protected override void OnBindViewModel()
        {
            var vm = (MotionDetectorDetailViewModel)ViewModel;
            foreach (var entry in vm.ApplicableModes)
                _mode.ImageComboBoxEdit.Properties.Items.Add(new ImageComboBoxItem(entry.Text, entry.Key));
            // This binding is added after the items, so the current Mode can match an item.
            ControlBindings.AddBinding(_mode.ImageComboBoxEdit, x => x.EditValue, vm, x => x.Mode);
            ControlBindings.AddBinding(_sensitivity.TextEdit, x => x.EditValue, vm, x => x.Sensitivity);
            ControlBindings.AddBinding(_interval.TextEdit, x => x.EditValue, vm, x => x.Interval);
            ControlBindings.AddBinding(_useLowResolutionStream.CheckEdit, x => x.Checked, vm, x => x.IsUseLowResolutionStream);
            // The two buttons only run their commands. Opening the exclusion grid and the data
            // overlay is left to the view model.
            ControlBindings.AddCommandBinding(_exclusionGrid, vm.ShowMotionExclusionGridCommand);
            ControlBindings.AddCommandBinding(_dataOverlay, vm.ShowDataOverlayCommand);
        }
    }
}
