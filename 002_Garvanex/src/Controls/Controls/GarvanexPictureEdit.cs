/*
 * Makes a DevExpress picture editor part of the Garvanex styling scheme. The constructor frees its
 * height and attaches base control properties with the Default control style and no UI style
 * controller style.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using ControlStyles = System.Windows.Forms.ControlStyles;

namespace Garvanex.Controls.Controls
{

    [ToolboxItem(true)]
    public class GarvanexPictureEdit : DevExpress.XtraEditors.PictureEdit, IGarvanexBaseControl
    {
        public GarvanexPictureEdit()
        {
            // With FixedHeight off, the picture editor can be sized vertically.
            SetStyle(ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) { ControlStyle = ControlStyleKind.Default, UiStyleConrtollerStyle = Style.None };
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category(CategoryName.Appearance)]
        [UsedImplicitly]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

    }
}
