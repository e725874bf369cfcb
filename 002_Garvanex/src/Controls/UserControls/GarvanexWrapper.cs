using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.BaseUserControls;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.Controls.UserControls
{
    /// <summary>
    /// The control is a panel container which can be used to contain other controls (for example <see cref="GarvanexIconEditBox"/>).
    /// </summary>
    [Designer(typeof(Garvanex.Designers.PanelHolderDesigner))]
    public partial class GarvanexWrapper : DetailedLabel, IPanelHolder
    {
        #region Properties
        /// <summary>
        /// Gets the <see cref="Panel"/> representing the control.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), UsedImplicitly, Category("Appearance")]
        public Panel Panel
        {
            // Content serialization lets the designer write the panel's settings through this
            // property rather than assign a new panel.
            get
            {
                return this._panel;
            }
        }
        #endregion
        
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GarvanexWrapper"/> class.
        /// </summary>
        public GarvanexWrapper()
        {
            // The panel sits at y 30 with height 22, so the description starts at 52.
            InitializeComponent();
        }

        #endregion
    }
}
