/*
 * Runs a wizard step where the user picks which channels, tracks and streams to export and sets a
 * destination folder, a time range, the portable player option and an optional archive password.
 * Enter clears the table and data, polls the session and builds one row per channel, track and
 * stream from its progress. Rows call back into Update and CanCheck to recompute selection totals
 * and to decide which items can be ticked. Save copies the folder, selection, player flag and
 * password into the session and stores the folder in application settings. Forward needs a valid
 * state and a nonzero selected size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Validation;
using Garvanex.Shell.Helpers;
using Garvanex.Views.Passwords;

namespace Garvanex.ArchiveBackupWizard
{
    public class TrackSelectionViewModel : ValidatableViewModel, IUpdate
    {
        private readonly Data _data;
        private readonly Dictionary<object, BaseTableItem> _itemsDictionary =
            new Dictionary<object, BaseTableItem>();
        private readonly SetPasswordDialogViewModel _passVm;
        private readonly ArchiveBackupViewModel _wizard;
        private string _destinationFolder;
        private bool _encrypt;
        private bool _isPlayerChecked;

        #region Constructors

        public TrackSelectionViewModel(ArchiveBackupViewModel wizard)
        {
            Validation = ValidationType.Cached | ValidationType.ValidateOnUpdate;

            _wizard = wizard;
            _data = new Data();

            // Both date properties are registered as sub-models and then filled from the session
            // times, converted from server time to UI time.
            RegisterSubModel(StartDateTime = new DateTimeProperty(), () => StartDateTime);
            RegisterSubModel(EndDateTime = new DateTimeProperty(), () => EndDateTime);

            StartDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.StartTime);
            EndDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.EndTime);
            // The field is set directly, bypassing the DestinationFolder setter during
            // construction.
            _destinationFolder = _wizard.Session.ExportFolder;
            ItemTable = new ItemTable();
            // Every Updating of this step makes the wizard re-evaluate its own state, so its
            // navigation reflects this step's validity.
            Updating += TrackSelectionViewModel_Updating;
            // A folder passes if it is either a valid UNC path or a valid local path.
            AddValidationRule(() => DestinationFolder, () => this,
                              x =>
                              ValidationHelpers.IsValidUncPath(DestinationFolder) ||
                              ValidationHelpers.IsValidLocalPath(DestinationFolder),
                              x =>
                              Properties.Resources.
                                  TrackSelectionViewModel_Destination_folder_field_is_not_a_valid_path);
            // The size is computed once, at construction; IsPlayerAvailable depends on it being
            // greater than zero.
            PortablePlayerSize = _wizard.Session.CalculatePortablePlayerSize();
            // One dialog model is built and reused, so entered values persist between openings.
            // The existing-password and description fields are hidden, and the hint is capped at
            // 80 characters.
            _passVm = new SetPasswordDialogViewModel
            {
                ExistingPass =
                {
                    IsApplicable = false
                },
                Hint =
                {
                    MaxLength = 80
                },
                Caption = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_password,
                Heading = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_password,
                Description =
                {
                    IsApplicable = false
                },
                Pass1 =
                {
                    Description = Garvanex.Properties.Resources.TrackSelectionViewModel_Set_Password_description
                }
            };
            // An empty or null first password fails validation.
            _passVm.Pass1.AddValidationRule(() => _passVm.Pass1.Value, () => _passVm.Pass1.ValueT,
                                            x => !string.IsNullOrEmpty(x),
                                            x => Garvanex.Properties.Resources.TrackSelectionViewModel_Password_cannot_be_empty);
        }

        #endregion

        #region Public Properties

        #region DestinationFolder

        [NotifyPropertyChanged(false)]
        public string DestinationFolder
        {
            get { return _destinationFolder; }
            set { SetField2(ref _destinationFolder, value); }
        }

        #endregion

        #region Encrypt

        public bool Encrypt
        {
            get { return _encrypt; }
            set { SetProperty2(ref _encrypt, value); }
        }

        #endregion

        #region EndDateTime

        public DateTimeProperty EndDateTime { get; private set; }

        #endregion

        #region IsPlayerAvailable

        [NotifyPropertyChanged(false)]
        public bool IsPlayerAvailable
        {
            // A player size of 0 makes the player unavailable, and any positive size makes it
            // available.
            get { return PortablePlayerSize > 0; }
        }

        #endregion

        #region IsPlayerChecked

        [NotifyPropertyChanged(false)]
        public bool IsPlayerChecked
        {
            get { return _isPlayerChecked; }
            set { SetField2(ref _isPlayerChecked, value); }
        }

        #endregion

        #region ItemTable

        public ItemTable ItemTable { get; private set; }

        #endregion

        #region PortablePlayerSize

        [NotifyPropertyChanged(false)]
        public long PortablePlayerSize { get; private set; }

        #endregion

        #region SelectedSize

        [NotifyPropertyChanged(false)]
        public ulong SelectedSize
        {
            // This reads the total that _data.Recalcualte last computed, so it is only current
            // after a recalculation.
            get { return _data.SelectedSize; }
        }

        #endregion

        #region StartDateTime

        public DateTimeProperty StartDateTime { get; private set; }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Totals are recomputed first so that validation and the refreshed table both see the new
        /// selected size.
        /// </summary>
        public void Update(DataObject o)
        {
            _data.Recalcualte();
            UpdateState();
            ItemTable.Refresh();
        }

        /// <summary>
        /// An item can be ticked only if it, or something under it, has a stream with a nonzero
        /// TotalSize. A track whose streams are 0 and 0 bytes is refused; one with 0 and 512 is
        /// accepted. Object types not listed here are always accepted.
        /// </summary>
        public bool CanCheck(DataObject o)
        {
            if (o is Stream)
            {
                var s = (Stream) o;

                return s.TotalSize != 0;
            }
            if (o is Track)
            {
                var t = (Track) o;

                return t.Streams.Any(x => x.TotalSize != 0);
            }
            if (o is Channel)
            {
                var c = (Channel) o;

                return c.Tracks.Any(t => t.Streams.Any(s => s.TotalSize != 0));
            }
            return true;
        }

        public bool CanGoForward()
        {
            // Both a valid form, including the folder rule, and a nonzero selected size are
            // needed; selecting only empty streams keeps this false.
            return IsValid && SelectedSize != 0;
        }

        /// <summary>
        /// Encrypt follows the dialog result, so cancelling turns encryption off even if it was on
        /// before.
        /// </summary>
        public void EnableEncryption()
        {
            _passVm.UpdateState();
            var passView = new SetPasswordView
                {
                    ViewModel = _passVm
                };
            ViewDialogResult res = DialogUtils.ShowDialogView(passView);
            Encrypt = res.IsSuccess;
        }

        #endregion

        #region Private Methods

        private void TrackSelectionViewModel_Updating(object sender, EventArgs e)
        {
            _wizard.UpdateState();
        }

        /// <summary>
        /// Rows are built from the session's progress, so a null progress is an error here rather
        /// than an empty table.
        /// </summary>
        private void UpdateItems(ArchiveBackup.SessionProgress progress)
        {
            if (progress == null)
            {
                throw new InvalidOperationException("No progress");
            }

            _data.Update(progress, false);
            _data.Recalcualte();
            // Same dedupe pattern as the statistics step: each object gets one row, keyed in the
            // dictionary, appended in channel, track and stream order.
            foreach (Channel c in _data.Channels)
            {
                BaseTableItem existingChannel;
                if (!_itemsDictionary.TryGetValue(c, out existingChannel))
                {
                    var channelItem = new ChannelItem(this, c);

                    _itemsDictionary.Add(c, channelItem);
                    ItemTable.Items.Add(channelItem);
                }

                foreach (Track t in c.Tracks)
                {
                    BaseTableItem existingTrack;
                    if (!_itemsDictionary.TryGetValue(t, out existingTrack))
                    {
                        var trackItem = new TrackItem(this, t);

                        _itemsDictionary.Add(t, trackItem);
                        ItemTable.Items.Add(trackItem);
                    }

                    foreach (Stream s in t.Streams)
                    {
                        BaseTableItem existingStream;
                        if (!_itemsDictionary.TryGetValue(s, out existingStream))
                        {
                            var streamItem = new StreamItem(this, s);

                            _itemsDictionary.Add(s, streamItem);
                            ItemTable.Items.Add(streamItem);
                        }
                    }
                }
            }
            // The table is refreshed and the state updated only after all rows are added, so
            // SelectedSize and validation use the recalculated data.
            ItemTable.Refresh();
            UpdateState();
        }

        #endregion

        #region IStep Members

        public void Enter()
        {
            // Every Enter rebuilds from scratch, so rows and the selection held in _data are reset
            // from the session's current progress.
            ItemTable.Items.Clear();
            _itemsDictionary.Clear();
            _data.Reset();
            _wizard.Session.UpdateProgress();
            UpdateItems(_wizard.Session.Progress);
        }

        public void Exit()
        {
        }

        /// <summary>
        /// Always returns true. The password and hint come from the dialog only when Encrypt is
        /// set; otherwise both are set to null, which clears any earlier password.
        /// </summary>
        public bool Save()
        {
            _wizard.Session.ExportFolder = _destinationFolder;
            _wizard.Session.UpdateSelection(_data);
            _wizard.Session.IncludePortablePlayer = _isPlayerChecked;
            if (Encrypt)
            {
                _wizard.Session.ArchivePassword = _passVm.Pass1.ValueT;
                _wizard.Session.ArchivePasswordHint = _passVm.Hint.ValueT;
            }
            else
            {
                _wizard.Session.ArchivePassword = null;
                _wizard.Session.ArchivePasswordHint = null;
            }
            // The session's export folder, just assigned from this step, is saved as the default
            // setting; the session is polled again after all changes are applied.
            Properties.Settings.Default.ExportFolder = _wizard.Session.ExportFolder;
            Properties.Settings.Default.Save();
            _wizard.Session.UpdateProgress();
            return true;
        }

        #endregion
    }
}
