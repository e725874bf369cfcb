/*
 * Builds three choice lists once, in the constructor: motion detector modes, week days and event
 * action rule pause modes. They are exposed through properties with private setters and are never
 * rebuilt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CentralServer;
using Garvanex.Controls.UserControls;
using Garvanex.Data.Localization;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Helpers;

namespace Garvanex.Shell
{
    /// <summary>
    /// Lists of choices shown by the console's lookup editors and radio lists.
    /// </summary>
    public class Lookups
    {
        public Lookups(FormatterCollection formatters)
        {
            MotionDetectionModeLookup = Utils.GetLookupEntries<MotionDetectorModes>();

            // Days in the order of the current culture's week, named in the UI language.
            var firstDay = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
            // Example: with Monday (1) as the first day, i = 0 gives Monday and i = 6 gives (1 +
            // 6) % 7 = 0, Sunday. Each name comes from the week day formatter applied to the
            // format "{0}".
            WeekDayLookup = Enumerable.Range(0, 7)
                .Select(i => (DayOfWeek)(((int)firstDay + i) % 7))
                .Select(day => new LookupEntry<DayOfWeek>(day, string.Format(formatters.WeekDayFormatter, "{0}", day)))
                .ToList();

            // Every EventActionRulePauseMode value becomes a radio item keyed by the mode, with
            // its short text and an empty description.
            EventActionRulePauseModes = Enum.GetValues(typeof(EventActionRulePauseMode))
                .Cast<EventActionRulePauseMode>()
                .Select(mode => (ILookupEntryWithDescription)new RadioListItem
                {
                    Key = mode,
                    Text = CsObjectHelpers.GetPauseModeShortString(mode),
                    Description = string.Empty
                })
                .ToList();
        }

        public IList<LookupEntry<MotionDetectorModes>> MotionDetectionModeLookup { get; private set; }

        public IList<LookupEntry<DayOfWeek>> WeekDayLookup { get; private set; }

        public IList<ILookupEntryWithDescription> EventActionRulePauseModes { get; private set; }
    }
}
