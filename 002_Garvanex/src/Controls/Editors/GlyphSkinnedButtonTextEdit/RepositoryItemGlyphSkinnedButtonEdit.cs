/*
 * Settings object that ties the glyph-skinned editor together. Registration adds, under the name
 * GlyphSkinnedButtonEdit, an EditorClassInfo linking the control, this repository item, the view
 * info and a painter. The item also creates the view info and painter that the editor draws with.
 */
namespace Garvanex.Controls.Editors.GlyphSkinnedButtonTextEdit {
    using DevExpress.XtraEditors.Drawing;
    using DevExpress.XtraEditors.Registrator;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;

    [UserRepositoryItem("RegisterGlyphSkinnedButtonEdit")]
    public class RepositoryItemGlyphSkinnedButtonEdit : RepositoryItemButtonEdit {
        public const string RepositoryItemEditName = "GlyphSkinnedButtonEdit";

        static RepositoryItemGlyphSkinnedButtonEdit() {
            RegisterGlyphSkinnedButtonEdit();
        }


        /// <summary>
        /// This constant and the literal returned by the control's EditorTypeName are kept equal,
        /// so both resolve to the one registered entry.
        /// </summary>
        public override string EditorTypeName {
            get { return RepositoryItemEditName; }
        }

        /// <summary>
        /// Runs from this class's static constructor and from the control's static constructor.
        /// </summary>
        public static void RegisterGlyphSkinnedButtonEdit() {
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(RepositoryItemEditName,
                typeof (GlyphSkinnedButtonEditControl),
                typeof (RepositoryItemGlyphSkinnedButtonEdit),
                typeof (GlyphSkinnedButtonEditViewInfo),
                new GlyphSkinnedButtonEditPainter(),
                true));
        }

        public override BaseEditViewInfo CreateViewInfo() {
            return new GlyphSkinnedButtonEditViewInfo(this);
        }

 
        public override BaseEditPainter CreatePainter() {
            return new GlyphSkinnedButtonEditPainter();
        }
    }
}
