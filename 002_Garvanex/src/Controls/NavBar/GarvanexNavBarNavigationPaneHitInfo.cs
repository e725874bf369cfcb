using System.Drawing;
using System.Linq;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
    public class GarvanexNavBarNavigationPaneHitInfo : NavBarNavigationPaneHitInfo
    {
        public GarvanexNavBarNavigationPaneHitInfo(NavBarControl navBar) : base(navBar)
        {

        }

        /// <summary>
        /// IsNotidication is assigned only when a link was hit and its layout args are
        /// GarvanexNavLinkInfoArgs. Otherwise it keeps whatever value it had before.
        /// </summary>
        protected override void CalcGroupLinksHitInfo(NavGroupInfoArgs e, Point p)
        {
            base.CalcGroupLinksHitInfo(e, p);

            if (Link == null)
                return;

            var linkArgs = e.Links.OfType<GarvanexNavLinkInfoArgs>().FirstOrDefault(x => x.Link == Link);

            if (linkArgs == null)
                return;

            IsNotidication = ContainsPoint(linkArgs.NotificationRectangle, p);
        }

        public bool IsNotidication { get; private set; }
    }
}
