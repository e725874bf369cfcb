/*
 * Wraps a DataOverlayViewModel in a dialog with OK, Apply and Cancel. The dialog's changed state
 * is taken from the inner model's IsChanged. Every change or state event from the inner model
 * triggers an Update unless one is already running, which keeps the Apply button's enabled state
 * current.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.DetailViews.Channel.Editors
{
    /// <summary>
    /// Dialog around the data overlay editor: OK applies and closes, Apply applies and stays open,
    /// Cancel closes without applying.
    /// </summary>
    public class DataOverlayDialogViewModel : DialogViewModel
    {
        public DataOverlayDialogViewModel(DataOverlayViewModel viewModel)
        {
            // The inner model is stored before the commands and event handlers are created,
            // because they all read it.
            ViewModel = viewModel;
            Caption = Garvanex.Shell.Properties.Resources.MotionDetectorDetailView_DataOverlay_Text;

            var okCommand = new HardCommand(ExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // Apply is enabled only while the inner model has changes that have not been applied.
            var applyCommand = new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
            ApplyCommand = applyCommand;
            RegisterCommand(applyCommand);

            // The dialog reports itself as changed whenever the inner model does.
            RegisterGetIsChangedDelegate(() => ViewModel.IsChanged);
            // Both events call the same handler, so any edit or state change in the editor
            // refreshes the dialog.
            ViewModel.IsChangedChanged += ViewModel_Changed;
            ViewModel.StateChanged += ViewModel_Changed;
        }

        public DataOverlayViewModel ViewModel { get; private set; }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand ApplyCommand { get; private set; }

        private bool CanExecuteApplyCommand()
        {
            return ViewModel.IsChanged;
        }

        private void ExecuteOkCommand()
        {
            // Nothing changed means nothing to apply; a failed apply keeps the dialog open.
            if (!ViewModel.IsChanged || ViewModel.ApplyChanges())
                Close(true);
        }

        /// <summary>
        /// The result of ApplyChanges is not checked here, so the dialog stays open either way.
        /// Update then refreshes the commands, which disables Apply once nothing is left to apply.
        /// </summary>
        private void ExecuteApplyCommand()
        {
            ViewModel.ApplyChanges();
            Update();
        }

        private void ExecuteCancelCommand()
        {
            Close(false);
        }

        /// <summary>
        /// Skipped while an update is already in progress, so events raised during Update do not
        /// start another Update.
        /// </summary>
        private void ViewModel_Changed(object sender, EventArgs e)
        {
            if (!IsUpdating)
                Update();
        }
    }
}
