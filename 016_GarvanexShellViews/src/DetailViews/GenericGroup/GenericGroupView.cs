/*
 * Group screen for any resource type T: registers a Details page whose activator creates a new
 * GroupDetailView<T> on every call, then attaches a GenericGroupViewModel<T> for the same T.
 */
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Bindings;
using CentralServer;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Shell.Views.DetailViews.Shared.Groups;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.GenericGroup
{
	public class GenericGroupView<T> : CsObjectView where
		T : class, IResource, new()
	{
		public GenericGroupView()
		{
			ViewInfos.Add(PageViewType.Details,
						  new ViewInfo
						  {
							  Text = Resources.GenericGroupView_Text,
							  Image = ImageHelper.GetImage16(ImageType.Group),
							  Activator = () => new ViewWrapper { View = new GroupDetailView<T>(), Caption = Resources.GenericGroupView_Caption }
						  });

			ViewModel = new GenericGroupViewModel<T>();
		}
	}
}
