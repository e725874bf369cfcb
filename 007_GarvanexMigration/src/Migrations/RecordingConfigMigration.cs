using System.Linq.Expressions;
using CentralServer;
using Garvanex.Resources;
using Resource = Garvanex.Resources.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Recording settings depend on their profile and schedule, so those are resolved before this
    /// one.
    /// </summary>
    public class RecordingConfigMigration : ResourceMigration<RecordingConfig>
    {
        static RecordingConfigMigration()
        {
            RegisterDependency<int>(x => x.RecordingProfileId, typeof (IResource));
            RegisterDependency<int>(x => x.ScheduleId, typeof (IResource));
        }

        public RecordingConfigMigration(RecordingConfig source) : base(source)
        {
        }


        /// <summary>
        /// Matches an existing target setting by title rather than by id.
        /// </summary>
        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
