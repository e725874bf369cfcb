/*
 * WinForms page showing a user-group list on the left and an administration-profile editor on the
 * right, separated by a one-pixel splitter. BindViewModel gives each child control its view model
 * from the page view model and subscribes to the header's search event. UnbindViewModel reverses
 * each of those steps and clears the control bindings, so any binding added to one method needs
 * its counterpart in the other.
 */
using Garvanex.Controls.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Common;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public partial class UserGroupAdminPermissionsPageView : GarvanexXtraView
    {
        public UserGroupAdminPermissionsPageView()
        {
            InitializeComponent();
        }

        public UserGroupAdminPermissionsPageViewModel PagePageViewModel
        {
            get
            {
                // Hard cast: reading this property while the page is bound to any other view model
                // type throws InvalidCastException.
                return (UserGroupAdminPermissionsPageViewModel)ViewModel;
            }
        }

        #region Overrides

        protected override void BindViewModel()
        {
            _listView.ViewModel = PagePageViewModel.ListViewModel;
            _administrationProfile.ViewModel = PagePageViewModel.UserAdminPermissionViewModel;

            _header.SearchControl.SearchTextChanged += SearchControl_SearchTextChanged;
        }

        void SearchControl_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {

        }

        protected override void UnbindViewModel()
        {
            _listView.ViewModel = null;
            _administrationProfile.ViewModel = null;
            _header.SearchControl.SearchTextChanged -= SearchControl_SearchTextChanged;
            ControlBindings.Clear();
        }

        #endregion
    }
}
