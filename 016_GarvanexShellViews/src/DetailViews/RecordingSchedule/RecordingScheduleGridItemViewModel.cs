/*
 * Wraps one recording schedule item as a grid row, showing its server Time value as a weekday and
 * time of day, plus its recording profile id. It tracks Day, Time and ProfileId for changes.
 */
using System;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Shell.Helpers;
using GarvanexRecordingScheduleItem = CentralServer.RecordingScheduleItem;

namespace Garvanex.Shell.Views.DetailViews.RecordingSchedule
{
    public class RecordingScheduleGridItemViewModel : ChangeableViewModel
    {
        public RecordingScheduleGridItemViewModel(GarvanexRecordingScheduleItem recordingScheduleItem)
        {
            RecordingScheduleItem = recordingScheduleItem;
            TrackChanges(() => Day);
            TrackChanges(() => Time);
            TrackChanges(() => ProfileId);
        }

        public GarvanexRecordingScheduleItem RecordingScheduleItem { get; private set; }
        /// <summary>
        /// Day and Time both come from the same Time value, converted using 604800, the number of
        /// seconds in a week (7 × 86400).
        /// </summary>
        public DayOfWeek Day => ConversionHelpers.ConvertSecondsToWeekDay(ConversionHelpers.FromServerToUiSeconds(RecordingScheduleItem.Time, 604800));
        public DateTime Time => ConversionHelpers.ConvertSecondsToDateTime(ConversionHelpers.FromServerToUiSeconds(RecordingScheduleItem.Time, 604800));
        public int ProfileId => RecordingScheduleItem.RecordingProfileResourceId;
    }
}
