/*
 * Migrates access control configurations under a Server parent, requires that server on both
 * sides, and merges each one with the server configuration that has the same title.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class AccessControlConfigMigration : ResourceMigration<AccessControlConfig>
    {
        static AccessControlConfigMigration()
        {
            RegisterParent(x => x.ServerId, typeof(Server));
            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
        }

        public AccessControlConfigMigration(AccessControlConfig source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
