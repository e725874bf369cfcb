/*
 * A DevExpress check button styled as a Garvanex button: the constructor attaches
 * GarvanexBaseControlProperties with the Button style controller style, AutoSize is re-exposed for
 * binding and designer serialization, and the computed best size is widened by the horizontal
 * padding.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Windows.Forms;

using static Garvanex.Controls.Helpers.StyleControllers;
using Garvanex.Infrastructure.Annotations;

using DevExpress.XtraEditors;


namespace Garvanex.Controls.Controls
{
	[ToolboxItem(true)]
	public class GarvanexCheckButton : CheckButton, IGarvanexBaseControl
	{
		         
		public GarvanexCheckButton()
		{
			GarvanexControlProperties = new GarvanexBaseControlProperties(this)
			                       	{
			                       		UiStyleConrtollerStyle = Style.Button
			                       	};
		}

				 [UsedImplicitly]
		[Category("Appearance")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public GarvanexBaseControlProperties GarvanexControlProperties { get; private set; }

		[Bindable(true), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get { return base.AutoSize; }
			set { base.AutoSize = value; }
		}

		public override Size CalcBestSize()
		{
			var calcSize = base.CalcBestSize();
			// Widens by left plus right padding, e.g. a base width of 80 with padding 4 and 6
			// gives 90.
			calcSize.Width += Padding.Horizontal;
			return calcSize;
		}
	}
}
