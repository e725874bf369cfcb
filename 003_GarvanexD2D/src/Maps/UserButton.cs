/*
 * Models a clickable button icon on the map whose icon id, icon color and title color are stored
 * as XML. The default icon is the UserButton image. Compute returns a copy made by the copy
 * constructor, which adds nothing beyond the base copy. GetUiData and SetUiData carry location,
 * icon id and both colors through UserButtonUiData.
 */
using System;
using System.Windows;
using System.Xml.Serialization;

using Clt.DomainResources;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Ui;

using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.WIC;

namespace Garvanex.D2D.Maps
{
	public class UserButton : MapIconItem, ISceneItem
	{
		public UserButton()
		{
		    IsSelectable = true;
		    IsTitleVisible = true;
			Size = IconSize;

		    DefaultIconId = ImageHelpers.GetId( ImageType.UserButton );
		}

        public UserButton(UserButton other)
            : base(other)
        {
        }

		public bool IsDrawableOnLayer(ILayer layer)
		{
			var mapLayer = (MapLayer)layer;
			return mapLayer.LayerType == MapLayer.MapLayerType.Items ||
					mapLayer.LayerType == MapLayer.MapLayerType.Handles;
		}

		protected override IUiProperties CreateUiProperties()
		{
			return new UserButtonUiProperties( this );
		}

		protected override Rect GetVisibleBounds(ISceneData sceneData)
		{
		    // The bounds are centered on the location: at (100, 100) with a 32 by 32 size they
		    // span 84 to 116 on both axes.
		    return new Rect( X - Width / 2, Y - Height / 2, Width, Height );
		}

		public override bool HitTest(ISceneData sceneData, Point point)
		{
			var circle = new Circle( Location, 
				new Vector( IconSize.Width, IconSize.Height ).Length / 2 / sceneData.Transform.M11 );
			return circle.ContainsPoint( point );
		}

		public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
		{
			var result = new UserButton(this);
			return result;
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}

        protected string GetUiData(MapData scene)
		{
            var result = new UserButtonUiData
                {
                    RelativeLocation = Location.ToRelative(scene.Size).ToPointF(),
                    IconId = IconId,
                    IconColor = IconColor != null ? System.Drawing.ColorTranslator.ToHtml(IconColor.Value.ToColor()) : null,
                    TitleColor = TitleColor != null ? System.Drawing.ColorTranslator.ToHtml(TitleColor.Value.ToColor()) : null
                };

			var xml = result.SerializeXml();
			return xml;
		}

		protected bool SetUiData( MapData scene, string xml )
		{
            // XML that does not parse returns false before any field is set.
            if (!xml.TryDeserializeXml<UserButtonUiData>(out var uiData)) return false;

            Location = uiData.RelativeLocation.ToPoint().ToAbsolute( scene.Size );
		    // IconId is copied even when null, so XML without an IconId clears any previous id.
		    IconId = uiData.IconId;
            // Each color has its own try block, so a bad IconColor string does not stop TitleColor
            // from being read. On a parse failure that color keeps its old value, while a blank
            // string sets it to null.
            try
            {
                IconColor = !string.IsNullOrWhiteSpace(uiData.IconColor)
                    ? (SharpDX.Color?)System.Drawing.ColorTranslator.FromHtml(uiData.IconColor).ToColor()
                    : null;
            }
            catch (Exception) {}

            try
            {
                TitleColor = !string.IsNullOrWhiteSpace(uiData.TitleColor)
                    ? (SharpDX.Color?)System.Drawing.ColorTranslator.FromHtml(uiData.TitleColor).ToColor()
                    : null;
            }
            catch (Exception) {}
            return true;
        }
	}
}
