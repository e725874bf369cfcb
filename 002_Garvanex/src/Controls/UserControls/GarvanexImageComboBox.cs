using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control implements the descriptive <see cref="GarvanexImageComboBoxEdit"/>object.
    /// </summary>
    public partial class GarvanexImageComboBox : Garvanex.Controls.BaseUserControls.DetailedLabel
	{
		#region Fields

		#endregion

		#region Properties

        /// <summary>
        /// Gets the <see cref="GarvanexImageComboBoxEdit"/> representing the control.
        /// </summary>
        public ImageComboBoxEdit ImageComboBoxEdit
        {
            get
            {
                return this._imageComboEdit;
            }
        }

        /// <summary>
        /// Gets or sets the maximum size for edit object.
        /// </summary>
        [Category("Appearance"), UsedImplicitly, DefaultValue("0,0")]
        public Size EditMaximumSize
        {
            // Forwards to the inner combo edit, not to this box. A zero width or height leaves
            // that dimension unlimited.
            get
            {
                return this._imageComboEdit.MaximumSize;
            }
            set
            {
                this._imageComboEdit.MaximumSize = value;
            }
        }

		#endregion

		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="GarvanexImageComboBox"/> class.
		/// </summary>
		public GarvanexImageComboBox()
		{
			// AutoHeight is off, so the editor's height is not taken from its font. 30 is set as
			// its minimum height.
			InitializeComponent();
		}

        #endregion
	}
}
