/*
 * Paints a text editor whose view info carries an icon: standard text-edit content is drawn first,
 * then the icon is drawn into the view info's icon rectangle, or the rectangle is blanked when
 * there is no image.
 */
using System.Drawing;

using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    public class CustomIconTextEditPainter : TextEditPainter
    {
        #region Overrides of BaseEditPainter

        protected override void DrawContent( ControlGraphicsInfoArgs info )
        {
            // Base content is drawn first so the icon, painted afterwards, lies on top of it.
            base.DrawContent( info );
            DrawIcon( info );
        }

        #endregion

        #region Methods

        protected virtual void DrawIcon( ControlGraphicsInfoArgs info )
        {
            // The view info must be a CustomIconTextEditViewInfo; any other type makes this cast
            // throw.
            var viewInfo = (CustomIconTextEditViewInfo)info.ViewInfo;
            if (viewInfo.Image != null)
            {
                // When enabled, the whole image is drawn into IconRect; when disabled, the source
                // rectangle starts at the image's top-left corner with IconRect's size (a 16x16
                // IconRect takes image pixels 0 to 15 each way), and false is passed as the last
                // argument.
                if (viewInfo.Enabled)
                    info.Cache.Paint.DrawImage( info.Cache.Graphics, viewInfo.Image, viewInfo.IconRect );
                else
                    info.Cache.Paint.DrawImage( info.Cache.Graphics, viewInfo.Image, viewInfo.IconRect, new Rectangle( Point.Empty, viewInfo.IconRect.Size ), false );
            }
            else
            {
                // With no image the icon area is filled white.
                info.Cache.Graphics.FillRectangle( info.Cache.GetSolidBrush( Color.White ), viewInfo.IconRect );
            }
        }

        #endregion
    }
}
