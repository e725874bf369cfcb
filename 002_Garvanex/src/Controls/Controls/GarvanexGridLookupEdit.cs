/*
 * Wraps the DevExpress grid lookup editor so it carries the shared Garvanex style properties, with
 * the default control style and the editor style-controller style.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;
using Style = Garvanex.Controls.Helpers.StyleControllers.Style;

namespace Garvanex.Controls.Controls {
    [ToolboxItem(true)]
    public class GarvanexGridLookupEdit : GridLookUpEdit, IGarvanexBaseControl {
        public GarvanexGridLookupEdit() {
            // Clears FixedHeight so the height is not held fixed under auto-scaling and an
            // assigned height can take effect.
            SetStyle(System.Windows.Forms.ControlStyles.FixedHeight, false);
            GarvanexControlProperties = new GarvanexBaseControlProperties(this) {
                ControlStyle = ControlStyleKind.Default,
                UiStyleConrtollerStyle = Style.Editor
            };
        }

        [UsedImplicitly]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
