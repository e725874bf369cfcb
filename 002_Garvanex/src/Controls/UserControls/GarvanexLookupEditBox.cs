using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control implements the descriptive <see cref="GarvanexLookupEdit"/> object.
    /// </summary>
    public partial class GarvanexLookupEditBox : Garvanex.Controls.BaseUserControls.DetailedLabel
    {
        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="GarvanexLookupEdit"/> representing the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexLookupEdit LookUpEdit
        {
            // This property is hidden from serialization, so the designer never writes the
            // editor's settings through it. Configure the editor at run time.
            get
            {
                return this._garvanexLookupEdit;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size for edit object. 
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            // Caps only the inner lookup edit. A zero width or height leaves that dimension
            // unlimited.
            get
            {
                return this._garvanexLookupEdit.MaximumSize;
            }
            set
            {
                this._garvanexLookupEdit.MaximumSize = value;
            }
        }
        
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexLookupEditBox"/> class.
        /// </summary>
        public GarvanexLookupEditBox()
        {
            // The editor is placed at y 30, below the caption, with the description at y 60.
            InitializeComponent();
        }

        #endregion
    }
}
