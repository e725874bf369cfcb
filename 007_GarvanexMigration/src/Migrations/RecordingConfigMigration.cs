/*
 * Migrates a recording configuration as a resource and finds its merge target by title.
 */
using System.Linq.Expressions;
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class RecordingConfigMigration : ResourceMigration<RecordingConfig>
    {
        static RecordingConfigMigration()
        {
            // Registers two dependencies, the recording profile and the schedule. There is no
            // parent, and both flags are false, unlike the Relation and Permission registrations,
            // which pass true, true.
            RegisterDependency<int>(x => x.RecordingProfileId, typeof (IResource), false, false);
            RegisterDependency<int>(x => x.ScheduleId, typeof (IResource), false, false);
        }

        public RecordingConfigMigration(RecordingConfig source) : base(source)
        {
        }


        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
