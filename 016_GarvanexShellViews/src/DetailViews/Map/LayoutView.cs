using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.Layout
{
    /// <summary>
    /// The dialog of a layout.
    /// </summary>
    public class LayoutView : DefaultObjectView<CentralServer.Layout>
    {
    }
}
