/*
 * Holds one weekly schedule point as seconds since week start, which is the only change-tracked
 * value. Day and Time are derived from it on each read after FromServerToUiSeconds converts it
 * within a week's range.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews.Event
{
    public class ScheduledEventItem : ChangeableViewModel, ICloneable
    {
        public ScheduledEventItem(int secondsSinceWeekStart, bool isNew)
        {
            IsNew = isNew;
            SecondsSinceWeekStart = secondsSinceWeekStart;
        }
        #region Properties

        [TrackChanges]
        public int SecondsSinceWeekStart { get; set; }

        public bool IsNew { get; set; }

        public DayOfWeek Day
        {
            get
            {
                return ConversionHelpers.ConvertSecondsToWeekDay(SecondsSinceWeekStart.FromServerToUiSeconds(ConversionHelpers.SecondsPerWeek));
            }
        }

        public DateTime Time
        {
            get
            {
                return ConversionHelpers.ConvertSecondsToDateTime(SecondsSinceWeekStart.FromServerToUiSeconds(ConversionHelpers.SecondsPerWeek));
            }
        }

        #endregion
        /// <summary>
        /// MemberwiseClone copies the seconds and IsNew fields shallowly, giving an independent
        /// item for editing.
        /// </summary>
        public ScheduledEventItem  Clone()
        {
            return (ScheduledEventItem)MemberwiseClone();
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
