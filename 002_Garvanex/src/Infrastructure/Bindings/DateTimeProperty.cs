/*
 * Holds one DateTime and lets its date part and its time of day be edited separately, each setter
 * rebuilding the value from the other part.
 */
using System;

namespace Garvanex.Infrastructure.Bindings
{
  public class DateTimeProperty: ValidatableViewModel
  {
    private DateTime _dateTime;

    [NotifyPropertyChanged(false)] 
    public DateTime Time
    {
      get { return _dateTime; }
      set
      {
        // The check compares the full TimeOfDay, but only hour, minute and second are kept, so
        // milliseconds are dropped. Example: 10:30:00 set to 14:05:07 gives the same day at
        // 14:05:07.
        if (_dateTime.TimeOfDay == value.TimeOfDay)
          return;

        SetField2(ref _dateTime, new DateTime(_dateTime.Year, _dateTime.Month, _dateTime.Day,
                                           value.Hour, value.Minute, value.Second));
      }
    }

    [NotifyPropertyChanged(false)] 
    public DateTime Date
    {
      get { return _dateTime.Date; }
      set
      {
        // Only the calendar day is replaced; the existing hour, minute and second are carried
        // over.
        if (_dateTime.Date == value.Date)
          return;

        SetField2(ref _dateTime, new DateTime(value.Year, value.Month, value.Day,
                                           _dateTime.Hour, _dateTime.Minute, _dateTime.Second));
      }
    }

    [NotifyPropertyChanged(false)] 
    public DateTime Value
    {
      get { return _dateTime; }
      set { SetField2(ref _dateTime, value); }
    }
  }
}
