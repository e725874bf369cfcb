/*
 * Orders DataNodes first by their definition's Rank, lower rank first, and then by Text through
 * StrCmpLogicalW. The object overload casts its arguments and defers to the typed overload.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CSM.Common
{
    public class MultiSourceDataNodeDefaultComparer : IComparer<DataNode>, IComparer
    {
        public virtual int Compare(DataNode x, DataNode y)
        {
            if (ReferenceEquals(x, y))
            {
                return 0;
            }

            // Math.Sign reduces the difference to -1, 0 or 1. For ranks 5 and 2 the difference is
            // 3, which becomes 1, so the rank-2 node sorts first.
            var rankComparison = x.NodeDefinition.Rank - y.NodeDefinition.Rank;
            if (rankComparison != 0)
            {
                return Math.Sign(rankComparison);
            }

            var nameComparison = NativeMethods.StrCmpLogicalW(x.Text, y.Text);
            return nameComparison != 0 ? nameComparison : 1; // Always insert an item after if they're the same (as per http://msdn.microsoft.com/en-us/library/system.collections.generic.icomparer%28v=vs.90%29.aspx)
        }

        public int Compare(object x, object y)
        {
            // If either argument is not a DataNode, the cast throws InvalidCastException.
            return Compare((DataNode)x, (DataNode)y);
        }
    }
}
