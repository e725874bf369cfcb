/*
 * Migrates a server, which can only be merged. The validator fails unless the migration action is
 * Merge, and the merge target is looked up through the context's map from source server ids to
 * target ids.
 */
using CentralServer;
using Garvanex.Migration;
using Garvanex.Migration.Properties;
using Garvanex.Infrastructure.Validation.Generic;
using Validator = Garvanex.Infrastructure.Validation.Generic.Validator<Garvanex.Migration.Migrations.ServerMigration>;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Server Migration.
    /// </summary>
    public class ServerMigration : ResourceMigration<Server>
    {
        private static readonly Validator ServerMigrationValidator = new Validator();

        static ServerMigration()
        {
            ServerMigrationValidator.AddRule(x => x.MigrationAction, x => x.MigrationAction == Garvanex.Migration.MigrationAction.Merge, x => Resources.MigrationObjectServer_NoMergeTarget);
        }

        public ServerMigration(Server source)
            : base(source, ServerMigrationValidator)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            int id;
            Context.TargetServerMap.TryGetValue(Source.Id, out id);
            // TryGetValue leaves id at 0 when the source id has no mapping, so 0 means there is no
            // target and null is returned. A found entry that is not a Server also yields null
            // through the as cast.
            if (id != 0)
            {
                return Context.ServerData[typeof(Server)][id] as Server;
            }
            return null;
        }
    }
}
