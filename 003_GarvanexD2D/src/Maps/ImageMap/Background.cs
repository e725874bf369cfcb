/*
 * Map item for the background image. It never reports itself as selectable after default
 * construction, hit-tests against the whole scene bounds, and declares the "BackgroundImage"
 * bitmap key that BackgroundRenderer looks up. Each Compute call returns a fresh copy for
 * rendering.
 */
using System.Collections.Generic;
using System.Windows;
using Point = System.Windows.Point;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class Background : MapItem, ISceneItem
    {
        public Background()
        {
            IsSelectable = false;
        }

        public Background(Background other) : base(other)
        {
            Color = other.Color;
        }

        public bool IsDrawableOnLayer(ILayer layer)
        {
            // The cast means any layer that is not a MapLayer throws InvalidCastException. Only
            // the Background layer type accepts this item.
            return ((MapLayer) layer).LayerType == MapLayer.MapLayerType.Background;
        }

        public override object Clone()
        {
            // MemberwiseClone is shallow, so reference-type fields are shared with the clone.
            return MemberwiseClone();
        }

        public override bool HitTest(ISceneData sceneData, Point point)
        {
            return sceneData.Bounds.Contains(point);
        }

        public override ISceneItem Compute(ISceneData sceneData, System.TimeSpan renderTime)
        {
            var item = new Background(this);
            
            // A new copy is built through the copy constructor, which also copies Color, so
            // rendering works on a snapshot.
            return item;
        }

        public override IEnumerable<BitmapInfo> EnumerateBitmaps(MapResources resources)
        {
            // The key must match the one BackgroundRenderer reads. No second value is supplied.
            yield return new BitmapInfo("BackgroundImage", null);
        }

        public SharpDX.Color Color { get; set; }
    }
}
