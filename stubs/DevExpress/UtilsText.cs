// Stand-in for the DevExpress WinForms suite: DevExpress.Utils.Text (string layout and painting).
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text.Internal;

namespace DevExpress.Utils.Text
{
    public class StringCalculateArgs
    {
        public StringCalculateArgs(Graphics graphics, AppearanceObject appearance, TextOptions defaultOptions, string text, Rectangle bounds, object sender, object context)
        {
            Graphics = graphics;
            Appearance = appearance;
            DefaultOptions = defaultOptions;
            Text = text;
            Bounds = bounds;
            Sender = sender;
            Context = context;
        }

        public StringCalculateArgs(Graphics graphics, AppearanceObject appearance, string text, Rectangle bounds)
            : this(graphics, appearance, null, text, bounds, null, null)
        {
        }

        public Graphics Graphics { get; set; }
        public AppearanceObject Appearance { get; set; }
        public TextOptions DefaultOptions { get; set; }
        public string Text { get; set; }
        public Rectangle Bounds { get; set; }
        public object Sender { get; set; }
        public object Context { get; set; }
        public bool RoundTextHeight { get; set; }
        public bool AllowBaselineAlignment { get; set; }
        public int MaxLineCount { get; set; }
    }

    public class StringInfo
    {
        public string SourceString { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle OriginalBounds { get; set; }
        public AppearanceObject Appearance { get; set; }
        public StringFormat Format { get; set; }
        public object Context { get; set; }
        public List<StringBlock> Blocks { get; } = new List<StringBlock>();
        public bool IsEmpty { get { return string.IsNullOrEmpty(SourceString); } }

        public void UpdateAppearanceColors(AppearanceObject appearance)
        {
            if (appearance == null) return;
            foreach (var block in Blocks) block.ForeColor = appearance.GetForeColor();
        }

        public void SetLocation(Point location)
        {
            int dx = location.X - Bounds.X, dy = location.Y - Bounds.Y;
            Bounds = new Rectangle(location, Bounds.Size);
            OriginalBounds = new Rectangle(OriginalBounds.X + dx, OriginalBounds.Y + dy, OriginalBounds.Width, OriginalBounds.Height);
            foreach (var block in Blocks)
            {
                block.Bounds = new Rectangle(block.Bounds.X + dx, block.Bounds.Y + dy, block.Bounds.Width, block.Bounds.Height);
            }
        }
    }

    public class StringPainter
    {
        private static StringPainter _default;

        public static StringPainter Default
        {
            get { return _default ?? (_default = new StringPainter()); }
        }

        public StringInfo Calculate(Graphics g, AppearanceObject appearance, string text, Rectangle bounds)
        {
            return Calculate(new StringCalculateArgs(g, appearance, null, text, bounds, null, null));
        }

        public StringInfo Calculate(Graphics g, AppearanceObject appearance, TextOptions options, string text, Rectangle bounds)
        {
            return Calculate(new StringCalculateArgs(g, appearance, options, text, bounds, null, null));
        }

        /// <summary>
        /// Every tag is stripped and the whole text is measured once with Graphics.MeasureString,
        /// which yields one plain block; the DevExpress StringPainter parses the HTML-like markup
        /// into separate styled blocks, links and images.
        /// </summary>
        public virtual StringInfo Calculate(StringCalculateArgs e)
        {
            var appearance = e.Appearance ?? new AppearanceObject();
            var text = StripTags(e.Text ?? string.Empty);
            var format = appearance.GetStringFormat(e.DefaultOptions);
            int width = e.Bounds.Width > 0 ? e.Bounds.Width : int.MaxValue;
            var g = GraphicsInfo.Default.AddGraphics(e.Graphics);
            var size = g.MeasureString(text, appearance.Font, width, format);
            int height = e.RoundTextHeight ? (int)Math.Ceiling(size.Height) : (int)size.Height;
            var textBounds = new Rectangle(e.Bounds.X, e.Bounds.Y, (int)Math.Ceiling(size.Width), height);
            var info = new StringInfo
            {
                SourceString = e.Text,
                Bounds = textBounds,
                OriginalBounds = e.Bounds,
                Appearance = appearance,
                Format = format,
                Context = e.Context
            };
            // Exactly one Text block is added, even for empty text. Its bounds are the caller's
            // whole rectangle when that rectangle has a height, and otherwise the measured text
            // bounds.
            info.Blocks.Add(new StringBlock
            {
                Type = StringBlockType.Text,
                Text = text,
                Font = appearance.Font,
                ForeColor = appearance.GetForeColor(),
                Bounds = e.Bounds.Height > 0 ? e.Bounds : textBounds,
                MatchIndex = -1
            });
            return info;
        }

        public virtual void UpdateLocation(StringInfo info, Rectangle bounds)
        {
            if (info == null) return;
            info.SetLocation(bounds.Location);
        }

        public virtual void DrawString(GraphicsCache cache, StringInfo info)
        {
            if (info == null) return;
            foreach (var block in info.Blocks)
            {
                DrawStringBlock(cache, info.Context, info.Format ?? StringFormat.GenericDefault, block, block.Bounds, block.ForeColor);
            }
        }

        protected virtual void DrawStringBlock(GraphicsCache cache, object context, StringFormat format, StringBlock sb, Rectangle rect, Color color)
        {
            if (sb.Type == StringBlockType.Text || sb.Type == StringBlockType.Link)
            {
                cache.Paint.DrawString(cache, sb.Text, sb.Font, cache.GetSolidBrush(color), rect, format);
            }
            else
            {
                var img = GetImage(context, sb.ImageName);
                if (img != null) cache.Graphics.DrawImage(img, rect);
            }
        }

        protected virtual Image GetImage(object context, string name)
        {
            if (context is ImageCollection images) return images[name];
            return null;
        }

        private static string StripTags(string text)
        {
            if (text.IndexOf('<') < 0) return text;
            var sb = new System.Text.StringBuilder(text.Length);
            bool inTag = false;
            foreach (char c in text)
            {
                if (c == '<') inTag = true;
                else if (c == '>' && inTag) inTag = false;
                else if (!inTag) sb.Append(c);
            }
            return sb.ToString();
        }
    }
}

namespace DevExpress.Utils.Text
{
    public class HyperlinkSettings
    {
        public Color Color { get; set; }
    }

    /// <summary>Splits text with HTML-like markup (b, i, u, color, size, href, image, br) into blocks.</summary>
    public static class StringParser
    {
        /// <summary>
        /// Only href, image and br change the output. The b, i, u, color and size tags, and any
        /// other tag, are dropped with no change to font or color, and fontSize and linkSettings go
        /// unused, whereas the DevExpress parser applies those tags.
        /// </summary>
        public static List<StringBlock> Parse(Color foreColor, Color linkColor, HyperlinkSettings linkSettings, float fontSize, string text, bool allowHtml)
        {
            var blocks = new List<StringBlock>();
            if (string.IsNullOrEmpty(text))
                return blocks;

            string link = null;
            var run = new System.Text.StringBuilder();
            Action flush = () =>
            {
                if (run.Length == 0) return;
                blocks.Add(new StringBlock { Type = link == null ? StringBlockType.Text : StringBlockType.Link, Text = run.ToString(), ForeColor = link == null ? foreColor : linkColor, Link = link });
                run.Clear();
            };

            for (int i = 0; i < text.Length; i++)
            {
                int end;
                if (allowHtml && text[i] == '<' && (end = text.IndexOf('>', i)) > i)
                {
                    flush();
                    var tag = text.Substring(i + 1, end - i - 1).Trim();
                    var lower = tag.ToLowerInvariant();
                    if (lower.StartsWith("href=")) link = tag.Substring(5).Trim('"', '\'');
                    else if (lower == "/href") link = null;
                    else if (lower.StartsWith("image=")) blocks.Add(new StringBlock { Type = StringBlockType.Image, ImageName = tag.Substring(6).Trim('"', '\'') });
                    else if (lower == "br" || lower == "br/") blocks.Add(new StringBlock { Type = StringBlockType.Text, Text = Environment.NewLine });
                    i = end;
                }
                else
                {
                    run.Append(text[i]);
                }
            }

            flush();
            return blocks;
        }
    }
}

namespace DevExpress.Utils.Text.Internal
{
    public enum StringBlockType { Text, Link, Image, GlyphResource, Space }

    public class StringBlock
    {
        public StringBlockType Type { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        public Rectangle Bounds { get; set; }
        public Size Size { get; set; }
        public string ImageName { get; set; }
        public string MatchText { get; set; }
        public int MatchIndex { get; set; } = -1;
        public Color MatchFore { get; set; }
        public Color MatchBack { get; set; }
        public string Link { get; set; }

        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(Text); }
        }
    }
}
