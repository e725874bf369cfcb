using System.ComponentModel;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.UserGroups
{
    /// <summary>
    /// Grid view model for user group migrations. Its behaviour comes from the base class.
    /// </summary>
    public class UserGroupTableViewModel : MigrationTableViewModel<UserGroupMigration>
    {
        public UserGroupTableViewModel(BindingList<UserGroupMigration> itemsSource)
            : base(itemsSource)
        {
        }
    }
}
