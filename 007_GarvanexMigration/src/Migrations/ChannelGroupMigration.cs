/*
 * Migrates a device channel group as a resource, delegating the search for an existing target item
 * to merge with to GetMergeTargetByTitle.
 */
using System.Linq.Expressions;
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class ChannelGroupMigration : ResourceMigration<DeviceChannelGroup>
    {
        public ChannelGroupMigration(DeviceChannelGroup source) : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
