namespace Garvanex.Shell.Views.DetailViews.Action
{
    /// <summary>
    /// The detail page of an action: the page's controls go into Panel and are bound in
    /// OnBindViewModel.
    /// </summary>
    public class ActionDetailView : DetailPageView
    {
    }
}
