/*
 * View info for the glyph-skinned editor. It exposes the base StringInfo and GetHtmlContext
 * through public members so GlyphSkinnedButtonEditPainter can cache and compute HTML text layout.
 */
namespace Garvanex.Controls.Editors.GlyphSkinnedButtonTextEdit {
    using DevExpress.Utils.Text;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;

    public sealed class GlyphSkinnedButtonEditViewInfo : ButtonEditViewInfo {
        public new RepositoryItemGlyphSkinnedButtonEdit Item {
            // Returns null if the base item is not a RepositoryItemGlyphSkinnedButtonEdit.
            get { return base.Item as RepositoryItemGlyphSkinnedButtonEdit; }
        }


        public GlyphSkinnedButtonEditViewInfo(RepositoryItem item) : base(item) {
        }

        public new StringInfo StringInfo {
            get { return base.StringInfo; }
            set { base.StringInfo = value; }
        }

        public new object GetHtmlContext() {
            return base.GetHtmlContext();
        }
    }
}
