using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// The garvanex rich edit viewer control.
    /// </summary>
    [System.ComponentModel.ToolboxItem(true)]
    public class GarvanexRichEditViewerControl : RichEditControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexRichEditViewerControl"/> class.
        /// </summary>
        public GarvanexRichEditViewerControl()
        {
            // ResumeLayout(false) restores layout without forcing an immediate layout pass.
            SuspendLayout();

            Views.SimpleView.BackColor = UiGlobals.FooterBackColor;
            Views.SimpleView.Padding = new Padding(5);
            // The control always starts in the simple view, with the footer background and 5 px
            // padding.
            ActiveViewType = RichEditViewType.Simple;

            ResumeLayout(false);
        }

        /// <summary>
        /// Gets the layout physical bounds  from position.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <returns>
        /// The <see cref="Rectangle"/>.
        /// </returns>
        public Rectangle GetLayoutPhysicalBoundsFromPositionWithOffset(DocumentPosition position)
        {
            var value = GetLayoutPhysicalBoundsFromPosition(position);
            // Empty is returned unshifted, so callers can still test it against Rectangle.Empty.
            if (value == Rectangle.Empty)
                return value;

            //pozice s vyznamem offsety
            var vb = ViewBounds;
            // Shifts by the view origin. A box at (10, 20) in a view whose bounds start at (5, 5)
            // becomes (15, 25).
            value.Offset(vb.X, ViewBounds.Y);

            return value;
        }

        /// <summary>
        /// Gets the layout logical bounds  from position.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <returns>
        /// The <see cref="Rectangle"/>.
        /// </returns>
        public Rectangle GetLayoutLogicalBoundsFromPosition(DocumentPosition position)
        {
            // Exposes the base result as is, without the view offset.
            return base.GetLayoutLogicalBoundsFromPosition(position);
        }

        /// <summary>
        /// Gets a value indicating whether is position visible.
        /// </summary>
        /// <param name="position">
        /// The position.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsPositionVisible(DocumentPosition position)
        {
            // Uses the same view offset as GetLayoutPhysicalBoundsFromPositionWithOffset.
            var value = GetLayoutPhysicalBoundsFromPosition(position);
            if (value == Rectangle.Empty)
                return false;

            //pozice s vyznamem offsety
            var vb = ViewBounds;
            value.Offset(vb.X, vb.Y);
            // The position counts as visible when its top-left or bottom-right corner lies in the
            // view, so partly shown positions count.
            return vb.Contains(value.Left, value.Top) || vb.Contains(value.Right, value.Bottom);
        }

        /// <summary>
        /// Gets the view bounds.
        /// </summary>
        public new Rectangle ViewBounds
        {
            // Re-exposes the base bounds publicly for callers outside the control.
            get { return base.ViewBounds; }
        }

        /// <summary>
        /// Gets the client bounds.
        /// </summary>
        public new Rectangle ClientBounds
        {
            get { return base.ClientBounds; }
        }

        /// <summary>
        /// Gets a value indicating whether is range visible.
        /// </summary>
        /// <param name="range">
        /// The range.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsRangeVisible(DocumentRange range)
        {
            // Only the two ends of the range are tested.
            return IsPositionVisible(range.Start) || IsPositionVisible(range.End);
        }

        /// <summary>
        /// Gets the selection text.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string GetSelectionText()
        {
            var range = Document.Selection;
            // Returns the text of the current document selection.
            var value = Document.GetText(range);
            return value;
        }
    }
}
