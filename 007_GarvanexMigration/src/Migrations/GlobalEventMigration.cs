/*
 * Migrates global events as plain resources with no merge override.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class GlobalEventMigration : ResourceMigration<GlobalEvent>
    {
        public GlobalEventMigration(GlobalEvent source)
            : base(source)
        {
        }
    }
}
