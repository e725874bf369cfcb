using System;

namespace Garvanex.Infrastructure.Bindings
{
    /// <summary>
    /// A data source that reports a search in its items.
    /// </summary>
    public interface ISearching
    {
        event EventHandler<SearchingEventArgs> Searching;
    }
}
