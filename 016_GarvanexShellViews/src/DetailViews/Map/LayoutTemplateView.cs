using Garvanex.Data;
using Garvanex.Shell.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Views;
using Resources = Garvanex.Shell.Properties.Resources;

namespace Garvanex.Shell.Views.DetailViews.LayoutTemplate
{
    /// <summary>
    /// The dialog of a layout template: its title page and its cells page.
    /// </summary>
    public class LayoutTemplateView : CsObjectView
    {
        public LayoutTemplateView()
        {
            ViewInfos.Add(PageViewType.Details, new ViewInfo
            {
                Text = Resources.DataSourceView_Details,
                Image = ImageHelper.GetImage16(ImageType.File),
                Activator = () => new ViewWrapper { View = new DefaultDetailView<CentralServer.LayoutTemplate>(), Caption = ServerModelHelpers.GetCsObjectInfo(typeof(CentralServer.LayoutTemplate)).Name }
            });
            ViewInfos.Add(PageViewType.LayoutTemplateCells, new ViewInfo
            {
                Text = "Cells",
                Image = ImageHelper.GetImage16(ImageType.LayoutTemplate),
                Activator = () => new ViewWrapper { View = new LayoutTemplateCellsView { ViewModel = new LayoutTemplateCellsViewModel() }, Caption = "Cells" }
            });

            ViewModel = new LayoutTemplateViewModel();
        }
    }

    public class LayoutTemplateViewModel : DefaultObjectViewModel<CentralServer.LayoutTemplate>
    {
        public LayoutTemplateViewModel()
        {
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.LayoutTemplateCells));
        }
    }
}
