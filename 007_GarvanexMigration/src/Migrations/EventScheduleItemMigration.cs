/*
 * Migrates event schedule items under their owning resource. The resource dependency applies only
 * to items being added, and the items cannot be selected on their own.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class EventScheduleItemMigration : Migration<EventScheduleItem>
    {
        static EventScheduleItemMigration()
        {
            RegisterParent(x => x.ResourceId, typeof(IResource));
            RegisterDependency(x => x.ResourceId, typeof(IResource), true, true, m => m.MigrationAction == MigrationAction.Add); // this should only get registered if it's being added
        }

        public EventScheduleItemMigration(EventScheduleItem source)
            : base(source)
        {
            // Items move only with their owning resource, never by direct selection.
            IsSelectable = false;
        }
    }
}
