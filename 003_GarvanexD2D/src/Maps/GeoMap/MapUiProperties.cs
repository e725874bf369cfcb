/*
 * Exposes a GeoMapData scene's size, and its slippy map image's location and size, as float UI
 * values for a property grid under the "Appearance" category. Each getter reads the owner's
 * double-based WPF values and narrows them to float. Each setter writes straight back to the
 * owner, widening the values again.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Ui;

namespace Garvanex.D2D.Maps.GeoMap
{
    public class MapUiProperties : UiProperties<GeoMapData>
    {
        public MapUiProperties(GeoMapData scene) : base(scene)
        {
        }

        [DisplayName("Map Size")]
        [Category("Appearance")]
        public UiSizeF Size
        {
            get
            {
                var size = Owner.Size;
                // Narrowing to float can lose precision on large or finely fractional sizes, so a
                // get followed by a set may not reproduce the exact original value.
                return new UiSizeF((float)size.Width, (float)Owner.Size.Height);

            }
            set
            {
                Owner.Size = new System.Windows.Size(value.Width, value.Height);
            }
        }

        [Category("Appearance")]
        [DisplayName("Image Location")]
        public UiPointF ImageLocation
        {
            get
            {
                var point = Owner.SlippyMap.Location;
                return new UiPointF((float)point.X, (float)Owner.SlippyMap.Location.Y);
            }
            set
            {
                Owner.SlippyMap.Location = new System.Windows.Point(value.X, value.Y);
            }
        }

        [Category("Appearance")]
        [DisplayName("Image Size")]
        public UiSizeF ImageSize
        {
            get
            {
                // The getter reads Width and Height separately, but the setter replaces the whole
                // Size.
                return new UiSizeF((float)Owner.SlippyMap.Width, (float)Owner.SlippyMap.Height);

            }
            set
            {
                Owner.SlippyMap.Size = new System.Windows.Size(value.Width, value.Height);
            }
        }
    }
}
