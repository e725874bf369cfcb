/*
 * Measures a navigation pane group's client height by laying out its visible links again. Each
 * link gets a GarvanexNavLinkInfoArgs, which the nav bar's LinkPainter fills with image, caption
 * and badge bounds, and each measured link is appended to the group's Links. In icon view, links
 * flow left to right and wrap when they pass the right edge. Otherwise they stack downward,
 * separated by the link interval. The height comes from the last bottom edge plus the bottom
 * indent.
 */
using System;
using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexSkinNavigationPaneGroupClientPainter : SkinNavigationPaneGroupClientPainter
	{
		public GarvanexSkinNavigationPaneGroupClientPainter(BaseNavGroupPainter groupPainter) : base(groupPainter)
		{

		}

		public virtual GarvanexNavBarControl NavBar
		{
			// This cast requires the group painter's NavBar to be a GarvanexNavBarControl.
			get { return (GarvanexNavBarControl)GroupPainter.NavBar; }
		}

		/// <summary>
		/// Lays the links out again with GarvanexNavLinkInfoArgs so that each one carries badge
		/// rectangles. Only the height of the returned rectangle is meaningful.
		/// </summary>
		public override Rectangle CalcObjectBounds(ObjectInfoArgs e)
		{
			var custom = e as NavGroupClientInfoArgs;
			custom.Reset();
			CalcClientBounds(custom);
			CalcClientInnerBounds(custom);
			Rectangle clientBounds = custom.ClientInnerBounds;
			// Layout starts at the top visible link, clamped to a valid index, or at 0 in a form.
			// With 5 links and a top index of 7, it starts at min(7, 4) = 4. With 0 links, max(0,
			// -1) = 0 and the loop does not run.
			int start = custom.InForm ? 0 : Math.Max(0, Math.Min(NavBar.ViewInfo.GetGroupTopVisibleLinkIndex(custom.Group), custom.Group.VisibleItemLinks.Count - 1));
			int count = custom.Group.VisibleItemLinks.Count;
			int rows = 0;
			clientBounds.Y -= NavBar.ViewInfo.ClientLinkOffsetY;
			var calculatedY = clientBounds.Y;
			for (int i = start; i < count; i++)
			{
				rows++;
				var args = new GarvanexNavLinkInfoArgs(null, custom.Group.VisibleItemLinks[i], clientBounds, ObjectState.Normal);
				// The link painter measures text with args.Graphics, so it is set only for the
				// measurement call and cleared right after.
				args.Graphics = e.Graphics;
				args.Bounds = clientBounds;
				((GarvanexNavBarControl)custom.Group.NavBar).LinkPainter.CalcObjectBounds(args);
				args.Graphics = null;
				if (custom.Group.GetShowAsIconsView())
				{
					args.Bounds = args.ImageRectangle;
					var bounds = args.ImageRectangle;
					if (bounds.Right > custom.ClientInnerBounds.Right)
					{
						// When an icon overflows and is not first in its row, i-- lays the same
						// link out again at the start of the next row. An icon that overflows
						// while alone in its row is kept, because retrying it would repeat
						// forever.
						if (rows > 1)
						{
							i--;
						}
						else
						{
							custom.Links.Add(args);
						}
						clientBounds.X = custom.ClientInnerBounds.Left;
						clientBounds.Y = args.Bounds.Bottom;
						calculatedY = args.Bounds.Bottom;
						rows = 0;
					}
					else
					{
						clientBounds.X = args.ImageRectangle.Right;
						custom.Links.Add(args);
						calculatedY = args.Bounds.Bottom;
					}
				}
				else
				{
					custom.Links.Add(args);
					// calculatedY tracks the bottom edge of the last link, including the interval
					// after it, and it sets the reported height.
					clientBounds.Y = args.Bounds.Bottom + CalcLinkInterval(false);
					calculatedY = clientBounds.Y;
				}
			}
			int sheight = calculatedY + CalcClientIndent(custom, IndentType.Bottom);
			return new Rectangle(0, 0, 0, custom.ClientInnerBounds.Y + CalcGroupClientHeightByClientSize(new Size(0, sheight - custom.ClientInnerBounds.Y)));
		}
	}
}
