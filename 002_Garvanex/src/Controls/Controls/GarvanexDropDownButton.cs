/*
 * Wraps the DevExpress DropDownButton with the shared Garvanex styling properties, set to the
 * default kind and the button style. It also re-exposes AutoSize to the designer and to data
 * binding, and widens the computed best size by the horizontal padding.
 */
using System.ComponentModel;
using System.Drawing;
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
    public class GarvanexDropDownButton : DropDownButton, IGarvanexBaseControl
    {
        public GarvanexDropDownButton()
        {
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
                {
                    ControlStyle = ControlStyleKind.Default,
                    UiStyleConrtollerStyle = Style.Button,
                };
        }

        /// <summary>
        /// свойства видимости
        /// </summary>
        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

        /// <summary>
        /// Overridden only to change the attributes. The value still passes straight to the base,
        /// but it becomes bindable, is shown in the property grid and is serialized by the
        /// designer.
        /// </summary>
        [BindableAttribute(true),
         Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        public override Size CalcBestSize()
        {
            var size = base.CalcBestSize();
            // Adds left plus right padding to the base width, so a base width of 80 with Padding
            // left 4 and right 6 gives 90. The height is left as the base computes it.
            size.Width += Padding.Horizontal;
            return size;
        }
    }
}
