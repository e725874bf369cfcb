/*
 * Shows a SharedLayout's location in a property grid as a read-only Location entry under
 * Appearance, with both coordinates narrowed to float.
 */
using System.ComponentModel;
using System.Windows;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.D2D.Maps
{
	public class SharedLayoutUiProperties : UiProperties<SharedLayout>
	{
		public SharedLayoutUiProperties( SharedLayout owner )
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
