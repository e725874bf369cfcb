/*
 * Changes the navigation-pane layout and hit testing. After the base layout, it nudges bounds by
 * one pixel when the splitter is hidden. It widens the client rectangle by one pixel on each side.
 * Each hit test creates a custom hit-info object and keeps the latest one in HitInfo.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Painter;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
    public class GarvanexSkinNavigationPaneViewInfo : SkinNavigationPaneViewInfo
    {
        public GarvanexSkinNavigationPaneViewInfo(NavBarControl navBar)
            : base(navBar)
        {
        }

        protected override int CalcGroupsViewInfo(Rectangle bounds)
        {
            var height = base.CalcGroupsViewInfo(bounds);
            var expandedGroup = GetExpandedGroup();
            var groupInfo = Groups.OfType<NavGroupInfoArgs>().FirstOrDefault(x => x.Group == expandedGroup);
            // With the splitter hidden, the expanded group's client area moves down one pixel and
            // the header grows by one. The returned height still comes from the base calculation.
            if (groupInfo != null && !NavBar.OptionsNavPane.ShowSplitter)
            {
                groupInfo.ClientInfo.Bounds = new Rectangle(groupInfo.ClientInfo.Bounds.X, groupInfo.ClientInfo.Bounds.Y + 1, groupInfo.ClientInfo.Bounds.Width, groupInfo.ClientInfo.Bounds.Height);
                HeaderInfo.Bounds = new Rectangle(HeaderInfo.Bounds.X, HeaderInfo.Bounds.Y, HeaderInfo.Bounds.Width, HeaderInfo.Bounds.Height + 1);
            }
            return height;
        }

        protected override Rectangle CalcClientRectangle(Rectangle bounds)
        {
            var rectangle = BorderPainter.GetObjectClientRectangle(new StyleObjectInfoArgs(null, bounds, PaintAppearance.GroupHeader, ObjectState.Normal));
            // Example: a 100x50 client area at (10,10) becomes 102x52 at (9,9).
            rectangle.Inflate(1, 1);
            return rectangle;
        }

        public override NavBarHitInfo CreateHitInfo()
        {
            return new GarvanexNavBarNavigationPaneHitInfo(NavBar);
        }

        public override NavBarHitInfo CalcHitInfo(Point p)
        {
            // The cast holds because CreateHitInfo above returns this type.
            GarvanexNavBarNavigationPaneHitInfo hitInfo = (GarvanexNavBarNavigationPaneHitInfo)CreateHitInfo();
            hitInfo.CalcHitInfo(p, ValidHotTracks);
            // The latest result is kept, so other code can read it later without repeating the hit
            // test.
            HitInfo = hitInfo;
            return hitInfo;
        }

        public GarvanexNavBarNavigationPaneHitInfo HitInfo { get; private set; }
    }
}
