/*
 * Migrates data sources with their server as parent and as a dependency required on both sides;
 * the profile is required only on the target side.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class DataSourceMigration : ResourceMigration<DataSource>
    {
        static DataSourceMigration()
        {
            RegisterParent(x => x.ServerId, typeof(IResource));
            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
            RegisterDependency(x => x.ProfileId, typeof(IResource), false, true);
        }

        public DataSourceMigration(DataSource source)
            : base(source)
        {
        }
    }
}
