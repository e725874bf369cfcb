/*
 * Maps a skin name to the custom view info, link painter and group painter. When the nav bar uses
 * this view, it builds those objects through these factory methods instead of the standard ones.
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
    public class GarvanexSkinNavigationPaneViewInfoRegistrator : DevExpress.XtraNavBar.ViewInfo.StandardSkinNavigationPaneViewInfoRegistrator
    {
        public GarvanexSkinNavigationPaneViewInfoRegistrator(string skinName) : base(skinName)
        {
        }

        /// <summary>
        /// A new view info is returned on each call, bound to the given control.
        /// </summary>
        public override NavBarViewInfo CreateViewInfo(NavBarControl navBar)
        {
            return new GarvanexSkinNavigationPaneViewInfo(navBar);
        }

        public override BaseNavLinkPainter CreateLinkPainter(NavBarControl navBar)
        {
            return new GarvanexSkinNavigationPaneLinkPainter(navBar);
        }

        public override BaseNavGroupPainter CreateGroupPainter(NavBarControl navBar)
        {
            return new GarvanexSkinNavigationPaneGroupPainter(navBar);
        }
    }

}
