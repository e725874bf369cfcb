using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Migration of a device group.
    /// </summary>
    public class DeviceGroupMigration : ResourceMigration<DeviceGroup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceGroupMigration"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public DeviceGroupMigration(DeviceGroup source)
            : base(source, null)
        {
        }

        /// <summary>
        /// Gets the merge target.
        /// </summary>
        /// <returns></returns>
        protected override ICSObject GetMergeTarget()
        {
            // Device groups merge with an existing target group of the same title instead of being
            // created anew.
            return GetMergeTargetByTitle();
        }
    }
}
