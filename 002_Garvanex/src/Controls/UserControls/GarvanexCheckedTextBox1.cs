using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Controls.BaseUserControls;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control implements the descriptive <see cref="GarvanexCheckEdit"/> object. Including object <see cref="TextEdit"/> 
    /// </summary>
    [ToolboxItem(true)]
    public partial class GarvanexCheckedTextBox1 : CheckedControl1
    {
        #region Properties
        /// <summary>
        /// Gets the <see cref="GarvanexTextEdit"/> representing the control.
        /// </summary>
        public DevExpress.XtraEditors.TextEdit TextEdit
        {
            get
            {
                return this._textEdit;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size for edit object.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            // Caps the text edit inside the panel. A zero dimension means no limit.
            get
            {
                return this._textEdit.MaximumSize;
            }
            set
            {
                this._textEdit.MaximumSize = value;
            }
        }
        #endregion
        
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexCheckedTextBox1"/> class.
        /// </summary>
        public GarvanexCheckedTextBox1()
        {
            // The designer code puts the text edit into the panel supplied by the base class,
            // indented to x 20, with the description below it at y 30.
            this.InitializeComponent();
        }
        #endregion
    }
}
