using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// A migration of a titled resource; MigrationData keeps these in one map by source id.
    /// </summary>
    public interface IResourceMigration
    {
        IResource Source { get; }

        IResource Target { get; }
    }
}
