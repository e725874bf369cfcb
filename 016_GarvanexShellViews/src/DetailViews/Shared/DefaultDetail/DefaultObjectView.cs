using CentralServer;
using Garvanex.Data;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Properties;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail
{
    /// <summary>
    /// The dialog of an object kind whose only page is its title: one Details page showing
    /// DefaultDetailView&lt;T&gt;.
    /// </summary>
    public class DefaultObjectView<T> : CsObjectView where T : class, IResource, new()
    {
        public DefaultObjectView()
        {
            ViewInfos.Add(PageViewType.Details, DetailsViewInfo());

            ViewModel = new DefaultObjectViewModel<T>();
        }

        /// <summary>The Details page: the object's title in DefaultDetailView&lt;T&gt;.</summary>
        public static ViewInfo DetailsViewInfo()
        {
            return new ViewInfo
            {
                Text = Resources.DataSourceView_Details,
                Image = ImageHelper.GetImage16(ImageType.File),
                Activator = () => new ViewWrapper { View = new DefaultDetailView<T>(), Caption = ServerModelHelpers.GetCsObjectInfo(typeof(T)).Name }
            };
        }
    }

    /// <summary>
    /// The object of a DefaultObjectView: a new one takes the next id and the current
    /// organization.
    /// </summary>
    public class DefaultObjectViewModel<T> : ResourceViewModel<T> where T : class, IResource, new()
    {
        public DefaultObjectViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.Details));
        }

        protected override T GetNewItem()
        {
            return new T
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                OrganizationId = Globals.CurrentSession.CurrentOrganizationId
            };
        }
    }
}
