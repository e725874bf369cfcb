/*
 * Drives the OK, Cancel and Apply commands of a dialog over one MultiPageViewModel. OK and Cancel
 * first ask the pages whether they may close. OK then goes through ApplyChanges and closes only if
 * it succeeds, while Cancel tells the pages to cancel and then closes. Apply runs ApplyChanges and
 * keeps the dialog open. The dialog refreshes itself on the pages' change and state events, and
 * Apply is enabled only while the pages report changes.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Views;

namespace Garvanex.Shell.Views
{
    /// <summary>
    /// Dialog around a multi-page view model: OK validates, saves and applies the pages and closes,
    /// Apply does the same and stays open, Cancel closes without applying.
    /// </summary>
    public class MultiPageDialogViewModel : DialogViewModel
    {
        private MultiPageViewModel _multiPageViewModel;

        public MultiPageDialogViewModel()
        {
            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            var applyCommand = new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
            ApplyCommand = applyCommand;
            RegisterCommand(applyCommand);

            // The dialog counts as changed while its pages are.
            RegisterGetIsChangedDelegate(() => _multiPageViewModel != null && _multiPageViewModel.IsChanged);
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public ICommand ApplyCommand { get; private set; }

        public MultiPageViewModel MultiPageViewModel
        {
            get { return _multiPageViewModel; }
            set
            {
                // Handlers move from the old page model to the new one, so a replaced model no
                // longer refreshes this dialog.
                if (_multiPageViewModel != null)
                {
                    _multiPageViewModel.IsChangedChanged -= MultiPageViewModel_Changed;
                    _multiPageViewModel.StateChanged -= MultiPageViewModel_Changed;
                }
                _multiPageViewModel = value;
                if (_multiPageViewModel != null)
                {
                    _multiPageViewModel.IsChangedChanged += MultiPageViewModel_Changed;
                    _multiPageViewModel.StateChanged += MultiPageViewModel_Changed;
                }
                // Runs even when the new value is null.
                Update();
            }
        }

        /// <summary>
        /// Validates, saves the pages into their objects and applies them; false leaves the dialog
        /// open.
        /// </summary>
        protected virtual bool ApplyChanges()
        {
            // With no pages there is nothing to apply, so OK still closes.
            if (_multiPageViewModel == null)
            {
                return true;
            }
            // Invalid pages raise a validation error, and nothing is saved.
            if (!_multiPageViewModel.Validate())
            {
                _multiPageViewModel.RaiseValidationError();
                return false;
            }
            _multiPageViewModel.Save();
            // Save has already written into the objects; if Apply fails, the changes are not
            // reset, so the pages stay changed and Apply stays enabled.
            if (!_multiPageViewModel.Apply())
            {
                return false;
            }
            // Reset and Update run only after success, which clears IsChanged and so disables
            // Apply.
            _multiPageViewModel.ResetChanges();
            _multiPageViewModel.Update();
            return true;
        }

        protected virtual bool CanExecuteOkCommand()
        {
            return true;
        }

        private void ExecuteOkCommand()
        {
            // Closing(true) lets the pages refuse OK before anything is validated or saved.
            if (_multiPageViewModel != null && !_multiPageViewModel.Closing(true))
            {
                return;
            }
            if (ApplyChanges())
            {
                Close(true);
            }
        }

        private bool CanExecuteApplyCommand()
        {
            return _multiPageViewModel != null && _multiPageViewModel.IsChanged;
        }

        private void ExecuteApplyCommand()
        {
            // The result is ignored: if applying fails, the dialog simply stays open with the
            // pages still changed.
            ApplyChanges();
            Update();
        }

        private void ExecuteCancelCommand()
        {
            if (_multiPageViewModel != null)
            {
                // Closing(false) may refuse the cancel; only if it agrees are the pages cancelled
                // and the dialog closed.
                if (!_multiPageViewModel.Closing(false))
                {
                    return;
                }
                _multiPageViewModel.Cancel();
            }
            Close(false);
        }

        private void MultiPageViewModel_Changed(object sender, EventArgs e)
        {
            // Events raised while the dialog is updating are skipped, which stops Update from
            // running again inside itself.
            if (!IsUpdating)
            {
                Update();
            }
        }
    }
}
