using System.Drawing;
using DevExpress.Utils.Drawing;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// args для панели
    /// </summary>
    public class GarvanexPanelGroupObjectInfoArgs : GroupObjectInfoArgs
    {
        public GarvanexPanelGroupObjectInfoArgs()
        {
            // Zero offset by default, so the image stays where the base painter puts it.
            ContentImageOffset = Point.Empty;
        }

        /// <summary>
        /// расположение картинки в панели
        /// </summary>
        public Point ContentImageOffset { get; set; }
    }
}
