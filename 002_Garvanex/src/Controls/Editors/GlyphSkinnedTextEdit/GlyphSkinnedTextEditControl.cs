using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Editors.GlyphSkinnedTextEdit
{
    /// <summary>
    /// The glyph skinned text edit control.
    /// </summary>
    [ToolboxItem(true)]
    public class GlyphSkinnedTextEditControl:TextEdit
    {
        //The static constructor calls the 
        //RepositoryItemGlyphSkinnedTextEdit's 
        //RegisterGlyphSkinnedTextEdit() method.
        static GlyphSkinnedTextEditControl() {
            // Registers the editor before the first instance is created, so the editor name
            // resolves to these types.
            RepositoryItemGlyphSkinnedTextEdit.RegisterGlyphSkinnedTextEdit();
        }
        /// <summary>
        /// Gets EditorTypeName.
        /// </summary>
        public override string EditorTypeName
        {
            // This must equal RepositoryItemEditName, or the registry cannot map the control to
            // its repository item.
            get { return "GlyphSkinnedTextEdit"; }
        }
        /// <summary>
        /// Gets Properties.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new RepositoryItemGlyphSkinnedTextEdit Properties
        {
            // Yields null if the base properties are of another repository item type.
            get { return base.Properties as RepositoryItemGlyphSkinnedTextEdit; }
        }
    }
}
