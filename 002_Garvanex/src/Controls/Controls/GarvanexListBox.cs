/*
 * Wraps the DevExpress ListBoxControl so it exposes the shared Garvanex styling properties,
 * created in the constructor with this control as their owner. The properties object is marked for
 * designer serialization as content, so its inner settings are saved with the form one by one
 * rather than as a single value.
 */
using System.ComponentModel;
using Garvanex.Controls.Helpers;
using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;
using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    public class GarvanexListBox : ListBoxControl, IGarvanexBaseControl
    {
        public GarvanexListBox()
        {
            // Uses the editor style but the default control kind, unlike GarvanexButtonEdit which
            // uses DefaultEditor.
            GarvanexControlProperties = new GarvanexBaseControlProperties(this)
            {
                ControlStyle = ControlStyleKind.Default,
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
