/*
 * Shows the wizard's users in a list next to an administration profile editor. The page view model
 * builds both child view models from the parent wizard's Users and DataSet. On every selection
 * change in the list, it hands the selected row's user to the permissions view model. The view
 * attaches the child views and the search handler in BindViewModel and detaches them in
 * UnbindViewModel.
 */
using DevExpress.XtraNavBar;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews;
using Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    [View(typeof(UserAdminPermissionsPageView))]
    public class UserAdminPermissionsPageViewModel : PageViewModel
    {
        public UserAdminPermissionsPageViewModel(UserWizardViewModel parent)
        {
            ListViewModel = new ListViewModel<UserTableItem>(parent.Users);
            UserAdminPermissionViewModel = new UserAdminPermissionViewModel(parent.DataSet);
            // Without this subscription, the profile pane would not follow the selection in the
            // user list.
            ListViewModel.CurrentChanged += ListViewModel_CurrentChanged;
        }

        public ListViewModel<UserTableItem> ListViewModel { get; private set; }

        public UserAdminPermissionViewModel UserAdminPermissionViewModel { get; private set; }

        private void ListViewModel_CurrentChanged(object sender, System.EventArgs e)
        {
            // A cleared selection passes null, so the profile pane empties instead of keeping the
            // previous user.
            UserAdminPermissionViewModel.Current = ListViewModel.Current?.User;
        }

    }

    public partial class UserAdminPermissionsPageView : GarvanexXtraView
    {
        public UserAdminPermissionsPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the base ViewModel, so binding a view model of any other type throws an
        /// InvalidCastException.
        /// </summary>
        public UserAdminPermissionsPageViewModel PagePageViewModel
        { get { return (UserAdminPermissionsPageViewModel)ViewModel; } }


        protected override void BindViewModel()
        {
            _listView.ViewModel = PagePageViewModel.ListViewModel;
            _administrationProfile.ViewModel = PagePageViewModel.UserAdminPermissionViewModel;
            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }
        private void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
        }

        protected override void UnbindViewModel()
        {
            _listView.ViewModel = null;
            _administrationProfile.ViewModel = null;
            // Removing the handler here keeps a later BindViewModel from subscribing it a second
            // time.
            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;
            ControlBindings.Clear();
        }

    }
}
