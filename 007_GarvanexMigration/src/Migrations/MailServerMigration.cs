/*
 * Migrates mail servers, merging each into an existing target mail server found by matching title.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class MailServerMigration : ResourceMigration<MailServer>
    {
        public MailServerMigration(MailServer source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
