/*
 * Page model for choosing a time range and the tracks to back up. The constructor converts the
 * session's start and end times from server to UI time, builds Data from the session's archive
 * backup tracks, and flattens it into one ItemTable. When Updating fires, the UI times are
 * converted back into the session and the wizard refreshes its state. CanGoForward gates the Next
 * step.
 */
using System;
using System.Linq;
using Garvanex.Infrastructure.Bindings;
using Garvanex.ArchiveBackupWizard.Properties;
using Garvanex.Shell.Helpers;

namespace Garvanex.ArchiveBackupWizard {
  public class ChannelSelectionViewModel : ValidatableViewModel, IUpdate {
    #region Private Fields

    private readonly Data _data;
    private readonly ArchiveBackupViewModel _wizard;

    #endregion
    #region Constructors

    public ChannelSelectionViewModel(ArchiveBackupViewModel wizard) {
      Validation = ValidationType.ValidateOnUpdate;
      _wizard = wizard;

      RegisterSubModel(StartDateTime = new DateTimeProperty(), () => StartDateTime);
      RegisterSubModel(EndDateTime = new DateTimeProperty(), () => EndDateTime);
      // The comparison is strict, so equal times fail: start 10:00 with end 10:00 is invalid.
      EndDateTime.AddValidationRule(() => EndDateTime.Time, () => this, x => EndDateTime.Value > StartDateTime.Value, x => Resources.ChannelSelectionViewModel_End_time_must_be_greater_than_Start_time);

      StartDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.StartTime);
      EndDateTime.Value = ConversionHelpers.FromServerToUiTime(_wizard.Session.EndTime);

      _data = new Data();
      // Data must be filled before PopulateSourceTrackTable, which reads _data.Channels.
      _data.CreateItems(wizard.Session.GetArchiveBackupTracks());
      PopulateSourceTrackTable();
      Updating += ChannelSelectionViewModel_Updating;
    }

    #endregion
    #region Public Properties

    public Data Data {
      get { return _data; }
    }

    public DateTimeProperty StartDateTime { get; private set; }

    public DateTimeProperty EndDateTime { get; private set; }

    public ItemTable ItemTable { get; private set; }

    #endregion

    #region IUpdate implementation

    /// <summary>
    /// The passed object is ignored; every update just recomputes state.
    /// </summary>
    public void Update(DataObject o) {
      UpdateState();
    }

    public bool CanCheck(DataObject o) {
      return true;
    }

    #endregion IUpdate implementation

    /// <summary>
    /// Times go back in server time, so the session never holds UI-zone values; the wizard then
    /// re-evaluates with them.
    /// </summary>
    private void ChannelSelectionViewModel_Updating(object sender, EventArgs e) {
      _wizard.Session.StartTime = ConversionHelpers.FromUiToServerTime(StartDateTime.Value);
      _wizard.Session.EndTime = ConversionHelpers.FromUiToServerTime(EndDateTime.Value);
      _wizard.UpdateState();
    }

    public bool CanGoForward() {
      // Channel rows never count, so a selected channel with no selected track rows still returns
      // false.
      return IsValid && ItemTable.Items.Count(x => x.ItemType == ItemType.Track && x.IsSelected) > 0;
    }

    private void PopulateSourceTrackTable() {
      // Rows are laid out as each channel followed directly by its own tracks.
      ItemTable = new ItemTable();
      ChannelItem channelItem;
      TrackItem trackItem;
      foreach (var channel in _data.Channels) {
        channelItem = new ChannelItem(this, channel);
        ItemTable.Items.Add(channelItem);
        foreach (var track in channel.Tracks) {
          trackItem = new TrackItem(this, track);
          ItemTable.Items.Add(trackItem);
        }
      }
    }


    public void Enter() {
    }

    public void Exit() {
    }
  }
}
