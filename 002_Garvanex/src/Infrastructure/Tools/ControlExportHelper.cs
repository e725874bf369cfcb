using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Infrastructure.Tools
{
    public static class ControlExportHelper
    {
        /// <summary>
        /// A picture of the control as it is drawn now, of the control's size; null for a control
        /// without area.
        /// </summary>
        public static Bitmap GetControlImage(Control control)
        {
            if (control.Width <= 0 || control.Height <= 0)
                return null;

            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, control.Size));
            return bitmap;
        }
    }
}
