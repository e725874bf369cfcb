/*
 * Represents a selectable, titled map icon, shown with a green arrow icon by default, that accepts
 * the Items and Handles layers. GetUiData and SetUiData convert its location, relative to the
 * scene size, together with its icon and colors, to and from XML. Hit-testing uses a circle around
 * the location sized from the icon in screen pixels, and Compute and Clone both return copies made
 * by the copy constructor.
 */
namespace Garvanex.D2D.Maps
{
    using System;
    using System.Drawing;
    using System.Windows;
    using Infrastructure;
    using Infrastructure.Serialization;
    using D2D;
    using Point = System.Windows.Point;

    /// <summary>
    ///     Represents a link to another place in the map.
    /// </summary>
    public class MapLink : MapIconItem, ISceneItem
    {
        public MapLink()
        {
            IsSelectable = true;
            IsTitleVisible = true;
            Size = IconSize;
            DefaultIconId = ImageHelpers.GetId(ImageType.GreenArrow);
        }

        public MapLink(MapLink other)
            : base(other)
        {
        }

        public bool IsDrawableOnLayer(ILayer layer)
        {
            // The cast throws InvalidCastException for a layer that is not a MapLayer.
            var mapLayer = (MapLayer) layer;
            var layerType = mapLayer.LayerType;

            var result = layerType == MapLayer.MapLayerType.Items ||
                         layerType == MapLayer.MapLayerType.Handles;

            return result;
        }

        protected override IUiProperties CreateUiProperties()
        {
            return new MapLinkUiProperties(this);
        }

        protected string GetUiData(MapData scene)
        {
            // Location is stored relative to the scene size so it can be restored against a scene
            // of another size; unset colors are written as null, set ones as HTML color strings.
            var data = new MapLinkUiData
            {
                RelativeLocation = Location.ToRelative(scene.Size).ToPointF(),
                IconId = IconId,
                IconColor = IconColor.HasValue ? ColorTranslator.ToHtml(IconColor.Value.ToColor()) : null,
                TitleColor = TitleColor.HasValue ? ColorTranslator.ToHtml(TitleColor.Value.ToColor()) : null
            };

            string res = data.SerializeXml();

            return res;
        }

        protected bool SetUiData(MapData scene, string xml)
        {
            MapLinkUiData data;
            // XML that does not deserialize returns false and leaves the item unchanged.
            if (xml.TryDeserializeXml(out data))
            {
                Location = data.RelativeLocation.ToPoint().ToAbsolute(scene.Size);
                IconId = data.IconId;
                // Each color is parsed in its own try, so a malformed color keeps that color's
                // previous value while the location, icon and other color are still applied and
                // true is returned.
                try
                {
                    IconColor = string.IsNullOrWhiteSpace(data.IconColor)
                                    ? (global::SharpDX.Color?) null
                                    : ColorTranslator.FromHtml(data.IconColor).ToColor();
                }
                catch (Exception)
                {
                }
                try
                {
                    TitleColor = string.IsNullOrWhiteSpace(data.TitleColor)
                                     ? (global::SharpDX.Color?) null
                                     : ColorTranslator.FromHtml(data.TitleColor).ToColor();
                }
                catch (Exception)
                {
                }

                return true;
            }

            return false;
        }

        protected override Rect GetVisibleBounds(ISceneData sceneData)
        {
            // The bounds are centred on X and Y.
            var rect =
                new Rect(
                         X - Width/2,
                         Y - Height/2,
                         Width,
                         Height);

            return rect;
        }

        public override bool HitTest(ISceneData sceneData, Point point)
        {
            // The radius is half the icon's diagonal in pixels, divided by M11 to get map units: a
            // 32x32 icon has a diagonal of about 45.3, so at M11 = 2 the radius is about 11.3. The
            // test is circular whatever the icon's shape.
            var circle = new Circle(Location, new Vector(IconSize.Width, IconSize.Height).Length/2/sceneData.Transform.M11);

            return circle.ContainsPoint(point);
        }

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // Each call returns a new copy of this item.
            var res = new MapLink(this);
            return res;
        }

        public override object Clone()
        {
            return new MapLink(this);
        }
    }
}
