using DevExpress.Utils;
using DevExpress.Utils.Text;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Garvanex.Controls.Editors.GlyphSkinnedTextEdit
{
    /// <summary>
    /// The glyph skinned text edit view info.
    /// </summary>
    public sealed class GlyphSkinnedTextEditViewInfo : TextEditViewInfo
    {
        /// <summary>
        /// Gets Item.
        /// </summary>
        public new RepositoryItemGlyphSkinnedTextEdit Item
        {
            get { return base.Item as RepositoryItemGlyphSkinnedTextEdit; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="GlyphSkinnedTextEditViewInfo"/> class.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        public GlyphSkinnedTextEditViewInfo(RepositoryItem item)
            : base(item) { }
        /// <summary>
        /// Gets or sets StringInfo.
        /// </summary>
        public new StringInfo StringInfo
        {
            // Made public so the painter can cache and reuse the calculated layout.
            get { return base.StringInfo; }
            set { base.StringInfo = value; }
        }
        /// <summary>
        /// Gets the HTML context.
        /// </summary>
        public new object GetHtmlContext()
        {
            // Public so the painter can pass the HTML context to layout calculation.
            return base.GetHtmlContext();
        }
        /// <summary>
        /// Gets AllowHtmlString.
        /// </summary>
        public override bool AllowHtmlString
        {
            get
            {
                // Always true, so the painter always uses the HTML layout path.
                return true;
            }
        }

        /// <summary>
        /// Gets AllowGlyphSkinning.
        /// </summary>
        public bool AllowGlyphSkinning
        {
            // Default counts as enabled. Only an explicit False turns tinting off.
            get { return Item.AllowGlyphSkinning == DefaultBoolean.True || Item.AllowGlyphSkinning == DefaultBoolean.Default; }
        }
    }
}
