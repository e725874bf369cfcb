/*
 * Builds the text for the wizard's final page. Each public Set method first rebuilds a private
 * Data snapshot from the wizard session's current progress, then fills Header, Caption and
 * Description from resource strings. The completed, interrupted and paused variants report tracks,
 * selected streams and selected files done against their totals, plus the bytes processed; the
 * cancelled variant shows fixed text. The caller chooses the variant: the download page calls
 * SetCompeted when a download finishes, and the finish-option page calls SetSaved or
 * SetSavedWithProgress.
 */
using System;
using System.Linq;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public class CompletedViewModel : ValidatableViewModel
    {
        /// <summary>
        /// This page owns its snapshot, separate from the download page's Data, so the counts come
        /// from a fresh recalculation of the session's progress.
        /// </summary>
        private readonly Data _data;
        private readonly ArchiveBackupViewModel _wizard;

        public CompletedViewModel(ArchiveBackupViewModel wizard)
        {
            // The page has no input, so nothing is validated.
            Validation = ValidationType.None;

            _wizard = wizard;
            _data = new Data();
        }

        [NotifyPropertyChanged(false)]
        public string Description { get; set; }

        [NotifyPropertyChanged(false)]
        public string Caption { get; set; }

        [NotifyPropertyChanged(false)]
        public string Header { get; set; }

        /// <summary>
        /// Reset comes first so objects from an earlier call do not pile up. Recalcualte runs after
        /// Update so that derived values such as ProcessedSize are computed from the progress just
        /// loaded.
        /// </summary>
        private void Recalculate()
        {
            _data.Reset();
            _data.Update(_wizard.Session.Progress, true);
            _data.Recalcualte();
        }

        public void SetCompeted()
        {
            Recalculate();

            Header = Properties.Resources.CompletedViewModel_BackupCompleted;
            Caption = Properties.Resources.CompletedViewModel_Backup_created_successfully;
            // Tracks are counted without an IsSelected filter, while streams and files count only
            // selected items. For example, 4 selected files with 3 completed produce 3 and 4 for
            // the files line. The four lines are joined with the platform newline.
            Description = string.Join(
                Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format, _data.Objects.OfType<Track>().Count(x => x.IsCompleted), _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format, _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format, _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format, Conversion.FormatWith(_data.ProcessedSize, FormaterCollection.BytesFormatter, null)));
        }

        public void SetCancelled()
        {
            // The snapshot is still rebuilt here even though the cancelled text uses none of its
            // counts.
            Recalculate();

            Header = Properties.Resources.CompletedViewModel_Backup_cancelled;
            Caption = Properties.Resources.CompletedViewModel_Backup_cancelled;
            Description = Properties.Resources.CompletedViewModel_No_data_copied;
        }

        public void SetSaved()
        {
            Recalculate();

            Header = Properties.Resources.CompletedViewModel_Backup_interrupted;
            Caption = Properties.Resources.CompletedViewModel_Backup_interrupted;
            // These are the same four summary lines as SetCompeted; only the header and caption
            // differ.
            Description = string.Join(
                Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format, _data.Objects.OfType<Track>().Count(x => x.IsCompleted), _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format, _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format, _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format, Conversion.FormatWith(_data.ProcessedSize, FormaterCollection.BytesFormatter, null)));
        }

        public void SetSavedWithProgress()
        {
            Recalculate();

            Header = Properties.Resources.CompletedViewMode_Backup_paused;
            Caption = Properties.Resources.CompletedViewMode_Backup_paused;
            // This adds a fifth line, after the byte total, saying the backup task has been saved.
            Description = string.Join(
                Environment.NewLine,
                string.Format(Properties.Resources.CompletedViewModel_TracksCompleted_Format, _data.Objects.OfType<Track>().Count(x => x.IsCompleted), _data.Objects.OfType<Track>().Count()),
                string.Format(Properties.Resources.CompletedViewModel_StreamsCompleted_Format, _data.Objects.OfType<Stream>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<Stream>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_FilesCompleted_Format, _data.Objects.OfType<File>().Count(x => x.IsSelected && x.IsCompleted), _data.Objects.OfType<File>().Count(x => x.IsSelected)),
                string.Format(Properties.Resources.CompletedViewModel_ByetsCopied_Format, Conversion.FormatWith(_data.ProcessedSize, FormaterCollection.BytesFormatter, null)),
                Properties.Resources.CompletedViewModel_Backup_task_is_saved);
        }
    }
}
