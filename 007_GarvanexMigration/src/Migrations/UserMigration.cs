/*
 * Migrates a source user: it looks up an existing target by title and chooses to merge into it or
 * add a new one.
 */
using System.Collections.Generic;
using Garvanex.Migration.SourceObjects;
using CentralServer;

namespace Garvanex.Migration.Migrations
{
    public class UserMigration : ResourceMigration<User>
    {
        public UserMigration(User source) : base(source, null) { }
        public string SourceFullName { get { return this.Source.FullName; } }

        protected override ICSObject GetMergeTarget()
        {
            return this.GetMergeTargetByTitle();
        }

        /// <summary>
        /// Exactly one action is returned: Merge when a target was found, otherwise Add.
        /// </summary>
        protected override IList<MigrationAction> GetMigrationActions(ICSObject mergeTarget)
        {
            if (mergeTarget != null)
                return new[] { MigrationAction.Merge };

            return new[] { MigrationAction.Add };
        }
    }
}
