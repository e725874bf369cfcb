/*
 * Page view model pairing a list of the parent wizard's user groups with an admin-permission
 * editor over the same dataset. It keeps the editor pointed at whichever group is current in the
 * list.
 */
using System.Windows.Forms;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.Wizards.InitialSetup.Users;
using Garvanex.Views;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    [View(typeof(UserGroupAdminPermissionsPageView))]
    public class UserGroupAdminPermissionsPageViewModel : PageViewModel
    {
        public UserGroupAdminPermissionsPageViewModel(UserGroupWizardViewModel parent)
        {
            ListViewModel = new ListViewModel<UserGroupTableItem>(parent.UserGroups);
            UserAdminPermissionViewModel = new UserAdminPermissionViewModel(parent.DataSet);
            ListViewModel.CurrentChanged += ListViewModel_CurrentChanged;
        }

        public ListViewModel<UserGroupTableItem> ListViewModel { get; private set; }

        public UserAdminPermissionViewModel UserAdminPermissionViewModel { get; private set; }

        void ListViewModel_CurrentChanged(object sender, System.EventArgs e)
        {
            // When the list has no current item, the editor's Current is set to null instead of
            // keeping the previous group.
            UserAdminPermissionViewModel.Current = this.ListViewModel.Current == null ? null : this.ListViewModel.Current.UserGroup;
        }
    }
}
