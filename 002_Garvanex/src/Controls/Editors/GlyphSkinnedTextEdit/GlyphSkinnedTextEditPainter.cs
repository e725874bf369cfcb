/*
 * Draws the text of the glyph-skinned text editor. Bounds with no width or height draw nothing,
 * and drawing on glass under Vista uses glass text. On the HTML path, the laid-out StringInfo is
 * cached in the view info and recalculated only when the text or the bounds size changes;
 * otherwise it is only moved. It is then drawn by GlyphSkinnedStringPainter when glyph skinning is
 * allowed, or by the standard painter when not. Any other case falls back to a plain appearance
 * draw.
 */
using System.Drawing;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors.Drawing;

namespace Garvanex.Controls.Editors.GlyphSkinnedTextEdit
{
    /// <summary>
    /// The glyph skinned text edit painter.
    /// </summary>
    public class GlyphSkinnedTextEditPainter : TextEditPainter
    {
        /// <summary>
        /// The draw string.
        /// </summary>
        /// <param name="info">
        /// The info.
        /// </param>
        /// <param name="bounds">
        /// The bounds.
        /// </param>
        /// <param name="text">
        /// The text.
        /// </param>
        /// <param name="appearance">
        /// The appearance.
        /// </param>
        protected override void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text, AppearanceObject appearance)
        {
            // Zero or negative width or height leaves nothing to paint.
            if (bounds.Width < 1 || bounds.Height < 1) return;
            if (info.IsDrawOnGlass && DevExpress.Utils.Drawing.Helpers.NativeVista.IsVista)
            {
                ObjectPainter.DrawTextOnGlass(info.Graphics, appearance, text, bounds);
                return;
            }
            if (info.ViewInfo.AllowHtmlString)
            {
                // The cast relies on the editor registration pairing this painter with
                // GlyphSkinnedTextEditViewInfo.
                var vi = (GlyphSkinnedTextEditViewInfo) info.ViewInfo;
                // For example, if the text is unchanged and the bounds move from (0,0,100,20) to
                // (10,5,100,20), the size is the same, so only the location is updated.
                if (vi.StringInfo == null || vi.StringInfo.SourceString != text || vi.StringInfo.OriginalBounds.Size != bounds.Size) 
                {
                    // Layout always uses the standard StringPainter, even when the glyph painter
                    // draws it, so both share one StringInfo.
                    vi.StringInfo = StringPainter.Default.Calculate(new StringCalculateArgs(info.Graphics, appearance, info.ViewInfo.DefaultTextOptions, text, bounds, null, vi.GetHtmlContext()) { RoundTextHeight = true });
                }
                else
                {
                    StringPainter.Default.UpdateLocation(vi.StringInfo, bounds);
                }
                // This runs after both branches, so a cached layout still picks up changed
                // appearance colours.
                if (ShouldUpdateStringInfoAppearanceColors)
                    vi.StringInfo.UpdateAppearanceColors(appearance);
                // AllowGlyphSkinning is true for True and for Default, so only an explicit False
                // draws glyphs untinted.
                if (vi.AllowGlyphSkinning) GlyphSkinnedStringPainter.Default.DrawString(info.Cache, vi.StringInfo);
                else StringPainter.Default.DrawString(info.Cache, vi.StringInfo);
                
                return;
            }
            // Reached only when the view info does not allow HTML strings.
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache), appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }
}
