/*
 * Migrates event schedules, merging each into an existing target schedule with the same title
 * instead of adding one.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class EventScheduleMigration : ResourceMigration<EventSchedule>
    {
        public EventScheduleMigration(EventSchedule source)
            : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
