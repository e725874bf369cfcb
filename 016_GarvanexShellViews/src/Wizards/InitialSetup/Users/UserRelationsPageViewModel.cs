/*
 * Page model for group membership in the user wizard, pairing a list over the parent's users with
 * a relations model over the parent's dataset.
 */
using System;
using Garvanex.Shell.ViewModels;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using Garvanex.Views;
using Garvanex.Data.Local;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    [View(typeof(UserRelationsPageView))]
    public class UserRelationsPageViewModel : Garvanex.Views.PageViewModel
    {
        public UserRelationsPageViewModel(UserWizardViewModel parent)
        {
            ListViewModel = new ListViewModel<UserTableItem>(parent.Users);
            RelationsViewModel = new UserRelationsViewModel(parent.DataSet);

            ListViewModel.CurrentChanged += ListViewModel_CurrentChanged;
        }

        public ListViewModel<UserTableItem> ListViewModel { get; private set; }
        public UserRelationsViewModel RelationsViewModel { get; private set; }

        /// <summary>
        /// When the list's current item changes, the relations model receives that item's User, or
        /// null when nothing is selected.
        /// </summary>
        void ListViewModel_CurrentChanged(object sender, EventArgs e)
        {
            RelationsViewModel.Current = ListViewModel.Current!=null?ListViewModel.Current.User:null;
        }
    }
}
