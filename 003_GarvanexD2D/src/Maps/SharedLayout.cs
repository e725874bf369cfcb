/*
 * A selectable, titled map icon item. It is drawn on the Items and Handles layers and hit-tested
 * with a circle around its icon. Its UI state is saved to XML through SharedLayoutUiData, with the
 * location relative to the scene size so it is restored against the current size on load. Compute
 * and Clone both hand out copies: Compute through the copy constructor, Clone as a shallow member
 * copy.
 */
using System;
using System.Drawing;
using System.Windows;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Ui;
using SharpDX;
using Color = SharpDX.Color;
using Point = System.Windows.Point;

namespace Garvanex.D2D.Maps
{
    public class SharedLayout : MapIconItem, ISceneItem
    {
        public SharedLayout()
        {
            IsSelectable = true;
            IsTitleVisible = true;
            // Size starts equal to IconSize, so GetVisibleBounds covers the icon unless Size is
            // changed later.
            Size = IconSize;
            DefaultIconId = ImageHelpers.GetId(ImageType.SharedLayout);
        }

        /// <summary>
        /// The parameterless constructor's defaults are not applied here; every value comes from
        /// the base copy of other.
        /// </summary>
        public SharedLayout(SharedLayout other) : base(other)
        {
        }

        #region ISceneItem Members

        public bool IsDrawableOnLayer(ILayer layer)
        {
            // The cast throws if the layer is not a MapLayer.
            var mapLayerType = ((MapLayer)layer).LayerType;

            return mapLayerType == MapLayer.MapLayerType.Items || mapLayerType == MapLayer.MapLayerType.Handles;
        }

        #endregion

        #region MapIconItem

        protected override IUiProperties CreateUiProperties()
        {
            return new SharedLayoutUiProperties(this);
        }

        protected override Rect GetVisibleBounds(ISceneData sceneData)
        {
            // The bounds are centred on X,Y. For example, a 32x32 item at (100,100) gives the rect
            // (84,84,32,32).
            return new Rect(X - Width/2, Y - Height/2, Width, Height);
        }

        public override bool HitTest(ISceneData sceneData, Point point)
        {
            // Half the icon diagonal is a radius in screen units; dividing by M11, the transform's
            // x scale, converts it to scene units. For example, a 30x40 icon with M11 = 2 gives a
            // radius of 12.5.
            var circle = new Circle(Location, new Vector(IconSize.Width, IconSize.Height).Length/2/sceneData.Transform.M11);
            return circle.ContainsPoint(point);
        }

        #endregion

        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            // A fresh copy is returned for each call.
            var mapLink = new SharedLayout(this);

            return mapLink;
        }

        #region ICloneable

        public override object Clone()
        {
            // MemberwiseClone is shallow, so any reference-type fields are shared with the
            // original.
            return MemberwiseClone();
        }

        #endregion

        protected string GetUiData(MapData scene)
        {
            // Point value is relative to image size 
            var sharedLayoutUiData = new SharedLayoutUiData
            {
                RelativeLocation = Location.ToRelative(scene.Size).ToPointF(),
                IconId = IconId,
                IconColor = IconColor == null ? (string)null : ColorTranslator.ToHtml(IconColor.Value.ToColor()),
                TitleColor = TitleColor == null ? (string)null : ColorTranslator.ToHtml(TitleColor.Value.ToColor()),
            };

            var xml = sharedLayoutUiData.SerializeXml();

            return xml;
        }

        protected bool SetUiData(MapData scene, string xml)
        {
            SharedLayoutUiData data;
            // When the XML does not deserialize, the method returns false and the item is left
            // unchanged.
            if (xml.TryDeserializeXml(out data))
            {
                var point = data.RelativeLocation;
                Location = point.ToPoint().ToAbsolute(scene.Size);
                IconId = data.IconId;

                // A bad colour string is ignored, so the previous colour is kept. A blank string
                // clears the colour to null.
                try
                {
                    IconColor = string.IsNullOrWhiteSpace(data.IconColor) ? default(Color?) : ColorTranslator.FromHtml(data.IconColor).ToColor();
                }
                catch (Exception)
                {
                }

                try
                {
                    TitleColor = string.IsNullOrWhiteSpace(data.TitleColor) ? default(Color?) : ColorTranslator.FromHtml(data.TitleColor).ToColor();
                }
                catch (Exception)
                {
                }

                return true;
            }

            return false;
        }
    }
}
