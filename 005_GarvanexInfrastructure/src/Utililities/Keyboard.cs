/*
 * Checks modifier keys by mapping each Control, Shift or Alt key code to its flag in
 * Control.ModifierKeys, so left, right and generic codes give the same answer.
 */
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Utililities
{
    /// <summary>
    /// Reads the state of the modifier keys (Control, Shift, Alt, left or right).
    /// </summary>
    public static class Keyboard
    {
        public static bool IsKeyDown(Keys key)
        {
            var modifiers = Control.ModifierKeys;
            // Any other key gives false even when it is pressed, and sides are not told apart:
            // IsKeyDown(Keys.RShiftKey) is true while only the left Shift is down.
            switch (key)
            {
                case Keys.ControlKey:
                case Keys.LControlKey:
                case Keys.RControlKey:
                case Keys.Control:
                    return (modifiers & Keys.Control) != 0;
                case Keys.ShiftKey:
                case Keys.LShiftKey:
                case Keys.RShiftKey:
                case Keys.Shift:
                    return (modifiers & Keys.Shift) != 0;
                case Keys.Menu:
                case Keys.LMenu:
                case Keys.RMenu:
                case Keys.Alt:
                    return (modifiers & Keys.Alt) != 0;
                default:
                    return false;
            }
        }
    }
}
