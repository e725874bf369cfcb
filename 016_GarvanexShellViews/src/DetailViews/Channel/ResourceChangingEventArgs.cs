using System.ComponentModel;
using CentralServer;

namespace Garvanex.Shell
{
    /// <summary>
    /// Raised before a resource reference changes to Resource; a handler may cancel the change.
    /// </summary>
    public class ResourceChangingEventArgs : CancelEventArgs
    {
        public ResourceChangingEventArgs(IResource resource)
        {
            Resource = resource;
        }

        public IResource Resource { get; private set; }
    }
}
