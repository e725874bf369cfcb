/*
 * Migrates a source user group, looking up its merge target by title.
 */
using Garvanex.Infrastructure;
using Garvanex.Migration.SourceObjects;
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class UserGroupMigration : ResourceMigration<UserGroup>
    {
        public UserGroupMigration(UserGroup source) : base(source, null) { }

        protected override ICSObject GetMergeTarget()
        {
            // Delegates to the inherited by-title lookup.
            return GetMergeTargetByTitle();
        }
    }
}
