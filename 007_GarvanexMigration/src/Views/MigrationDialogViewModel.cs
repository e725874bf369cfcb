/*
 * Dialog view model that wraps a MigrationViewModel and gives it OK and Cancel commands. OK first
 * validates and then applies changes, and Cancel closes at once. Close(true) is reached only after
 * both steps succeed. Both commands are registered with the base DialogViewModel right after they
 * are built. Each execute and can-execute method is virtual so that subclasses can change the
 * flow.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Migration.Properties;

namespace Garvanex.Migration.Views
{
    public class MigrationDialogViewModel : DialogViewModel
    {
        public MigrationDialogViewModel(MigrationViewModel migrationViewModel)
        {
            MigrationViewModel = migrationViewModel;
            Caption = Resources.MigrationDialogViewModel_Caption;

            // The single expression both sets the public property and keeps a local for
            // RegisterCommand, so the exposed and registered instances are the same object.
            ICommand okCommand = OkCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            RegisterCommand(okCommand);

            ICommand cancelCommand = CancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            RegisterCommand(cancelCommand);
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public MigrationViewModel MigrationViewModel { get; private set; }

        /// <summary>
        /// ApplyChanges runs only when the validation step succeeds. The dialog
        /// closes with true only when ApplyChanges succeeds; otherwise it stays open.
        /// </summary>
        protected virtual void ExecuteOkCommand()
        {
            if(!MigrationViewModel.Validate())
            {
                // A failed validation only raises the error, and the dialog stays open with
                // nothing applied.
                MigrationViewModel.RaiseValidationError();
                return;
            }
            if(MigrationViewModel.ApplyChanges())
            {
                Close(true);
            }
        }

        /// <summary>
        /// Always enabled, so validation happens when OK is executed rather than by disabling the
        /// button.
        /// </summary>
        protected virtual Boolean CanExecuteOkCommand()
        {
            return true;
        }

        protected virtual void ExecuteCancelCommand()
        {
            // Closes with false without validating or applying anything.
            Close(false);
        }

        protected virtual Boolean CanExecuteCancelCommand()
        {
            return true;
        }
    }
}
