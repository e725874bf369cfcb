/*
 * Draws the editor's text in one of three ways. Text on glass goes through the glass text painter.
 * HTML-enabled text is drawn by GlyphSkinnedStringPainter from a StringInfo that is cached on the
 * view info. All other text is drawn with the appearance's plain string format.
 */
namespace Garvanex.Controls.Editors.GlyphSkinnedButtonTextEdit {
    using System.Drawing;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.Utils.Drawing.Helpers;
    using DevExpress.Utils.Text;
    using DevExpress.XtraEditors.Drawing;

    public class GlyphSkinnedButtonEditPainter : ButtonEditPainter {
        protected override void DrawString(ControlGraphicsInfoArgs info, Rectangle bounds, string text,
            AppearanceObject appearance) {
            // Zero-width or zero-height bounds draw nothing.
            if ((bounds.Width < 1) || (bounds.Height < 1))
                return;
            // The cast assumes the view info came from
            // RepositoryItemGlyphSkinnedButtonEdit.CreateViewInfo; any other view info type throws
            // InvalidCastException here.
            var editInfo = (GlyphSkinnedButtonEditViewInfo) info.ViewInfo;
            if (info.IsDrawOnGlass && NativeVista.IsVista) {
                ObjectPainter.DrawTextOnGlass(info.Graphics, appearance, text, bounds);
                return;
            }
            if (info.ViewInfo.AllowHtmlString) {
                // The cached StringInfo is recalculated only when none exists yet, the text has
                // changed or the bounds size has changed. If the text only moved, its location is
                // shifted, which avoids measuring the HTML again on every paint.
                if (editInfo.StringInfo == null || editInfo.StringInfo.SourceString != text ||
                    editInfo.StringInfo.OriginalBounds.Size != bounds.Size) {
                    editInfo.StringInfo = StringPainter.Default.Calculate(new StringCalculateArgs(info.Graphics,
                        appearance, info.ViewInfo.DefaultTextOptions, text, bounds, null, editInfo.GetHtmlContext()) {
                            RoundTextHeight = true
                        });
                } else {
                    StringPainter.Default.UpdateLocation(editInfo.StringInfo, bounds);
                }
                if (ShouldUpdateStringInfoAppearanceColors)
                    editInfo.StringInfo.UpdateAppearanceColors(appearance);

                GlyphSkinnedStringPainter.Default.DrawString(info.Cache, editInfo.StringInfo);
                return;
            }
            // Without glass or HTML, the text is drawn directly with the appearance's brush and
            // with a string format built from the default text options.
            appearance.DrawString(info.Cache, text, bounds, appearance.GetForeBrush(info.Cache),
                appearance.GetTextOptions().GetStringFormat(info.ViewInfo.DefaultTextOptions));
        }
    }
}
