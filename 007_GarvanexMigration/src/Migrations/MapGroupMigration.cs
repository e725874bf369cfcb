/*
 * Migrates map groups. Each one is merged into the existing target map group with the same title,
 * when there is one.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class MapGroupMigration : ResourceMigration<MapGroup>
    {
        public MapGroupMigration(MapGroup source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
