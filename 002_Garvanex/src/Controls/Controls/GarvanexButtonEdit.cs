/*
 * Wraps the DevExpress ButtonEdit so it carries the shared Garvanex styling properties. The
 * constructor creates them with this control as owner, set to the editor style and the
 * DefaultEditor kind.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// контрол для панели с кнопками
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexButtonEdit : ButtonEdit, IGarvanexBaseControl
    {
        public GarvanexButtonEdit()
        {
            // Turns off the WinForms FixedHeight style, so the height is no longer held fixed when
            // the control is auto-scaled.
            SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
                {
                    ControlStyle = ControlStyleKind.DefaultEditor,
                    UiStyleConrtollerStyle = Style.Editor,
                };
        }

        /// <summary>
        /// свойства видимости
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
