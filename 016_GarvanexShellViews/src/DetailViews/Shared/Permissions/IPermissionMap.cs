/*
 * Maps integer keys to sets of virtual permissions and adds add, remove, lookup and whole-map
 * comparison operations on single permissions, each returning a bool.
 */
using System.Collections.Generic;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
	public interface IPermissionMap : IDictionary<int, ISet<VirtualPermission>>
	{
		bool AddPermission(VirtualPermission permission);
		bool RemovePermission(VirtualPermission permission);
		bool ContainsPermission(VirtualPermission permission);

		bool SequenceEqual(IPermissionMap map2);
	}
}
