/*
 * Migrates DataSourceProfile resources with only the shared resource behaviour: no parent, no
 * dependencies and no title-based merge.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class DataSourceProfileMigration : ResourceMigration<DataSourceProfile>
    {

        public DataSourceProfileMigration(DataSourceProfile source)
            : base(source)
        {
        }
    }
}
