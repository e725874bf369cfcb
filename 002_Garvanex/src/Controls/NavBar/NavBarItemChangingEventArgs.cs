using System.ComponentModel;

namespace Garvanex.Controls.NavBar
{
    /// <summary>
    /// Setting Cancel in a SelectedItemChanging handler stops the selection. Neither the field nor
    /// the control changes.
    /// </summary>
    public class NavBarItemChangingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// старое значение
        /// </summary>
        public INavBarItem OldValue { get; set; }

        /// <summary>
        /// новое значение
        /// </summary>
        public INavBarItem NewValue { get; set; }
    }
}
