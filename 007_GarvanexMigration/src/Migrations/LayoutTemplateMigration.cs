/*
 * Migrates layout templates as plain resources, with no merge override.
 */
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class LayoutTemplateMigration : ResourceMigration<LayoutTemplate>
    {
        public LayoutTemplateMigration(LayoutTemplate source)
            : base(source)
        {
        }
    }
}
