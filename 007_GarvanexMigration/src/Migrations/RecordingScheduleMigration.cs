/*
 * Migrates a recording schedule as a resource, delegating merge-target lookup to
 * GetMergeTargetByTitle.
 */
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class RecordingScheduleMigration : ResourceMigration<RecordingSchedule>
    {
        public RecordingScheduleMigration(RecordingSchedule source) : base(source)
        {
        }


        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
