/*
 * Extends ControlStyle with optional grid colors, row height and header and row fonts, where null
 * means unset; the inherited Apply writes only the base members.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Garvanex.Controls.Helpers {
    public class GridStyle : ControlStyle {
        public Color? HeadersForeColor { get; set; }
        public Color? FocusedRowBackColor { get; set; }
        public Color? SelectedRowBackColor { get; set; }
        public Color? HideSelectionRowBackColor { get; set; }
        public Color? HotTrackBackColor { get; set; }

        public int? RowHeight { get; set; }

        public Font HeaderFont { get; set; }
        public Font RowFont { get; set; }
    }
}
