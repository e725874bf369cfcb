/*
 * Migrates event conditions as resources, with their owning server as both parent and dependency
 * and the base merge behaviour unchanged.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class EventConditionMigration : ResourceMigration<EventCondition>
    {
        static EventConditionMigration()
        {
            RegisterParent(x => x.ServerId, typeof(Server));
            RegisterDependency(x => x.ServerId, typeof(IResource), true, true);
        }

        public EventConditionMigration(EventCondition source)
            : base(source)
        {
        }
    }
}
