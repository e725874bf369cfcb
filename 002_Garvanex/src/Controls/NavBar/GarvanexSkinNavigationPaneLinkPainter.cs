/*
 * Lays out and draws navigation pane links that show a notification badge after the caption.
 * Layout stores NotificationRectangle and NotificationTextRectangle in the
 * GarvanexNavLinkInfoArgs. Drawing later paints the badge from them, and hit testing checks them.
 * An empty badge size leaves both rectangles empty, and that empty rectangle is the signal
 * DrawNotification uses to skip painting.
 */
using System.Drawing;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Paint;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;
using Garvanex.Infrastructure.Tools;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexSkinNavigationPaneLinkPainter : SkinNavigationPaneLinkPainter
	{
		public GarvanexSkinNavigationPaneLinkPainter(NavBarControl navBar) : base(navBar)
		{

		}

		public override void DrawObject(ObjectInfoArgs e)
		{
			var args = e as NavLinkInfoArgs;
			var custom = CreateDrawArgs(e);
			// If a DrawLink handler marks the event handled, none of the default drawing runs,
			// including the badge.
			RaiseDrawLink(custom);
			if (custom.Handled)
				return;
			DrawLinkBackground(args);
			DrawLinkCore(args, custom);
		    // The badge is drawn after the link content and before the selection, so the selection
		    // frame is painted over it.
		    DrawNotification(args, custom);
			DrawLinkSelection(args);
		}

		private void DrawNotification(NavLinkInfoArgs e, CustomDrawNavBarElementEventArgs custom)
		{
			var args = e as GarvanexNavLinkInfoArgs;
			// An empty rectangle means there is no badge: no Garvanex item, ShowNotification is
			// off, or Notification is null.
			if (args.NotificationRectangle == Rectangle.Empty)
				return;

			var link = GetLink(e);
			ObjectState state = e.State;
			if (!link.Enabled)
				state = ObjectState.Disabled;
			var appearance = GetNotificationAppearance(args);

			var navBarItem = args.GetNavBarItem();

			// A disabled link's badge is filled with the link's disabled fore brush, so it greys
			// out together with the caption.
			var backBrush = state == ObjectState.Disabled ? GetLinkAppearance(e, state).GetForeBrush(e.Cache) : appearance.GetBackBrush(e.Cache);

			// Saving and restoring the graphics state keeps the high-quality smoothing mode from
			// affecting later drawing.
			var graphicsState = e.Graphics.Save();
			try
			{
				e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
				// The corner radius is half the height minus one. For a badge 18 px tall that
				// gives 8, which makes nearly round ends.
				e.Graphics.FillRoundedRectangle(args.NotificationRectangle, args.NotificationRectangle.Height / 2 - 1,
					backBrush);
				e.Graphics.DrawString(navBarItem.Notification, 
					appearance.Font,
					appearance.GetForeBrush(e.Cache), args.NotificationTextRectangle,
					appearance.GetTextOptions().GetStringFormat());
			}
			finally
			{
				e.Graphics.Restore(graphicsState);
			}
		}

		protected override Rectangle CalcSmallBounds(ObjectInfoArgs e, Rectangle r)
		{
			Rectangle imageRectangle = r;
			Rectangle captionRectangle = r;
			var args = e as GarvanexNavLinkInfoArgs;
			Size size = IsItemExists(args) ? args.Link.Item.GetPrefferedImageSize(CalcImageSize(e)) : CalcImageSize(e);
			if (!size.IsEmpty)
			{
				// The image starts 2 px in. The caption begins 4 px right of the image and ends 4
				// px before the right edge of r.
				imageRectangle.X += 2;
				imageRectangle.Height = size.Height + GetImageIndent(e) * 2;
				imageRectangle.Width = size.Width + GetImageIndent(e) * 2;
				captionRectangle.X = imageRectangle.Right + 4;
				captionRectangle.Width = r.Right - 4 - captionRectangle.X;
			}
			else
			{
				imageRectangle = Rectangle.Empty;
				int indent = CalcLinkIndentWithoutImage(captionRectangle.X, args);
				captionRectangle.X += indent;
				captionRectangle.Width -= indent;
			}

			// Calc notification.
			var notificationSize = CalcNotificationSize(args, 512);
			Rectangle notificationRectangle;
			Rectangle notificationTextRectangle;
			if (notificationSize.Width > 0)
			{
				// The text rectangle starts flush with the right edge of r, and the badge is 2 px
				// larger on every side. Text of 10x14 gives a 14x18 badge. Since 14 < 18, d = 2
				// widens it to 18x18.
				notificationTextRectangle = new Rectangle(new Point(r.Right - notificationSize.Width, captionRectangle.Y), notificationSize);
				notificationRectangle = notificationTextRectangle;
				notificationRectangle.Inflate(2, 2);

				// Square the notification icon so it render correctly.
				if (notificationRectangle.Width < notificationRectangle.Height)
				{
					var d = (notificationRectangle.Height - notificationRectangle.Width)/2;
					notificationRectangle.Inflate(d, 0);
				}
				// The caption gives up the badge width plus a 2 px gap, and its width is clamped
				// at 0.
				captionRectangle.Width = captionRectangle.Width - notificationRectangle.Width - 2;
				if (captionRectangle.Width < 0)
				{
					captionRectangle.Width = 0;
				}
			}
			else
			{
				notificationRectangle = Rectangle.Empty;
				notificationTextRectangle = Rectangle.Empty;
			}

			Size bestTextSize = CalcBestTextSize(e, captionRectangle.Width);
			if (imageRectangle.Height < bestTextSize.Height + 4)
			{
				imageRectangle.Y += (bestTextSize.Height + 4 - imageRectangle.Height) / 2;
			}
			captionRectangle.Height = System.Math.Max(imageRectangle.Height, bestTextSize.Height + 4);
			// A caption width of 0 stays 0; any other width shrinks to the measured text width.
			captionRectangle.Width = ((captionRectangle.Width == 0) ? 0 : bestTextSize.Width);

			if (!notificationRectangle.IsEmpty)
			{
				// The badge is centred vertically on the caption and then moved to sit 2 px past
				// the caption's right end. With the badge at X 200 and the caption ending at 150,
				// the offset is 48 and the badge moves to X 152.
				var yCenter = captionRectangle.Top + captionRectangle.Height/2;
				notificationRectangle.Y = yCenter - notificationRectangle.Height/2;
				notificationTextRectangle.Y = yCenter - notificationTextRectangle.Height/2;
				var offset = notificationRectangle.X - captionRectangle.Right - 2;
				notificationRectangle.Offset(-offset, 0);
				notificationTextRectangle.Offset(-offset, 0);
			}

			args.ImageRectangle = imageRectangle;
			args.CaptionRectangle = captionRectangle;
			args.RealCaptionRectangle = args.CaptionRectangle;
			args.HitRectangle = (size.IsEmpty ? args.CaptionRectangle : new Rectangle(imageRectangle.Location, new Size(captionRectangle.Right - imageRectangle.Location.X, imageRectangle.Bottom - captionRectangle.Y)));
			r.Height = captionRectangle.Height;
			args.Bounds = r;

			// Layout must store these rectangles before DrawNotification and hit testing can read
			// them.
			args.NotificationRectangle = notificationRectangle;
			args.NotificationTextRectangle = notificationTextRectangle;

			return r;
		}

		private Size CalcNotificationSize(GarvanexNavLinkInfoArgs e, int maxWidth)
		{
			// A missing Garvanex item, ShowNotification set to false, or a null Notification each
			// give Size.Empty, and that later yields empty badge rectangles.
			var item = e.GetNavBarItem();

			if (item == null)
				return Size.Empty;

			if (!item.ShowNotification)
				return Size.Empty;

			if (item.Notification == null)
				return Size.Empty;


			var appearance = GetNotificationAppearance(e);
		
			// Measurement relies on e.Graphics, which the group client painter sets before calling
			// the link painter.
			var notificationSize =
					appearance.CalcTextSize(e.Graphics, appearance.GetStringFormat(), item.Notification, maxWidth).
						ToSize();
			return notificationSize;
		}

		/// <summary>
		/// Expects GarvanexNavLinkInfoArgs whose link item is a GarvanexNavBarItem.
		/// </summary>
		public virtual AppearanceObject GetNotificationAppearance(ObjectInfoArgs e)
		{
			var args = e as GarvanexNavLinkInfoArgs;
			// There is no null check here. DrawNotification reaches this call only after the badge
			// rectangle is non-empty, which layout sets only after CalcNotificationSize found a
			// Garvanex item.
			var item = args.GetNavBarItem();
			return item.AppearanceNotification;
		}
    }
}
