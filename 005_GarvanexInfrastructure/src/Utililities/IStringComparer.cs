using System.Collections;
using System.Collections.Generic;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Compares strings; usable where a plain or a generic comparer is asked for.
    /// </summary>
    public interface IStringComparer : IComparer, IComparer<string>
    {
    }
}
