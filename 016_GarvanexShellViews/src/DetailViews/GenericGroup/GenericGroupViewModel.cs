/*
 * View model for groups of resource type T. It registers a Details page for every T and an
 * administration profile page only when T is UserGroup. New items get a fresh Id and the current
 * organization, and a Membership page view model is exposed when one is registered.
 */
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Data;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Views;
using CentralServer;

namespace Garvanex.Shell.Views.DetailViews.GenericGroup
{
	public class GenericGroupViewModel<T>:ResourceViewModel<T>, IMembershipViewModelProvider where T:class,IResource, new()
	{
		 public GenericGroupViewModel()
		 {
			var info = ServerModelHelpers.GetCsObjectInfo(typeof(T));
			PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
			// The profile page is hidden for system groups; CsObject is read each time visibility
			// is checked.
			if(typeof(T)==typeof(UserGroup))
				PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.AdministrationProfile){

					IsVisibleDelegate = delegate()
					                    {
						                    T csObject = CsObject;
						                    return !csObject.IsSystemObject;
					                    }
				                        });
		}

		protected override T GetNewItem()
		{
			var item = new T
			               {
				               Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
				               OrganizationId = Globals.CurrentSession.CurrentOrganizationId
			               };

			return item;
		}

		MembershipViewModel IMembershipViewModelProvider.MembershipViewModel
		{
			get
			{
				// Returns null instead of throwing when no Membership page is registered.
				if(!this.PageViewModelInfos.ContainsKey(PageViewType.Membership))
					return null;
				var pageViewModelInfo =PageViewModelInfos[PageViewType.Membership];
				return (MembershipViewModel) pageViewModelInfo.ViewModel;
			}
		}
	}
}
