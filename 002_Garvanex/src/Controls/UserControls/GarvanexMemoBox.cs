using System.ComponentModel;
using System.Drawing.Design;
using Garvanex.Controls.Controls;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control implements the descriptive <see cref="GarvanexMemoEdit"/> object.
    /// </summary>
    public partial class GarvanexMemoBox : Garvanex.Controls.BaseUserControls.DetailedLabel
    {
        #region Fields

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="GarvanexMemoEdit"/> representing the control.
        /// </summary>
        public MemoEdit MemoEdit
        {
            get
            {
                return this._memoEdit;
            }
        }

        /// <summary>
        /// Gets the properties of <see cref="GarvanexMemoEdit"/> object.
        /// </summary>
        [DXCategory("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexRepositoryItemMemoEdit MemoEditProperties
        {
            get
            {
                // Returns the editor's own settings object. Content serialization makes the
                // designer write its values through this property instead of replacing it.
                return this._memoEdit.Properties;
            }
        }

        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexMemoBox"/> class.
        /// </summary>
        public GarvanexMemoBox()
        {
            // The designer lays out a 30-high caption, then the editor at y 30 and 30 high, with
            // the description starting at y 60.
            InitializeComponent();
        }

        #endregion
    }
}
