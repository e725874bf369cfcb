/*
 * Migrates one item of a recording schedule. It cannot be selected on its own, and ResourceId is
 * registered as its parent.
 */
using System.Linq.Expressions;
using CentralServer;
using Resource = Garvanex.Migration.Properties.Resources;

namespace Garvanex.Migration.Migrations
{
    public class RecordingScheduleItemMigration : Migration<RecordingScheduleItem>
    {
        static RecordingScheduleItemMigration()
        {
            RegisterParent<int>(x => x.ResourceId, typeof(IResource));
            // This dependency carries a predicate that holds only for migrations whose action is
            // Add. The profile dependency below carries no predicate.
            RegisterDependency<int>(x => x.ResourceId, typeof(IResource),
                true, true, m => m.MigrationAction == MigrationAction.Add);
            RegisterDependency<int>(x => x.RecordingProfileResourceId, typeof(IResource),
                true, true);
        }

        public RecordingScheduleItemMigration(RecordingScheduleItem source) : base(source)
        {
            IsSelectable = false;
        }
    }
}
