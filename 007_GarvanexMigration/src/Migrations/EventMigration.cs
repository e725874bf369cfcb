/*
 * Migrates Event resources with their source resource as parent. Source and resource-parameter ids
 * are dependencies, and system events merge into the matching server resource.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class EventMigration : ResourceMigration<Event>
    {
        static EventMigration()
        {
            RegisterParent(x => x.SourceId, typeof(IResource));

            RegisterDependency(x => x.SourceId, typeof(IResource), false, true);
            RegisterDependency(x => x.ResourceParameterId, typeof(IResource), false, true);
        }

        public EventMigration(Event source)
            : base(source)
        {
        }

        /// <summary>
        /// Non-system events return null and get no merge target.
        /// </summary>
        protected override ICSObject GetMergeTarget()
        {
            if (Source.IsSystemObject)
            {
                return GetServerResource();
            }

            return null;
        }
    }
}
