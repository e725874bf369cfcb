using System;
using CentralServer;

namespace Garvanex.Data
{
    /// <summary>
    /// Event args for events related to <see cref="IResource"/>.
    /// </summary>
    public class ResourceEventArgs : EventArgs
    {
        public ResourceEventArgs(IResource resource)
        {
            // The resource is stored as passed, and may be null.
            Resource = resource;
        }

        /// <summary>
        /// Related resource.
        /// </summary>
        public IResource Resource { get; private set; }
    }
}
