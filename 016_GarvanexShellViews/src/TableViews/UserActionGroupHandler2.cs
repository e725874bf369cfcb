/*
 * Shows a group of UserActions as a popup menu under a drop-down button. Subscribe records each
 * action and listens to its CanExecuteChanged and PropertyChanged events. Any such change throws
 * the built menu away, and the next drop-down builds a fresh one from the actions' current state.
 * Each menu item gets bindings through ControlBindings, and those bindings are disposed together
 * with the menu. The button's text is bound to Text, and Dispose detaches every handler this class
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors;
using System.Collections;
namespace Garvanex.Shell.Views.TableViews
{
    /// <summary>
    ///     Used to handle UserAction enabling/disabling based on permissions
    /// </summary>
    public class UserActionGroupHandler2 : CommandViewModel, IDisposable
    {
        private readonly ControlBindings _controlBindings;
        /// <summary>
        /// Bindings created for the current menu items; DeleteMenu disposes and clears them, so
        /// they exist only while a menu exists.
        /// </summary>
        private readonly List<BindingBase> _bindings = new List<BindingBase>();
        private readonly GarvanexDropDownButton _dropDownButton;
        /// <summary>
        /// Filled in Subscribe and kept so that Dispose can detach from the same instances that
        /// were subscribed.
        /// </summary>
        private readonly List<UserAction> _userActions;
        /// <summary>
        /// Null means no menu is built; it is built on the first drop-down and dropped again
        /// whenever any action changes.
        /// </summary>
        private DXPopupMenu _dxCreatePopupMenu;
        private string _text;

        public UserActionGroupHandler2(ControlBindings controlBindings, GarvanexDropDownButton dropDownButton, IEnumerable<UserAction> actions)
        {
            _controlBindings = controlBindings;
            _dropDownButton = dropDownButton;
            _userActions = new List<UserAction>();
            Subscribe(actions);
        }

        [NotifyPropertyChanged(false)]
        public bool Enabled
        {
            // True when at least one action can execute with a null parameter; an empty action
            // list gives false.
            get { return _userActions.Any(x => x.CanExecute(null)); }
        }

        public bool IsDisposed { get; private set; }

        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value); }
        }


        public void Dispose()
        {
            // Makes repeated Dispose calls no-ops.
            if (IsDisposed)
            {
                return;
            }
            IsDisposed = true;

            _dropDownButton.ShowDropDownControl -= createDropDownButton_ShowDropDownControl;

            foreach (var item in _userActions)
            {
                item.CanExecuteChanged -= userAction_CanExecuteChanged;
                item.PropertyChanged -= userAction_PropertyChanged;
            }

            DeleteMenu();
        }


        /// <summary>
        /// Builds the menu on demand. The second null check covers an empty action list, where
        /// InitializePopupMenu leaves no menu and nothing is shown.
        /// </summary>
        private void createDropDownButton_ShowDropDownControl(object sender, ShowDropDownControlEventArgs e)
        {
            if (_dxCreatePopupMenu == null)
                InitializePopupMenu();

            if (_dxCreatePopupMenu != null)
            {
                var lookAndFeel = UserLookAndFeel.Default;
                var control = (Control) sender;
                // Places the popup just below the button's bottom edge; for example, a button 23
                // pixels high gives y = 24.
                var location = new Point(0, control.Height + 1);
                ((IDXDropDownControl) _dxCreatePopupMenu).Show(new SkinMenuManager(lookAndFeel), control, location);
            }
        }

        /// <summary>
        /// Does nothing if no menu exists; otherwise disposes the popup and every item binding,
        /// then nulls the field so the next drop-down rebuilds.
        /// </summary>
        private void DeleteMenu()
        {
            if (_dxCreatePopupMenu == null)
            {
                return;
            }

            _dxCreatePopupMenu.Dispose();

            foreach (var binding in _bindings)
            {
                binding.Dispose();
            }
            _bindings.Clear();

            _dxCreatePopupMenu = null;
        }

        private IEnumerable<UserAction> GetVisibleUserActions()
        {
            // An action without the VisibleOnEnabled flag is always listed; an action with the
            // flag is listed only while CanExecute(null) is true.
            return _userActions.Where(x => !x.BindingOption.HasFlag(BindingOptions.VisibleOnEnabled) || x.CanExecute(null));
        }

        private void InitializePopupMenu()
        {
            // Clears any existing menu first so its old bindings are disposed before new ones are
            // added. If every action is filtered out, an empty menu is still created.
            DeleteMenu();

            if (!_userActions.Any())
            {
                return;
            }

            _dxCreatePopupMenu = new DXPopupMenu();

            foreach (var item in GetVisibleUserActions())
            {
                var dxMenuItem = new DXMenuItem();
                // Each item gets two bindings: one to the action as a command, and one from the
                // item's Caption to the action's Text, updated on property change in both
                // directions.
                _bindings.Add(_controlBindings.AddCommandBinding(dxMenuItem, item));
                _bindings.Add(_controlBindings.AddNotifyPropertyChangedBinding(dxMenuItem, x => x.Caption, item, x => x.Text,
                                                                               ControlUpdateMode.OnPropertyChanged,
                                                                               ControlUpdateMode.OnPropertyChanged));

                _dxCreatePopupMenu.Items.Add(dxMenuItem);
            }

            _dxCreatePopupMenu.MenuViewType = MenuViewType.Menu;
        }

        private void Subscribe(IEnumerable<UserAction> userActions)
        {
            _dropDownButton.ShowDropDownControl += createDropDownButton_ShowDropDownControl;

            foreach (var action in userActions)
            {
                _userActions.Add(action);
                action.CanExecuteChanged += userAction_CanExecuteChanged;
                action.PropertyChanged += userAction_PropertyChanged;
            }

            // Binds the button's Text to this object's Text, updating on property change.
            _controlBindings.AddBinding(_dropDownButton, x => x.Text, this, x => x.Text, DataSourceUpdateMode.OnPropertyChanged);

            _dropDownButton.DropDownArrowStyle = DropDownArrowStyle.Hide;
            Update();
        }

        private void userAction_CanExecuteChanged(object sender, EventArgs e)
        {
            // Discarding the menu here means the next drop-down reflects the changed visibility
            // and captions.
            DeleteMenu();
            UpdateState();
        }

        private void userAction_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DeleteMenu();
            UpdateState();
        }
    }
}
