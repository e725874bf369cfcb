using CentralServer;

namespace Garvanex.Data.Designer
{
    /// <summary>
    /// Verb.
    /// </summary>
    public class Verb
    {
        /// <summary>
        /// Gets or sets allowed permissions.
        /// </summary>
        public UserPermissions AllowedPermission { get; set; }

        /// <summary>
        /// Gets or sets to.
        /// </summary>
        public ResourceType To { get; set; }

        /// <summary>
        /// Gets or sets from.
        /// </summary>
        public ResourceType From { get; set; }

        /// <summary>
        /// Gets or sets dependent on..
        /// </summary>
        public UserPermissions DepenendsOn { get; set; }
    }
}
