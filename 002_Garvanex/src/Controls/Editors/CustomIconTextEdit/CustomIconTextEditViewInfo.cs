using System.Drawing;

using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.CustomIconTextEdit
{
    /// <summary>
    /// Layout of the icon text editor: a square icon at the left or right end of the content, and
    /// the text box in the rest.
    /// </summary>
    public class CustomIconTextEditViewInfo : TextEditViewInfo
    {
        private Rectangle _iconRect;

        public CustomIconTextEditViewInfo(RepositoryItem item)
            : base(item)
        {
        }

        public new RepositoryItemCustomIconTextEdit Item
        {
            get { return (RepositoryItemCustomIconTextEdit)base.Item; }
        }

        public Image Image
        {
            get { return Item == null ? null : Item.Image; }
        }

        public Rectangle IconRect
        {
            get { return _iconRect; }
        }

        public bool GetIsIconPoint(Point point)
        {
            return _iconRect.Contains(point);
        }

        protected override Rectangle CalcMaskBoxRect(Rectangle content, ref Rectangle contextImageBounds)
        {
            var textRect = base.CalcMaskBoxRect(content, ref contextImageBounds);

            // The icon is as high as the content and as wide as it is high, e.g. a 20 px high box
            // gets a 20 x 20 icon.
            int size = content.Height;
            bool right = Item != null && Item.ImageHorizontalAlignment == ImageHorizontalAlignment.Right;
            _iconRect = right
                ? new Rectangle(content.Right - size, content.Top, size, size)
                : new Rectangle(content.Left, content.Top, size, size);

            if (right)
                textRect.Width -= size;
            else
            {
                textRect.X += size;
                textRect.Width -= size;
            }

            return textRect;
        }

        public override void Offset(int x, int y)
        {
            base.Offset(x, y);
            _iconRect.Offset(x, y);
        }
    }
}
