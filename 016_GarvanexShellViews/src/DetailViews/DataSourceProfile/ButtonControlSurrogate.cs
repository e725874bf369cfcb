using System;
using System.Windows.Forms;

namespace Garvanex.Shell.Views.DetailViews.DataSourceProfile
{
    /// <summary>
    /// A button the dialog form can press (Esc for its cancel button) without a control on the
    /// view: PerformClick raises Clicked.
    /// </summary>
    public class ButtonControlSurrogate : IButtonControl
    {
        public DialogResult DialogResult { get; set; }

        public event EventHandler Clicked;

        public void NotifyDefault(bool value)
        {
        }

        public void PerformClick()
        {
            var handler = Clicked;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
