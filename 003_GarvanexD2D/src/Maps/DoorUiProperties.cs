/*
 * Exposes a Door's location to a property grid as a read-only Location entry under Appearance,
 * with both coordinates converted to float.
 */
using System.ComponentModel;
using System.Windows;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.D2D.Maps
{
	public class DoorUiProperties : UiProperties<Door>
	{
		public DoorUiProperties( Door owner )
			: base( owner )
		{
		}

		[Category( "Appearance" )]
		[DisplayName( "Location" )]
		public UiPointF Location
		{
			get
			{
				var p = Owner.Location;
				return new UiPointF( (float)p.X, (float)Owner.Location.Y );
			}
		}
	}
}
