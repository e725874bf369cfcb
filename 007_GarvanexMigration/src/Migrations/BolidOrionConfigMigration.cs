/*
 * Migrates BolidOrionConfig resources with only the shared resource behaviour: no parent, no
 * dependencies and no custom merge lookup.
 */
using CentralServer;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class BolidOrionConfigMigration : ResourceMigration<BolidOrionConfig>
    {
        public BolidOrionConfigMigration(BolidOrionConfig source)
            : base(source)
        {
        }
    }
}
