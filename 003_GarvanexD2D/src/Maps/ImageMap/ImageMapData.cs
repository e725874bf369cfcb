/*
 * Map data that adds a background item: a new instance sizes it to the map's Size, copies clone it
 * and take the background color, and enumeration lists it before the base items.
 */
using System.Collections.Generic;
using System.Windows;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class ImageMapData : MapData
    {
        public ImageMapData()
        {
            Background = new Background
            {
                Size = Size
            };
        }

        protected ImageMapData(ImageMapData other)
            : base(other)
        {
            Background = (Background)other.Background.Clone();
            BackgroundColor = other.BackgroundColor;
        }

        public Background Background { get; set; }

        public override object Clone()
        {
            return new ImageMapData(this);
        }

        public override IEnumerable<MapItem> GetAllItems()
        {
            // The background is yielded first, ahead of every item returned by the base map.
            yield return Background;

            foreach (var item in base.GetAllItems())
            {
                yield return item;
            }
        }

        public override IUiProperties GetUiProperties(object context)
        {
            return new MapUiProperties(this);
        }
    }
}
