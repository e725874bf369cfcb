/*
 * Pairs a list of the wizard's user groups with a resources view over the wizard's data set. When
 * the list's current item changes, the resources view switches to that item's UserGroup, or to
 * null when nothing is current.
 */
using System;
using CentralServer;
using Garvanex.Views;
using Garvanex.Shell.Views.DetailViews.Shared.Permissions;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    [View(typeof(UserGroupResourcesPageView))]
    public class UserGroupResourcesPageViewModel : PageViewModel
    {
        public UserGroupResourcesPageViewModel(UserGroupWizardViewModel parent)
        {
            // The list shares the parent's UserGroups, and the resources view receives the whole
            // data set.
            ListViewModel = new ListViewModel<UserGroupTableItem>(parent.UserGroups);
            ResourcesViewModel = new UserGroupResourcesViewModel(parent.DataSet);

            ListViewModel.CurrentChanged += ListViewModel_CurrentChanged;
        }

        public ListViewModel<UserGroupTableItem> ListViewModel { get; private set; }

        public UserGroupResourcesViewModel ResourcesViewModel { get; private set; }

        private void ListViewModel_CurrentChanged(object sender, EventArgs e)
        {
            ResourcesViewModel.Current = ListViewModel.Current != null ? ListViewModel.Current.UserGroup : null;
        }
    }
}
