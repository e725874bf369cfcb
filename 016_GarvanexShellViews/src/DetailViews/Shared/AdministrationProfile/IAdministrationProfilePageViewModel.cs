/*
 * Exposes a bindable list of administration permissions and whether permission inheritance is
 * supported.
 */
using System.ComponentModel;

namespace Garvanex.Shell.Views.DetailViews.Shared.AdministrationProfile
{
	public interface IAdministrationProfilePageViewModel
	{
		BindingList<AdministrationPermissionViewModel> Permissions { get; }
		bool SupportsPermissionInheritance { get; }
	}
}
