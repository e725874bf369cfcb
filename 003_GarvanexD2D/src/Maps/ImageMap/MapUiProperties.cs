/*
 * Exposes the map size and the background image's location and size as float UI types with
 * DisplayName and Category attributes for property editing. Each property reads from and writes
 * directly to the owning ImageMapData and its Background.
 */
using System.ComponentModel;
using Garvanex.Infrastructure.Ui;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class MapUiProperties : UiProperties<ImageMapData>
    {
        public MapUiProperties(ImageMapData scene) : base(scene)
        {
        }

        [DisplayName("Map Size")]
        [Category("Appearance")]
        public UiSizeF Size
        {
            get
            {
                var size = Owner.Size;
                // Width and height are narrowed from double to float for display.
                return new UiSizeF((float) size.Width, (float)Owner.Size.Height);
            }
            set
            {
                // Writes go straight to the owner's Size, widening the float values back to
                // double.
                Owner.Size = new Size(value.Width, value.Height);
            }
        }

        [DisplayName("Image Location")]
        [Category("Appearance")]
        public UiPointF ImageLocation
        {
            get
            {
                var point = Owner.Background.Location;
                return new UiPointF((float) point.X, (float) Owner.Background.Location.Y);
            }
            set
            {
                // Only the background's location changes; its size is left as it was.
                Owner.Background.Location = new Point(value.X, value.Y);
            }
        }

        [DisplayName("Image Size")]
        [Category("Appearance")]
        public UiSizeF ImageSize
        {
            get { return new UiSizeF((float) Owner.Background.Width, (float) Owner.Background.Height); }
            set
            {
                // Setting the size keeps the background's location unchanged.
                Owner.Background.Size = new Size(value.Width, value.Height);
            }
        }
    }
}
