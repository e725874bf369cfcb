/*
 * Migrates external services under their parent resource. The parent must exist on the target side
 * but may be absent in the source. Each service is merged by exact title match against server
 * data.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class ExternalServiceMigration : ResourceMigration<ExternalService>
    {
        static ExternalServiceMigration()
        {
            RegisterParent(x => x.ParentId, typeof(IResource));
            RegisterDependency(x => x.ParentId, typeof(IResource), false, true);
        }

        public ExternalServiceMigration(ExternalService source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
