using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A data source that reports the items it deleted.
    /// </summary>
    public interface IDeleteItems
    {
        event EventHandler<DeleteEventArgs> Deleted;
    }
}
