/*
 * Models a door icon on the map that carries an open state, a lock state and six bitmap slots, and
 * writes its UI data to XML and reads it back. The constructors fill the slots, either from
 * DefaultBitmapInfos or from another door, and Compute returns such a copy. DoorRenderer picks
 * slot 1, 2 or 5 from DoorState and slot 3, 4 or 6 from LockState. GetUiData and SetUiData carry
 * location, slots and title color through DoorUiData, and absent slots fall back to the defaults.
 */
using System;
using System.Linq;
using System.Collections.Generic;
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
	public class Door : MapIconItem, ISceneItem
	{
		public Door()
		{
		    IsSelectable = true;
		    IsTitleVisible = true;
			Size = new Size( 32d, 32d );

		    BitmapInfo1 = DefaultBitmapInfos[1];
		    BitmapInfo2 = DefaultBitmapInfos[2];
		    BitmapInfo3 = DefaultBitmapInfos[3];
		    BitmapInfo4 = DefaultBitmapInfos[4];
            BitmapInfo5 = DefaultBitmapInfos[5];
            BitmapInfo6 = DefaultBitmapInfos[6];
		}

        public Door(Door other)
            : base(other)
        {
            DoorState = other.DoorState;
            LockState = other.LockState;
            BitmapInfo1 = other.BitmapInfo1;
            BitmapInfo2 = other.BitmapInfo2;
            BitmapInfo3 = other.BitmapInfo3;
            BitmapInfo4 = other.BitmapInfo4;
            BitmapInfo5 = other.BitmapInfo5;
            BitmapInfo6 = other.BitmapInfo6;
        }

        protected static readonly Dictionary<int, BitmapInfo> DefaultBitmapInfos = new Dictionary<int, BitmapInfo>
	    {
	        { 1, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorLockOpenClosed ), SharpDX.Color.Black ) },
	        { 2, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorOpenClosed ), SharpDX.Color.Black ) },
	        { 3, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorLockClosed ), SharpDX.Color.Black ) },
	        { 4, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorLockOpened ), SharpDX.Color.Black ) },
	        { 5, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorClosed ), SharpDX.Color.Black ) },
	        { 6, new BitmapInfo( ImageHelpers.GetId( ImageType.BlackDoorLockUnknown ), SharpDX.Color.Black ) }
	    };

		/// <summary>
		/// Slots 1, 2 and 5 are drawn for Closed, Opened and any other DoorState; slots 3, 4 and 6
		/// are drawn for Locked, Unlocked and any other LockState.
		/// </summary>
		public BitmapInfo BitmapInfo1 { get; set; }
		public BitmapInfo BitmapInfo2 { get; set; }
		public BitmapInfo BitmapInfo3 { get; set; }
		public BitmapInfo BitmapInfo4 { get; set; }
		public BitmapInfo BitmapInfo5 { get; set; }
		public BitmapInfo BitmapInfo6 { get; set; }

        /// <summary>
        /// Neither state is part of the XML written by GetUiData, and SetUiData leaves both as they
        /// are.
        /// </summary>
        public DoorOpenStates DoorState { get; set; }
	    public DoorLockStates LockState { get; set; }

		public bool IsDrawableOnLayer(ILayer layer)
		{
			var mapLayer = (MapLayer)layer;
			return mapLayer.LayerType == MapLayer.MapLayerType.Items ||
					mapLayer.LayerType == MapLayer.MapLayerType.Handles;
		}

		public override object Clone()
		{
			return MemberwiseClone();
		}

		public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
		{
			// Returns a new Door built by the copy constructor, so later reassignment of this
			// item's states or slots does not reach the returned one.
			var door = new Door(this);
			return door;
		}

        public override IEnumerable<BitmapInfo> EnumerateBitmaps( MapResources resources )
		{
			// Yields six recolored infos for each BitmapState value, in slot order 1 to 6; two
			// states would give twelve items.
			foreach (var s in ((BitmapState[])Enum.GetValues( typeof( BitmapState ) )).OfType<BitmapState>())
			{
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo1, s, resources );
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo2, s, resources );
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo3, s, resources );
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo4, s, resources );
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo5, s, resources );
				yield return DoorRenderer.GetRenderBitmapInfo( BitmapInfo6, s, resources );
			}
		}

		public override bool HitTest(ISceneData sceneData, Point point)
		{
			// The radius is half the icon diagonal divided by the X scale M11. A 32 by 32 icon
			// gives about 22.6 scene units at M11 = 1 and 11.3 at M11 = 2, so the pick area keeps
			// its on-screen size.
			var circle = new Circle( Location, 
				new Vector( IconSize.Width, IconSize.Height ).Length / 2 / sceneData.Transform.M11 );
			return circle.ContainsPoint( point );
		}

		protected override IUiProperties CreateUiProperties()
		{
			return new DoorUiProperties( this );
		}

        protected string GetUiData(MapData scene)
		{
		    var result = new DoorUiData
		    {
		        RelativeLocation = Location.ToRelative( scene.Size ).ToPointF(),
		        BitmapData1 = BitmapInfo.GetBitmapData( BitmapInfo1 ),
		        BitmapData2 = BitmapInfo.GetBitmapData( BitmapInfo2 ),
		        BitmapData3 = BitmapInfo.GetBitmapData( BitmapInfo3 ),
		        BitmapData4 = BitmapInfo.GetBitmapData( BitmapInfo4 ),
		        BitmapData5 = BitmapInfo.GetBitmapData( BitmapInfo5 ),
		        BitmapData6 = BitmapInfo.GetBitmapData( BitmapInfo6 ),
		        TitleColor = TitleColor != null ? System.Drawing.ColorTranslator.ToHtml( TitleColor.Value.ToColor() ) : null
		    };

			var xml = result.SerializeXml();
			return xml;
		}

		protected override Rect GetVisibleBounds(ISceneData sceneData)
		{
			// Horizontally centered but shifted up: for Height 32 and Y 100 the rectangle spans Y
			// 52 to 84, wholly above the location.
			return new Rect( X - Width / 2, Y - 3 * Height / 2, Width, Height );
		}

		protected bool SetUiData( MapData scene, string xml )
		{
			DoorUiData uiData;
			// XML that does not parse returns false before anything is assigned, leaving the door
			// unchanged.
			if (!xml.TryDeserializeXml( out uiData )) return false;

			Location = uiData.RelativeLocation.ToPoint().ToAbsolute( scene.Size );

		    // A null slot in the XML falls back to the default with the same key, replacing
		    // whatever the slot held before.
		    BitmapInfo1 = uiData.BitmapData1 == null ? DefaultBitmapInfos[1] : BitmapInfo.GetBitmapInfo( uiData.BitmapData1.Value );
		    BitmapInfo2 = uiData.BitmapData2 == null ? DefaultBitmapInfos[2] : BitmapInfo.GetBitmapInfo( uiData.BitmapData2.Value );
		    BitmapInfo3 = uiData.BitmapData3 == null ? DefaultBitmapInfos[3] : BitmapInfo.GetBitmapInfo( uiData.BitmapData3.Value );
		    BitmapInfo4 = uiData.BitmapData4 == null ? DefaultBitmapInfos[4] : BitmapInfo.GetBitmapInfo( uiData.BitmapData4.Value );
            BitmapInfo5 = uiData.BitmapData5 == null ? DefaultBitmapInfos[5] : BitmapInfo.GetBitmapInfo( uiData.BitmapData5.Value );
            BitmapInfo6 = uiData.BitmapData6 == null ? DefaultBitmapInfos[6] : BitmapInfo.GetBitmapInfo( uiData.BitmapData6.Value );

            // A blank string clears TitleColor. A string that FromHtml cannot parse throws, the
            // exception is dropped, TitleColor keeps its old value and the method still returns
            // true.
            try
            {
                TitleColor = !string.IsNullOrWhiteSpace( uiData.TitleColor )
                    ? (SharpDX.Color?)System.Drawing.ColorTranslator.FromHtml( uiData.TitleColor ).ToColor()
                    : null;
            } 
            catch ( Exception ) {}
            return true;
		}
	}
}
