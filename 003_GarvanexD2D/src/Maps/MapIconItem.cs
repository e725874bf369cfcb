/*
 * Base for map items drawn as icons, holding an icon id with a default fallback, an optional tint,
 * and a size that defaults to 16 by 16.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SharpDX;

namespace Garvanex.D2D.Maps
{
    public abstract class MapIconItem : MapItem
    {
        public string DefaultIconId { get; set; }

        public Color? IconColor { get; set; }

        public string IconId { get; set; }

        public Size IconSize { get; set; }

        protected MapIconItem()
        {
            IconSize = new Size(16, 16);
        }

        protected MapIconItem(MapIconItem other)
            : base(other)
        {
            IconId = other.IconId;
            IconColor = other.IconColor;
            DefaultIconId = other.DefaultIconId;
            IconSize = other.IconSize;
        }

        public override IEnumerable<BitmapInfo> EnumerateBitmaps(MapResources resources)
        {
            // Yields one bitmap description per BitmapState value so each can be prepared in
            // advance. The Warn state uses the resources' warn color and the others use the item's
            // IconColor. A blank IconId falls back to DefaultIconId.
            var bitmapStates = Enum.GetValues(typeof(BitmapState)).OfType<BitmapState>();

            foreach (var state in bitmapStates)
            {
                var color = state == BitmapState.Warn
                    ? resources.WarnColor
                    : IconColor;

                var result = new BitmapInfo(string.IsNullOrWhiteSpace(IconId)
                    ? DefaultIconId
                    : IconId, color);
                yield return result;
            }
        }
    }
}
