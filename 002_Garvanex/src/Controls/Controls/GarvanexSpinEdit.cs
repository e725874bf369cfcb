/*
 * SpinEdit that takes part in the Garvanex control scheme through IGarvanexBaseControl. The
 * constructor stops the editor from holding a fixed height. It then creates its
 * GarvanexBaseControlProperties with the Default control style and the Editor style-controller
 * style. The designer serialises the contents of that object rather than replacing it.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Vlastní implementace číselníku.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(DevExpress.XtraEditors.TimeEdit))]
    public class GarvanexSpinEdit : DevExpress.XtraEditors.SpinEdit, IGarvanexBaseControl
    {
        #region HD Code

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), UsedImplicitly]
        [Category("Appearance")]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        #endregion //HD Code

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public GarvanexSpinEdit()
        {
            // Clears the FixedHeight control style so the height can be set freely.
            SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);

            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Editor,
            };
        }
    }
}
