/*
 * Migrates door configurations under their access control resource, which is the parent and is
 * required on both sides; the channel is required only on the target side.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class DoorConfigMigration : ResourceMigration<DoorConfig>
    {
        static DoorConfigMigration()
        {
            RegisterParent(x => x.AccessControlId, typeof(IResource));
            RegisterDependency(x => x.AccessControlId, typeof(IResource), true, true);
            RegisterDependency(x => x.ChannelId, typeof(IResource), false, true);
        }

        public DoorConfigMigration(DoorConfig source)
            : base(source)
        {
        }
    }
}
