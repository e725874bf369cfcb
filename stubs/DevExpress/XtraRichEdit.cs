// Stand-in for the DevExpress WinForms suite: the rich text control (DevExpress.XtraRichEdit), shown through a RichTextBox, with its document, positions and ranges.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraRichEdit.API.Native;

namespace DevExpress.XtraRichEdit
{
    public enum RichEditViewType { PrintLayout, Draft, Simple }
    public enum RichEditFormattingMarkVisibility { Auto, Visible, Hidden }

    /// <summary>A text view over a RichTextBox; Document reads and moves its text, caret and selection.</summary>
    public class RichEditControl : Control
    {
        private readonly RichTextBox _box;
        private readonly Document _document;
        private BorderStyles _borderStyle = BorderStyles.Default;
        private int _updateCount;

        public RichEditControl()
        {
            _box = new RichTextBox
            {
                Dock = DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false,
                DetectUrls = false,
                WordWrap = false
            };
            _box.SelectionChanged += (s, e) => SelectionChanged?.Invoke(this, EventArgs.Empty);
            _box.TextChanged += (s, e) => OnTextChanged(e);
            _box.MouseUp += Box_MouseUp;
            Controls.Add(_box);
            _document = new Document(_box);
            // These options are only stored: no formatting marks are drawn whatever they hold,
            // unlike DevExpress, which shows or hides the marks by them.
            Options = new RichEditControlOptions();
            Views = new RichEditViewRepository(_box);
            ActiveView = new RichEditView(_box);
        }

        public event EventHandler SelectionChanged;
        public event EventHandler<PopupMenuShowingEventArgs> PopupMenuShowing;

        public Document Document { get { return _document; } }

        public RichEditControlOptions Options { get; private set; }

        public RichEditViewRepository Views { get; private set; }

        public RichEditView ActiveView { get; private set; }

        /// <summary>
        /// Setting the view type changes nothing shown, unlike DevExpress, which switches between
        /// print layout, draft and simple views.
        /// </summary>
        public RichEditViewType ActiveViewType { get; set; }

        public bool EnableToolTips { get; set; }

        public bool ReadOnly
        {
            get { return _box.ReadOnly; }
            set { _box.ReadOnly = value; }
        }

        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                _box.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public override string Text
        {
            get { return _box.Text; }
            set { _box.Text = value ?? string.Empty; }
        }

        public float DpiX
        {
            get
            {
                using (Graphics g = CreateGraphics()) return g.DpiX;
            }
        }

        protected Rectangle ViewBounds
        {
            get { return new Rectangle(_box.Location, _box.ClientSize); }
        }

        protected Rectangle ClientBounds
        {
            get { return ClientRectangle; }
        }

        /// <summary>
        /// Only layout is suspended, so the box still repaints after each change in between, unlike
        /// DevExpress, which holds back redrawing until the matching EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
            _box.SuspendLayout();
        }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            _box.ResumeLayout();
        }

        public void ScrollToCaret()
        {
            _box.ScrollToCaret();
        }

        /// <summary>The bounds of the character at a position, in document units (1/300 inch).</summary>
        public Rectangle GetBoundsFromPosition(DocumentPosition position)
        {
            Rectangle pixels = GetLayoutPhysicalBoundsFromPosition(position);
            float dpi = DpiX;
            return new Rectangle((int)(pixels.X * 300 / dpi), (int)(pixels.Y * 300 / dpi), (int)(pixels.Width * 300 / dpi), (int)(pixels.Height * 300 / dpi));
        }

        /// <summary>The bounds of the character at a position, in pixels of the text view.</summary>
        protected Rectangle GetLayoutPhysicalBoundsFromPosition(DocumentPosition position)
        {
            if (position == null) return Rectangle.Empty;
            int index = Math.Max(0, Math.Min(position.ToInt(), _box.TextLength));
            Point point = _box.GetPositionFromCharIndex(index);
            return new Rectangle(point, new Size(Math.Max(1, Font.Height / 2), _box.Font.Height));
        }

        protected Rectangle GetLayoutLogicalBoundsFromPosition(DocumentPosition position)
        {
            return GetLayoutPhysicalBoundsFromPosition(position);
        }

        internal void ScrollVertically(int pixels)
        {
            // Unlike the DevExpress command, which only scrolls the view, this moves the caret to
            // the character at the given pixel height and scrolls it into view, so the selection
            // is lost; zero or negative offsets do nothing.
            int first = _box.GetCharIndexFromPosition(new Point(0, Math.Max(0, pixels)));
            if (pixels > 0)
            {
                _box.SelectionStart = Math.Min(_box.TextLength, first);
                _box.ScrollToCaret();
            }
        }

        private void Box_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            // The menu is created empty, whereas DevExpress fills it with its default editing
            // commands before raising the event.
            var args = new PopupMenuShowingEventArgs(new DevExpress.XtraRichEdit.Menu.RichEditPopupMenu());
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu != null) args.Menu.Show(_box, e.Location);
        }
    }

    public class RichEditControlOptions
    {
        public RichEditControlOptions()
        {
            FormattingMarkVisibility = new FormattingMarkVisibilityOptions();
        }

        public FormattingMarkVisibilityOptions FormattingMarkVisibility { get; private set; }
    }

    public class FormattingMarkVisibilityOptions
    {
        public RichEditFormattingMarkVisibility HiddenText { get; set; }
        public RichEditFormattingMarkVisibility ParagraphMark { get; set; }
        public RichEditFormattingMarkVisibility Separator { get; set; }
        public RichEditFormattingMarkVisibility TabCharacter { get; set; }
        public RichEditFormattingMarkVisibility Space { get; set; }
    }

    /// <summary>
    /// Holds only a simple view; DevExpress also offers print layout and draft views here.
    /// </summary>
    public class RichEditViewRepository
    {
        public RichEditViewRepository(RichTextBox box)
        {
            SimpleView = new SimpleView(box);
        }

        public SimpleView SimpleView { get; private set; }
    }

    /// <summary>The shown part of the document.</summary>
    public class RichEditView
    {
        private readonly RichTextBox _box;

        internal RichEditView(RichTextBox box)
        {
            _box = box;
        }

        public DocumentRange GetVisiblePagesRange()
        {
            int start = _box.GetCharIndexFromPosition(new Point(0, 0));
            int end = _box.GetCharIndexFromPosition(new Point(_box.ClientSize.Width, _box.ClientSize.Height));
            if (end >= _box.TextLength - 1) end = _box.TextLength;
            return new DocumentRange(start, Math.Max(start, end));
        }
    }

    public class SimpleView : RichEditView
    {
        private readonly RichTextBox _box;

        internal SimpleView(RichTextBox box)
            : base(box)
        {
            _box = box;
        }

        public Color BackColor
        {
            get { return _box.BackColor; }
            set { _box.BackColor = value; }
        }

        /// <summary>
        /// Stored only; the box's content is not inset by it, unlike DevExpress.
        /// </summary>
        public Padding Padding { get; set; }
    }

    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(DevExpress.XtraRichEdit.Menu.RichEditPopupMenu menu)
        {
            Menu = menu;
        }

        public DevExpress.XtraRichEdit.Menu.RichEditPopupMenu Menu { get; set; }
    }
}

namespace DevExpress.XtraRichEdit.API.Native
{
    [Flags]
    public enum SearchOptions { None = 0, CaseSensitive = 1, MatchCase = 1, WholeWord = 2 }

    /// <summary>The text of a rich text control, with its caret and selection.</summary>
    public class Document
    {
        private readonly RichTextBox _box;
        private int _updateCount;

        internal Document(RichTextBox box)
        {
            _box = box;
        }

        public string Text
        {
            get { return _box.Text; }
            set { _box.Text = value ?? string.Empty; }
        }

        public DocumentRange Range
        {
            get { return new DocumentRange(0, _box.TextLength); }
        }

        public DocumentPosition CaretPosition
        {
            get { return new DocumentPosition(_box.SelectionStart + _box.SelectionLength); }
            set
            {
                if (value == null) return;
                _box.SelectionStart = Math.Max(0, Math.Min(value.ToInt(), _box.TextLength));
                _box.SelectionLength = 0;
            }
        }

        public DocumentRange Selection
        {
            get { return new DocumentRange(_box.SelectionStart, _box.SelectionStart + _box.SelectionLength); }
            set
            {
                if (value == null) return;
                int start = Math.Max(0, Math.Min(value.Start.ToInt(), _box.TextLength));
                _box.Select(start, Math.Max(0, Math.Min(value.Length, _box.TextLength - start)));
            }
        }

        public string GetText(DocumentRange range)
        {
            if (range == null) return string.Empty;
            int start = Math.Max(0, Math.Min(range.Start.ToInt(), _box.TextLength));
            int length = Math.Max(0, Math.Min(range.Length, _box.TextLength - start));
            return _box.Text.Substring(start, length);
        }

        /// <summary>Every place where the text occurs.</summary>
        public DocumentRange[] FindAll(string text, SearchOptions options)
        {
            var result = new List<DocumentRange>();
            if (string.IsNullOrEmpty(text)) return result.ToArray();
            StringComparison comparison = (options & SearchOptions.MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string content = _box.Text;
            int index = content.IndexOf(text, 0, comparison);
            while (index >= 0)
            {
                bool whole = (options & SearchOptions.WholeWord) == 0
                             || ((index == 0 || !char.IsLetterOrDigit(content[index - 1])) && (index + text.Length >= content.Length || !char.IsLetterOrDigit(content[index + text.Length])));
                if (whole) result.Add(new DocumentRange(index, index + text.Length));
                index = content.IndexOf(text, index + text.Length, comparison);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The count is kept but never read, so edits still reach the box at once, unlike
        /// DevExpress, which defers change notifications until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
        }
    }

    /// <summary>A place in the document: an offset into its text.</summary>
    public class DocumentPosition : IComparable<DocumentPosition>
    {
        private readonly int _offset;

        public DocumentPosition(int offset)
        {
            _offset = offset;
        }

        public int ToInt()
        {
            return _offset;
        }

        public int CompareTo(DocumentPosition other)
        {
            return other == null ? 1 : _offset.CompareTo(other._offset);
        }

        public override bool Equals(object obj)
        {
            var other = obj as DocumentPosition;
            return other != null && other._offset == _offset;
        }

        public override int GetHashCode()
        {
            return _offset;
        }

        public override string ToString()
        {
            return _offset.ToString();
        }

        public static bool operator <(DocumentPosition a, DocumentPosition b) { return a.ToInt() < b.ToInt(); }
        public static bool operator >(DocumentPosition a, DocumentPosition b) { return a.ToInt() > b.ToInt(); }
        public static bool operator <=(DocumentPosition a, DocumentPosition b) { return a.ToInt() <= b.ToInt(); }
        public static bool operator >=(DocumentPosition a, DocumentPosition b) { return a.ToInt() >= b.ToInt(); }
    }

    /// <summary>A stretch of the document from Start up to End.</summary>
    public class DocumentRange
    {
        public DocumentRange(int start, int end)
        {
            Start = new DocumentPosition(start);
            End = new DocumentPosition(end);
        }

        public DocumentPosition Start { get; private set; }

        public DocumentPosition End { get; private set; }

        public int Length { get { return End.ToInt() - Start.ToInt(); } }

        public bool Contains(DocumentPosition position)
        {
            return position != null && position.ToInt() >= Start.ToInt() && position.ToInt() <= End.ToInt();
        }
    }
}

namespace DevExpress.XtraRichEdit.Menu
{
    /// <summary>The context menu of a rich text control.</summary>
    public class RichEditPopupMenu : DevExpress.Utils.Menu.DXPopupMenu
    {
    }
}

namespace DevExpress.XtraRichEdit.Commands
{
    /// <summary>Scrolls a rich text control by a number of pixels.</summary>
    public class ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand
    {
        private readonly RichEditControl _control;

        public ScrollVerticallyByPhysicalOffsetEnsurePageGenerationCommand(RichEditControl control)
        {
            _control = control;
        }

        public int PhysicalOffset { get; set; }

        public void Execute()
        {
            _control.ScrollVertically(PhysicalOffset);
        }
    }
}

namespace DevExpress.XtraRichEdit.Model
{
    internal static class NamespaceMarker
    {
    }
}
