/*
 * Classifies WPF keys as digit or arrow keys and converts a digit key, from the top row or the
 * numeric keypad, to its number.
 */
using System;
using System.Windows.Input;

namespace CSM.Common.Extensions
{
    public static class KeyExtensions
    {
        public static bool IsNumeric(this Key key)
        {
            return ((key >= Key.D0 && key <= Key.D9) || (key >= Key.NumPad0 && key <= Key.NumPad9));
        }
        public static bool IsHorizontalArrow(this Key key)
        {
            return key == Key.Left || key == Key.Right;
        }
        public static bool IsVerticalArrow(this Key key)
        {
            return key == Key.Up || key == Key.Down;
        }

        public static int GetNumber(this Key key)
        {
            if (!key.IsNumeric())
                throw new ArgumentException("Entered key is not a numeric key");
            var number = (int)key;
            // Both digit ranges are contiguous in Key, so subtracting the range start gives the
            // digit: NumPad3 minus NumPad0 is 3.
            var diff = (int)((key >= Key.D0 && key <= Key.D9) ? Key.D0 : Key.NumPad0);
            number -= diff;
            return number;
        }
    }
}
