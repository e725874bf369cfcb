/*
 * Holds a point in the week as a day and a time, and also as a seconds count. Each setter
 * recomputes the other form, so the fields stay in sync whichever one is assigned.
 */
using System;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell.Views.DetailViews
{
    public struct WeekDayTime : IEquatable<WeekDayTime>, IComparable<WeekDayTime>
    {
        private DayOfWeek _day;
        private int _seconds;
        private DateTime _time;

        public DayOfWeek Day
        {
            get { return _day; }
            set
            {
                _day = value;
                _seconds = ConversionHelpers.ConvertWeekDayTimeToSeconds(_day, _time);
            }
        }

        public DateTime Time
        {
            get { return _time; }
            set
            {
                _time = value;
                _seconds = ConversionHelpers.ConvertWeekDayTimeToSeconds(_day, _time);
            }
        }

        public int Seconds
        {
            get { return _seconds; }
            set
            {
                _seconds = value;
                _day = ConversionHelpers.ConvertSecondsToWeekDay(_seconds);
                _time = ConversionHelpers.ConvertSecondsToDateTime(_seconds);
            }
        }

        /// <summary>
        /// Equality and ordering compare only the seconds count, so two values that give the same
        /// seconds count are equal even if their stored DateTime values differ.
        /// </summary>
        public bool Equals(WeekDayTime other)
        {
            return _seconds == other._seconds;
        }

        public int CompareTo(WeekDayTime other)
        {
            // This sorts by the seconds count produced by the helper conversions.
            return _seconds.CompareTo(other.Seconds);
        }
    }
}
