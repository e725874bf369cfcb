/*
 * Migrates OPC client configurations, each parented by its server resource, which is required on
 * source and target; each one is merged with the server configuration that has the same title.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class OpcClientConfigMigration : ResourceMigration<OpcClientConfig>
    {
        static OpcClientConfigMigration()
        {
            RegisterParent(x => x.ServerId, typeof(IResource));
            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
        }

        public OpcClientConfigMigration(OpcClientConfig source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
