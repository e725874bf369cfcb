/*
 * Lists the wizard steps in order, each tied by its View attribute to the page view type shown for
 * that step.
 */
using Garvanex.Controls;
using Garvanex.Data;
using Garvanex.Infrastructure.Bindings;

namespace Garvanex.ArchiveBackupWizard
{
    public enum ArchiveBackupStepKind
    {
        [View(typeof(ChannelSelectionPageView), Cache = true)]
        ChannelSelection,

        [View(typeof(StatisticsProgressPageView), Cache = true)]
        StatisticsProgress,

        [View(typeof(TrackSelectionPageView), Cache = true)]
        TrackSelection,

        /// <summary>
        /// From here on Cache is left unset, unlike the three selection and statistics steps above.
        /// </summary>
        [View(typeof(DownloadProgressPageView))]
        DownloadProgress,

        [View(typeof(FinishOptionPageView))]
        FinishOptions,

        [View(typeof(CompletedPageView))]
        Completed,

        [View(typeof(FailedPageView))]
        Failed
    }
}
