/*
 * Builds the layout template dialog with the default title page and a cells page. Its view model
 * registers the cells page beside the default ones, so both pages get their models.
 */
using Garvanex.Data;
using Garvanex.Shell.Helpers;
using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;
using Garvanex.Views;

namespace Garvanex.Shell.Views.DetailViews.LayoutTemplate
{
    /// <summary>
    /// The dialog of a layout template: its title page and its cells page.
    /// </summary>
    public class LayoutTemplateView : CsObjectView
    {
        public LayoutTemplateView()
        {
            ViewInfos.Add(PageViewType.Details, DefaultObjectView<CentralServer.LayoutTemplate>.DetailsViewInfo());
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
            // Added to the pages the default object model already registers.
            PageViewModelInfos.Register(new PageViewModelInfo(PageViewType.LayoutTemplateCells));
        }
    }
}
