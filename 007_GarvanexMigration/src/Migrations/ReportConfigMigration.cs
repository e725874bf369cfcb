/*
 * Migrates report configurations without dependencies and merges each with the first server report
 * configuration whose title matches exactly.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class ReportConfigMigration : ResourceMigration<ReportConfig>
    {
        public ReportConfigMigration(ReportConfig source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
