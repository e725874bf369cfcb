/*
 * Drives the backup wizard's progress page. Start clears the table and snapshot and prepares the
 * session, then CreateFiles copies the portable player files and creates the backup files, and on
 * success chains into DownloadAsync; Continue goes straight to DownloadAsync. While either async
 * step runs, a 250 ms Windows Forms timer asks the session to update its progress. The session's
 * Updated event, subscribed in Enter and removed in Exit, feeds that progress into the Data
 * snapshot, adds any new table rows and saves the session periodically. Outcomes go back to the
 * wizard as completion, failure or a stop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    public class DownloadProgressViewModel : ValidatableViewModel, IUpdate
    {
        private readonly Data _data;
        /// <summary>
        /// Maps each channel, track, stream and file object to its row, so repeated updates add
        /// each row only once. Rows are appended in walk order, with each parent before its
        /// children.
        /// </summary>
        private readonly Dictionary<object, BaseTableItem> _itemsDictionary = new Dictionary<object, BaseTableItem>();
        /// <summary>
        /// The timer's Enabled flag also serves as IsBusy. Its Tick runs on the UI thread because
        /// it is a System.Windows.Forms timer.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 250, Enabled = false };
        private readonly ArchiveBackupViewModel _wizard;
        /// <summary>
        /// This is the stopwatch time after which the next save is attempted. Zero makes the first
        /// update of a download save at once.
        /// </summary>
        private TimeSpan _saveTime;
        /// <summary>
        /// This is non-null only while DownloadAsync runs, so periodic saves happen only during a
        /// download.
        /// </summary>
        private Stopwatch _stopwatch;
        /// <summary>
        /// This stays false during file creation and becomes true once a download starts or
        /// continues.
        /// </summary>
        public bool CanCancel;

        public DownloadProgressViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.None;

            _wizard = wizard;
            _data = new Data();
            Table = new ItemTable();

            _timer.Tick += _timer_Tick;
        }

        [NotifyPropertyChanged(false)]
        public string ProgressText
        {
            get
            {
                var sessionStatus = _wizard.Session.Progress.Status;
                var taskKind = _wizard.Session.Progress.TaskKind;
                switch (taskKind)
                {
                    case TaskKind.None:
                    case TaskKind.Session:
                        switch (sessionStatus)
                        {
                            case ArchiveBackup.SessionProgressStatus.Creating:
                            case ArchiveBackup.SessionProgressStatus.Created:
                                // The third argument is a fraction, with 0 used when no files are
                                // selected to avoid division by zero. For example, 3 of 4 files
                                // gives 0.75.
                                return string.Format(Properties.Resources.DownloadProgressViewModel_ProgressText_Creating_files_Format, _data.CompletedFilesCount, _data.SelectedFilesCount, _data.SelectedFilesCount != 0 ? (double)_data.CompletedFilesCount / _data.SelectedFilesCount : 0);

                            case ArchiveBackup.SessionProgressStatus.Downloading:
                            case ArchiveBackup.SessionProgressStatus.Finished:

                                // Sizes are formatted as bytes, and the fraction works the same
                                // way as for files. For example, 512 of 2048 bytes processed gives
                                // 0.25.
                                return string.Format(Properties.Resources.DownloadProgressViewModel_ProgressText_Downloading_files_Format, Conversion.FormatWith(_data.ProcessedSize, FormaterCollection.BytesFormatter, null), Conversion.FormatWith(_data.SelectedSize, FormaterCollection.BytesFormatter, null), _data.SelectedSize != 0 ? (double)_data.ProcessedSize / _data.SelectedSize : 0);

                            case ArchiveBackup.SessionProgressStatus.Stopping:
                                return Properties.Resources.DownloadProgressViewModel_ProgressText_Stopping;

                            case ArchiveBackup.SessionProgressStatus.Stopped:
                                return Properties.Resources.DownloadProgressViewModel_ProgressText_Stopped;
                        }
                        // Any other session status falls through to the generic "working" text
                        // below.
                        break;

                    case TaskKind.CopyPortablePlayer:
                        return Properties.Resources.DownloadProgressViewModel_ProgressText_Copying_portable_player_files;
                }
                return Properties.Resources.DownloadProgressViewModel_ProgressText_Working;
            }
        }

        [NotifyPropertyChanged(false)]
        public double Progress
        {
            get
            {
                var status = _wizard.Session.Progress.Status;
                // Unlike the fraction in ProgressText, this is a percentage from 0 to 100. For
                // example, 3 of 4 files gives 75.
                if (status == ArchiveBackup.SessionProgressStatus.Creating || status == ArchiveBackup.SessionProgressStatus.Created)
                {
                    if (_data.SelectedFilesCount == 0)
                    {
                        return 0;
                    }
                    return _data.CompletedFilesCount * 100d / _data.SelectedFilesCount;
                }

                if (status == ArchiveBackup.SessionProgressStatus.Downloading || status == ArchiveBackup.SessionProgressStatus.Finished)
                {
                    if (_data.SelectedSize == 0)
                    {
                        return 0;
                    }

                    return _data.ProcessedSize * 100d / _data.SelectedSize;
                }

                // Stopping, stopped and any other statuses show no progress.
                return 0;
            }
        }

        [NotifyPropertyChanged(false)]
        public bool IsBusy
        {
            // This is true only while CreateFiles or DownloadAsync has the timer enabled.
            get { return _timer.Enabled; }
        }

        public ItemTable Table { get; private set; }

        /// <summary>
        /// The object argument is ignored; any change simply refreshes the page state.
        /// </summary>
        public void Update(DataObject o)
        {
            UpdateState();
        }

        public bool CanCheck(DataObject o)
        {
            return true;
        }

        /// <summary>
        /// The snapshot and rows are updated first, then Table.Refresh redraws existing rows with
        /// the new values, and then the page state is refreshed.
        /// </summary>
        private void _session_Updated(object sender, ArchiveBackupSession.SessionProgressEventArgs e)
        {
            UpdateData(e.Progress);
            Table.Refresh();
            UpdateState();
        }

        /// <summary>
        /// The tick only asks the session for fresh progress; table and snapshot work happens in
        /// _session_Updated.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            _wizard.Session.UpdateProgress();
        }

        private void UpdateData(ClientPogress progress)
        {
            // With null progress the snapshot is left as it is, but the save check and the row
            // sync still run.
            if (progress != null)
            {
                _data.Update(progress, true);
                _data.Recalcualte();
            }

            if (_stopwatch != null && _stopwatch.Elapsed > _saveTime)
            {
                // The next deadline moves 15 seconds past the current elapsed time only when the
                // save succeeds, so a failed save is retried on the next update. For example, a
                // save at 2 s sets the next attempt after 17 s.
                if (_wizard.SaveSession())
                {
                    _saveTime = _stopwatch.Elapsed + TimeSpan.FromSeconds(15);
                }
            }

            // Rows are only ever added here; Start is the only place that clears them.
            foreach (var channel in _data.Channels)
            {
                BaseTableItem channelItem;
                if (!_itemsDictionary.TryGetValue(channel, out channelItem))
                {
                    channelItem = new ChannelItem(this, channel);
                    _itemsDictionary.Add(channel, channelItem);
                    Table.Items.Add(channelItem);
                }

                foreach (var track in channel.Tracks)
                {
                    BaseTableItem trackItem;
                    if (!_itemsDictionary.TryGetValue(track, out trackItem))
                    {
                        trackItem = new TrackItem(this, track);
                        _itemsDictionary.Add(track, trackItem);
                        Table.Items.Add(trackItem);
                    }

                    foreach (var stream in track.Streams)
                    {
                        BaseTableItem streamItem;
                        if (!_itemsDictionary.TryGetValue(stream, out streamItem))
                        {
                            streamItem = new StreamItem(this, stream);
                            _itemsDictionary.Add(stream, streamItem);
                            Table.Items.Add(streamItem);
                        }

                        foreach (var file in stream.Files)
                        {
                            BaseTableItem fileItem;
                            if (!_itemsDictionary.TryGetValue(file, out fileItem))
                            {
                                fileItem = new FileItem(this, file);
                                _itemsDictionary.Add(file, fileItem);
                                Table.Items.Add(fileItem);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every piece of per-run state is cleared before the session is prepared, so a restarted
        /// run begins with an empty table and snapshot.
        /// </summary>
        public void Start()
        {
            CanCancel = false;

            Table.Items.Clear();
            _itemsDictionary.Clear();
            _data.Reset();

            _saveTime = TimeSpan.Zero;

            _wizard.Session.PrepareForDownload();
            _wizard.Session.UpdateProgress();

            CreateFiles();
        }

        /// <summary>
        /// This method is async void, so callers cannot await it and every outcome is handled
        /// inside. Copying the portable player comes first, and file creation runs only if that
        /// copy returns hResult 0.
        /// </summary>
        private async void CreateFiles()
        {
            _wizard.Session.UpdateProgress();

            ArchiveBackup.SessionProgress progress;
            try
            {
                _timer.Enabled = true;

                progress = await _wizard.Session.CopyPortablePlayerAsync();
                if (progress.hResult == 0)
                {
                    progress = await _wizard.Session.CreateFilesAsync();
                }
            }
            catch (Exception e)
            {
                // On an exception the wizard fails and the method returns, but the finally block
                // still turns the timer off.
                _wizard.Fail(e);
                return;
            }
            finally
            {
                _timer.Enabled = false;
            }

            UpdateState();

            // A non-zero hResult fails the wizard. A status other than Created, such as a stop
            // during creation, goes to Stop. Only a clean Created status moves on to the download.
            if (progress.hResult != 0)
            {
                _wizard.Fail(progress.hResult);
            }
            else if (progress.Status != ArchiveBackup.SessionProgressStatus.Created)
            {
                Stop();
            }
            else
            {
                CanCancel = true;
                _wizard.Session.UpdateProgress();
                DownloadAsync();
            }
        }

        public void Continue()
        {
            CanCancel = true;
            DownloadAsync();
        }

        /// <summary>
        /// The save deadline is reset and the stopwatch started so that UpdateData saves during the
        /// download. The session is saved once more after the download returns.
        /// </summary>
        private async void DownloadAsync()
        {
            ArchiveBackup.SessionProgress progress;
            try
            {
                _timer.Enabled = true;
                _saveTime = TimeSpan.Zero;
                _stopwatch = Stopwatch.StartNew();

                _wizard.Session.UpdateProgress();

                progress = await _wizard.Session.DownloadAsync();
                _wizard.SaveSession();

                UpdateState();
            }
            catch (Exception e)
            {
                _wizard.Fail(e);
                return;
            }
            finally
            {
                _timer.Enabled = false;
                _stopwatch.Stop();
                // Clearing the stopwatch stops the periodic saves in UpdateData.
                _stopwatch = null;
                _wizard.Session.UpdateProgress();
            }

            // Finished shows the completed page and removes the saved task. A non-zero hResult
            // fails the wizard, and any end state other than Stopped fails with the session's
            // hResult. A user stop leaves the page as it is.
            if (progress != null && progress.Status == ArchiveBackup.SessionProgressStatus.Finished)
            {
                _wizard.Completed.SetCompeted();
                ArchiveBackupSession.RemoveTask();
                _wizard.SetFlow(ArchiveBackupFlowKind.Completed);
            }
            else if (progress != null && progress.hResult != 0)
            {
                _wizard.Fail(progress.hResult);
            }
            else if (_wizard.Session.Progress.Status != ArchiveBackup.SessionProgressStatus.Stopped)
            {
                _wizard.Fail(_wizard.Session.Progress.hResult);
            }
        }

        /// <summary>
        /// The subscription must be paired with Exit, or the session keeps calling into this page.
        /// </summary>
        public void Enter()
        {
            _wizard.Session.Updated += _session_Updated;
            _wizard.Session.UpdateProgress();
        }

        public void Exit()
        {
            // Exit stops the session before it unsubscribes.
            Stop();

            _wizard.Session.Updated -= _session_Updated;
        }

        /// <summary>
        /// This always returns true. It skips the stop request when the session is already finished
        /// or stopped.
        /// </summary>
        public bool Stop()
        {
            _wizard.Session.UpdateProgress();
            if (_wizard.Session.Progress.Status == ArchiveBackup.SessionProgressStatus.Finished || _wizard.Session.Progress.Status == ArchiveBackup.SessionProgressStatus.Stopped)
            {
                return true;
            }

            _wizard.Session.Stop(true);
            return true;
        }
    }
}
