using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.LayoutTemplate
{
    /// <summary>
    /// The dialog of a layout template.
    /// </summary>
    public class LayoutTemplateView : DefaultObjectView<CentralServer.LayoutTemplate>
    {
    }
}
