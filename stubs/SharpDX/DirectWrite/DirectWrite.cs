// Stand-in for SharpDX (Direct2D/DirectWrite/WIC): DirectWrite text formats and layouts, laid out and measured with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Text;

namespace SharpDX.DirectWrite
{
    public enum FontWeight
    {
        Thin = 100,
        Light = 300,
        Normal = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        Black = 900
    }

    public enum FontStyle
    {
        Normal = 0,
        Oblique = 1,
        Italic = 2
    }

    public enum TextAlignment
    {
        Leading = 0,
        Trailing = 1,
        Center = 2,
        Justified = 3
    }

    public enum ParagraphAlignment
    {
        Near = 0,
        Far = 1,
        Center = 2
    }

    /// <summary>
    /// Carries only seven of DirectWrite's text metrics fields; the SharpDX struct also has
    /// MaxBidiReorderingDepth and LineCount, which this stub cannot report.
    /// </summary>
    public struct TextMetrics
    {
        public float Left;
        public float Top;
        public float Width;
        public float WidthIncludingTrailingWhitespace;
        public float Height;
        public float LayoutWidth;
        public float LayoutHeight;
    }

    public class Factory : ComObject
    {
        internal class Native
        {
        }

        public Factory()
            : base(new Native())
        {
        }

        public Factory(IntPtr nativePointer)
            : base(nativePointer)
        {
        }
    }

    public class TextFormat : ComObject
    {
        internal class Native
        {
            public string FamilyName;
            public float FontSize;
            public FontWeight FontWeight;
            public FontStyle FontStyle;
            public TextAlignment TextAlignment;
            public ParagraphAlignment ParagraphAlignment;

            /// <summary>The GDI+ font: the family (or the generic sans serif when it is not installed) at the size in pixels.</summary>
            public Font CreateFont()
            {
                var style = System.Drawing.FontStyle.Regular;
                // Weight is reduced to two faces here: every weight from SemiBold up becomes plain
                // GDI+ bold and all lighter ones regular, whereas DirectWrite picks a graded face
                // for each weight; Oblique is also drawn as Italic.
                if (FontWeight >= FontWeight.SemiBold)
                    style |= System.Drawing.FontStyle.Bold;
                if (FontStyle != FontStyle.Normal)
                    style |= System.Drawing.FontStyle.Italic;

                FontFamily family;
                try
                {
                    family = new FontFamily(FamilyName);
                }
                catch (ArgumentException)
                {
                    family = FontFamily.GenericSansSerif;
                }
                return new Font(family, FontSize, style, GraphicsUnit.Pixel);
            }

            /// <summary>The GDI+ layout: wrapping in the box, aligned as set, not clipped to the box.</summary>
            public StringFormat CreateStringFormat()
            {
                var format = new StringFormat(StringFormatFlags.NoClip);
                format.Alignment = ToStringAlignment(TextAlignment);
                format.LineAlignment = ParagraphAlignment == ParagraphAlignment.Center
                    ? StringAlignment.Center
                    : ParagraphAlignment == ParagraphAlignment.Far ? StringAlignment.Far : StringAlignment.Near;
                return format;
            }

            private static StringAlignment ToStringAlignment(TextAlignment alignment)
            {
                switch (alignment)
                {
                    case TextAlignment.Center:
                        return StringAlignment.Center;
                    case TextAlignment.Trailing:
                        return StringAlignment.Far;
                    // Justified falls back to leading alignment in this stub, while DirectWrite
                    // spreads the words of each wrapped line across the box.
                    default:
                        return StringAlignment.Near;
                }
            }
        }

        public TextFormat(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public TextFormat(Factory factory, string fontFamilyName, float fontSize)
            : this(factory, fontFamilyName, FontWeight.Normal, FontStyle.Normal, fontSize)
        {
        }

        public TextFormat(Factory factory, string fontFamilyName, FontWeight fontWeight, FontStyle fontStyle, float fontSize)
            : base(new Native
            {
                FamilyName = fontFamilyName,
                FontSize = fontSize,
                FontWeight = fontWeight,
                FontStyle = fontStyle
            })
        {
        }

        internal TextFormat(Native native)
            : base(native)
        {
        }

        internal Native Format
        {
            get { return NativeAs<Native>(); }
        }

        public TextAlignment TextAlignment
        {
            get { return Format.TextAlignment; }
            set { Format.TextAlignment = value; }
        }

        public ParagraphAlignment ParagraphAlignment
        {
            get { return Format.ParagraphAlignment; }
            set { Format.ParagraphAlignment = value; }
        }
    }

    /// <summary>A text laid out with a format in a box of the given maximum size.</summary>
    public class TextLayout : TextFormat
    {
        internal class LayoutNative : Native
        {
            public string Text;
            public float MaxWidth;
            public float MaxHeight;
        }

        public TextLayout(IntPtr nativePointer)
            : base(nativePointer)
        {
        }

        public TextLayout(Factory factory, string text, TextFormat textFormat, float maxWidth, float maxHeight)
            : base(CreateLayout(text, textFormat, maxWidth, maxHeight))
        {
        }

        private static LayoutNative CreateLayout(string text, TextFormat textFormat, float maxWidth, float maxHeight)
        {
            var format = textFormat.Format;
            return new LayoutNative
            {
                FamilyName = format.FamilyName,
                FontSize = format.FontSize,
                FontWeight = format.FontWeight,
                FontStyle = format.FontStyle,
                TextAlignment = format.TextAlignment,
                ParagraphAlignment = format.ParagraphAlignment,
                Text = text ?? string.Empty,
                MaxWidth = maxWidth,
                MaxHeight = maxHeight
            };
        }

        internal LayoutNative Layout
        {
            get { return NativeAs<LayoutNative>(); }
        }

        /// <summary>
        /// Measures the text in the layout box: its size, with and without trailing spaces, and
        /// where its bounds lie in the box after alignment.
        /// </summary>
        public TextMetrics Metrics
        {
            get
            {
                var layout = Layout;
                using (var image = new System.Drawing.Bitmap(1, 1))
                using (var g = Graphics.FromImage(image))
                using (var font = layout.CreateFont())
                using (var format = layout.CreateStringFormat())
                {
                    g.TextRenderingHint = TextRenderingHint.AntiAlias;
                    var box = new SizeF(layout.MaxWidth, layout.MaxHeight);
                    // Sizes come from GDI+ MeasureString, which adds padding around the text, so
                    // they run larger than the metrics DirectWrite reports for the same text, font
                    // and box.
                    var size = g.MeasureString(layout.Text, font, box, format);
                    format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    var sizeWithSpaces = g.MeasureString(layout.Text, font, box, format);

                    float left;
                    switch (layout.TextAlignment)
                    {
                        case TextAlignment.Center:
                            left = (layout.MaxWidth - sizeWithSpaces.Width) / 2;
                            break;
                        case TextAlignment.Trailing:
                            left = layout.MaxWidth - sizeWithSpaces.Width;
                            break;
                        default:
                            left = 0;
                            break;
                    }

                    float top;
                    switch (layout.ParagraphAlignment)
                    {
                        case ParagraphAlignment.Center:
                            top = (layout.MaxHeight - size.Height) / 2;
                            break;
                        case ParagraphAlignment.Far:
                            top = layout.MaxHeight - size.Height;
                            break;
                        default:
                            top = 0;
                            break;
                    }

                    return new TextMetrics
                    {
                        Left = left,
                        Top = top,
                        Width = size.Width,
                        WidthIncludingTrailingWhitespace = sizeWithSpaces.Width,
                        Height = size.Height,
                        LayoutWidth = layout.MaxWidth,
                        LayoutHeight = layout.MaxHeight
                    };
                }
            }
        }
    }
}
