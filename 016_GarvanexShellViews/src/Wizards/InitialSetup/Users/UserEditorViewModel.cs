/*
 * Edits one user row through buffered fields. Each editable value lives in a ChildProperty that
 * Read fills from the UserTableItem and Save writes back, so the row changes only when Apply
 * passes validation. Assigning TableItem loads a row, or asks NewItem subscribers for a fresh one.
 * ApplyCommand validates, saves and raises Saved, while CanceCommand raises Cancelled with the
 * row. Whether a password is entered and stored is governed by IsSetPassword.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;
using System.Linq.Expressions;
using Garvanex.Infrastructure.Bindings.AggregatedProperties;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Properties;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserEditorViewModel : ValidatableViewModel
    {
        private bool _isSetPassword;
        private string _password2;
        private UserTableItem _tableItem;

        public UserEditorViewModel()
        {
            // Login is backed by the row's Title property; the wrappers below map to properties of
            // the same name (FullName, Email, IsEnabled, Password).
            LoginProperty = new ChildProperty<UserEditorViewModel, string>(
                PropertyWrapperFactory.CreatePropertyWrapper<UserTableItem, string>(
                    x => x.Title, false),
                    this,
                    x => x.Login);
            FullNameProperty = new ChildProperty<UserEditorViewModel, string>(
                PropertyWrapperFactory.CreatePropertyWrapper<UserTableItem, string>(
                    x => x.FullName, false),
                    this,
                    x => x.FullName);
            EmailProperty = new ChildProperty<UserEditorViewModel, string>(
                PropertyWrapperFactory.CreatePropertyWrapper<UserTableItem, string>(
                x => x.Email, false),
            this,
            x => x.Email);
            IsEnabledProperty = new ChildProperty<UserEditorViewModel, bool>(
                PropertyWrapperFactory.CreatePropertyWrapper<UserTableItem, bool>(
                    x => x.IsEnabled, false),
                this,
                x => x.IsEnabled,
                false);
            PasswordProperty = new ChildProperty<UserEditorViewModel, string>(
                PropertyWrapperFactory.CreatePropertyWrapper<UserTableItem, string>(
                    x => x.Password, false),
                    this,
                    x => x.Password);
            // Each rule gives the property it reports on, the object to check, the predicate and
            // the message; Login and FullName must contain some non-whitespace text.
            AddValidationRule(() => Login, () => this, x => !string.IsNullOrWhiteSpace(x.Login),
                x => Resources.UserEditorViewModel_NameField_Error);
            AddValidationRule(() => FullName, () => this, x => !string.IsNullOrWhiteSpace(x.FullName),
                x => Resources.UserEditorViewModel_TitleField_Error);
            // A password is required for new users and whenever IsSetPassword is on. For an existing
            // user with IsSetPassword off an empty password passes, because it is not saved.
            AddValidationRule(() => Password, () => this, x => !(IsNew || IsSetPassword) || !string.IsNullOrEmpty(x.Password),
                x => Resources.UserEditorViewModel_PasswordField_Error);
            // Null and empty count as equal, so Password null with Password2 "" passes; the check
            // is skipped entirely while IsSetPassword is off.
            AddValidationRule(() => Password2, () => this, x => !IsSetPassword || Equals(x.Password ?? string.Empty, x.Password2 ?? string.Empty),
                 x => Resources.UserEditorViewModel_Password2Field_Error);
            // Email is optional: an empty value passes, and only a non-empty one must satisfy
            // IsValidEmail.
            AddValidationRule(() => Email, () => this, x => string.IsNullOrEmpty(x.Email) || ValidationHelpers.IsValidEmail(x.Email),
                x => Resources.UserEditorViewModel_EMailField_Error);

            ApplyCommand = new HardCommand(ExecuteApplyCommand, CanExecuteApplyCommand);
            RegisterCommand(ApplyCommand);
            CanceCommand = new HardCommand(ExecuteCancelCommmand);
            RegisterCommand(CanceCommand);
            RegisterProperty<UserEditorViewModel, bool>(x => x.IsNew);
            ValidateOnStateChange = true;
        }

        public string Login
        {
            get { return LoginProperty.Value; }
            [UsedImplicitly]
            set
            {
                LoginProperty.Value = value;
                // Read turns synchronisation on for a new user, so typing "admin" as the login
                // also sets FullName to "admin"; the FullName setter runs UpdateState as well.
                if (IsTitleSynchronizedWithName)
                    FullName = Login;
                UpdateState();
            }
        }

        public string FullName
        {
            get
            {
                return (FullNameProperty.Value);
            }
            [UsedImplicitly]
            set
            {
                FullNameProperty.Value = value;
                UpdateState();
            }
        }

        public string Email
        {
            get
            {
                return EmailProperty.Value;
            }
            [UsedImplicitly]
            set
            {
                EmailProperty.Value = value;
                UpdateState();
            }
        }

        public bool IsEnabled
        {
            get { return IsEnabledProperty.Value; }
            [UsedImplicitly]
            set
            {
                IsEnabledProperty.Value = value;
                UpdateState();
            }
        }

        public bool IsSetPassword
        {
            get
            {
                return _isSetPassword;
            }
            [UsedImplicitly]
            set
            {
                // The password buffer changes only when the flag actually changes: turning it off
                // resets any typed password, and turning it on starts from an empty string.
                if (SetProperty(ref _isSetPassword, value, nameof(IsSetPassword)))
                {
                    if (!value)
                    {
                        PasswordProperty.Reset();
                    }
                    else
                    {
                        PasswordProperty.Value = String.Empty;
                    }
                }
            }
        }

        [UsedImplicitly]
        public string Password
        {
            get
            {
                return PasswordProperty.Value;
            }
            set
            {
                PasswordProperty.Value = value;
                UpdateState();
            }
        }

        [UsedImplicitly]
        public string Password2
        {
            get
            {
                return _password2;
            }
            set
            {
                // Unlike the other value setters, this one does not call UpdateState itself.
                SetProperty2(ref _password2, value, nameof(Password2));
            }
        }

        public bool IsTitleSynchronizedWithName { get; set; }

        public SimpleProperty<string> LoginProperty { get; private set; }

        public SimpleProperty<string> FullNameProperty { get; private set; }

        public SimpleProperty<string> EmailProperty { get; private set; }

        public SimpleProperty<bool> IsEnabledProperty { get; private set; }

        public SimpleProperty<string> PasswordProperty { get; private set; }

        public UserTableItem TableItem
        {
            get
            {
                return _tableItem;
            }
            set
            {
                // A null assignment means "start a new user": NewItem subscribers put the new row
                // into e.Item, and that row becomes the one being edited.
                if (value == null)
                {
                    var e = new EditItemEventArgs();
                    OnNewItem(e);
                    value = e.Item;
                }
                _tableItem = value;
                Read();
            }
        }
        public bool IsNew { get; private set; }
        public ICommand ApplyCommand { get; private set; }

        public ICommand CanceCommand { get; private set; }

        private void Read()
        {
            // IsNew is taken from the row first because the flags set below depend on it.
            IsNew = _tableItem.IsNew;
            LoginProperty.Read(_tableItem);
            FullNameProperty.Read(_tableItem);
            EmailProperty.Read(_tableItem);
            IsEnabledProperty.Read(_tableItem);
            // After this reset, an existing user opens with password entry off and FullName
            // independent of Login, while a new user opens with both turned on.
            PasswordProperty.Reset();
            IsSetPassword = IsNew;
            IsTitleSynchronizedWithName = IsNew;
            UpdateState();
        }

        private void ExecuteApplyCommand()
        {
            // Apply is never disabled, since CanExecuteApplyCommand returns true; an invalid form
            // raises a validation error instead of saving and leaves the row untouched.
            if (Validate())
            {
                Save();
            }
            else
            {
                RaiseValidationError();
            }
        }
        private bool CanExecuteApplyCommand()
        {
            return true;
        }

        private void ExecuteCancelCommmand()
        {
            // Cancel only notifies; the buffered edits are replaced on the next TableItem
            // assignment.
            OnCancelled(new EditItemEventArgs(_tableItem));
        }
        private void Save()
        {
            LoginProperty.Save(_tableItem);
            FullNameProperty.Save(_tableItem);
            EmailProperty.Save(_tableItem);
            IsEnabledProperty.Save(_tableItem);
            // With IsSetPassword off, the buffered password is not written, so an existing user's
            // stored password stays as it was.
            if (IsSetPassword)
                PasswordProperty.Save(_tableItem);
            // Saved handlers run before Read reloads the buffers from the saved row, so IsNew, the
            // password flag and name synchronisation reflect the row's new state afterwards.
            OnSaved(new EditItemEventArgs(_tableItem));
            Read();
        }


        public event EventHandler<EditItemEventArgs> Saved;
        public event EventHandler<EditItemEventArgs> Cancelled;

        protected virtual void OnSaved(EditItemEventArgs e)
        {
            EventHandler<EditItemEventArgs> handler = Saved;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected virtual void OnCancelled(EditItemEventArgs e)
        {
            EventHandler<EditItemEventArgs> handler = Cancelled;
            if (handler != null)
            {
                handler(this, e);
            }
        }


        /// <summary>
        /// Carries the row being edited; for NewItem, a handler sets Item to supply the row to
        /// edit.
        /// </summary>
        public class EditItemEventArgs : EventArgs
        {
            public EditItemEventArgs(UserTableItem item = null)
            {
                Item = item;
            }

            public UserTableItem Item { get; set; }
        }

        public event EventHandler<EditItemEventArgs> NewItem;

        protected virtual void OnNewItem(EditItemEventArgs e)
        {
            EventHandler<EditItemEventArgs> handler = NewItem;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
