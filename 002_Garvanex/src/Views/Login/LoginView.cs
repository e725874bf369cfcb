/*
 * Shows a dialog for host, user name and password and ties it to a LoginViewModel through
 * ControlBindings. The constructor declares the view-model type and subscribes to the binding
 * events. When a view model is bound, the handler adds error managers, two-way text bindings,
 * read-only state and the OK/Cancel commands, then chooses which field gets focus. Unbinding
 * clears every registered binding, and the IDialogView members give the hosting dialog the view
 * model and the two buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.UserControls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.Views.Login
{
    public partial class LoginView : GarvanexXtraView, IDialogView
    {
        #region Components

        public LoginView()
        {
            // The editors, _pass included, are created by this call, so it has to come before the
            // password-mask line below.
            InitializeComponent();

            ViewModelType = typeof(LoginViewModel);
            // Masks only the password editor; the host and user fields show plain text.
            _pass.TextEdit.Properties.UseSystemPasswordChar = true;

            ViewModelBinding += LoginView_ViewModelBinding;
            ViewModelUnbinding += LoginView_ViewModelUnbinding;
        }

        #endregion

        #region IDialogView members

        IDialogViewModel IDialogView.DialogViewModel 
        {
            // The as-cast yields null when the bound view model does not implement
            // IDialogViewModel.
            get { return ViewModel as IDialogViewModel; }
        }
        IButtonControl IDialogView.AcceptButton 
        {
            get { return _okButton; }
        }
        IButtonControl IDialogView.CancelButton 
        {
            get { return _cancelButton; } 
        }

        #endregion

        #region Events handlers

        private void LoginView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // Removes everything the binding handler registered, so a later binding starts from an
            // empty set.
            ControlBindings.Clear();
        }

        private void LoginView_ViewModelBinding(object sender, EventArgs e)
        {
            // A direct cast, so binding a view model of any other type throws InvalidCastException
            // here.
            LoginViewModel viewModel = (LoginViewModel) ViewModel;

            // Errors manager

            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });

            // Data

            ControlBindings.AddBinding(_host.TextEdit, x => x.EditValue, viewModel, x => x.Host,
                DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_user.TextEdit, x => x.EditValue, viewModel, x => x.Username,
                DataSourceUpdateMode.OnPropertyChanged);
            ControlBindings.AddBinding(_pass.TextEdit, x => x.EditValue, viewModel, x => x.Password,
                DataSourceUpdateMode.OnPropertyChanged);

            // Controls state

            ControlBindings.AddBinding(_host.TextEdit, x => x.ReadOnly, viewModel, x => x.IsServerChangeAllowed,
                x => !x);
            // The lambda negates the flag: when IsUserChangeAllowed is false, the user field
            // becomes read-only, and the host field follows IsServerChangeAllowed the same way;
            // the password field has no read-only binding.
            ControlBindings.AddBinding(_user.TextEdit, x => x.ReadOnly, viewModel, x => x.IsUserChangeAllowed, x => !x);

            // Error informer

            ControlBindings.Register(new ValidationErrorUiInformer(this) { DataSource = ViewModel });

            // Commands

            ControlBindings.AddCommandBinding(_okButton, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_cancelButton, viewModel.CancelCommand);

            // Maps the property names of the two validated fields, Host and Username, to the
            // captions shown on their editors.
            viewModel.FieldNames = new Dictionary<string, string>
                                       {
                                           {
                                               ReflectionHelpers.GetPropertyName<LoginViewModel, String>(x => x.Host), _host.Caption
                                               },
                                           {
                                               ReflectionHelpers.GetPropertyName<LoginViewModel, String>(x => x.Username), _user.Caption
                                               },
                                       };

            // Focus

            if (!String.IsNullOrWhiteSpace(_user.TextEdit.Text))
            {
                // Checked after the bindings are added: a user name that is already present
                // empties the password and focuses it, e.g. a prefilled "admin" puts the cursor in
                // a blank password box.
                _pass.TextEdit.Text = String.Empty;
                _pass.TextEdit.Select();
            }
            else
            {
                // With no user name yet, input starts at the user field.
                _user.TextEdit.Select();
            }
        }

        #endregion
    }
}
