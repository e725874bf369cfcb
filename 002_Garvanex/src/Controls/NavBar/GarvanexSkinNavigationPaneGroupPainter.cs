using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexSkinNavigationPaneGroupPainter : SkinNavigationPaneGroupPainter
	{
		public GarvanexSkinNavigationPaneGroupPainter(NavBarControl navBar) : base(navBar)
		{

		}

		/// <summary>
		/// Supplies the client painter that builds GarvanexNavLinkInfoArgs, so links get badge
		/// rectangles.
		/// </summary>
		protected override BaseNavGroupClientPainter CreateGroupClientPainter()
		{
			return new GarvanexSkinNavigationPaneGroupClientPainter(this);
		}
	}
}
