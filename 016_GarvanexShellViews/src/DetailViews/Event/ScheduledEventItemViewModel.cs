/*
 * A dialog view model for editing one scheduled event's weekday and time of day. The constructor
 * converts the item's SecondsSinceWeekStart into _weekDayTime, and the Day and Time properties
 * edit that copy. OK validates, writes the converted seconds back to the item and closes with
 * true; Cancel closes with false and leaves the item unchanged.
 */
using System;
using Garvanex.Shell.Helpers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Bindings.Commands;
// ReSharper disable LocalizableElement

namespace Garvanex.Shell.Views.DetailViews.Event
{
  public class ScheduledEventItemViewModel : DialogViewModel
  {
    private readonly ScheduledEventItem _item;
    /// <summary>
    /// Working copy edited by the Day and Time properties; the item itself is written only in
    /// ExecuteOkCommand.
    /// </summary>
    [TrackChanges] private WeekDayTime _weekDayTime;
    
    public ScheduledEventItemViewModel(ScheduledEventItem item)
    {
      _item = item;

      _weekDayTime.Seconds = ConversionHelpers.FromServerToUiSeconds(_item.SecondsSinceWeekStart, 604800);

      var okCommand = new HardCommand(ExecuteOkCommand, CanExecuteOkCommand);
      OkCommand = okCommand;
      RegisterCommand(okCommand);

      var cancelCommand = new HardCommand(ExecuteCancelCommand, CanExecuteCancelCommand);
      CancelCommand = cancelCommand;
      RegisterCommand(cancelCommand);

      // Adds the item's IsNew flag to change detection, which CanExecuteOkCommand reads through
      // IsChanged.
      RegisterGetIsChangedDelegate(() => _item.IsNew);
      Caption = Properties.Resources.ScheduledEventItemViewModel_Caption;
      Result = new CsObjectViewDialogResult();

      // Runs after the initial values are set, so they form the unchanged baseline.
      ResetChanges();
      UpdateState();
    }

    public ICommand CancelCommand { get; private set; }

    public DayOfWeek Day
    {
      get
      {
        return _weekDayTime.Day;
      }
      [UsedImplicitly]
      set
      {
        // Day lives inside _weekDayTime, so the getter and setter lambdas give SetProperty2 access
        // to it.
        SetProperty2(() => _weekDayTime.Day, p => _weekDayTime.Day = p, value, "Day");
      }
    }

    public ICommand OkCommand { get; private set; }

    public DateTime Time
    {
      get
      {
        return _weekDayTime.Time;
      }
      [UsedImplicitly]
      set
      {
        SetProperty2(()=>_weekDayTime.Time, p=>_weekDayTime.Time = p, value, "Time");
      }
    }

    // ReSharper disable UnusedParameter.Local

    private bool CanExecuteCancelCommand()
    {
      return true;
    }

    private bool CanExecuteOkCommand()
    {
      return IsChanged;
    }

    private void ExecuteCancelCommand()
    {
      Close(false);
    }

    private void ExecuteOkCommand()
    {
      // A failed validation keeps the dialog open and leaves the item untouched.
      if (!Validate())
      {
        RaiseValidationError();
        return;
      }

      // Same constant 604800 as the conversion in the constructor, here in the UI-to-server
      // direction.
      _item.SecondsSinceWeekStart = ConversionHelpers.FromUiToServerSeconds(_weekDayTime.Seconds, 604800);
      Close(true);
    }
    // ReSharper restore UnusedParameter.Local
  }
}
