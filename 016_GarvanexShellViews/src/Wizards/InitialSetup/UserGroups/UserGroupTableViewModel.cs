/*
 * Typed wizard table model for user group items; it only passes the list to the base.
 */
using System.ComponentModel;
using Garvanex.Shell.ViewModels;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.UserGroups
{
    public class UserGroupTableViewModel : WizardTableViewModel<UserGroupTableItem>
    {
        public UserGroupTableViewModel(BindingList<UserGroupTableItem> itemsSource) : base(itemsSource){}
    }
}
