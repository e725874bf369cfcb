/*
 * Models a Web Mercator map view. The static constructor precomputes one scale factor per zoom
 * level from the tile schema's resolutions. Instances turn bounds, client size and scale into a
 * viewport clipped to the bounds and a world-to-screen matrix. Setting ZoomLevel applies a
 * precomputed scale, and reading it returns the nearest level. Setting HomePosition or
 * LockPosition recalculates the view, and while locked the viewport is centred on the home
 * coordinate at the home zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BruTile;
using BruTile.Predefined;

using Garvanex.D2D.BruTile;
using Garvanex.Infrastructure.Ui;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using Vector = System.Windows.Vector;

namespace Garvanex.D2D.Maps.GeoMap
{
	public class GeoMapData : MapData
	{
		public static readonly int MaxZoomLevel;
		public static readonly int MinZoomLevel;
		public static readonly Vector[] Scales;

		public static readonly ITileSchema TileSchema;

		protected GeoPosition _homePosition;
		protected bool _lockPosition;

		static GeoMapData()
		{
			MaxZoomLevel = 20;
			MinZoomLevel = 0;

			TileSchema = new GlobalSphericalMercator(YAxis.TMS, 18, null);

			// The OsmData extent serves as both bounds and client size, so with a starting scale
			// of 1 Calculate keeps scale 1 and a viewport equal to the extent; this base scale
			// multiplies every level's factor below.
			var extent = OsmData.TileSchema.Extent;
			var viewRect = new Rect(
				new Point(extent.MinX, extent.MinY),
				new Size(extent.Width, extent.Height));

			var clientSize = viewRect.Size;
			var scaleVector = new Vector(1, 1);
			var viewPort = new Rect();
			var viewTransform = new Matrix();

			Calculate(viewRect, clientSize, ref scaleVector, ref viewPort, ref viewTransform);

			var viewData = new ViewData
			{
				Bounds = viewRect,
				ClientSize = clientSize,
				ScaleVector = scaleVector,
				ViewPort = viewPort,
				Transform = viewTransform
			};

			var scale = scaleVector.X;

			var units = OsmData.GetUnits(viewData, OsmData.TileSchema);

			Scales = new Vector[MaxZoomLevel + 1];
			double[] zoomLevels = OsmData.TileSchema.Resolutions.Select(x => x.Value.UnitsPerPixel).ToArray();

			double move = scale;
			for (int i = 0; i < MaxZoomLevel + 1; i++)
			{
				// Levels the schema has resolutions for get units divided by that level's
				// units-per-pixel, times the base scale. Each later level doubles the previous
				// one: with 19 resolutions, levels 19 and 20 get 2x and 4x the level-18 scale.
				if (zoomLevels.Length - 1 < i)
					move = move * 2;
				else
				{
					move = (units / zoomLevels[i]) * scale;
				}

				Scales[i] = new Vector(move, move);
			}
		}

		public GeoMapData()
		{
			var extent = OsmData.TileSchema.Extent;
			// A 1000×1000 client size applies until the real size is set.
			ClientSize = new Size(1000, 1000);
			Bounds = new Rect(new Point(extent.MinX, extent.MinY),
				new Size(extent.Width, extent.Height));
			SlippyMap = new SlippyMap { Rectangle = Bounds };
		}

		protected GeoMapData(GeoMapData other) : base(other)
		{
			SlippyMap = (SlippyMap)other.SlippyMap.Clone();

			if (other.Attribution != null) Attribution = (Attribution)other.Attribution.Clone();

			_lockPosition = other._lockPosition;
			_homePosition = other._homePosition;
		}

		public Attribution Attribution { get; set; }

		public GeoCoordinate CenterCoordinate
		{
			get
			{
				var coordinate = Center.PointToGeoCoordinate(Bounds);
				return coordinate;
			}
			set
			{
				var point = value.GeoCoordinateToPoint(Bounds);
				Center = point;
			}
		}

		public GeoPosition HomePosition
		{
			get => _homePosition;
			set
			{
				_homePosition = value;
				Calculate();
			}
		}

		public bool LockPosition
		{
			get => _lockPosition;
			set
			{
				_lockPosition = value;
				Calculate();
			}
		}

		public SlippyMap SlippyMap { get; private set; }

		public int ZoomLevel
		{
			// No level is stored, so a ScaleVector set by other means reads back as the closest
			// precomputed level.
			get => GetBestZoomLevel(this);
			set
			{
				// Out-of-range values are clamped, so 25 selects level 20 and -3 selects level 0.
				if (value < MinZoomLevel) value = MinZoomLevel;

				if (value > MaxZoomLevel) value = MaxZoomLevel;

				ScaleVector = Scales[value];
			}
		}

		public override object Clone()
		{
			// Do not clone commands
			var map = new GeoMapData(this);
			return map;
		}

		public override IEnumerable<MapItem> GetAllItems()
		{
			// Items come out in a fixed order: slippy map first, then the map items, then the
			// attribution.
			if (SlippyMap != null) yield return SlippyMap;

			foreach (var item in Items) yield return item;

			if (Attribution != null) yield return Attribution;
		}

		public static int GetBestZoomLevel(GeoMapData data)
		{
			var level = -1;
			var mini = double.MaxValue;
			for (var i = 0; i < Scales.Length; i++)
			{
				var v = Scales[i];
				var v1 = Math.Abs(data.ScaleVector.X - v.X);
				// Only the X scale is compared. Because equal distances do not skip, a tie goes to
				// the higher level, and -1 is returned only if Scales is empty.
				if (mini < v1) continue;

				mini = v1;
				level = i;
			}
			return level;
		}

		public override IUiProperties GetUiProperties(object context)
		{
			var uiProperties = new MapUiProperties(this);
			return uiProperties;
		}

		protected override void Calculate()
		{
			// The fields are passed by ref, so the static routine updates this instance's scale,
			// viewport and transform in place.
			Calculate(_bounds, _clientSize, ref _scaleVector, ref _viewPort, ref _transform, _lockPosition,
				_homePosition);
		}

		private static void Calculate(Rect bounds, Size clientSize, ref Vector scaleVector, ref Rect viewPort, ref Matrix transform,
			bool lockPosition = false, GeoPosition home = default(GeoPosition))
		{
			if (lockPosition)
			{
				var point = home.Coordinate.GeoCoordinateToPoint(bounds);
				// Centres the viewport on the home point using the viewport size from the previous
				// call; once the new size is computed further down, it is centred again.
				viewPort.Location = new Point(point.X - viewPort.Width / 2,
					point.Y - viewPort.Height / 2);
				// The cast drops any fractional part of the home zoom.
				scaleVector = Scales[(int)home.Zoom];
			}

			// With a zero client size or scale, the viewport size and transform stay as they were,
			// apart from the locked changes above.
			if (clientSize.Width.Equals(0) || clientSize.Height.Equals(0)) return;

			if (scaleVector.X.Equals(0) || scaleVector.Y.Equals(0)) return;

			// A client 1000 px wide at scale 0.5 gives a viewport 2000 units wide, which is then
			// capped at the bounds width.
			viewPort.Width = clientSize.Width / scaleVector.X;
			viewPort.Height = clientSize.Height / scaleVector.Y;

			if (viewPort.Width > bounds.Width) viewPort.Width = bounds.Width;

			if (viewPort.Height > bounds.Height) viewPort.Height = bounds.Height;

			if (lockPosition)
			{
				var homePoint = home.Coordinate.GeoCoordinateToPoint(bounds);
				viewPort.Location = new Point(homePoint.X - viewPort.Width / 2,
					homePoint.Y - viewPort.Height / 2);
			}

			// The right and bottom edges are clamped first and the left and top edges last, so a
			// viewport as large as the bounds is pinned to the bounds origin.
			if (viewPort.X > bounds.Right - viewPort.Width) viewPort.X = bounds.Right - viewPort.Width;

			if (viewPort.Y > bounds.Bottom - viewPort.Height) viewPort.Y = bounds.Bottom - viewPort.Height;

			if (viewPort.X < bounds.X) viewPort.X = bounds.X;

			if (viewPort.Y < bounds.Y) viewPort.Y = bounds.Y;

			// A map smaller than the client is centred by half the spare pixels. Bounds 1000 wide
			// at scale 0.5 is 500 px, so an 800 px client gets a 150 px offset.
			var centringCorrection = new Vector(
				clientSize.Width > bounds.Width * scaleVector.X
					? (clientSize.Width - bounds.Width * scaleVector.X) / 2
					: 0,
				clientSize.Height > bounds.Height * scaleVector.Y
					? (clientSize.Height - bounds.Height * scaleVector.Y) / 2
					: 0);

			// The matrix maps a world point p to (p - viewport origin) * scale + centring offset.
			transform = Matrix.Identity;
			transform.Scale(scaleVector.X, scaleVector.Y);
			transform.Translate(-viewPort.X * scaleVector.X + centringCorrection.X,
				-viewPort.Y * scaleVector.Y + centringCorrection.Y);
		}

		/// <summary>
		/// Only carries the view values passed to OsmData.GetUnits in the static constructor.
		/// Compute returns no scene, and Clone returns a boxed copy of the struct.
		/// </summary>
		private struct ViewData : ISceneData, ICloneable
		{
			public Rect Bounds { get; set; }
			public Size ClientSize { get; set; }
			public Vector ScaleVector { get; set; }
			public Rect ViewPort { get; set; }
			public Matrix Transform { get; set; }

			public IScene Compute(TimeSpan renderTime)
			{
				return null;
			}

			public object Clone()
			{
				return this;
			}
		}
	}
}
