/*
 * Builds the dialog layout, then paints the bottom button strip with the shared footer color.
 */
using System.Windows.Forms;
namespace Garvanex.Shell.Views
{
	public partial class DialogControlBase : Garvanex.Controls.Controls.GarvanexXtraUserControl
	{
		public DialogControlBase()
		{
			InitializeComponent();
			_bottomPanel.BackColor = Garvanex.Controls.UiGlobals.FooterBackColor;
		}
	}
}
