/*
 * Shows seven check boxes, one per day, starting at the current culture's first day of the week,
 * and converts between their checked state and WeekDays flags. The getter ORs one bit for each
 * checked box. The setter checks the boxes under the _updating flag, so their CheckedChanged
 * events raise nothing, and then raises WeekDaysChanged once. Static helpers convert between
 * DayOfWeek values and the flags, one bit per day.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// Picks days of the week: one check box per day, in the order of the current culture's week.
    /// </summary>
    public class WeekDayEditor : UserControl
    {
        private readonly FlowLayoutPanel _panel;
        /// <summary>
        /// Keyed by day, so lookups do not depend on display order.
        /// </summary>
        private readonly Dictionary<DayOfWeek, CheckBox> _boxes = new Dictionary<DayOfWeek, CheckBox>();
        private bool _updating;

        public WeekDayEditor()
        {
            _panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = true };
            Controls.Add(_panel);

            var first = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            for (var i = 0; i < 7; i++)
            {
                // Example: with Monday first (1), i = 6 gives (1 + 6) % 7 = 0, Sunday, as the last
                // box.
                var day = (DayOfWeek)((first + i) % 7);
                var box = new CheckBox
                {
                    AutoSize = true,
                    Text = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(day),
                    Name = "_" + day
                };
                box.CheckedChanged += OnBoxCheckedChanged;
                _boxes.Add(day, box);
                _panel.Controls.Add(box);
            }

            Height = 30;
        }

        public event EventHandler WeekDaysChanged;

        /// <summary>The checked days.</summary>
        public WeekDays WeekDays
        {
            get
            {
                var result = WeekDays.None;
                foreach (var pair in _boxes)
                {
                    if (pair.Value.Checked)
                        result |= ToWeekDay(pair.Key);
                }
                return result;
            }
            set
            {
                // Setting the days that are already checked changes nothing and raises no event.
                if (value == WeekDays)
                    return;
                _updating = true;
                try
                {
                    foreach (var pair in _boxes)
                        pair.Value.Checked = (value & ToWeekDay(pair.Key)) != 0;
                }
                finally
                {
                    _updating = false;
                }
                // Raised once after all boxes are set, not once per box.
                OnWeekDaysChanged();
            }
        }

        public static WeekDays ToWeekDay(DayOfWeek day)
        {
            // The bit position is the DayOfWeek number: Sunday (0) gives 1 and Saturday (6) gives
            // 64.
            return (WeekDays)(1 << (int)day);
        }

        public static WeekDays ToWeekDays(IEnumerable<DayOfWeek> days)
        {
            var result = WeekDays.None;
            // A null sequence gives None.
            if (days != null)
            {
                foreach (var day in days)
                    result |= ToWeekDay(day);
            }
            return result;
        }

        public static IEnumerable<DayOfWeek> ToDaysOfWeek(WeekDays weekDays)
        {
            // Days come out Sunday to Saturday, whatever the culture's first day is.
            for (var day = DayOfWeek.Sunday; day <= DayOfWeek.Saturday; day++)
            {
                if ((weekDays & ToWeekDay(day)) != 0)
                    yield return day;
            }
        }

        private void OnBoxCheckedChanged(object sender, EventArgs e)
        {
            // A user's click raises WeekDaysChanged for that box; changes made by the setter do
            // not.
            if (!_updating)
                OnWeekDaysChanged();
        }

        protected virtual void OnWeekDaysChanged()
        {
            // The handler is copied to a local first, so an unsubscribe between the check and the
            // call cannot leave a null delegate to invoke.
            var handler = WeekDaysChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
