/*
 * Migrates layouts as plain resources, using the base merge behaviour unchanged.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;

namespace Garvanex.Migration.Migrations
{
    public class LayoutMigration : ResourceMigration<Layout>
    {
        public LayoutMigration(Layout source)
            : base(source)
        {
        }
    }
}
