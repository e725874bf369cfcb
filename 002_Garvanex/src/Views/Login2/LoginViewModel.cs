/*
 * Holds the login dialog's host, user name and password together with a bindable ServerList. It
 * validates the entries and turns OK or Cancel into a closed dialog that carries a
 * LoginViewDialogResult from the Garvanex.Views.Login namespace. The constructor creates the empty
 * server list, registers the host and user-name rules and both commands, and sets up the result
 * before storing the starting values. The text setters call NotifyCommands whenever SetProperty
 * returns true. OK runs Validate first and, only on success, copies the values into the result,
 * using localhost for an empty host, then closes with true; Cancel closes with false.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Validation;
using Garvanex.Properties;
using Garvanex.Views.Login;

namespace Garvanex.Views.Login2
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
        /// Private, so the parameterless constructor below, which passes three empty strings, is
        /// its only caller.
        /// </summary>
        private LoginViewModel(
            string host,
            string username,
            string password)
        {
            _isServerChangeAllowed = true;
            _isUserChangeAllowed = true;

            Caption = Properties.Resources.LoginViewModel_Caption;

            // Starts empty and nothing in this class adds entries; because the setter is private,
            // outside code can fill the list but not replace it.
            ServerList = new BindingList<string>();
            // An empty host passes because GetHost substitutes localhost; any other value must be
            // accepted by IsValidHostName or IsValidHostPort.
            AddValidationRule(() => Host, () => this, x => string.IsNullOrEmpty(x.Host) || ValidationHelpers.IsValidHostName(x.Host) || ValidationHelpers.IsValidHostPort(x.Host), x => string.Format(Properties.Resources.GenericValidation_NotValidHost_ErrorFormat));
            // A null, empty or whitespace-only user name fails; Password gets no rule, so an empty
            // password passes.
            AddValidationRule(() => Username, () => this, x => !string.IsNullOrWhiteSpace(x.Username), x => string.Format(Properties.Resources.GenericValidation_FieldCannotBeEmptyOrSpaces_ErrorFormat));

            var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
            OkCommand = okCommand;
            RegisterCommand(okCommand);

            var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
            CancelCommand = cancelCommand;
            RegisterCommand(cancelCommand);

            // The cast in ExecuteOkCommand depends on Result still being this type.
            Result = new LoginViewDialogResult();

            // Written straight to the fields after setup, so no notification or NotifyCommands
            // call fires for the starting values.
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
        public BindingList<string> ServerList { get; private set; }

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
            // Always true, so the OK button stays enabled; validation happens when the command
            // executes.
            return true;
        }
        protected virtual void ExecuteOkCommand()
        {
            if (!Validate())
            {
                // On failure the method returns before touching Result, and the dialog stays open.
                RaiseValidationError();
                return;
            }

            LoginViewDialogResult result = (LoginViewDialogResult)Result;
            result.Host = GetHost();
            result.Password = Password;
            result.Username = Username;
            Close(true);
        }

        [Localizable(false)]
        private string GetHost()
        {
            // Traced: Host null or "" yields "localhost", while any non-empty Host is returned as
            // is.
            if (!String.IsNullOrEmpty(Host))
            {
                return Host;
            }

            return "localhost";
        }

        #endregion
    }
}
