using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.GlyphSkinnedTextEdit
{
    //A repository item can be registered with the RepositoryItem.RegisterEdit
    //static method or in the EditorRegistrationInfo.Default.Editors collection.
    //The UserRepositoryItemAttribute guarantees that your RepositoryItem
    //will be immediately registered.
    /// <summary>
    /// The repository item glyph skinned text edit.
    /// </summary>
    [UserRepositoryItem("RegisterGlyphSkinnedTextEdit")]
    public class RepositoryItemGlyphSkinnedTextEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// The glyph skinned editor name.
        /// </summary>
        public const string
          RepositoryItemEditName = "GlyphSkinnedTextEdit"; //Use a constant rather than a hard-coded string.
        /// <summary>
        /// The _allow glyph skinning.
        /// </summary>
        private DefaultBoolean _allowGlyphSkinning;

        /// <summary>
        /// Initializes static members of the <see cref="RepositoryItemGlyphSkinnedTextEdit"/> class. 
        /// </summary>
        static RepositoryItemGlyphSkinnedTextEdit() {
            // Registration runs here and in the control's static constructor, so whichever type is
            // touched first registers the editor.
            RegisterGlyphSkinnedTextEdit();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryItemGlyphSkinnedTextEdit"/> class. 
        /// </summary>
        public RepositoryItemGlyphSkinnedTextEdit():base()
        {
            
        }
        /// <summary>
        /// Gets or sets AllowGlyphSkinning.
        /// </summary>
        [DevExpress.XtraEditors.DXCategory("Behavior"), DefaultValue(DefaultBoolean.Default)]
        public virtual DefaultBoolean AllowGlyphSkinning {
            get {
                return _allowGlyphSkinning; 
            }
            set {
                // Compares through the property, so setting the current value raises no change
                // notification.
                if(AllowGlyphSkinning == value) return;
                _allowGlyphSkinning = value;
                // Notifies the owning editor, so the new skinning mode takes effect.
                OnPropertiesChanged();
            }
        }    
        /// <summary>
        /// Gets EditorTypeName.
        /// </summary>
        public override string EditorTypeName {
            //The EditorTypeName property should return the name
            //of your RepositoryItem editor.
            get { return RepositoryItemEditName; }
        }

        /// <summary>
        /// The register glyph skinned text edit.
        /// </summary>
        public static void RegisterGlyphSkinnedTextEdit() {
            //The RegisterGlyphSkinnedTextEdit() method registers your RepositoryItem
            //and associates it with the XtraEditor.  This lets Visual Studio access the 
            //run-time and design-time type information for your custom editor.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(
                RepositoryItemEditName,          //EditorName
                typeof(GlyphSkinnedTextEditControl), //EditorContainer type
                typeof(RepositoryItemGlyphSkinnedTextEdit), //RepositoryItem type
                typeof(GlyphSkinnedTextEditViewInfo),       //ViewInfo type
                new GlyphSkinnedTextEditPainter(),          //Painter class
                true));                                     //IsDefaultItem
        }

        /// <summary>
        /// Creates a view info object for the repository item.
        /// </summary>
        /// <returns>
        /// An object implementing the BaseTextEditViewInfo interface.
        /// </returns>
        public override BaseEditViewInfo CreateViewInfo()
        {
            // This must match the view info type given at registration. The painter casts to it.
            return new GlyphSkinnedTextEditViewInfo(this);
        }
        /// <summary>
        /// Creates a painter object for the repository item.
        /// </summary>
        /// <returns>
        /// An object implementing the BaseEditPainter interface.
        /// </returns>
        public override DevExpress.XtraEditors.Drawing.BaseEditPainter CreatePainter()
        {
            // Returns the same painter type that is registered for the editor name.
            return new GlyphSkinnedTextEditPainter();
        }
    }
}
