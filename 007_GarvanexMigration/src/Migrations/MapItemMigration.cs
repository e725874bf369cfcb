/*
 * Migrates map items under their owning resource. That resource is a dependency only for items
 * being added, and the items cannot be selected on their own.
 */
using System.Linq.Expressions;
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class MapItemMigration : Migration<MapItem>
    {
        static MapItemMigration()
        {
            RegisterParent(x => x.ResourceId, typeof(IResource));
            RegisterDependency(x => x.ResourceId, typeof(IResource), true, true, m => m.MigrationAction == MigrationAction.Add); // this should only get registered if it's being added
            // The linked resource is registered with both flags false, unlike the owning resource.
            RegisterDependency(x => x.LinkedResourceId, typeof(IResource), false, false);
        }

        public MapItemMigration(MapItem source)
            : base(source)
        {
            IsSelectable = false;
        }
    }
}
