using System.Collections;
using System.Collections.Specialized;

namespace Garvanex.Data.Local
{
    /// <summary>
    /// A collection of rows that reports its changes.
    /// </summary>
    public interface IRowCollection : IList, INotifyCollectionChanged
    {
    }
}
