/*
 * Generic migration detail view model fixed to user migrations, with no additions.
 */
using Garvanex.Infrastructure.Bindings;
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.Users
{
    public class UserDetailViewModel : MigrationDetailViewModel<UserMigration>
    {
    }
}
