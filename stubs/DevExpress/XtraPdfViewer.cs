// Stand-in for the DevExpress WinForms suite: the PDF viewer (DevExpress.XtraPdfViewer). Rendering PDF pages is not rebuilt: the viewer loads the document and shows its page count, size and title.
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevExpress.XtraPdfViewer
{
    public enum PdfZoomMode { Custom, ActualSize, FitToWidth, FitToVisible, PageLevel }

    public class PdfViewer : Control
    {
        private byte[] _document;
        private int _pageCount;
        private string _title;

        public PdfViewer()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
            BackColor = SystemColors.AppWorkspace;
        }

        /// <summary>
        /// Stored only: painting never reads it, while the DevExpress viewer rescales the page when
        /// the zoom mode changes.
        /// </summary>
        public PdfZoomMode ZoomMode { get; set; }

        public void LoadDocument(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                _document = memory.ToArray();
            }
            string text = Encoding.ASCII.GetString(_document);
            // Pages are counted by /Type /Page markers in the raw bytes, not from the parsed page
            // tree as in DevExpress.
            _pageCount = Regex.Matches(text, @"/Type\s*/Page(?![a-zA-Z])").Count;
            Match title = Regex.Match(text, @"/Title\s*\(([^)]*)\)");
            _title = title.Success ? title.Groups[1].Value : null;
            Invalidate();
        }

        public void LoadDocument(string path)
        {
            using (FileStream stream = File.OpenRead(path)) LoadDocument(stream);
        }

        public void CloseDocument()
        {
            _document = null;
            _pageCount = 0;
            _title = null;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.Clear(BackColor);
            if (_document == null) return;
            int width = Math.Max(50, ClientSize.Width - 40);
            var page = new Rectangle(20, 20, width, Math.Max(50, Math.Min(ClientSize.Height - 40, width * 297 / 210)));
            e.Graphics.FillRectangle(Brushes.White, page);
            e.Graphics.DrawRectangle(Pens.Gray, page);
            string text = string.Format("PDF document{0}\n{1} page(s), {2:N0} bytes", string.IsNullOrEmpty(_title) ? string.Empty : ": " + _title, _pageCount, _document.Length);
            TextRenderer.DrawText(e.Graphics, text, Font, page, Color.Black, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }
}
