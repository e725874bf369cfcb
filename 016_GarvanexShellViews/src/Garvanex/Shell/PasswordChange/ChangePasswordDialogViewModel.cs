/*
 * Holds the three password entries and an error text for a password-change dialog, and sends the
 * change through the given CentralServerClient. OK is enabled only while the client exists and
 * reports CanChangePassword. When run, OK checks that the two new entries match, calls
 * ChangePassword, and then either closes with true or keeps the dialog open with the reason in
 * ErrorText. Cancel always closes with false.
 */
using CentralServer;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.PasswordChange
{
    /// <summary>
    /// Changes the logged-in user's password on the server: the old password once, the new one
    /// twice. OK sends the change and closes only when the server accepts it.
    /// </summary>
    public class ChangePasswordDialogViewModel : DialogViewModel
    {
        private readonly CentralServerClient _client;
        private string _oldPassword;
        private string _newPassword1;
        private string _newPassword2;
        private string _errorText;

        public ChangePasswordDialogViewModel(CentralServerClient client)
        {
            _client = client;
            Caption = "Change password";

            // Both commands are registered with the base; only OK has a can-execute condition.
            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);
        }

        public ICommand OkCommand { get; private set; }

        public ICommand CancelCommand { get; private set; }

        public bool CanChangePassword
        {
            get { return _client != null && _client.CanChangePassword; }
        }

        public string OldPassword
        {
            get { return _oldPassword; }
            set { SetProperty2(ref _oldPassword, value, "OldPassword"); UpdateState(); }
        }

        public string NewPassword1
        {
            get { return _newPassword1; }
            set { SetProperty2(ref _newPassword1, value, "NewPassword1"); UpdateState(); }
        }

        public string NewPassword2
        {
            get { return _newPassword2; }
            set { SetProperty2(ref _newPassword2, value, "NewPassword2"); UpdateState(); }
        }

        /// <summary>
        /// Why the last OK did not change the password; empty otherwise.
        /// </summary>
        public string ErrorText
        {
            get { return _errorText; }
            private set { SetProperty2(ref _errorText, value, "ErrorText"); }
        }

        private bool CanExecuteOkCommand()
        {
            return CanChangePassword;
        }

        private void ExecuteOkCommand()
        {
            // Null and empty count as equal here: NewPassword1 null and NewPassword2 "" match, and
            // both are sent as an empty string.
            if ((NewPassword1 ?? string.Empty) != (NewPassword2 ?? string.Empty))
            {
                ErrorText = "The new passwords do not match.";
                return;
            }

            var result = _client.ChangePassword(OldPassword ?? string.Empty, NewPassword1 ?? string.Empty);
            // A nonzero result is the server's error code. Its message is shown, and the dialog
            // stays open with the entered fields kept.
            if (result != 0)
            {
                ErrorText = CSException.GetErrorMessage(result);
                return;
            }

            // A previous error is cleared only on success, just before closing.
            ErrorText = string.Empty;
            Close(true);
        }

        private void ExecuteCancelCommand()
        {
            Close(false);
        }
    }
}
