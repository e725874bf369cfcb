/*
 * Holds the user's choice of how to end an interrupted backup and carries it out when OkCommand
 * runs. Continue goes back through the wizard's previous command. SaveSession shows the paused
 * summary and keeps the saved task. SaveFiles removes the task and shows the interrupted summary.
 * Cleanup hands over to the wizard's user-cancel path.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    public class FinishOptionViewModel : ValidatableViewModel
    {
        private readonly ArchiveBackupViewModel _wizard;
        private FinishOption _option;

        public FinishOptionViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.None;

            _wizard = wizard;

            // The constructor binds OkCommand to ExecuteOkCommand.
            SetCommand(this, x => x.OkCommand, new HardCommand(ExecuteOkCommand, null));
        }

        [NotifyPropertyChanged(false)]
        public FinishOption Option
        {
            get { return _option; }
            set { SetField2(ref _option, value); }
        }

        public ICommand OkCommand { get; private set; }

        private void ExecuteOkCommand()
        {
            // Option values that are not listed here do nothing.
            switch (_option)
            {
                case FinishOption.Continue:
                    _wizard.ExecutePreviousCommand();
                    break;
                case FinishOption.SaveSession:
                    _wizard.Completed.SetSavedWithProgress();
                    _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
                    break;
                case FinishOption.SaveFiles:
                    // The task is removed before the summary is built; SaveSession keeps it.
                    ArchiveBackupSession.RemoveTask();
                    _wizard.Completed.SetSaved();
                    _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
                    break;
                case FinishOption.Cleanup:
                    _wizard.UserCancel();
                    break;
            }
        }
    }
}
