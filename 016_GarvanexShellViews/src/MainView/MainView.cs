/*
 * Hosts the main shell screen: a header with back/forward, breadcrumb, refresh, search, info and
 * user buttons, above a navigation control that shows one view per ViewType. BindViewModel
 * subscribes to session and refresh events, then calls RefreshView, which rebuilds every view
 * through RegisterAllViews, CreateView and RegisterView and registers each view's table model with
 * MainViewModel. It then fills the nav bar from the view model and binds the header buttons to
 * commands. A nav bar click sets MainViewModel.ActiveViewType, and a one-way binding turns that
 * back into the index of the shown view. ProcessCmdKey offers each key first to this view and then
 * to the active child view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Helpers;
using Garvanex.Controls.NavBar;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.TableViews;
using Garvanex.Views;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Menu;
using DevExpress.XtraNavBar;
using static Garvanex.Shell.Events;

namespace Garvanex.Shell.Views.MainView
{
    public partial class MainView : GarvanexXtraView, IInputEventPerformer
    {
        /// <summary>
        /// Built on the first left click from ApplicationCommands and reused afterwards; its items
        /// stay bound to their commands.
        /// </summary>
        private DXPopupMenu _infoMenu;
        private DXPopupMenu _userInfoMenu;
        /// <summary>
        /// Holds one entry per ViewType once RegisterAllViews has run, with a null value when
        /// CreateView produced nothing; the ActiveViewType binding looks up views here.
        /// </summary>
        private readonly IDictionary<ViewType, IView> _views = new Dictionary<ViewType, IView>();

        public MainView()
        {
            InitializeComponent();

            _topPanel.BackColor = UiGlobals.HeaderBackColor;
            _breadCrumb.ForeColor = UiGlobals.HeaderForeColor;
            ViewModelType = typeof (MainViewModel);

            _searchControl.SearchTextChanged += _searchControl_SearchTextChanged;
            _navigatableViewsControl.Navigator.LinkPressed += Navigator_LinkPressed;
        }

        /// <summary>
        /// Reads the selected value from the NavBarManager rather than from the event args; a null
        /// value leaves the active view unchanged, and nothing happens before binding because
        /// MainViewModel is only a cast of ViewModel.
        /// </summary>
        private void Navigator_LinkPressed(object sender, NavBarLinkEventArgs e)
        {
            if (!IsBound)
                return;

            if (_navigatableViewsControl.NavBarManager.Value == null)
                return;

            MainViewModel.ActiveViewType = (ViewType) _navigatableViewsControl.NavBarManager.Value;
        }

        public MainViewModel MainViewModel
        {
            get { return (MainViewModel) ViewModel; }
        }

        /// <summary>
        /// Clicks the buttons instead of running commands directly, so keys go through the same
        /// command bindings as mouse clicks; only F5 marks the event handled.
        /// </summary>
        public void PerformOnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F5)
            {
                _refresh.PerformClick();
                e.Handled = true;
            }

            if (e.KeyCode == Keys.Back)
            {
                _backForward.Back.PerformClick();
            }
        }

        /// <summary>
        /// Backspace is claimed only when focus is outside the search box, so it still edits search
        /// text. F5 depends on the refresh button's state, which its command binding keeps in step
        /// with RefreshCommand. Every other key returns false and passes on.
        /// </summary>
        public bool CanPerformOnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Back)
            {
                return ActiveControl == null || !ActiveControl.IsChildControl(_searchControl);
            }
            if (e.KeyCode == Keys.F5)
            {
                return _refresh.Visible && _refresh.Enabled;
            }
            return false;
        }

        private void ApplicationContextDataChanged(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Creates a fresh view for every enum value on each call, so a refresh replaces views that
        /// were already registered.
        /// </summary>
        private void RegisterAllViews()
        {
            foreach (ViewType viewType in Enum.GetValues(typeof(ViewType)).Cast<ViewType>())
            {
                RegisterView(viewType, CreateView(viewType));
            }
        }

        /// <summary>
        /// Returns null when any RequiredPermissionAttribute restriction denies access or when the
        /// value has no ViewAttribute. Otherwise it creates the first ViewAttribute's ViewType
        /// through its parameterless constructor. The method is virtual, so derived classes can
        /// replace creation.
        /// </summary>
        protected virtual IView CreateView(ViewType viewType)
        {
            var attributes = viewType.GetEnumAttributes<RequiredPermissionAttribute>();
            if (attributes.Any(x => x.Restriction != null && !x.Restriction.CheckAccess()))
                return null;

            var viewAttributes = viewType.GetEnumAttributes<ViewAttribute>().Get(x => x.FirstOrDefault());
            if (viewAttributes == null)
                return null;

            var view = (IView) Activator.CreateInstance(viewAttributes.ViewType);
            return view;
        }

        private void RegisterView(ViewType viewType, IView view)
        {
            // A type whose earlier registration produced no view is registered below as a new
            // view and added to the collection.
            if (_views.ContainsKey(viewType) && _views[viewType] != null)
            {
                // The slot index is read before disposal and reassignment while the old instance
                // is still in the collection, so the replacement lands in the same position.
                // Example: an old view at index 2 is disposed and the new one is written to index
                // 2.
                var currentView = _views[viewType];
                var currentControl = (Control) currentView;
                int currentViewIndex = _navigatableViewsControl.ViewCollection.Views.IndexOf(currentView);
                currentControl.Dispose();

                _views[viewType] = view;
                _navigatableViewsControl.ViewCollection.Views[currentViewIndex] = view;

                // Registers the new view's view model, cast to ITableViewModel, under the same
                // ViewType.
                MainViewModel.RegisterTableModel(viewType, (ITableViewModel) view.Get(x => (object) x.ViewModel, null));
                return;
            }

            _views[viewType] = view;

            if (view != null)
                _navigatableViewsControl.ViewCollection.Views.Add(view);

            MainViewModel.RegisterTableModel(viewType, (ITableViewModel) view.Get(x => (object) x.ViewModel, null));
        }

        /// <summary>
        /// Order matters: RefreshView runs first so that views and table models exist before the
        /// nav bar groups and items are added. The ActiveViewType binding also reads _views, which
        /// is filled by then.
        /// </summary>
        protected override void BindViewModel()
        {
            Globals.CurrentSession.DataChanged += ApplicationContextDataChanged;
            Globals.Events.RefreshRequested += Events_RefreshRequested;

            RefreshView();

            // Suspending binding while groups and items are added lets the manager bind them all
            // at once on ResumeBind.
            _navigatableViewsControl.NavBarManager.SuspendBind();
            foreach (var kvp in MainViewModel.NavBarGroupViewModels)
            {
                _navigatableViewsControl.NavBarManager.NavigationGroups.Add(kvp.Value);
            }
            foreach (var kvp in MainViewModel.NavBarItemViewModels)
            {
                _navigatableViewsControl.NavBarManager.NavigationItems.Add(kvp.Value);
            }

            _navigatableViewsControl.NavBarManager.ResumeBind(true);

            ControlBindings.AddCommandBinding(_refresh, MainViewModel.RefreshCommand,
                                              BindingOptions.MenuCommandStatusListen | BindingOptions.Enabled);
            ControlBindings.AddCommandBinding(_backForward.Back, MainViewModel.GoBackCommand,
                                              BindingOptions.MenuCommandStatusListen | BindingOptions.Enabled);
            ControlBindings.AddCommandBinding(_backForward.Forward, MainViewModel.GoForwardCommand,
                                              BindingOptions.MenuCommandStatusListen | BindingOptions.Enabled);

            // Lets global handlers veto a nav bar selection change before NavigationViewType
            // follows the value.
            _navigatableViewsControl.NavBarManager.SelectedItemChanging += NavigationView_SelectedItemChanging;
            ControlBindings.AddNotifyPropertyChangedBinding(_navigatableViewsControl.NavBarManager, x => x.Value,
                                                            MainViewModel, x => x.NavigationViewType);

            ControlBindings.AddCommandBinding(_exitOrganization, MainViewModel.ExitOrganizationModeCommand,
                                              BindingOptions.MenuCommandStatusListen | BindingOptions.Visible);

            // Maps the view model's ViewType to a position in the view collection. Example: a type
            // whose view was added third gives ActiveViewIndex 2.
            ControlBindings.AddOneWayBinding(_navigatableViewsControl.ViewCollection, x => x.ActiveViewIndex,
                                             MainViewModel, x => x.ActiveViewType, x => _navigatableViewsControl.ViewCollection.Views.IndexOf(_views[x]));

            ControlBindings.AddBinding(_userInfo, x => x.Text, MainViewModel, x => x.UserDisplayName);

            // In the designer, the path subscription and the initial selection are skipped.
            if (DesignMode)
                return;

            MainViewModel.Path.ListChanged += Path_ListChanged;

            // Starts on the first item that is both enabled and visible, or on no item if none
            // qualifies.
            _navigatableViewsControl.NavBarManager.SelectedItem =
                _navigatableViewsControl.NavBarManager.NavigationItems.FirstOrDefault(x => x.IsEnabled && x.IsVisible);
            _navigatableViewsControl.Focus();
        }

        private void Events_RefreshRequested(object sender, EventArgs e)
        {
            RefreshView();
        }

        /// <summary>
        /// Rebuilds all views, then refreshes monitoring, then shows the nav bar and breadcrumb
        /// wrapper only if at least one group is visible. With zero visible groups, both are
        /// hidden.
        /// </summary>
        private void RefreshView()
        {
            RegisterAllViews();
            MainViewModel.RefreshMonitoring();
            var isNavBarVisible = MainViewModel.NavBarGroupViewModels.Count(x => x.Value.IsVisible) > 0;
            _navigatableViewsControl.IsNavBarVisible = MainViewModel.NavBarGroupViewModels.Count(x => x.Value.IsVisible) > 0;
            _labelWrapper.Visible = isNavBarVisible;
        }

        /// <summary>
        /// Detaches the two global handlers added in BindViewModel, so session data changes and
        /// refresh requests stop rebuilding this view.
        /// </summary>
        protected override void UnbindViewModel()
        {
            Globals.CurrentSession.DataChanged -= ApplicationContextDataChanged;
            Globals.Events.RefreshRequested -= Events_RefreshRequested;
        }

        /// <summary>
        /// This view's own keys win over the active child view. Returning true stops further
        /// processing; anything unhandled goes to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (CanPerformOnKeyDown(new KeyEventArgs(keyData)))
            {
                PerformOnKeyDown(new KeyEventArgs(keyData));
                return true;
            }

            var performer = _navigatableViewsControl.ViewCollection.ActiveView as IInputEventPerformer;
            if (performer != null && performer.CanPerformOnKeyDown(new KeyEventArgs(keyData)))
            {
                performer.PerformOnKeyDown(new KeyEventArgs(keyData));
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Search text typed before binding is not forwarded.
        /// </summary>
        private void _searchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            if (!IsBound)
                return;

            MainViewModel.SetSearchString(e.SearchString);
        }

        /// <summary>
        /// Rebuilds the whole breadcrumb from the full Path on every change, whatever kind of
        /// change was reported.
        /// </summary>
        private void Path_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Select is deferred, so Path is read only when SetItems enumerates the items inside
            // SafeInvoke.
            var items = MainViewModel.Path.Select(x => new Controls.BreadCrumbItem {Text = x});
            _breadCrumb.SafeInvoke(() => _breadCrumb.SetItems(items));
        }

        /// <summary>
        /// Each handler of the global request may clear IsViewChangeAllowed, and then the nav bar
        /// keeps its current item.
        /// </summary>
        private void NavigationView_SelectedItemChanging(object sender, NavBarItemChangingEventArgs e)
        {
            var args = new ViewChangeRequestedEventArgs();
            Globals.Events.OnViewChangRequested(args);
            e.Cancel = !args.IsViewChangeAllowed;
        }

        /// <summary>
        /// Opens only on left clicks. The point is in button coordinates, so a button 24 pixels
        /// high puts the menu at (0, 25), just below its bottom edge.
        /// </summary>
        private void _info_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (_infoMenu == null)
            {
                _infoMenu = CreatePopup(MainViewModel.ApplicationCommands);
            }

            var button = (Control)sender;
            var point = new Point(0, button.Height + 1);

            var lookAndFeel = UserLookAndFeel.Default;
            ((IDXDropDownControl) _infoMenu).Show(new SkinMenuManager(lookAndFeel), button, point);
        }

        /// <summary>
        /// Same pattern as the info menu, but built from UserCommands.
        /// </summary>
        private void _userInfo_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (_userInfoMenu == null)
            {
                _userInfoMenu = CreatePopup(MainViewModel.UserCommands);
            }

            var button = (Control)sender;
            var point = new Point(0, button.Height + 1);

            var lookAndFeel = UserLookAndFeel.Default;
            ((IDXDropDownControl) _userInfoMenu).Show(new SkinMenuManager(lookAndFeel), button, point);
        }

        /// <summary>
        /// Registers the popup with ControlBindings before adding items. Each command gets one menu
        /// item whose caption flows one way from the command's Text and whose visibility follows
        /// the command's status.
        /// </summary>
        private DXPopupMenu CreatePopup(ICollection<UiCommand> uiCommands)
        {
            var popup = new DXPopupMenu { MenuViewType = MenuViewType.Menu };
            ControlBindings.Register(popup);

            foreach (var uiCommand in uiCommands)
            {
                var menuItem = new DXMenuItem();
                ControlBindings.AddNotifyPropertyChangedBinding(menuItem, x => x.Caption, uiCommand, x => x.Text,
                                                                ControlUpdateMode.Never, ControlUpdateMode.OnPropertyChanged);

                ControlBindings.AddCommandBinding(menuItem, uiCommand,
                                                  BindingOptions.MenuCommandStatusListen | BindingOptions.Visible);

                popup.Items.Add(menuItem);
            }
            return popup;
        }
    }
}
