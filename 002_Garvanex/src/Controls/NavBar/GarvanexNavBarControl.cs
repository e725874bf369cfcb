/*
 * Sets up a navigation-pane NavBarControl that allows one selected link and no drag-and-drop. It
 * also registers a skin view that builds the custom view info and painters. Two custom-draw
 * handlers copy colours set on each group or item onto the drawn appearance, so the skin's colours
 * do not override them. ViewInfo and LinkPainter are exposed as public properties.
 */
using Garvanex.Controls.Helpers;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.Painter;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
    public sealed class GarvanexNavBarControl : DevExpress.XtraNavBar.NavBarControl
    {
        public GarvanexNavBarControl()
        {

            OptionsNavPane.ShowOverflowButton = false;
            LinkSelectionMode = LinkSelectionModeType.OneInControl;
            PaintStyleKind = NavBarViewKind.NavigationPane;
            Appearance.Item.Font = ControlStyles.DefaultFont;
            Appearance.Item.Options.UseFont = true;
            this.DragDropFlags = NavBarDragDrop.None;
            this.AllowGlyphSkinning = true;
            CustomDrawLink += GarvanexNavBarControl_CustomDrawLink;
            CustomDrawGroupCaption += GarvanexNavBarControl_CustomDrawGroupCaption;
        }

        /// <summary>
        /// The colours are copied only in the Normal state, so hot and pressed captions keep the
        /// colours the skin paints. The cast assumes group-caption events carry NavGroupInfoArgs.
        /// </summary>
        void GarvanexNavBarControl_CustomDrawGroupCaption(object sender, CustomDrawNavBarElementEventArgs e)
        {
            if (e.ObjectInfo.State == ObjectState.Normal)
            {
                var groupInfo = (NavGroupInfoArgs)e.ObjectInfo;
                var groupAppearance = groupInfo.Group.Appearance;
                e.Appearance.ForeColor = groupAppearance.ForeColor;
                e.Appearance.Options.UseForeColor = groupAppearance.Options.UseForeColor;
            }
        }

        void GarvanexNavBarControl_CustomDrawLink(object sender, CustomDrawNavBarElementEventArgs e)
        {
            var linkInfo = (NavLinkInfoArgs)e.ObjectInfo;
            // Disabled links keep the painter's appearance, so their dimmed look is not replaced
            // by the item colours. The Use flags are copied with the colours, so an item that sets
            // no colour leaves the default in place.
            if (linkInfo.Link.Enabled)
            {
                var itemAppearance = linkInfo.Link.Item.Appearance;
                e.Appearance.ForeColor = itemAppearance.ForeColor;
                e.Appearance.Options.UseForeColor = itemAppearance.Options.UseForeColor;
                e.Appearance.BackColor = itemAppearance.BackColor;
                e.Appearance.Options.UseBackColor = itemAppearance.Options.UseBackColor;
            }
        }

        protected override void RegisterSkinViews()
        {
            // This is added before base registration, so the "GARVANEX Default" view is available
            // along with the standard views.
            AvailableNavBarViews.Add(new GarvanexSkinNavigationPaneViewInfoRegistrator("GARVANEX Default"));
            base.RegisterSkinViews();
        }

        public new NavBarViewInfo ViewInfo
        {
            get { return base.ViewInfo; }
        }

        public new BaseNavLinkPainter LinkPainter
        {
            get { return base.LinkPainter; }
        }
    }
}
