/*
 * Detail view model typed to user group migrations, with nothing added.
 */
using Garvanex.Migration.Migrations;

namespace Garvanex.Migration.Views.UserGroups
{
    public class UserGroupDetailViewModel : MigrationDetailViewModel<UserGroupMigration>
    {
        
    }
}
