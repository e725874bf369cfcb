/*
 * A bare control marked opaque and not user-painted, so Windows Forms skips painting its
 * background.
 */
using System.Windows.Forms;

namespace Garvanex.Controls.Controls {
    // trick to add custom drawing
    public class CustomDrawControl : Control {
        public CustomDrawControl() {
            SetStyle(ControlStyles.UserPaint, false);
            SetStyle(ControlStyles.Opaque, true);
        }
    }
}
