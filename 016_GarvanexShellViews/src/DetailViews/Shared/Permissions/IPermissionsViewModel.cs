/*
 * Backs a permissions editor with bindable grid items and resources and a settable selected
 * resource. It also answers whether a resource or a permission is selected or inherited.
 */
using System.Collections.Generic;
using System.ComponentModel;
using CentralServer;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.Shell.Views.DetailViews.Shared.Permissions
{
	public interface IPermissionsViewModel : ICommandViewModel
	{
		BindingList<PermissionGridItem> PermissionGridItems { get; }
		BindingList<IResource> Resources { get; }
		bool SupportsPermissionInheritance { get; }
		IResource SelectedResource { get; set; }
		bool GetIsInherited(IResource resource);
		bool GetIsInherited(VirtualPermission virtualPermission);
		bool GetIsSelected(IResource resource);
		bool GetIsSelected(VirtualPermission virtualPermission);
		/// <summary>
		/// A setter exists only for permission selection. Through this contract, resource selection
		/// can be read but not set.
		/// </summary>
		void SetIsSelected(VirtualPermission virtualPermission, bool value);
		/// <summary>
		/// The integers a permission is inherited from come back as a sequence, which may hold
		/// several.
		/// </summary>
		IEnumerable<int> GetInheritedFrom(VirtualPermission virtualPermission);
	}
}
