/*
 * Shows user rows from a caller's list, with the inherited delete-selected-rows command.
 */
using System.ComponentModel;

namespace Garvanex.Shell.Views.Wizards.InitialSetup.Users
{
    public class UserTableViewModel : WizardTableViewModel<UserTableItem>
    {
        public UserTableViewModel(BindingList<UserTableItem> itemsSource) : base(itemsSource) { }
    }
}
