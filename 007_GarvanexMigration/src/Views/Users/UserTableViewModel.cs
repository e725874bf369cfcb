/*
 * Binds user migrations to a table by passing the given binding list to the generic migration
 * base.
 */
using System.ComponentModel;
using Garvanex.Migration.Migrations;
using Garvanex.Views.Grids;

namespace Garvanex.Migration.Views.Users
{
    public class UserTableViewModel : MigrationTableViewModel<UserMigration>
    {
        public UserTableViewModel(BindingList<UserMigration> itemsSource) 
            : base(itemsSource)
        {
        }
    }
}
