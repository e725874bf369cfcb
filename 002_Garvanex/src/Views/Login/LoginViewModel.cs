/*
 * Holds the login dialog's host, user name and password, checks them with validation rules and
 * turns OK or Cancel into a closed dialog. The constructor registers the rules and both commands
 * and creates a LoginViewDialogResult before storing the starting values. The text setters call
 * NotifyCommands whenever SetProperty returns true. OK runs Validate first and, only on success,
 * copies the values into the result, using localhost for an empty host, then closes with true.
 * Cancel closes with false and leaves the result unfilled.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Properties;

namespace Garvanex.Views.Login
{
    public class LoginViewModel : DialogViewModel
    {
        #region Private fields

        private string _host;
        private bool _isServerChangeAllowed;
        private bool _isUserChangeAllowed;
        private string _password;
        private string _username;

        #endregion

        #region Constructors

        /// <summary>
        /// Private, so the parameterless constructor, which passes three empty strings, is its only
        /// caller.
        /// </summary>
        private LoginViewModel(
            string host,
            string username,
            string password)
        {
            // Both fields start editable; LoginView binds ReadOnly to the negation of these flags.
            _isServerChangeAllowed = true;
            _isUserChangeAllowed = true;

            Caption = Properties.Resources.LoginViewModel_Caption;

            // An empty host passes because GetHost later substitutes localhost; any other value
            // must be accepted by IsValidHostName or IsValidHostPort.
            AddValidationRule(() => Host, () => this, x => string.IsNullOrEmpty(x.Host) || ValidationHelpers.IsValidHostName(x.Host) || ValidationHelpers.IsValidHostPort(x.Host), x => string.Format(Properties.Resources.GenericValidation_NotValidHost_ErrorFormat));
            // Rejects a user name that is null, empty or only whitespace, e.g. "  "; Password has
            // no rule, so an empty password is accepted.
            AddValidationRule(() => Username, () => this, x => !string.IsNullOrWhiteSpace(x.Username), x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));
            
            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // Created here so the cast in ExecuteOkCommand holds; replacing Result with a
            // different type would make that cast throw.
            Result = new LoginViewDialogResult();

            // Assigned to the backing fields after setup, so these starting values raise no change
            // notification and no NotifyCommands call.
            _host = host;
            _username = username;
            _password = password;
        }
        
        public LoginViewModel() : this(String.Empty, String.Empty, String.Empty)
        {
        } 

        #endregion

        #region Public properties

        public bool IsServerChangeAllowed
        {
            get { return _isServerChangeAllowed; }
            set { SetProperty2(ref _isServerChangeAllowed, value, "IsServerChangeAllowed"); }
        }
        public bool IsUserChangeAllowed
        {
            get { return _isUserChangeAllowed; }
            set { SetProperty2(ref _isUserChangeAllowed, value, "IsUserChangeAllowed"); }
        }

        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        
        public string Host
        {
            get
            {
                return _host;
            }
            set
            {
                // NotifyCommands runs only when SetProperty returns true.
                if (SetProperty(ref _host, value, "Host"))
                {
                    NotifyCommands();
                }
            }
        }
        public string Username
        {
            get
            {
                return _username;
            }
            set
            {
                if (SetProperty(ref _username, value, "Username"))
                {
                    NotifyCommands();
                }
            }
        }
        public string Password
        {
            get
            {
                return _password;
            }
            set
            {
                if (SetProperty(ref _password, value, "Password"))
                {
                    NotifyCommands();
                }
            }
        } 

        #endregion

        #region Protected methods

        protected virtual bool CanExecuteCancelCommand()
        {
            return true;
        }
        protected virtual void ExecuteCancelCommand()
        {
            Close(false);
        }

        protected virtual bool CanExecuteOkCommand()
        {
            // Always true, so OK is never disabled by the field contents; invalid input is caught
            // in ExecuteOkCommand instead.
            return true;
        }
        protected virtual void ExecuteOkCommand()
        {
            if (!Validate())
            {
                // On failure the dialog stays open and Result keeps its previous values.
                RaiseValidationError();
                return;
            }

            var result = (LoginViewDialogResult)Result;
            result.Host = GetHost();
            result.Password = Password;
            result.Username = Username;
            Close(true);
        }

        [Localizable(false)]
        private string GetHost()
        {
            // Traced: Host "" or null yields "localhost", while Host "db01:5432" is returned
            // unchanged.
            if (!String.IsNullOrEmpty(Host))
            {
                return Host;
            }

            return "localhost";
        }

        #endregion
    }
}
