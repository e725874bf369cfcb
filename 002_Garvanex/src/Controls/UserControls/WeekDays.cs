/*
 * Bit flags for days of the week that can be combined; AllDays is 127, with all seven bits set.
 */
namespace Garvanex.Controls.UserControls
{
    using System;

    [Flags]
    public enum WeekDays
    {
        None = 0,
        Sunday = 1,
        Monday = 2,
        Tuesday = 4,
        Wednesday = 8,
        Thursday = 16,
        Friday = 32,
        Saturday = 64,
        AllDays = Sunday | Monday | Tuesday | Wednesday | Thursday | Friday | Saturday
    }
}
