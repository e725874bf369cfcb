/*
 * Shows a MapLink's location in a property grid as a float point; with no setter, the grid cannot
 * edit it.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.D2D.Maps
{
    public class MapLinkUiProperties : UiProperties<MapLink>
    {
        public MapLinkUiProperties(MapLink owner) : base(owner)
        {
        }

        [DisplayName("Location")]
        [Category("Appearance")]
        public UiPointF Location
        {
            get
            {
                var point = Owner.Location;
                return new UiPointF((float) point.X, (float) Owner.Location.Y);
            }
        }
    }
}
