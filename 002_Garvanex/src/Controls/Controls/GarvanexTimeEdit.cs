/*
 * A DevExpress time editor with Garvanex styling. The constructor lifts the fixed-height
 * restriction and attaches GarvanexBaseControlProperties with the default control style and the
 * Editor style controller style, which the designer serializes as content under Appearance.
 */
using System.Drawing;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Forms;

using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;

using DevExpress.XtraEditors;

namespace Garvanex.Controls.Controls
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(TimeEdit))]
	public class GarvanexTimeEdit : TimeEdit, IGarvanexBaseControl
    {
	    public GarvanexTimeEdit()
	    {
			// Allows vertical resizing instead of a height fixed by the font.
			SetStyle(ControlStyles.FixedHeight,false);
			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			                       	{
			                       		ControlStyle = Helpers.ControlStyleKind.Default,
			                       		UiStyleConrtollerStyle = Style.Editor
			                       	};
	    }

    	[UsedImplicitly]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }
    }
}
