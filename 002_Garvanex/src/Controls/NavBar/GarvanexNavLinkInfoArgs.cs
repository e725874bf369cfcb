using System.Drawing;
using DevExpress.Utils.Drawing;
using DevExpress.XtraNavBar;
using DevExpress.XtraNavBar.ViewInfo;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexNavLinkInfoArgs : NavLinkInfoArgs
	{
		public GarvanexNavLinkInfoArgs(GraphicsCache cache, NavBarItemLink link, Rectangle bounds, ObjectState state) : base(cache, link, bounds, state)
		{

		}

		private Rectangle _notificationRectangle;
		public Rectangle NotificationRectangle
		{
			get { return _notificationRectangle; }
			set { _notificationRectangle = value; }
		}

		private Rectangle _notificationTextRectangle;
		public Rectangle NotificationTextRectangle
		{
			get { return _notificationTextRectangle; }
			set { _notificationTextRectangle = value; }
		}

		/// <summary>
		/// Badge rectangles are copied only from another GarvanexNavLinkInfoArgs. From any other
		/// source they keep their current values.
		/// </summary>
		public override void Assign(ObjectInfoArgs info)
		{
			base.Assign(info);

			var args = info as GarvanexNavLinkInfoArgs;
			if (args == null)
				return;

			_notificationRectangle = args._notificationRectangle;
			_notificationTextRectangle = args._notificationTextRectangle;
		}

		/// <summary>
		/// Both badge rectangles move together with the caption and image. Otherwise they would
		/// stay at stale positions after the content is shifted.
		/// </summary>
		public override void OffsetContent(int x, int y)
		{
			base.OffsetContent(x, y);
			_notificationRectangle.Offset(x, y);
			_notificationTextRectangle.Offset(x, y);
		}

		/// <summary>
		/// This returns null when there is no link or when the link's item is not a
		/// GarvanexNavBarItem.
		/// </summary>
		internal GarvanexNavBarItem GetNavBarItem()
		{
			if (Link == null)
                return null;

		    return Link.Item as GarvanexNavBarItem;
		}
	}
}
