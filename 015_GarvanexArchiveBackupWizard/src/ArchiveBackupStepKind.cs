using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Each step is bound to its page view by the View attribute. Only the first three steps set
    /// Cache = true. The progress, finish, completed and failed steps do not.
    /// </summary>
    public enum ArchiveBackupStepKind
    {
        /// <summary>
        /// Declaration order follows the wizard flow, from channel selection through to the result
        /// pages.
        /// </summary>
        [View(typeof(Views.ChannelSelectionPageView), Cache = true)]
        ChannelSelection,

        [View(typeof(Views.StatisticsProgressPageView), Cache = true)]
        StatisticsProgress,

        [View(typeof(Views.TrackSelectionPageView), Cache = true)]
        TrackSelection,

        [View(typeof(Views.DownloadProgressPageView))]
        DownloadProgress,

        [View(typeof(Views.FinishOptionPageView))]
        FinishOptions,

        [View(typeof(Views.CompletedPageView))]
        Completed,

        [View(typeof(Views.FailedPageView))]
        Failed
    }
}
