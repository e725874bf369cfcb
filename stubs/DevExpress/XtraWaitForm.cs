// Stand-in for the DevExpress WinForms suite: the wait indicator (DevExpress.XtraWaitForm.ProgressPanel): a caption, a description and a moving marquee.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraWaitForm
{
    /// <summary>
    /// Draws a wait indicator by hand: a ring of twelve dots whose brightest dot moves by one place
    /// on each 100 ms timer tick, with the caption above the description to the ring's right. The
    /// timer runs only while the control is visible, and a tick or a change to either text repaints
    /// it. The caption uses AppearanceCaption's font when one is set, else 12-point text in the
    /// control's font family.
    /// </summary>
    public class ProgressPanel : BaseStyleControl
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private string _caption = "Please Wait";
        private string _description = "Loading ...";
        private int _step;

        public ProgressPanel()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.SupportsTransparentBackColor, true);
            AppearanceCaption = new AppearanceObject();
            AppearanceDescription = new AppearanceObject();
            _timer.Tick += (s, e) =>
            {
                _step = (_step + 1) % 12;
                Invalidate();
            };
        }

        public string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Invalidate();
            }
        }

        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                Invalidate();
            }
        }

        public AppearanceObject AppearanceCaption { get; private set; }

        public AppearanceObject AppearanceDescription { get; private set; }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            _timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = ClientRectangle;
            if (Appearance.Options.UseBackColor && Appearance.BackColor.A > 0)
            {
                using (var brush = new SolidBrush(Appearance.BackColor)) e.Graphics.FillRectangle(brush, bounds);
            }
            if (BorderStyle != BorderStyles.NoBorder)
            {
                Color border = Appearance.Options.UseBorderColor ? Appearance.BorderColor : SystemColors.ControlDark;
                using (var pen = new Pen(border)) e.Graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            Rectangle content = new Rectangle(bounds.X + Padding.Left, bounds.Y + Padding.Top, Math.Max(0, bounds.Width - Padding.Horizontal), Math.Max(0, bounds.Height - Padding.Vertical));
            int size = Math.Min(content.Height, 32);
            var center = new Point(content.X + size / 2, content.Y + content.Height / 2);
            for (int i = 0; i < 12; i++)
            {
                double angle = i * Math.PI / 6;
                int alpha = 40 + ((i - _step + 12) % 12) * 215 / 11;
                using (var brush = new SolidBrush(Color.FromArgb(alpha, SystemColors.Highlight)))
                {
                    int x = center.X + (int)(Math.Cos(angle) * size / 3);
                    int y = center.Y + (int)(Math.Sin(angle) * size / 3);
                    e.Graphics.FillEllipse(brush, x - 2, y - 2, 4, 4);
                }
            }
            int textLeft = content.X + size + 10;
            var textWidth = Math.Max(0, content.Right - textLeft);
            Font captionFont = AppearanceCaption.Options.UseFont && AppearanceCaption.Font != null ? AppearanceCaption.Font : new Font(Font.FontFamily, 12F);
            Font descriptionFont = AppearanceDescription.Options.UseFont && AppearanceDescription.Font != null ? AppearanceDescription.Font : Font;
            int captionHeight = captionFont.Height;
            int total = captionHeight + descriptionFont.Height + 2;
            int top = content.Y + (content.Height - total) / 2;
            TextRenderer.DrawText(e.Graphics, _caption, captionFont, new Rectangle(textLeft, top, textWidth, captionHeight), ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
            TextRenderer.DrawText(e.Graphics, _description, descriptionFont, new Rectangle(textLeft, top + captionHeight + 2, textWidth, descriptionFont.Height), ForeColor, TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
