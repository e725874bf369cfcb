/*
 * Paints a custom repository item by rendering its hosted control into a bitmap. After the base
 * drawing, the cell value is pushed into the item's DrawControl, the control is sized to the cell
 * bounds, drawn to an offscreen bitmap and copied onto the cell.
 */
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.CustomRepositoryItem
{
    public class CustomControlPainter : BaseEditPainter
    {
        public override void Draw(ControlGraphicsInfoArgs info)
        {
            base.Draw(info);
            // Each check below stops after the base drawing if the view info, the item or the
            // control type is missing.
            if (info.ViewInfo == null)
            {
                return;
            }

            var vi = (CustomControlViewInfo)info.ViewInfo;
            if (vi.Item == null)
            {
                return;
            }

            var props = (CustomRepositoryItem)vi.Item;
            if (props.ControlType == null)
            {
                return;
            }

            ((IEditValue)props.DrawControl).EditValue = vi.EditValue;
            props.DrawControl.Bounds = info.Bounds;
            using (Bitmap bitmap = new Bitmap(info.Bounds.Width, info.Bounds.Height))
            {
                props.DrawControl.DrawToBitmap(bitmap, new Rectangle(0, 0, bitmap.Width, bitmap.Height));
                info.Graphics.DrawImage(bitmap, info.Bounds.Location);
            }
        }
    }
}
