/*
 * Adds a notification badge to a navigation bar item: a text, a switch that turns it on, and its
 * own appearance. The link painter reads these three members when it sizes and draws the badge.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Bindings;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraNavBar;

namespace Garvanex.Controls.NavBar
{
	public class GarvanexNavBarItem : NavBarItem
	{
		private string _notification;
		public string Notification
		{
			get { return _notification; }
			set
			{
				// RaiseItemChanged runs only when SetField returns true. Assigning the value the
				// field already holds therefore does not notify the owning bar.
				if (PropertyChangedNotifier.SetField(ref _notification, value))
				{
					RaiseItemChanged();
				}
			}
		}

		private bool _showNotification;
		public bool ShowNotification
		{
			get { return _showNotification; }
			set
			{
				if (PropertyChangedNotifier.SetField(ref _showNotification, value))
				{
					RaiseItemChanged();
				}

			}
		}

		private readonly AppearanceObject _appearanceNotification;
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Content),
		XtraSerializablePropertyId(3),
		XtraSerializableProperty(
			XtraSerializationVisibility.Content,
			XtraSerializationFlags.DefaultValue),
		System.ComponentModel.Category("Appearance")]
		public virtual AppearanceObject AppearanceNotification
		{
			get { return _appearanceNotification; }
		}

		public GarvanexNavBarItem()
		{
			// The appearance is created once, here, and kept in a readonly field, so
			// AppearanceNotification never returns null. The defaults give white, centred text on
			// NotificationColor, with a border in the same color.
			_appearanceNotification = CreateAppearance("Notification");

			_appearanceNotification.ForeColor = System.Drawing.Color.White;
			_appearanceNotification.BackColor = UiGlobals.NotificationColor;
			_appearanceNotification.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			_appearanceNotification.BorderColor = UiGlobals.NotificationColor;
		}

		protected override void DestroyAppearances()
		{
			// Releases the appearance made in the constructor before the base class releases its
			// own.
			DestroyAppearance(_appearanceNotification);
			base.DestroyAppearances();
		}
    }
}
