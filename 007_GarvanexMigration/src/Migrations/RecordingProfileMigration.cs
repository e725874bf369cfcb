/*
 * Migrates a recording profile as a resource, delegating merge-target lookup to
 * GetMergeTargetByTitle.
 */
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class RecordingProfileMigration : ResourceMigration<RecordingProfile>
    {
        public RecordingProfileMigration(RecordingProfile source) : base(source)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
