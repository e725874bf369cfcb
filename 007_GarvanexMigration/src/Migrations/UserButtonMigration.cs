using CentralServer;

namespace Garvanex.Migration.Migrations
{
    /// <summary>
    /// Migration of a user button.
    /// </summary>
    public class UserButtonMigration : ResourceMigration<UserButton>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserButtonMigration"/> class.
        /// </summary>
        /// <param name="source">The source.</param>
        public UserButtonMigration(UserButton source)
            : base(source, null)
        {
        }
    }
}
