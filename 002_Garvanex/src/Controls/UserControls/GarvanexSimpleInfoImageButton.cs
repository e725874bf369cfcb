/*
 * Sets the flat image button's image to the info icon in the constructor, giving a ready-made info
 * button.
 */
using System.ComponentModel;
using static Garvanex.Controls.Helpers.StyleControllers;

namespace Garvanex.Controls.UserControls
{
    [ToolboxItem(true)]
    public class GarvanexSimpleInfoImageButton : GarvanexSimpleImageButton
	{
		public GarvanexSimpleInfoImageButton()
		{
			SuspendLayout();
            Appearance.Image = Images.icon_16_info;
			ResumeLayout(false);
		}
	}
}
