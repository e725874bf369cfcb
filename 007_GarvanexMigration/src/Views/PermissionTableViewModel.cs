/*
 * Permission-specific MigrationTableViewModel that passes the bound PermissionMigration list
 * straight to its base.
 */
using Garvanex.Migration.Migrations;
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Migration.Views
{
    public class PermissionTableViewModel : MigrationTableViewModel<PermissionMigration>
    {
        public PermissionTableViewModel(BindingList<PermissionMigration> itemsSource)
            : base(itemsSource)
        {
        }
    }
}
