/*
 * A ButtonEdit control tied to the glyph-skinned editor. Its static constructor registers the
 * editor, and Properties returns the base settings typed as the matching repository item.
 */
namespace Garvanex.Controls.Editors.GlyphSkinnedButtonTextEdit {
    using System.ComponentModel;

    [ToolboxItem(true)]
    public class GlyphSkinnedButtonEditControl : DevExpress.XtraEditors.ButtonEdit {
        static GlyphSkinnedButtonEditControl() {
            RepositoryItemGlyphSkinnedButtonEdit.RegisterGlyphSkinnedButtonEdit();
        }

        public override string EditorTypeName {
            get { return "GlyphSkinnedButtonEdit"; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGlyphSkinnedButtonEdit Properties {
            // This uses an "as" cast, so it yields null if the base settings object is not a
            // RepositoryItemGlyphSkinnedButtonEdit.
            get { return base.Properties as RepositoryItemGlyphSkinnedButtonEdit; }
        }
    }
}
