/*
 * Migrates external service groups and merges each with the server group of the same title; it
 * passes null as the validator, which is the same as the default.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class ExternalServiceGroupMigration : ResourceMigration<ExternalServiceGroup>
    {
        public ExternalServiceGroupMigration(ExternalServiceGroup source)
            : base(source, null)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
