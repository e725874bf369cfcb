/*
 * StringPainter that draws text blocks normally but tints glyph-resource images with the colour of
 * the surrounding text. Default hands out one shared instance, created on first read. Text and
 * link blocks with a match are drawn as a multi-colour string using the match colours; all others
 * use a solid brush. A glyph block looks up its image, uses the block's size or the image's own,
 * crops the middle when the rectangle is narrower, and draws through colour attributes built from
 * the text colour. A missing image is drawn as a gray outline. Other block types draw nothing.
 */
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.Utils.Text.Internal;

namespace Garvanex.Controls.Editors
{
    /// <summary>
    /// The glyph skinned string painter.
    /// </summary>
    public class GlyphSkinnedStringPainter : StringPainter
    {
        /// <summary>
        /// The default glyph skinned string painter.
        /// </summary>
        static GlyphSkinnedStringPainter _defaultPainter;
        /// <summary>
        /// Gets Default.
        /// </summary>
        public static StringPainter Default
        {
            // Created on first use and reused after that.
            get { return _defaultPainter ?? (_defaultPainter = new GlyphSkinnedStringPainter()); }
        }

        /// <summary>
        /// The draw string block.
        /// </summary>
        /// <param name="cache">
        /// The cache.
        /// </param>
        /// <param name="context">
        /// The context.
        /// </param>
        /// <param name="format">
        /// The format.
        /// </param>
        /// <param name="sb">
        /// The sb.
        /// </param>
        /// <param name="rect">
        /// The rect.
        /// </param>
        /// <param name="color">
        /// The color.
        /// </param>
        protected override void DrawStringBlock(GraphicsCache cache, object context, StringFormat format, StringBlock sb, Rectangle rect, Color color)
        {
            switch (sb.Type)
            {
                case StringBlockType.Text:
                case StringBlockType.Link:
                    // A MatchIndex of -1 or a null MatchText means there is nothing to highlight,
                    // so the plain path draws the block.
                    if (sb.MatchText != null && sb.MatchIndex > -1)
                    {
                        cache.Paint.DrawMultiColorString(cache, rect, sb.Text, sb.MatchText, new AppearanceObject { Font = sb.Font, ForeColor = color }, format, sb.MatchFore, sb.MatchBack, false, sb.MatchIndex);
                    }
                    else
                    {
                        cache.Paint.DrawString(cache, sb.Text, sb.Font, cache.GetSolidBrush(color), rect, format);
                    }
                    break;
                case StringBlockType.GlyphResource:
                    var img = GetImage(context, sb.ImageName);
                    if (img != null)
                    {
                        // An empty block size falls back to the image's natural size.
                        var imgSize = sb.Size.IsEmpty ? img.Size : sb.Size;
                        var imgStartPoint = Point.Empty;
                        // Only width is cropped, keeping the middle. For example, an image 20 wide
                        // in a 16-wide rect gives a source X of (20-16)/2 = 2 and a width of 16,
                        // so columns 2 to 17 are drawn. Height is never cropped.
                        if (rect.Width < imgSize.Width)
                        {
                            imgStartPoint.X = (imgSize.Width - rect.Width) / 2;
                            imgSize.Width = rect.Width;
                        }
                        // The attributes come from the text colour, so the glyph tint follows
                        // hover and disabled text colours.
                        var imgAttribute = ImageColorizer.GetColoredAttributes(color);
                        cache.Paint.DrawImage(cache.Graphics, img, rect, imgStartPoint.X, imgStartPoint.Y, imgSize.Width, imgSize.Height, GraphicsUnit.Pixel, imgAttribute);
                    }
                    else                        
                        cache.DrawRectangle(cache.GetPen(Color.Gray, 2), rect);                    
                    break;
            }
        }
    }
}
