/*
 * ImageButton that also implements IGarvanexBaseControl. Its constructor creates a
 * GarvanexBaseControlProperties owned by this control, with ControlStyle Default. That object is
 * exposed through a property with a private setter, and the designer serialises its contents as
 * the control's Garvanex appearance settings.
 */
using System.ComponentModel;
using Garvanex.Controls.Buttons;
using Garvanex.Controls.Helpers;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.Controls.Controls
{
    /// <summary>
    /// Vlastní implementace obrázkového tlačítka.
    /// </summary>
    [ToolboxItem(true)]
    public class GarvanexImageButton : ImageButton, IGarvanexBaseControl
    {
        public GarvanexImageButton()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
            };
        }

        #region HD Code

        /// <summary>
        /// Vlastnosti dané komponenty.
        /// </summary>
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        #endregion //HD Code
    } //end of GarvanexImageButton class
} //end of Garvanex.Controls.Controls
