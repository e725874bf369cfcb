/*
 * Compares ID-to-permission-set pairs by key and set contents, ignoring element order.
 */
using System.Collections.Generic;
using CentralServer;
using Garvanex.Data;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
    public class PermissionMapEqualityComparer : IEqualityComparer<KeyValuePair<int, ISet<VirtualPermission>>>
    {
        private static PermissionMapEqualityComparer _default;

        public static PermissionMapEqualityComparer Default
        {
            get { return _default ?? (_default = new PermissionMapEqualityComparer()); }
        }

        public bool Equals(KeyValuePair<int, ISet<VirtualPermission>> x, KeyValuePair<int, ISet<VirtualPermission>> y)
        {
            return x.Key == y.Key && x.Value.SetEquals(y.Value);
        }

        public int GetHashCode(KeyValuePair<int, ISet<VirtualPermission>> obj)
        {
            // Hashing only the key stays consistent with Equals, because equal pairs always share
            // a key; pairs that differ only in their sets land in the same bucket.
            return obj.Key.GetHashCode();
        }
    }
}
