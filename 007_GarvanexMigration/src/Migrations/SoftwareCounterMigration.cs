/*
 * Migrates software counters, each parented by a Server and requiring its server resource on both
 * source and target sides; the merge lookup is inherited unchanged.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class SoftwareCounterMigration : ResourceMigration<SoftwareCounter>
    {
        static SoftwareCounterMigration()
        {
            RegisterParent(x => x.ServerId, typeof(Server));
            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
        }

        public SoftwareCounterMigration(SoftwareCounter source)
            : base(source)
        {
        }
    }
}
