/*
 * Migrates geographic maps with only the shared resource migration behaviour.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class GeoMapMigration : ResourceMigration<GeoMap>
    {

        public GeoMapMigration(GeoMap source)
            : base(source)
        {
        }
    }
}
