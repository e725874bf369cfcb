/*
 * Runs a wizard step that asks the backup session for statistics and shows channel, track and
 * stream progress in a table. Entering the step subscribes to the session's Updated event and
 * starts a run. A run clears the table, the lookup and the data, re-initialises the session from
 * the channel selection, and awaits the statistics call. During the await, a 250 ms WinForms timer
 * polls the session; each Updated event merges progress into _data, adds rows for new objects and
 * refreshes. The timer's Enabled flag is the busy state, and it decides which of the Start and
 * Stop commands is bound and which can run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;

namespace Garvanex.ArchiveBackupWizard
{
    public class StatisticProgressViewModel : ValidatableViewModel, IUpdate
    {
        #region Constructors

        public StatisticProgressViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.Cached;

            _wizard = wizard;
            _data = new Data();
            _startCommand = new UiCommand(new HardCommand(ExecuteStartCommand, CanExecuteStartCommand))
                {
                    Text = Properties.Resources.StatisticProgressViewModel_Start
                };
            _stopCommand = new UiCommand(new HardCommand(ExecuteStopCommand, CanExecuteStopCommand))
                {
                    Text = Properties.Resources.StatisticProgressViewModel_Stop
                };
            // Start is bound first; RequestStatistic swaps in Stop while a run is active.
            SetCommand(this, x => x.ProgressCommand, _startCommand);
            Table = new ItemTable();
            // The tick handler is attached once, here, and only asks the session to poll, so
            // starting and stopping a run just toggles Enabled.
            _timer.Tick += _timer_Tick;
        }

        #endregion

        #region Public Properties

        #region ProgressText

        [NotifyPropertyChanged(false)]
        public string ProgressText
        {
            get
            {
                // The counts come from the last UpdateData call, so with 3 of 10 tracks completed
                // the format gets 3 and then 10.
                return string.Format(IsBusy
                                         ? Properties.Resources.
                                               StatisticProgressViewModel_ProgressText_Retrieving_streams_Format
                                         : Properties.Resources.StatisticProgressViewModel_ProgressText_Stopped_Format,
                                     _comepletedCount,
                                     _selectedCount);
            }
        }

        #endregion

        #region ProgressCommand

        [NotifyPropertyChanged(false)]
        public UiCommand ProgressCommand { get; private set; }

        #endregion

        #region Table

        public ItemTable Table { get; private set; }

        #endregion

        #region IsBusy

        [NotifyPropertyChanged(false)]
        public bool IsBusy
        {
            // There is no separate busy flag: the step is busy exactly while the polling timer is
            // enabled.
            get { return _timer.Enabled; }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// The argument is ignored; any row change just re-evaluates this step's state.
        /// </summary>
        public void Update(DataObject o)
        {
            UpdateState();
        }

        public bool CanCheck(DataObject o)
        {
            return true;
        }

        public void StepEnter()
        {
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Progress is merged before the table refresh so rows draw the new values, then the state
        /// is updated for the counts and commands.
        /// </summary>
        private void _session_Updated(object sender, ArchiveBackupSession.SessionProgressEventArgs e)
        {
            UpdateData(e.Progress);
            Table.Refresh();
            UpdateState();
        }

        private void _timer_Tick(object sender, EventArgs e)
        {
            _wizard.Session.UpdateProgress();
        }

        private bool CanExecuteStopCommand()
        {
            return _timer.Enabled;
        }

        /// <summary>
        /// This does not turn the timer off itself; the finally block in RequestStatistic does that
        /// once the awaited statistics call returns.
        /// </summary>
        private void ExecuteStopCommand()
        {
            _wizard.Session.Stop(true);
            UpdateState();
        }

        private bool CanExecuteStartCommand()
        {
            return !_timer.Enabled;
        }

        private void ExecuteStartCommand()
        {
            ResetStatisctic();
            RequestStatistic();
            UpdateState();
        }

        private void UpdateData(ArchiveBackup.SessionProgress progress)
        {
            // A null progress skips the merge, but the counts and rows are still rebuilt from
            // whatever _data already holds.
            if (progress != null)
            {
                _data.Update(progress, true);
                _data.Recalcualte();
            }

            // Only tracks are counted, not channels or streams; two Completed tracks out of five
            // give counts of 2 and 5.
            _comepletedCount =
                _data.Objects.OfType<Track>().Count(x => x.Status == ArchiveBackup.TrackProgressStatus.Completed);
            _selectedCount = _data.Objects.OfType<Track>().Count();

            // Rows are added only for objects not already in the dictionary, so repeated updates
            // never duplicate a row. Rows are never removed here. An object that first appears in
            // a later update is appended at the end of the list, not under its parent.
            foreach (Channel c in _data.Channels)
            {
                BaseTableItem existingChannel;
                if (!_itemsDictionary.TryGetValue(c, out existingChannel))
                {
                    var channelItem = new ChannelItem(this, c);

                    _itemsDictionary.Add(c, channelItem);
                    Table.Items.Add(channelItem);
                }

                foreach (Track t in c.Tracks)
                {
                    BaseTableItem existingTrack;
                    if (!_itemsDictionary.TryGetValue(t, out existingTrack))
                    {
                        var trackItem = new TrackItem(this, t);

                        _itemsDictionary.Add(t, trackItem);
                        Table.Items.Add(trackItem);
                    }

                    foreach (Stream s in t.Streams)
                    {
                        BaseTableItem existingStream;
                        if (!_itemsDictionary.TryGetValue(s, out existingStream))
                        {
                            var streamItem = new StreamItem(this, s);

                            _itemsDictionary.Add(s, streamItem);
                            Table.Items.Add(streamItem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Forward is allowed only when polling has stopped and at least one track reached
        /// Completed.
        /// </summary>
        public bool CanGoForward()
        {
            return
                !_timer.Enabled && _data.Objects.OfType<Track>().Count(x => x.Status == ArchiveBackup.TrackProgressStatus.Completed) > 0;
        }

        private void ResetStatisctic()
        {
            // The table and the dictionary are cleared together so the lookup never points at rows
            // that are no longer shown.
            Table.Items.Clear();
            _itemsDictionary.Clear();
            _data.Reset();
            _wizard.Session.InitializeSession(_wizard.ChannelSelection.Data);
        }

        /// <summary>
        /// Being async void, this returns at the first await, and ExecuteStartCommand updates state
        /// while the call is still running. Exceptions from the statistics call are handled here
        /// because no caller awaits it.
        /// </summary>
        private async void RequestStatistic()
        {
            SetCommand(this, x => x.ProgressCommand, _stopCommand);
            _wizard.Session.UpdateProgress();
            try
            {
                // The timer is enabled inside the try so the finally turns it off after success
                // and after failure alike.
                _timer.Enabled = true;
                await _wizard.Session.GetStatiscticsAsync();
            }
            catch (Exception ex)
            {
                // On failure, Start is restored and the exception is reported; the return skips
                // the success handling below.
                SetCommand(this, x => x.ProgressCommand, _startCommand);
                _wizard.Fail(ex);
                return;
            }
            finally
            {
                _timer.Enabled = false;
            }

            // Only reached on success; after a failure the catch block rebinds the start command.
            SetCommand(this, x => x.ProgressCommand, _startCommand);
            // One last poll makes Progress reflect the end state before it is inspected.
            _wizard.Session.UpdateProgress();
            // The two checks are independent, so a Processing status can advance the wizard and a
            // nonzero hResult can still report a failure.
            if (_wizard.Session.Progress != null &&
                _wizard.Session.Progress.Status == ArchiveBackup.SessionProgressStatus.Processing)
            {
                _wizard.NextCommand.Execute(null);
            }
            if (_wizard.Session.Progress != null && _wizard.Session.Progress.hResult != 0)
            {
                _wizard.Fail(_wizard.Session.Progress.hResult);
            }
        }

        #endregion

        #region IStep Members

        /// <summary>
        /// Subscribing before starting ensures the first poll's Updated events reach this step.
        /// </summary>
        public void Enter()
        {
            _wizard.Session.Updated += _session_Updated;
            ExecuteStartCommand();
        }

        public void Exit()
        {
            _wizard.Session.Updated -= _session_Updated;
            _stopCommand.Execute(null);
        }

        #endregion

        #region Fields

        private readonly Data _data;
        /// <summary>
        /// Maps each channel, track or stream object to its table row.
        /// </summary>
        private readonly Dictionary<object, BaseTableItem> _itemsDictionary =
            new Dictionary<object, BaseTableItem>();
        private readonly UiCommand _startCommand;
        private readonly UiCommand _stopCommand;
        /// <summary>
        /// At 250 ms the session is polled four times a second; a WinForms timer raises Tick on the
        /// UI thread.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer
        {
            Interval = 250,
            Enabled = false
        };
        private readonly ArchiveBackupViewModel _wizard;
        private int _comepletedCount;
        private int _selectedCount;

        #endregion
    }
}
