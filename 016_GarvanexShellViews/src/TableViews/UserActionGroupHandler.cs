/*
 * Drives a drop-down button from a group of user actions. The first visible action serves as the
 * button's own command and text, and the other visible actions appear in a popup menu built on
 * first opening. The handler listens to each action's CanExecuteChanged and PropertyChanged
 * events. On any change it recounts the visible actions, updates Text and Count (which the button
 * is bound to), and discards the cached menu. It then raises CanExecuteChanged and Updated.
 * Dispose unsubscribes the events and releases the menu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Shell.Views.TableViews
{
    public class UserActionGroupHandler : PropertyChangedNotifier, ICommand, IRaiseCanExecuteChanged, IDisposable
    {
        /// <summary>
        /// Bindings made for menu items. They are disposed together with the menu in DeleteMenu.
        /// </summary>
        private readonly List<BindingBase> _bindings = new List<BindingBase>();
        private readonly ControlBindings _controlBindings;
        private readonly GarvanexDropDownButton _dropDownButton;
        private readonly List<UserAction> _userActions;
        /// <summary>
        /// Number of visible actions. When it is 1, the drop-down arrow is hidden.
        /// </summary>
        private int _count;
        /// <summary>
        /// Cached popup menu. Null means it is built on the next drop-down.
        /// </summary>
        private DXPopupMenu _dxCreatePopupMenu;
        private string _text;

        public UserActionGroupHandler(
            ControlBindings controlBindings, GarvanexDropDownButton dropDownButton, IEnumerable<UserAction> actions)
        {
            _controlBindings = controlBindings;
            _dropDownButton = dropDownButton;
            _userActions = new List<UserAction>();
            // Subscribe also performs the first Update, so Text and Count are set before the
            // constructor returns.
            Subscribe(actions);
        }

        public string Text
        {
            get
            {
                return _text;
            }

            set
            {
                SetProperty(ref _text, value);
            }
        }

        public int Count
        {
            get
            {
                return _count;
            }

            set
            {
                SetProperty(ref _count, value);
            }
        }

        public bool IsDisposed { get; private set; }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // CanExecute and Execute forward to the first visible action. With none visible the
            // command is disabled and Execute does nothing.
            var userAction = GetVisibleUserActions().FirstOrDefault();
            return userAction != null && userAction.CanExecute(parameter);
        }

        public void Execute(object parameter)
        {
            var userAction = GetVisibleUserActions().FirstOrDefault();
            if (userAction != null)
            {
                userAction.Execute(parameter);
            }
        }

        public void Dispose()
        {
            if (IsDisposed)
            {
                return;
            }

            // Set first, so a repeated call returns early.
            IsDisposed = true;
            _dropDownButton.ShowDropDownControl -= createDropDownButton_ShowDropDownControl;
            foreach (var userAction in _userActions)
            {
                userAction.CanExecuteChanged -= userAction_CanExecuteChanged;
                userAction.PropertyChanged -= userAction_PropertyChanged;
            }

            DeleteMenu();
        }

        public void RaiseCanExecuteChanged()
        {
            OnCanExecuteChanged();
        }

        private void Subscribe(IEnumerable<UserAction> userActions)
        {
            _dropDownButton.ShowDropDownControl += createDropDownButton_ShowDropDownControl;
            foreach (var userAction in userActions)
            {
                _userActions.Add(userAction);
                userAction.CanExecuteChanged += userAction_CanExecuteChanged;
                userAction.PropertyChanged += userAction_PropertyChanged;
            }

            // Button text follows Text. The command binding makes a click on the button run
            // Execute. Example: with three visible actions the arrow shows and the menu holds two
            // items.
            _controlBindings.AddBinding(
                _dropDownButton, x => x.Text, this, x => x.Text, DataSourceUpdateMode.OnPropertyChanged);
            _controlBindings.AddActionBinding(
                _dropDownButton,
                this,
                x => x.Count,
                (button, handler) =>
                    button.DropDownArrowStyle = handler.Count == 1 ? DropDownArrowStyle.Hide : DropDownArrowStyle.Show);
            _controlBindings.AddCommandBinding(_dropDownButton, this);

            Update();
        }

        private void userAction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Update();
        }

        private void userAction_CanExecuteChanged(object sender, EventArgs e)
        {
            Update();
        }

        private void Update()
        {
            // Materialized once, so Count and the first action come from the same pass over
            // CanExecute.
            var visibleUserActions = GetVisibleUserActions().ToList();
            Count = visibleUserActions.Count;
            var userAction = visibleUserActions.FirstOrDefault();
            if (userAction != null)
            {
                Text = userAction.Text;
            }

            // The cached menu may no longer match the visible set. It is dropped here and rebuilt
            // on the next drop-down.
            DeleteMenu();
            RaiseCanExecuteChanged();
            OnUpdated();
        }

        private IEnumerable<UserAction> GetVisibleUserActions(object arg = null)
        {
            // An action is visible when its option is Default, includes ShowAsMenuOnly, or it can
            // execute with a null argument. An action with any other option that can't execute is
            // hidden.
            return _userActions.Where(
                userAction => userAction.BindingOption == BindingOptions.Default
                    || userAction.BindingOption.HasFlag(BindingOptions.ShowAsMenuOnly)
                    || userAction.CanExecute(arg));
        }

        public event EventHandler Updated;

        protected virtual void OnCanExecuteChanged()
        {
            var handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnUpdated()
        {
            var handler = Updated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void createDropDownButton_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            // The menu is built lazily. With no actions at all it stays null and nothing is shown.
            if (_dxCreatePopupMenu == null)
            {
                InitializePopupMenu();
            }

            if (_dxCreatePopupMenu != null)
            {
                var look = DevExpress.LookAndFeel.UserLookAndFeel.Default;
                var actItem = ((Control)sender);
                // Places the popup just below the button's bottom edge.
                var location = new System.Drawing.Point(0, actItem.Height + 1);
                ((IDXDropDownControl)_dxCreatePopupMenu).Show(new SkinMenuManager(look), actItem, location);
            }
        }

        private void InitializePopupMenu()
        {
            DeleteMenu();

            if (_userActions.Any())
            {
                _dxCreatePopupMenu = new DXPopupMenu();
                // The first visible action is skipped because it is the button's own command. Each
                // item's command and caption bindings go into _bindings.
                foreach (var userAction in GetVisibleUserActions().Skip(1))
                {
                    var createCommand = new DXMenuItem();
                    _bindings.Add(
                        _controlBindings.AddCommandBinding(createCommand, (ICommand)userAction));
                    _bindings.Add(
                        _controlBindings.AddNotifyPropertyChangedBinding(
                            createCommand,
                            x => x.Caption,
                            userAction,
                            x => x.Text,
                            ControlUpdateMode.OnPropertyChanged,
                            ControlUpdateMode.OnPropertyChanged));

                    _dxCreatePopupMenu.Items.Add(createCommand);
                }

                _dxCreatePopupMenu.MenuViewType = MenuViewType.Menu;
            }
        }

        private void DeleteMenu()
        {
            if (_dxCreatePopupMenu != null)
            {
                // After the menu and its bindings are released, the field is set to null so the
                // next drop-down rebuilds the menu.
                _dxCreatePopupMenu.Dispose();
                foreach (var disposable in _bindings)
                {
                    disposable.Dispose();
                }

                _bindings.Clear();
                _dxCreatePopupMenu = null;
            }
        }
    }
}
