using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.UserButton
{
    /// <summary>
    /// The dialog of a user button.
    /// </summary>
    public class UserButtonView : DefaultObjectView<CentralServer.UserButton>
    {
    }
}
