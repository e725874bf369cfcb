/*
 * The login dialog binds a server-list MRU editor, user and password boxes and OK/Cancel buttons
 * to a LoginViewModel. On ViewModelBinding it wires value bindings, read-only flags, error display
 * and commands. It also subscribes to ServerList so the editor's dropdown items are rebuilt
 * whenever that list changes, and ViewModelUnbinding clears the bindings and unsubscribes. The
 * editor's add and remove events keep its items and ServerList in step: a typed host is not added
 * as a new item, and removing an item drops it from ServerList and may move Host to a neighbour.
 */
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Utililities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;

namespace Garvanex.Views.Login2
{
    public partial class LoginView : GarvanexXtraView, IDialogView
    {
        public LoginView()
        {
            InitializeComponent();

            ViewModelType = typeof(LoginViewModel);
            _pass.TextEdit.Properties.UseSystemPasswordChar = true;

            ViewModelBinding += LoginView_ViewModelBinding;
            ViewModelUnbinding += LoginView_ViewModelUnbinding;
            _host.RemovedMRUItem += _host_RemovedMRUItem;
            LookupHelpers.DefaultUi(_host.Properties);
            _host.Properties.AutoComplete = false;

            _host.AddingMRUItem += _host_AddingMRUItem;

        }

        /// <summary>
        /// Only AddNew additions are cancelled, so a host the user types is not put into the
        /// dropdown list; other add reasons go through.
        /// </summary>
        void _host_AddingMRUItem(object sender, AddingMRUItemEventArgs e)
        {
            if (e.AddReason == MRUItemAddReason.AddNew)
            {
                e.Cancel = true;
            }
        }

        #region IDialogView Members
        IDialogViewModel IDialogView.DialogViewModel
        {
            get
            {
                // The as cast yields null when the bound view model is not an IDialogViewModel.
                return ViewModel as IDialogViewModel;
            }
        }

        System.Windows.Forms.IButtonControl IDialogView.AcceptButton
        {
            get
            {
                return _okButton;
            }
        }

        System.Windows.Forms.IButtonControl IDialogView.CancelButton
        {
            get
            {
                return _cancelButton;
            }
        }
        #endregion

        void LoginView_ViewModelUnbinding(object sender, EventArgs e)
        {
            LoginViewModel loginViewModel = (LoginViewModel) ViewModel;

            ControlBindings.Clear();
            loginViewModel.ServerList.ListChanged -= ServerList_ListChanged;
            // This detaches the add handler; UpdateItems, run on the next binding, attaches it
            // again.
            _host.AddingMRUItem -= _host_AddingMRUItem;
        }

        void LoginView_ViewModelBinding(object sender, EventArgs e)
        {
            LoginViewModel loginViewModel = (LoginViewModel) ViewModel;

            ControlBindings.Register(new DxPropertyErrorManager(this) { DataSource = ViewModel });
            loginViewModel.ServerList.ListChanged += ServerList_ListChanged;
            UpdateItems();

            ControlBindings.AddBinding(_host, x => x.EditValue, loginViewModel, x => x.Host);
            ControlBindings.AddBinding(_user.TextEdit, x => x.EditValue, loginViewModel, x => x.Username);
            ControlBindings.AddBinding(_pass.TextEdit, x => x.EditValue, loginViewModel, x => x.Password);

            // The converter inverts the flag, so the editor is read-only when
            // IsServerChangeAllowed is false.
            ControlBindings.AddBinding(_host, x => x.ReadOnly, loginViewModel, x => x.IsServerChangeAllowed, x => !x);
            ControlBindings.AddBinding(_user.TextEdit, x => x.ReadOnly, loginViewModel, x => x.IsUserChangeAllowed,
                x => !x);

            ControlBindings.Register(new ValidationErrorUiInformer(this) { DataSource = ViewModel });

            ControlBindings.AddCommandBinding(_okButton, loginViewModel.OkCommand, BindingOptions.NoControlProperty,
                null);
            ControlBindings.AddCommandBinding(_cancelButton, loginViewModel.CancelCommand, BindingOptions.NoControlProperty, null);

            // The names map view model properties to the captions shown on screen, for Host and
            // Username only; Password has no entry.
            loginViewModel.FieldNames = new Dictionary<string, string>
                                        {
                                            {
                                                ReflectionHelpers.GetPropertyName((LoginViewModel x) => x.Host),
                                                _hostWrapper.Caption
                                            },
                                            {
                                                ReflectionHelpers.GetPropertyName((LoginViewModel x) => x.Username),
                                                _user.Caption
                                            }
                                        };

            // If a user name is already shown, the password is blanked and focused so only it
            // needs typing; otherwise focus starts on the user box.
            if (_user.TextEdit.Text.IsNotNullOrWhiteSpace())
            {
                _pass.TextEdit.Text = string.Empty;
                _pass.TextEdit.Select();
            }
            else
            {
                _user.TextEdit.Select();
            }
        }

        private void ServerList_ListChanged(object sender, ListChangedEventArgs e)
        {
            UpdateItems();
        }

        private void UpdateItems()
        {
            var vm = (LoginViewModel) ViewModel;
            // The handler is off while the list is refilled, so it cannot cancel any item added
            // here, and is attached again afterwards.
            _host.AddingMRUItem -= _host_AddingMRUItem;
            _host.Properties.Items.Clear();
            _host.Properties.Items.AddRange(vm.ServerList);
            _host.AddingMRUItem += _host_AddingMRUItem;
            // The first editor button, created in InitializeComponent, is hidden when the list is
            // empty.
            _host.Properties.Buttons[0].Visible = _host.Properties.Items.Count > 0;
        }

        private void _host_RemovedMRUItem(object sender, RemovedMRUItemEventArgs e)
        {
            // Removals before a view model is bound are ignored, and so are items missing from
            // ServerList.
            if (!IsBound)
                return;

            var vm = (LoginViewModel) ViewModel;
            var mruItem = (String) e.Item;
            var idx = vm.ServerList.IndexOf(mruItem);

            if (idx == -1)
                return;

            vm.ServerList.RemoveAt(idx);

            // Host only changes when the removed item was the current host.
            if (vm.Host != mruItem)
                return;

            // Host moves to the previous entry, or to the new first one. With ServerList [a, b, c]
            // and Host b, removing b (index 1) leaves [a, c] and Host becomes a. Removing a (index
            // 0) clamps -1 to 0, giving the new first item. An empty list sets Host to "".
            idx--;

            if (idx < 0)
                idx = 0;

            vm.Host = vm.ServerList.Count != 0 ? vm.ServerList[idx] : "";
        }
    }
}
