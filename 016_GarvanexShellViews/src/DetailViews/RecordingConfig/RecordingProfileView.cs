using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

namespace Garvanex.Shell.Views.DetailViews.RecordingProfile
{
    /// <summary>
    /// The dialog of a recording profile.
    /// </summary>
    public class RecordingProfileView : DefaultObjectView<CentralServer.RecordingProfile>
    {
    }
}
