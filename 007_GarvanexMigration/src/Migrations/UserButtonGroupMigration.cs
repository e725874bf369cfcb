using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Migration of a user button group.
    /// </summary>
    public class UserButtonGroupMigration : ResourceMigration<UserButtonGroup>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserButtonGroupMigration"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public UserButtonGroupMigration(UserButtonGroup source)
            : base(source, null)
        {
        }

        /// <summary>
        /// Gets the merge target.
        /// </summary>
        /// <returns></returns>
        protected override ICSObject GetMergeTarget()
        {
            // User button groups merge with an existing target group of the same title instead of
            // being created anew.
            return GetMergeTargetByTitle();
        }
    }
}
