/*
 * Drives the main administration window: a navigation bar of category groups and view items, a
 * breadcrumb path, back and forward history, and the table view model currently on screen. Every
 * view switch goes through ChangeView, whether it comes from ActiveViewType, NavigationViewType,
 * the history commands, EnsureView or the global ViewChanged event. ChangeView sets the active
 * table model, rebuilds the path and updates command state. Table models arrive later through
 * RegisterTableModel and are keyed by view type. Group and item visibility is computed from the
 * session, license, permission and feature attributes in the constructor and again on every data
 * change or refresh request, and Dispose detaches the event handlers that the constructor
 * attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CentralServer;
using CentralServer.ServerConnection;
using Garvanex.Controls;
using Garvanex.Controls.NavBar;
using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Infrastructure.Utililities.Controls;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Shell.Views.MainView.AutomatedBackupConfiguration;
using Garvanex.Shell.Views.MainView.Settings;
using Garvanex.Shell.Views.MainView.SystemUpgrade;
using Garvanex.Shell.Views.TableViews;
using Microsoft.Win32;
using DialogOptions = Garvanex.Infrastructure.Bindings.DialogOptions;

namespace Garvanex.Shell.Views.MainView
{
    /// <summary>
    /// View model for the main window; it owns the navigation state and is fed table models from
    /// outside through RegisterTableModel.
    /// </summary>
    public class MainViewModel : CommandViewModel, IDisposable
    {
        /// <summary>
        /// Views left behind by navigation; a New navigation saves the current view here and clears
        /// the forward history.
        /// </summary>
        private readonly NavigationHistory<MainViewNavigationInfo> _backHistory;
        /// <summary>
        /// Views left by going back; filled only by GoBack and emptied by any New navigation or by
        /// ResetHistory.
        /// </summary>
        private readonly NavigationHistory<MainViewNavigationInfo> _forwardHistory;
        /// <summary>
        /// One group per category, created in the constructor before any item, because every item
        /// keeps a reference to its group.
        /// </summary>
        private readonly IDictionary<CategoryType, NavBarGroupViewModel> _groups;
        /// <summary>
        /// GetValidViewType walks these keys in the order the dictionary enumerates them to find
        /// the nearest visible neighbour, so the order of the constructor's assignments matters.
        /// </summary>
        private readonly IDictionary<ViewType, NavBarItemViewModel> _items;
        /// <summary>
        /// Breadcrumb segments for the active view, replaced as a whole by BuildPath after each
        /// view change.
        /// </summary>
        private readonly UiBindingList<string> _path;
        /// <summary>
        /// Stays null unless the registry value names an existing file; null disables the user
        /// manual command.
        /// </summary>
        private readonly String _userManualFileName;
        /// <summary>
        /// Table models registered by view type; values may be null, and a view type with no model
        /// shows no table.
        /// </summary>
        private readonly IDictionary<ViewType, ITableViewModel> _viewModels;
        /// <summary>
        /// Groups allowed in organization mode; UpdateVisibility applies this list on top of the
        /// recording server list.
        /// </summary>
        private readonly IList<CategoryType> _visibleOrganizationalGroups;
        /// <summary>
        /// Items allowed in organization mode; an item must also pass every other check in
        /// UpdateVisibility to be shown.
        /// </summary>
        private readonly IList<ViewType> _visibleOrganizationalItems;
        /// <summary>
        /// Groups allowed when the session is not connected to a central server.
        /// </summary>
        private readonly IList<CategoryType> _visibleRecordingServerGroups;
        /// <summary>
        /// Items allowed when the session is not connected to a central server.
        /// </summary>
        private readonly IList<ViewType> _visibleRecordingServerItems;
        /// <summary>
        /// The table model currently shown, or null; RefreshCommand can only execute while this is
        /// set.
        /// </summary>
        private ITableViewModel _activeViewModel;
        /// <summary>
        /// Never null after construction, so the getters of ActiveViewType and NavigationViewType
        /// can read it without a check.
        /// </summary>
        private MainViewNavigationInfo _activeViewNavigationInfo;
        /// <summary>
        /// True only while ChangeView runs; the NavigationViewType setter ignores writes during
        /// that time, so they cannot start a nested view switch.
        /// </summary>
        private Boolean _changing;
        /// <summary>
        /// Kept so UnsubscribeEvents detaches from the same instance it subscribed to, even if
        /// Globals.Events is replaced later.
        /// </summary>
        private Events _events;
        private Boolean _isDisposed;
        /// <summary>
        /// The last search text; it is applied again to each table model when that model becomes
        /// active.
        /// </summary>
        private String _searchString;
        /// <summary>
        /// Kept so UnsubscribeEvents detaches from the session it subscribed to, even after
        /// Globals.CurrentSession changes.
        /// </summary>
        private Session _session;

        /// <summary>
        /// Initializes a new instance of the <see cref="MainViewModel"/> class.
        /// </summary>
        public MainViewModel()
        {
            _backHistory = new NavigationHistory<MainViewNavigationInfo>();
            _forwardHistory = new NavigationHistory<MainViewNavigationInfo>();
            _groups = new Dictionary<CategoryType, NavBarGroupViewModel>();
            _items = new Dictionary<ViewType, NavBarItemViewModel>();
            _path = new UiBindingList<String>();
            _viewModels = new Dictionary<ViewType, ITableViewModel>();
            // Example of the two filters together: on a recording server in organization mode an
            // item must appear in both item lists, so MonitorUserSessions and AuditJournalUsers
            // stay, while Users is dropped.
            _visibleOrganizationalGroups = new List<CategoryType>
                {
                    CategoryType.Configuration,
                    CategoryType.Monitoring,
                    CategoryType.Audit
                };
            _visibleOrganizationalItems = new List<ViewType>
                {
                    ViewType.Users,
                    ViewType.Channels,
                    ViewType.MonitorUserSessions,
                    ViewType.AuditJournalUsers
                };
            _visibleRecordingServerGroups = new List<CategoryType>
                {
                    CategoryType.Monitoring,
                    CategoryType.Audit
                };
            _visibleRecordingServerItems = new List<ViewType>
                {
                    ViewType.MonitorServers,
                    ViewType.MonitorDevices,
                    ViewType.MonitorChannels,
                    ViewType.MonitorTracks,
                    ViewType.MonitorArchiveStats,
                    ViewType.MonitorStorages,
                    ViewType.MonitorUserSessions,
                    ViewType.AuditJournalServers,
                    ViewType.AuditJournalUsers
                };
            // Starting at None means the first real navigation writes nothing to the back history,
            // because UpdateNavigationHistory skips None.
            _activeViewNavigationInfo = new MainViewNavigationInfo(ViewType.None,
                                                                   new TableViewContext(new List<String>()));

            #region Initialize groups and items

            // Groups are created before items because each CreateNavBarItemViewModel call below
            // looks its group up in _groups.
            _groups[CategoryType.Configuration] = CreateNavBarGroupViewModel(CategoryType.Configuration);
            _groups[CategoryType.EventsActions] = CreateNavBarGroupViewModel(CategoryType.EventsActions);
            _groups[CategoryType.Monitoring] = CreateNavBarGroupViewModel(CategoryType.Monitoring);
            _groups[CategoryType.Audit] = CreateNavBarGroupViewModel(CategoryType.Audit);

            _items[ViewType.Organizations] = CreateNavBarItemViewModel(ViewType.Organizations,
                                                                       _groups[CategoryType.Configuration]);
            _items[ViewType.Networks] = CreateNavBarItemViewModel(ViewType.Networks,
                                                                  _groups[CategoryType.Configuration]);
            _items[ViewType.Servers] = CreateNavBarItemViewModel(ViewType.Servers, _groups[CategoryType.Configuration],
                                                                 visible: true, enabled: true);
            // Servers2 starts hidden and disabled, and UpdateVisibility also forces it hidden on
            // every pass.
            _items[ViewType.Servers2] = CreateNavBarItemViewModel(ViewType.Servers2,
                                                                  _groups[CategoryType.Configuration],
                                                                  visible: false, enabled: false);
            _items[ViewType.ExternalServices] = CreateNavBarItemViewModel(ViewType.ExternalServices,
                                                                          _groups[CategoryType.Configuration]);
            _items[ViewType.FailoverClusters] = CreateNavBarItemViewModel(ViewType.FailoverClusters,
                                                                          _groups[CategoryType.Configuration]);
            _items[ViewType.Users] = CreateNavBarItemViewModel(ViewType.Users, _groups[CategoryType.Configuration]);
            _items[ViewType.Devices] = CreateNavBarItemViewModel(ViewType.Devices, _groups[CategoryType.Configuration]);
            _items[ViewType.Channels] = CreateNavBarItemViewModel(ViewType.Channels, _groups[CategoryType.Configuration]);
            _items[ViewType.Recording] = CreateNavBarItemViewModel(ViewType.Recording, _groups[CategoryType.Configuration]);
            _items[ViewType.Maps] = CreateNavBarItemViewModel(ViewType.Maps, _groups[CategoryType.Configuration]);
            _items[ViewType.LayoutTemplates] = CreateNavBarItemViewModel(ViewType.LayoutTemplates,
                                                                         _groups[CategoryType.Configuration]);
            _items[ViewType.Layouts] = CreateNavBarItemViewModel(ViewType.Layouts, _groups[CategoryType.Configuration]);
            _items[ViewType.VideoWalls] = CreateNavBarItemViewModel(ViewType.VideoWalls,
                                                                    _groups[CategoryType.Configuration]);
            _items[ViewType.UserButtons] = CreateNavBarItemViewModel(ViewType.UserButtons,
                                                                     _groups[CategoryType.Configuration]);
            _items[ViewType.VisualGroups] = CreateNavBarItemViewModel(ViewType.VisualGroups,
                                                                      _groups[CategoryType.Configuration]);
            _items[ViewType.SharedChannels] = CreateNavBarItemViewModel(ViewType.SharedChannels,
                                                                        _groups[CategoryType.Configuration]);
            _items[ViewType.DataSources] = CreateNavBarItemViewModel(ViewType.DataSources,
                                                                     _groups[CategoryType.Configuration]);
            _items[ViewType.MailServers] = CreateNavBarItemViewModel(ViewType.MailServers,
                                                                     _groups[CategoryType.Configuration]);
            _items[ViewType.Reports] = CreateNavBarItemViewModel(ViewType.Reports, _groups[CategoryType.Configuration]);
            _items[ViewType.AccessControl] = CreateNavBarItemViewModel(ViewType.AccessControl,
                                                                       _groups[CategoryType.Configuration]);

            _items[ViewType.EventActionRules] = CreateNavBarItemViewModel(ViewType.EventActionRules,
                                                                          _groups[CategoryType.EventsActions]);
            _items[ViewType.Events] = CreateNavBarItemViewModel(ViewType.Events, _groups[CategoryType.EventsActions]);
            _items[ViewType.Actions] = CreateNavBarItemViewModel(ViewType.Actions, _groups[CategoryType.EventsActions]);
            _items[ViewType.GlobalEvents] = CreateNavBarItemViewModel(ViewType.GlobalEvents,
                                                                      _groups[CategoryType.EventsActions]);
            _items[ViewType.EventConditions] = CreateNavBarItemViewModel(ViewType.EventConditions,
                                                                         _groups[CategoryType.EventsActions]);
            _items[ViewType.EventSchedules] = CreateNavBarItemViewModel(ViewType.EventSchedules,
                                                                        _groups[CategoryType.EventsActions]);
            _items[ViewType.Counters] = CreateNavBarItemViewModel(ViewType.Counters, _groups[CategoryType.EventsActions]);
            _items[ViewType.Opc] = CreateNavBarItemViewModel(ViewType.Opc, _groups[CategoryType.EventsActions]);

            _items[ViewType.MonitorServers] = CreateNavBarItemViewModel(ViewType.MonitorServers,
                                                                        _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorDevices] = CreateNavBarItemViewModel(ViewType.MonitorDevices,
                                                                        _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorChannels] = CreateNavBarItemViewModel(ViewType.MonitorChannels,
                                                                         _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorTracks] = CreateNavBarItemViewModel(ViewType.MonitorTracks,
                                                                       _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorArchiveStats] = CreateNavBarItemViewModel(ViewType.MonitorArchiveStats,
                                                                             _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorStorages] = CreateNavBarItemViewModel(ViewType.MonitorStorages,
                                                                         _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorUserSessions] = CreateNavBarItemViewModel(ViewType.MonitorUserSessions,
                                                                             _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorVideoWalls] = CreateNavBarItemViewModel(ViewType.MonitorVideoWalls,
                                                                           _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorExternalServices] =
                CreateNavBarItemViewModel(ViewType.MonitorExternalServices, _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorReports] = CreateNavBarItemViewModel(ViewType.MonitorReports,
                                                                        _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorAccessControl] = CreateNavBarItemViewModel(ViewType.MonitorAccessControl,
                                                                              _groups[CategoryType.Monitoring]);
            _items[ViewType.MonitorOpc] = CreateNavBarItemViewModel(ViewType.MonitorOpc,
                                                                    _groups[CategoryType.Monitoring]);

            _items[ViewType.AuditJournalServers] = CreateNavBarItemViewModel(ViewType.AuditJournalServers,
                                                                             _groups[CategoryType.Audit]);
            _items[ViewType.AuditJournalUsers] = CreateNavBarItemViewModel(ViewType.AuditJournalUsers,
                                                                           _groups[CategoryType.Audit]);

            #endregion

            // Goes through the setter, which returns early or calls ChangeView with None. Either
            // way no history entry is saved, because the current view is still None.
            ActiveViewType = ViewType.None;
            // Handlers are attached before the commands exist; the events they listen to are
            // raised elsewhere, not inside this constructor.
            SubscribeEvents();

            #region Initialize BackCommand and ForwardCommand

            // Each history command's availability is read from the matching history's CanGo.
            GoBackCommand = new HardCommand(ExecuteGoBackCommand, () => _backHistory.CanGo);
            RegisterCommand(GoBackCommand);
            GoForwardCommand = new HardCommand(ExecuteGoForwardCommand, () => _forwardHistory.CanGo);
            RegisterCommand(GoForwardCommand);

            #endregion

            RefreshCommand = new HardCommand(ExecuteRefreshCommand, CanExecuteRefreshCommand);
            RegisterCommand(RefreshCommand);

            ExitOrganizationModeCommand = new HardCommand(ExecuteExitOrganizationModeCommand,
                                                          CanExecuteExitOrganizationModeCommand);
            RegisterCommand(ExitOrganizationModeCommand);

            #region Setup ApplicationCommands

            // Each entry is a UiCommand with a caption. The restricted ones also carry an admin
            // permission restriction, checked through the restriction objects in addition to the
            // HardCommand's own CanExecute.
            ApplicationCommands = new List<UiCommand>();

            var setupWizardCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteSetupWizardCommand, CanExecuteSetupWizardCommand));
            setupWizardCommand.Text = Garvanex.Shell.Properties.Resources.MainView_Setup_Wizard_Caption;
            setupWizardCommand.Restrictions.Add(
                new UserPermissionsRestriction(new[] { AdminPermissions.QuickSetupWizard }));
            ApplicationCommands.Add(setupWizardCommand);

            var importFromXmlCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteImportConfigurationFromXmlCommand,
                                                        CanExecuteImportConfigurationFromXmlCommand));
            importFromXmlCommand.Text = Garvanex.Shell.Properties.Resources.MainView_Configuration_import_Caption;
            importFromXmlCommand.Restrictions.Add(
                new UserPermissionsRestriction(new[] { AdminPermissions.ImportConfiguration }));
            ApplicationCommands.Add(importFromXmlCommand);

            // The SQLite import uses the same ImportConfiguration permission as the XML import
            // above.
            var importFromSqliteCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteImportConfigurationFromSqliteCommand,
                                                        CanExecuteImportConfigurationFromSqliteCommand));
            importFromSqliteCommand.Text = Garvanex.Shell.Properties.Resources.MainView_Configuration_import_database_Caption;
            importFromSqliteCommand.Restrictions.Add(
                new UserPermissionsRestriction(new[] { AdminPermissions.ImportConfiguration }));
            ApplicationCommands.Add(importFromSqliteCommand);

            var automatedBackupCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteAutomatedBackupConfigurationCommand,
                                                        CanExecuteAutomatedBackupConfigurationCommand));
            automatedBackupCommand.Text = Garvanex.Shell.Properties.Resources.MainView_AutomatedBackupConfiguratio_Caption;
            automatedBackupCommand.Restrictions.Add(
                new UserPermissionsRestriction(new[] { AdminPermissions.AutomatedBackup }));
            ApplicationCommands.Add(automatedBackupCommand);

            var systemUpgradeCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteSystemUpgradeCommand, CanExecuteSystemUpgradeCommand));
            systemUpgradeCommand.Text = Garvanex.Shell.Properties.Resources.MainView_SystemUpgrade_Caption;
            systemUpgradeCommand.Restrictions.Add(
                new UserPermissionsRestriction(new[] { AdminPermissions.SystemUpgrade }));
            ApplicationCommands.Add(systemUpgradeCommand);

            ApplicationCommands.Add(new UiCommand(new HardCommand(ExecuteSettingsCommand, CanExecuteSettingsCommand))
                {
                    Text = Garvanex.Shell.Properties.Resources.MainView_Settings_Caption
                });
            ApplicationCommands.Add(
                new UiCommand(new HardCommand(ExecuteShowUserManualCommand, CanExecuteShowUserManualCommand))
                    {
                        Text = Garvanex.Shell.Properties.Resources.MainView_UserManual_Caption
                    });
            ApplicationCommands.Add(new UiCommand(new HardCommand(ExecuteAboutCommand, null))
                {
                    Text = Garvanex.Shell.Properties.Resources.MainView_About_Caption
                });

            // Registration happens after the whole list is built, so every application command
            // goes through RegisterCommand exactly once.
            foreach (UiCommand applicationCommand in ApplicationCommands)
            {
                RegisterCommand(applicationCommand);
            }

            #endregion

            #region Setup UserCommands

            UserCommands = new List<UiCommand>();

            var editProfileCommand =
                new UiRestrictedCommand(new HardCommand(ExecuteEditCurrentUserProfileCommand,
                                                        CanExecuteEditCurrentUserProfileCommand));
            editProfileCommand.Text = Garvanex.Shell.Properties.Resources.MainView_EditProfile;
            // Profile editing is restricted by object type User rather than by an admin
            // permission.
            editProfileCommand.Restrictions.Add(new ObjectTypesRestriction(new[] { CSObjectTypes.User }));
            UserCommands.Add(editProfileCommand);

            UserCommands.Add(
                new UiCommand(new HardCommand(ExecuteChangeCurrentUserPasswordCommand,
                                              CanExecuteChangeCurrentPasswordCommand))
                    {
                        Text = Garvanex.Shell.Properties.Resources.MainView_ChangePassword
                    });
            UserCommands.Add(new UiCommand(new HardCommand(ExecuteLogoffCurrentUserCommand, null))
                {
                    Text = Garvanex.Shell.Properties.Resources.MainView_Logoff
                });

            foreach (UiCommand userCommand in UserCommands)
            {
                RegisterCommand(userCommand);
            }

            #endregion

            // The organization cache is refreshed before UpdateVisibility and before any
            // GetRootPath call, because GetRootPath reads organization titles from that cache.
            if (Globals.CurrentSession.IsOrganizationMode)
            {
                Globals.CurrentSession.DataReader.Refresh<Organization>();
            }

            // Can switch the active view to Banner when no item is visible for this session.
            UpdateVisibility();

            // Read from the LocalMachine hive; a missing value or a path to a missing file leaves
            // _userManualFileName null.
            var helpManualPath = Misc.GetRegistryValue<String>(RegistryHive.LocalMachine,
                                                       @"SOFTWARE\ExampleVendor\LuxRiot\Client", @"AdministrationGuidePath");
            if (helpManualPath != null && File.Exists(helpManualPath))
            {
                _userManualFileName = helpManualPath;
            }
        }

        /// <summary>
        /// Gets the name of the user display.
        /// </summary>
        /// <value>The name of the user display.</value>
        [NotifyPropertyChanged(false)]
        public String UserDisplayName
        {
            get
            {
                // When the current user is in the cached Resource data, its display title comes
                // from there, with the None and Unknown texts as fallbacks. Otherwise the title is
                // taken from the session's User object.
                return IsUserAvailable
                           ? Globals.CurrentSession.DataReader.GetCachedData<Resource>().GetResourceDisplayTitleNoId(
                               Globals.CurrentSession.UserId,
                               Garvanex.Shell.Properties.Resources.MainViewModel_UserDisplayName_None,
                               Garvanex.Shell.Properties.Resources.MainViewModel_UserDisplayName_Unknown)
                           : Globals.CurrentSession.User.Get(x => x.Title);
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is user available.
        /// </summary>
        /// <value><c>true</c> if this instance is user available; otherwise, <c>false</c>.</value>
        [NotifyPropertyChanged(false)]
        public Boolean IsUserAvailable
        {
            get
            {
                // True only when the cached Resource data holds the session's user id; this also
                // gates the edit-profile command.
                Boolean isUserAvailable = Globals.CurrentSession.DataReader.GetCachedData<Resource>().ContainsKey(
                    Globals.CurrentSession.UserId);
                return isUserAvailable;
            }
        }

        public ICollection<UiCommand> ApplicationCommands { get; private set; }

        public ICollection<UiCommand> UserCommands { get; private set; }

        /// <summary>
        /// Gets the go back command.
        /// </summary>
        /// <value>The go back command.</value>
        public ICommand GoBackCommand { get; private set; }

        /// <summary>
        /// Gets the go forward command.
        /// </summary>
        /// <value>The go forward command.</value>
        public ICommand GoForwardCommand { get; private set; }

        /// <summary>
        /// Gets the refresh command.
        /// </summary>
        /// <value>The refresh command.</value>
        public ICommand RefreshCommand { get; private set; }

        /// <summary>
        /// Gets the exit organization mode command.
        /// </summary>
        /// <value>The exit organization mode command.</value>
        public ICommand ExitOrganizationModeCommand { get; private set; }

        /// <summary>
        /// Gets the nav bar groups.
        /// </summary>
        /// <value>The nav bar groups.</value>
        public IDictionary<CategoryType, NavBarGroupViewModel> NavBarGroupViewModels
        {
            get { return _groups; }
        }

        /// <summary>
        /// Gets the nav bar items.
        /// </summary>
        /// <value>The nav bar items.</value>
        public IDictionary<ViewType, NavBarItemViewModel> NavBarItemViewModels
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets the type of the navigation view.
        /// </summary>
        /// <value>The type of the navigation view.</value>
        [NotifyPropertyChanged(false)]
        public ViewType NavigationViewType
        {
            // Reads NavigationViewType from the current navigation info, which can differ from
            // ViewType.
            get { return _activeViewNavigationInfo.NavigationViewType; }
            [UsedImplicitly]
            set
            {
                // Drops writes that arrive while ChangeView is still switching views.
                if (_changing)
                {
                    return;
                }
                // Selecting the view already shown does nothing; any other value is routed through
                // ActiveViewType, so the switch is recorded in history.
                if (_activeViewNavigationInfo != null && _activeViewNavigationInfo.NavigationViewType == value)
                {
                    return;
                }
                ActiveViewType = value;
            }
        }

        /// <summary>
        /// Gets or sets the type of the action view.
        /// </summary>
        /// <value>The type of the action view.</value>
        [NotifyPropertyChanged(false)]
        public ViewType ActiveViewType
        {
            // The view type of the current navigation info; it is None until the first real
            // navigation.
            get { return _activeViewNavigationInfo.ViewType; }
            set
            {
                // Re-selecting the same view is ignored only at its root. If the context has a
                // ParentGroup, the same view type still navigates, resetting to that view's root
                // path.
                if (value == _activeViewNavigationInfo.ViewType && _activeViewNavigationInfo.Context.ParentGroup == null)
                {
                    return;
                }
                // History must be saved before ChangeView replaces _activeViewNavigationInfo,
                // otherwise the view being left would be lost.
                UpdateNavigationHistory(NavigationDirection.New);
                // A fresh context starting at the root path, for example the organization title if
                // one is active, then the group text and the item text.
                ChangeView(new MainViewNavigationInfo(value, new TableViewContext(GetRootPath(value))));
            }
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public BindingList<String> Path
        {
            get { return _path; }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Repeated calls are harmless. Only the Events and Session handlers are detached, and
            // handlers on registered table models stay attached.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            UnsubscribeEvents();
        }

        #region ChangeCurrentPassword

        private Boolean CanExecuteChangeCurrentPasswordCommand()
        {
            return Globals.CurrentSession.IsCentralServer;
        }

        private void ExecuteChangeCurrentUserPasswordCommand()
        {
            String password;
            // Shows the password change against the central server client and returns the new
            // password through the out parameter when it succeeds.
            Boolean iChangePassword = Globals.ConsoleApplication.ChangePassword(
                Globals.CurrentSession.DataManager.CentralServerClient, out password);
            if (iChangePassword)
            {
                ((CentralServer.ServerConnection.Connection) Globals.CurrentSession.Connection).Password = password;
            }
        }

        #endregion

        #region AutomatedBackupConfiguration

        private Boolean CanExecuteAutomatedBackupConfigurationCommand()
        {
            // Automated backup configuration is offered only when connected to a central server.
            return Globals.CurrentSession.IsCentralServer;
        }

        private void ExecuteAutomatedBackupConfigurationCommand()
        {
            var commonViewModel = new AutomatedBackupConfigurationViewModel();
            // The settings model is loaded before the dialog opens, then wrapped as the multi-page
            // content of the dialog view model; Settings and SystemUpgrade follow the same
            // pattern.
            commonViewModel.Load();
            DialogUtils.ShowDialogView(new AutomatedBackupConfigurationView
            {
                ViewModel = new AutomatedBackupConfigurationDialogViewModel
                {
                    MultiPageViewModel = commonViewModel
                }
            });
        }

        private void ExecuteGcCollectCommand()
        {
            // Forces a full collection, then blocks until the finalizers queued by that collection
            // have run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        #endregion

        /// <summary>
        /// Recomputes visibility first so EnsureView sees the new IsVisible values. Unlike
        /// Events_DataChanged, it keeps history and does not reset table models.
        /// </summary>
        private void Events_RefreshRequested(Object sender, EventArgs e)
        {
            UpdateVisibility();
            EnsureView();
            UpdateState();
        }

        private ViewType GetValidViewType(ViewType viewType)
        {
            // Banner has no nav bar item, so it is returned as is. IndexOf would give -1 for it,
            // and indexing with -1 would throw. Any other view type without an item, such as None,
            // is returned the same way.
            if (!_items.ContainsKey(viewType))
            {
                return viewType;
            }

            // Example: if MonitorTracks becomes hidden, the search first walks backward and
            // returns MonitorChannels if it is visible. It walks forward only when nothing earlier
            // is visible, and returns None when no item is visible at all.
            List<ViewType> viewTypes = _items.Keys.ToList();
            Int32 index = viewTypes.IndexOf(viewType);

            if (_items[viewTypes[index]].IsVisible)
            {
                return viewTypes[index];
            }

            Int32 index2 = index;
            // Earlier neighbours are tried first, in reverse key order.
            while ((index2 = index2 - 1) >= 0)
            {
                if (_items[viewTypes[index2]].IsVisible)
                {
                    return viewTypes[index2];
                }
            }

            index2 = index;
            // Later neighbours are tried only after every earlier key has failed.
            while ((index2 = index2 + 1) < viewTypes.Count)
            {
                if (_items[viewTypes[index2]].IsVisible)
                {
                    return viewTypes[index2];
                }
            }

            return ViewType.None;
        }

        #region SettingsCommand

        private Boolean CanExecuteSettingsCommand()
        {
            // Settings are available in every session.
            return true;
        }

        private void ExecuteSettingsCommand()
        {
            var commonViewModel = new SettingsViewModel();
            commonViewModel.Load();
            DialogUtils.ShowDialogView(new SettingsView
            {
                ViewModel = new SettingsDialogViewModel
                {
                    MultiPageViewModel = commonViewModel
                }
            });
        }

        #endregion

        #region UpgradeCommand

        private Boolean CanExecuteSystemUpgradeCommand()
        {
            // Upgrade needs a central server connection and a SecureEnt or SecurePro license; any
            // other license type disables the command.
            return Globals.CurrentSession.IsCentralServer &&
                   (Globals.CurrentSession.License.Type == LicenseTypes.SecureEnt ||
                    Globals.CurrentSession.License.Type == LicenseTypes.SecurePro);
        }

        private void ExecuteSystemUpgradeCommand()
        {
            var commonViewModel = new SystemUpgradeViewModel();
            commonViewModel.Load();
            DialogUtils.ShowDialogView(new SystemUpgradeView
            {
                ViewModel = new SystemUpgradeDialogViewModel
                {
                    MultiPageViewModel = commonViewModel
                }
            });
        }

        #endregion

        private void SubscribeEvents()
        {
            // Events and session are captured in fields so that UnsubscribeEvents detaches from
            // exactly these instances.
            _events = Globals.Events;
            _events.ViewChangRequested += Events_ViewChangRequested;
            _events.ViewChanged += Events_ViewChanged;
            _events.RefreshRequested += Events_RefreshRequested;

            _session = Globals.CurrentSession;
            _session.DataChanged += Events_DataChanged;
            _session.Connected += CurrentSession_Connected;
        }

        private void UnsubscribeEvents()
        {
            // Null checks plus clearing the fields make a second unsubscribe do nothing.
            if (_events != null)
            {
                _events.ViewChangRequested -= Events_ViewChangRequested;
                _events.ViewChanged -= Events_ViewChanged;
                _events.RefreshRequested -= Events_RefreshRequested;
                _events = null;
            }
            if (_session != null)
            {
                _session.DataChanged -= Events_DataChanged;
                _session.Connected -= CurrentSession_Connected;
                _session = null;
            }
        }

        /// <summary>
        /// A reconnect only re-evaluates command state; visibility and views are left as they are.
        /// </summary>
        private void CurrentSession_Connected(Object sender, EventArgs e)
        {
            UpdateState();
        }

        #region LogoffCurrentUser

        private void ExecuteLogoffCurrentUserCommand()
        {
            Globals.CloseCurrentSession();
        }

        #endregion

        private void ExecuteEditCurrentUserProfileCommand()
        {
            // The User cache is refreshed first so the edit dialog opens on current data, then the
            // user is read from that cache by the session's user id.
            Globals.CurrentSession.DataReader.Refresh<User>();
            User user = Globals.CurrentSession.DataReader.GetCachedItem<User>(Globals.CurrentSession.UserId);
            if (Utils.EditCSObject(user, new DialogOptions(true,
                                                           FormStartPosition.CenterScreen,
                                                           Utils.GetMainFormScreen())))
            {
                // On a saved edit, the Resource cache is refreshed because UserDisplayName and
                // IsUserAvailable read that cache; UpdateState then re-checks the commands.
                Globals.CurrentSession.DataReader.Refresh<Resource>();
                UpdateState();
            }
        }

        private Boolean CanExecuteEditCurrentUserProfileCommand()
        {
            // Requires a central server and the user's presence in the Resource cache.
            return Globals.CurrentSession.IsCentralServer && IsUserAvailable;
        }

        /// <summary>
        /// Creates the group.
        /// </summary>
        /// <param name="categoryType">Type of the category.</param>
        /// <returns></returns>
        private NavBarGroupViewModel CreateNavBarGroupViewModel(CategoryType categoryType)
        {
            var model = new NavBarGroupViewModel();
            model.Value = categoryType;
            // First throws InvalidOperationException if the category value has no
            // ImageTypeAttribute, so every CategoryType used here must carry one.
            model.Image = ImageHelper.GetImage16(categoryType.GetEnumAttributes<ImageTypeAttribute>().First().ImageType);
            // Starts visible; UpdateVisibility decides the real visibility later.
            model.IsVisible = true;
            model.Text = categoryType.GetEnumDisplayName();
            return model;
        }

        /// <summary>
        /// Creates the item.
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <param name="groupViewModel">The group view model.</param>
        /// <param name="visible">if set to <c>true</c> [visible].</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <returns></returns>
        private NavBarItemViewModel CreateNavBarItemViewModel(ViewType viewType,
                                                             NavBarGroupViewModel groupViewModel,
                                                             Boolean visible = true,
                                                             Boolean enabled = true)
        {
            var model = new NavBarItemViewModel();
            model.Value = viewType;
            // As with groups, every ViewType passed here needs an ImageTypeAttribute or First
            // throws.
            model.Image = ImageHelper.GetImage16(viewType.GetEnumAttributes<ImageTypeAttribute>().First().ImageType);
            model.IsEnabled = enabled;
            model.IsVisible = visible;
            model.Text = viewType.GetEnumDisplayName();
            model.Group = groupViewModel;
            return model;
        }

        /// <summary>
        /// With the feature present, the plain display name and default color are restored. Without
        /// it, the text is wrapped in a format string and greyed out.
        /// </summary>
        private void UpdateItem(ViewType viewType, Boolean hasFeature)
        {
            if (hasFeature)
            {
                _items[viewType].Text = viewType.GetEnumDisplayName();
                _items[viewType].ForeColor = null;
            }
            else
            {
                _items[viewType].Text = String.Format(Garvanex.Shell.Properties.Resources.MainViewModel_UpdateItem_Text_Format,
                                                      viewType.GetEnumDisplayName());
                _items[viewType].ForeColor = UiGlobals.DisabledTextColor;
                // The AND can only hide the item, never show it, so an item already hidden by
                // UpdateVisibility stays hidden whatever the setting says.
                _items[viewType].IsVisible &= Garvanex.Shell.Properties.Settings.Default.ShowRestrictedFeatures;
            }
        }

        /// <summary>
        /// Same rule as UpdateItem, applied to a category group.
        /// </summary>
        private void UpdateCategory(CategoryType categotyType, Boolean hasFeature)
        {
            if (hasFeature)
            {
                _groups[categotyType].Text = categotyType.GetEnumDisplayName();
                _groups[categotyType].ForeColor = null;
            }
            else
            {
                _groups[categotyType].Text = String.Format(Garvanex.Shell.Properties.Resources.MainViewModel_UpdateCategory_Text_Format,
                                                           categotyType.GetEnumDisplayName());
                _groups[categotyType].ForeColor = UiGlobals.DisabledTextColor;
                // Like items, the group can only lose visibility here, and only when
                // ShowRestrictedFeatures is off.
                _groups[categotyType].IsVisible &= Garvanex.Shell.Properties.Settings.Default.ShowRestrictedFeatures;
            }
        }

        /// <summary>
        /// Determines whether the quick setup wizard can be started.
        /// </summary>
        private Boolean CanExecuteSetupWizardCommand()
        {
            // The quick setup wizard requires a central server connection.
            return Globals.CurrentSession.IsCentralServer;
        }

        /// <summary>
        /// Starts the quick setup wizard.
        /// </summary>
        private void ExecuteSetupWizardCommand()
        {
            Globals.ConsoleApplication.StartQuickSetupWizard();
        }

        /// <summary>
        /// Determines whether the configuration can be imported from xml.
        /// </summary>
        private Boolean CanExecuteImportConfigurationFromXmlCommand()
        {
            return Globals.CurrentSession.IsCentralServer;
        }

        private void ExecuteImportConfigurationFromXmlCommand()
        {
            // After the import returns, the active table is refreshed; nothing else is reloaded
            // here.
            ImportHelpers.ImportFromXml();
            ExecuteRefreshCommand();
        }

        /// <summary>
        /// Determines whether the configuration can be imported from sqlite.
        /// </summary>
        private Boolean CanExecuteImportConfigurationFromSqliteCommand()
        {
            return Globals.CurrentSession.IsCentralServer;
        }

        private void ExecuteImportConfigurationFromSqliteCommand()
        {
            // Same sequence as the XML import: import, then refresh only the active table.
            ImportHelpers.ImportFromSqlite();
            ExecuteRefreshCommand();
        }

        private void ExecuteAboutCommand()
        {
            Utils.ShowAboutDialog();
        }

        private void ExecuteShowUserManualCommand()
        {
            try
            {
                // Opens the manual path through the shell. Any exception is swallowed, so a failed
                // launch leaves the window unchanged.
                Process.Start(_userManualFileName);
            }
            catch
            {
            }
        }

        private Boolean CanExecuteShowUserManualCommand()
        {
            // Enabled only when the constructor found an existing manual file.
            return _userManualFileName != null;
        }

        private void Events_ViewChangRequested(Object sender, Events.ViewChangeRequestedEventArgs e)
        {
            // The main view never blocks a view change. GoBack and GoForward read this flag after
            // raising the request.
            e.IsViewChangeAllowed = true;
        }

        private void Events_ViewChanged(Object sender, Events.ViewChangedEventArgs e)
        {
            // A change raised elsewhere, with its own context, is recorded as a New navigation, so
            // it clears the forward history.
            UpdateNavigationHistory(NavigationDirection.New);
            ChangeView(new MainViewNavigationInfo(e.ViewType, e.Context));
        }

        private void Events_DataChanged(Object sender, EventArgs e)
        {
            // Every registered, non-null table model is reset, not only the active one, because
            // all of them may hold data from before the change.
            foreach (ITableViewModel tableViewModel in _viewModels.Where(x => x.Value != null).Select(x => x.Value))
            {
                tableViewModel.Reset();
            }

            if (Globals.CurrentSession.IsOrganizationMode)
            {
                Globals.CurrentSession.DataReader.Refresh<Organization>();
            }
            UpdateVisibility();

            // The setter saves a history entry here, but ResetHistory clears it on the next line.
            ActiveViewType = GetValidViewType(ActiveViewType);

            // History is cleared so back and forward cannot return to entries recorded under the
            // old data.
            ResetHistory();
            // EnsureView runs after the assignment above and re-validates the view against the new
            // visibility.
            EnsureView();
            UpdateState();
        }

        public void RefreshMonitoring()
        {
            // Monitoring items are found by comparing each item's group reference with the
            // Monitoring group instance.
            IEnumerable<KeyValuePair<ViewType, NavBarItemViewModel>> items =
                _items.Where(x => x.Value.Group == _groups[CategoryType.Monitoring]);
            foreach (var item in items)
            {
                if (item.Value.IsVisible && item.Value.IsEnabled)
                {
                    // Every visible, enabled monitoring item needs an entry in _viewModels, even a
                    // null one, or the indexer throws KeyNotFoundException.
                    ITableViewModel model = _viewModels[item.Key];
                    if (model != null)
                    {
                        // Each model is reset to an empty path, gets the current search text
                        // again, and is refreshed.
                        model.Context = new TableViewContext(new List<String>());
                        model.SetSearchString(_searchString, false);
                        model.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Works in four passes: groups from session mode and features, items from mode, license,
        /// permissions and features, then groups left with no visible item are hidden, and finally
        /// Banner is shown if no item is visible.
        /// </summary>
        private void UpdateVisibility()
        {
            // Update groups visibilities

            foreach (var group in _groups)
            {
                var show = true;
                if (!Globals.CurrentSession.IsCentralServer)
                {
                    // Outside a central server, only whitelisted groups can show; organization
                    // mode then narrows further.
                    show = _visibleRecordingServerGroups.Contains(group.Key);
                }

                if (show && Globals.CurrentSession.IsOrganizationMode)
                {
                    show = _visibleOrganizationalGroups.Contains(group.Key);
                }

                group.Value.IsVisible = show;

                // Check presence of features and permissions

                RequiredFeatureAttribute[] featureAttributes = group.Key.GetEnumAttributes<RequiredFeatureAttribute>();
                // Group features are checked on all RequiredFeatureAttribute values, including
                // advertisable ones; a failed check greys the group through UpdateCategory.
                Boolean hasFeature = !featureAttributes.Any(
                    x => x.Restriction != null && !x.Restriction.CheckAccess());
                UpdateCategory(group.Key, hasFeature);
            }

            // Update items visibilities

            foreach (var item in _items)
            {
                // Servers2 is hidden on every pass whatever the session state.
                Boolean vizible = item.Key != ViewType.Servers2;

                if (vizible && !Globals.CurrentSession.IsCentralServer)
                {
                    vizible = _visibleRecordingServerItems.Contains(item.Key);
                }

                if (vizible && Globals.CurrentSession.IsOrganizationMode)
                {
                    vizible = _visibleOrganizationalItems.Contains(item.Key);
                }

                // GlobalEvents needs a SecureEnt license; every other license hides it.
                if (vizible && Globals.CurrentSession.License.Type != LicenseTypes.SecureEnt &&
                    item.Key == ViewType.GlobalEvents)
                {
                    vizible = false;
                }

                if (vizible)
                {
                    // Check permission restrictions for visibility
                    RequiredPermissionAttribute[] permissionAttributes =
                        item.Key.GetEnumAttributes<RequiredPermissionAttribute>();
                    // A failing permission restriction hides the item outright, with no greyed-out
                    // form.
                    if (permissionAttributes.Any(x => x.Restriction != null && !x.Restriction.CheckAccess()))
                    {
                        vizible = false;
                    }
                }

                if (vizible)
                {
                    // Check hardware restriction presence for visibility
                    IEnumerable<RequiredFeatureAttribute> feetureAttributes =
                        item.Key.GetEnumAttributes<RequiredFeatureAttribute>().Where(x => !x.AllowAdvertize);
                    if (feetureAttributes.Any(x => x.Restriction != null && !x.Restriction.CheckAccess()))
                    {
                        vizible = false;
                    }
                }

                item.Value.IsVisible = vizible;

                // hasFeature covers every feature attribute, advertisable or not, so it decides
                // the greyed text even for items already hidden above.
                RequiredFeatureAttribute[] featureAttributes = item.Key.GetEnumAttributes<RequiredFeatureAttribute>();
                Boolean hasFeature = !featureAttributes.Any(
                    x => x.Restriction != null && !x.Restriction.CheckAccess());
                UpdateItem(item.Key, hasFeature);
            }

            // Hide groups without any visible item

            foreach (var group in _groups)
            {
                // This runs after the item pass, so a group whose items were all hidden disappears
                // even when its own checks passed.
                NavBarGroupViewModel groupModel = group.Value;
                if (groupModel.IsVisible)
                {
                    IEnumerable<KeyValuePair<ViewType, NavBarItemViewModel>> items =
                        _items.Where(x => x.Value.Group == groupModel);
                    if (items.All(x => !x.Value.IsVisible))
                    {
                        groupModel.IsVisible = false;
                    }
                }
            }

            // Banner has no nav bar item, so GetValidViewType later returns it unchanged instead
            // of replacing it.
            if (!_items.Any(x => x.Value.IsVisible))
            {
                ActiveViewType = ViewType.Banner;
            }
        }

        /// <summary>
        /// Ensures the view that it is not unavailable.
        /// </summary>
        private void EnsureView()
        {
            // Switches without writing history, so moving off a view that became hidden is not
            // recorded as a navigation.
            var viewType = GetValidViewType(ActiveViewType);
            if (viewType != ActiveViewType)
            {
                ChangeView(new MainViewNavigationInfo(viewType,
                                                      new TableViewContext(GetRootPath(viewType))));
            }
        }

        private void ResetHistory()
        {
            // Both directions are cleared together; the current view stays as it is.
            _backHistory.Clear();
            _forwardHistory.Clear();
        }

        public void SetSearchString(String searchString)
        {
            // Only the active model is searched now; the others get _searchString when
            // SetActiveViewModel activates them.
            _searchString = searchString;
            _activeViewModel?.Search(_searchString);
        }

        #region Commands

        /// <summary>
        /// Determines whether this instance can execute refresh command.
        /// </summary>
        /// <returns></returns>
        private Boolean CanExecuteRefreshCommand()
        {
            // Refresh is unavailable while no table model is active, for example on None or
            // Banner.
            return _activeViewModel != null;
        }

        /// <summary>
        /// Executes the refresh command.
        /// </summary>
        private void ExecuteRefreshCommand()
        {
            if (_activeViewModel != null)
            {
                _activeViewModel.Refresh();
            }
        }

        #region BackCommand & ForwardCommand

        /// <summary>
        /// Updates the navigation history.
        /// </summary>
        /// <param name="direction">The direction.</param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private void UpdateNavigationHistory(NavigationDirection direction)
        {
            // None is never saved, so navigation away from the starting state leaves no entry
            // behind.
            if (_activeViewNavigationInfo.ViewType == ViewType.None)
            {
                return;
            }

            switch (direction)
            {
                case NavigationDirection.New:
                    // A new navigation saves the current view for Back and discards the forward
                    // branch, as in a browser.
                    _backHistory.Save(_activeViewNavigationInfo);
                    _forwardHistory.Clear();
                    break;
                case NavigationDirection.Back:
                    // Going back saves the current view for Forward; ExecuteGoBackCommand then
                    // takes its target from the back history.
                    _forwardHistory.Save(_activeViewNavigationInfo);
                    break;
                case NavigationDirection.Forward:
                    // Going forward saves the current view for Back without clearing the forward
                    // history.
                    _backHistory.Save(_activeViewNavigationInfo);
                    break;
                default:
                    // Only the three NavigationDirection values are accepted.
                    throw new ArgumentOutOfRangeException("direction");
            }
        }

        /// <summary>
        /// Executes the go back command.
        /// </summary>
        private void ExecuteGoBackCommand()
        {
            // Listeners are asked first. A veto returns before any history change, so a blocked
            // request leaves both histories untouched.
            var viewChangeRequestedArgs = new Events.ViewChangeRequestedEventArgs();
            Globals.Events.OnViewChangRequested(viewChangeRequestedArgs);
            if (!viewChangeRequestedArgs.IsViewChangeAllowed)
            {
                return;
            }
            UpdateNavigationHistory(NavigationDirection.Back);
            // The target comes from the back history's Go; the current view has already been saved
            // to the forward history.
            MainViewNavigationInfo viewNavigationInfo = _backHistory.Go();
            ChangeView(viewNavigationInfo);
            // ChangeView already updated state inside its init bracket; this call runs again after
            // EndInit and Update.
            UpdateState();
        }

        /// <summary>
        /// Executes the go forward command.
        /// </summary>
        private void ExecuteGoForwardCommand()
        {
            // Mirrors GoBack: veto check first, then the current view is saved to the back history
            // before taking the forward entry.
            var viewChangeRequestedArgs = new Events.ViewChangeRequestedEventArgs();
            Globals.Events.OnViewChangRequested(viewChangeRequestedArgs);
            if (!viewChangeRequestedArgs.IsViewChangeAllowed)
            {
                return;
            }
            UpdateNavigationHistory(NavigationDirection.Forward);
            MainViewNavigationInfo viewNavigationInfo = _forwardHistory.Go();
            ChangeView(viewNavigationInfo);
            UpdateState();
        }

        /// <summary>
        /// Changes the view model.
        /// </summary>
        /// <param name="viewNavigationInfo">The new view type.</param>
        private void ChangeView(MainViewNavigationInfo viewNavigationInfo)
        {
            // All changes are made between BeginInit and EndInit. The finally clears _changing and
            // calls EndInit and Update even if a model's Refresh throws.
            BeginInit();
            _changing = true;
            try
            {
                _activeViewNavigationInfo = viewNavigationInfo;
                // When no model is registered for the view type, SetActiveViewModel receives null,
                // clears the active model, and BuildPath then clears the path.
                SetActiveViewModel(_viewModels.GetValueOrDefault(viewNavigationInfo.ViewType),
                                   viewNavigationInfo.Context);
                // The path is built after SetActiveViewModel because it comes from the model whose
                // context was just set.
                BuildPath();
                UpdateState();
            }
            finally
            {
                _changing = false;
                EndInit();
                Update();
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Registers the model.
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <param name="model">The model.</param>
        public void RegisterTableModel(ViewType viewType, ITableViewModel model)
        {
            // Re-registering a view type detaches the old model's handler first, so the old model
            // no longer updates the nav bar.
            if (_viewModels.ContainsKey(viewType))
            {
                ITableViewModel tableViewModel = _viewModels[viewType];
                if (tableViewModel != null)
                {
                    tableViewModel.PropertyChanged -= SubModel_PropertyChanged;
                }
                _viewModels.Remove(viewType);
            }

            // Null is stored as well, so the view type keeps an entry; RefreshMonitoring and
            // GetItemForModel rely on that.
            _viewModels.Add(viewType, model);
            if (model != null)
            {
                model.PropertyChanged += SubModel_PropertyChanged;
                // The nav item's notification badge follows the model's SupportsNotification from
                // registration on.
                NavBarItemViewModel item = GetItemForModel(model);
                if (item != null)
                {
                    item.IsNotificationVisible = model.SupportsNotification;
                }
            }

            // If view model is changed by sub view, we should update view
            if (ActiveViewType == viewType)
            {
                SetActiveViewModel(_viewModels.GetValueOrDefault(viewType),
                                   _activeViewModel == null ? null : _activeViewModel.Context);
            }
        }

        private void SubModel_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Only SupportsNotification and Notification are mirrored to the model's nav item;
            // other property changes are ignored.
            var model = (ITableViewModel) sender;
            if (e.PropertyName ==
                ReflectionHelpers.GetPropertyName<ITableViewModel, Boolean>(x => x.SupportsNotification))
            {
                NavBarItemViewModel item = GetItemForModel(model);
                item.IsNotificationVisible = model.SupportsNotification;
            }
            else if (e.PropertyName == ReflectionHelpers.GetPropertyName<ITableViewModel, String>(x => x.Notification))
            {
                NavBarItemViewModel item = GetItemForModel(model);
                item.Notification = model.Notification;
            }
        }

        private NavBarItemViewModel GetItemForModel(ITableViewModel model)
        {
            // Single requires the model to be registered under exactly one view type; it throws if
            // the model is missing or appears under two keys.
            ViewType viewType = _viewModels.Single(x => x.Value == model).Key;
            NavBarItemViewModel item;
            // View types without a nav bar item, such as Banner, yield null here.
            if (!_items.TryGetValue(viewType, out item))
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// Sets the active view model.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="context">The context.</param>
        public void SetActiveViewModel(ITableViewModel viewModel, TableViewContext context)
        {
            // Setting null is allowed and just leaves no active table; Refresh and Search then do
            // nothing.
            _activeViewModel = viewModel;

            if (_activeViewModel == null)
            {
                return;
            }

            // The context is set before the search text and the refresh, so the refresh loads data
            // for the new context.
            _activeViewModel.Context = context;
            _activeViewModel.SetSearchString(_searchString, false);
            _activeViewModel.Refresh();
        }

        private void BuildPath()
        {
            if (_activeViewModel != null)
            {
                // Reset replaces the whole breadcrumb with the model's path instead of appending
                // to it.
                _path.Reset(_activeViewModel.GetPath());
            }
            else
            {
                _path.Clear();
            }
        }

        private void ExecuteExitOrganizationModeCommand()
        {
            // Setting the organization id to zero leaves organization mode; no view or visibility
            // update is made here.
            Globals.CurrentSession.CurrentOrganizationId = 0;
        }

        private Boolean CanExecuteExitOrganizationModeCommand()
        {
            // Requires an active organization and an admin session.
            return Globals.CurrentSession.CurrentOrganizationId != 0 && Globals.CurrentSession.IsAdmin;
        }

        /// <summary>
        /// Example: with organization 5 titled North active and Users chosen, the path is North,
        /// then the Configuration group text, then the Users item text. Without an organization,
        /// only the last two are added.
        /// </summary>
        private IList<String> GetRootPath(ViewType viewType)
        {
            IList<String> path = new List<String>();
            if (Globals.CurrentSession.CurrentOrganizationId != 0)
            {
                Organization organization =
                    Globals.CurrentSession.DataReader.GetCachedData<Organization>().Values.FirstOrDefault(
                        x => x.Id == Globals.CurrentSession.CurrentOrganizationId);
                // If organization 5 is missing from the cache, the id is formatted into the
                // resource text instead of a title.
                path.Add(organization != null
                             ? organization.Title
                             : String.Format(
                                 Garvanex.Shell.Properties.Resources.MainViewModel_GetRootPath_OrganizationTitle_Format,
                                 Globals.CurrentSession.CurrentOrganizationId));
            }

            NavBarItemViewModel item;
            if (_items.TryGetValue(viewType, out item))
            {
                // The texts may be the greyed, formatted versions set by UpdateItem and
                // UpdateCategory; view types without an item, such as None or Banner, add nothing
                // here.
                path.Add(item.Group.Text);
                path.Add(item.Text);
            }

            return path;
        }

        /// <summary>
        /// Tells UpdateNavigationHistory which history receives the view being left.
        /// </summary>
        private enum NavigationDirection
        {
            New = 0,
            Back = 1,
            Forward = 2
        }
    }
}
