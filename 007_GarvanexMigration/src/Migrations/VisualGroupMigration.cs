/*
 * Migrates visual groups, optionally with a validator supplied by the caller, and merges each with
 * the server visual group whose title matches exactly.
 */
using CentralServer;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.Validation;

namespace Garvanex.Migration.Migrations
{
    public class VisualGroupMigration : ResourceMigration<VisualGroup>
    {
        public VisualGroupMigration(VisualGroup source, IValidator validator = null)
            : base(source, validator)
        {
        }

        protected override ICSObject GetMergeTarget()
        {
            return GetMergeTargetByTitle();
        }
    }
}
