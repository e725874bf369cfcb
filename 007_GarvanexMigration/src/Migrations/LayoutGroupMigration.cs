/*
 * Migrates layout groups. A group whose title matches an existing target group is merged into it
 * rather than duplicated.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class LayoutGroupMigration : ResourceMigration<LayoutGroup>
    {
        public LayoutGroupMigration(LayoutGroup source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
