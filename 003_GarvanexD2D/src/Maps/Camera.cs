/*
 * Represents a map camera as an icon with a viewing sector: RadiusVector gives the sector's
 * direction and length from Location, and ViewAngle gives its opening in degrees. Dragging a
 * handle passes a point to SetHandleLoction, which rewrites RadiusVector or ViewAngle.
 * CalculateHandles derives the handle positions from those same values, and GetHandleTypeByPoint
 * tests the mouse against them. Each render pass works on a copy made by Compute through the copy
 * constructor. GetUiData and SetUiData store the state as XML with location and radius relative to
 * the scene size, so a scene of another size restores them proportionally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using Garvanex.Infrastructure;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Infrastructure.MathUtils;
using Garvanex.Infrastructure.Serialization;

using Color = SharpDX.Color;
using Point = System.Windows.Point;

namespace Garvanex.D2D.Maps
{
    public class Camera : MapIconItem, IUiPropertiesProvider, ISceneItem
    {
        #region Property

        /// <summary>
        /// Length of RadiusVector; the RadiusVector setter keeps it in step and the copy
        /// constructor copies it.
        /// </summary>
        protected double _radius;

        private Vector _radiusVector;

        public double Angle { get; protected set; }

        public bool IsIconRotatable { get; set; }

        public bool IsLocationTrackacble { get; set; }

        public bool IsSectorVisible { get; set; }

        public Vector RadiusVector
        {
            get
            {
                return _radiusVector;
            }
            set
            {
                // Derived classes may adjust the vector here before it is stored; the base hook
                // leaves it unchanged.
                CheckRadiusVector(ref value);
                _radiusVector = value;
                // Angle is the vector's atan2 direction in degrees plus 90, so with Y growing
                // downward a vector pointing up, (0, -1), gives -90 + 90 = 0, and one pointing
                // right, (1, 0), gives 90.
                Angle = (float)Trigonometry.ConvertoToDegree(Math.Atan2(_radiusVector.Y, _radiusVector.X)) + 90;
                _radius = _radiusVector.Length;
            }
        }

        /// <summary>
        /// Opening of the sector in degrees, centred on Angle, as CalculateHandles shows.
        /// </summary>
        public double ViewAngle { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Starts selectable, with a visible title and a rotatable icon. Size is taken from
        /// IconSize, which the base constructor has already set to 16 by 16.
        /// </summary>
        public Camera()
        {
            IsSelectable = true;
            IsTitleVisible = true;

            Size = IconSize;
            IsIconRotatable = true;
            DefaultIconId = ImageHelpers.GetId(ImageType.CAMERA);
        }

        /// <summary>
        /// Copies the backing field directly, so the copy skips the RadiusVector setter and its
        /// CheckRadiusVector hook.
        /// </summary>
        public Camera(Camera other)
            : base(other)
        {
            _radiusVector = other._radiusVector;

            Angle = other.Angle;
            _radius = other._radius;
            ViewAngle = other.ViewAngle;
            IsSectorVisible = other.IsSectorVisible;
            IsIconRotatable = other.IsIconRotatable;
        }
        #endregion

        #region Method

        /// <summary>
        /// Cameras take part in the sector, item and handle layers. The cast throws if a layer of
        /// another type is passed.
        /// </summary>
        public bool IsDrawableOnLayer(ILayer layer)
        {
            var layerType = ((MapLayer)layer).LayerType;
            return layerType == MapLayer.MapLayerType.Sectors ||
                layerType == MapLayer.MapLayerType.Items ||
                layerType == MapLayer.MapLayerType.Handles;
        }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// MemberwiseClone gives a shallow copy that, unlike the copy constructor, shares the
        /// original's lazy UI properties object.
        /// </summary>
        public override object Clone()
        {
            return MemberwiseClone();
        }

        #endregion

        #region ISceneItem Members

        /// <summary>
        /// Returns a snapshot copy built by the copy constructor; sceneData and renderTime are not
        /// used.
        /// </summary>
        public override ISceneItem Compute(ISceneData sceneData, TimeSpan renderTime)
        {
            var clone = new Camera(this);
            return clone;
        }

        public override HandleType GetHandleTypeByPoint(ISceneData sceneData, Point point)
        {
            // Handles respond only while the camera is active or selected.
            if (!Status.HasAnyFlag(ItemStatuses.Active | ItemStatuses.Selected))
            {
                return HandleType.None;
            }

            var handles = CalculateHandles(sceneData, this);

            foreach (var handlePair in handles)
            {
                // The 5-pixel hit radius is divided by the horizontal scale M11 so it stays 5
                // screen pixels at any zoom. The first handle in the enumeration whose circle
                // contains the point is returned.
                var circle = new Circle(handlePair.Value, 5 / sceneData.Transform.M11);
                if (circle.ContainsPoint(point))
                {
                    return handlePair.Key;
                }
            }

            return HandleType.None;
        }

        public override bool HitTest(ISceneData sceneData, System.Windows.Point point)
        {
            // The hit area is a circle around Location whose radius is half the icon's diagonal in
            // pixels, about 11.3 for a 16 by 16 icon, converted to scene units through M11.
            var circle = new Circle(Location, new Vector(IconSize.Width, IconSize.Height).Length / 2 / sceneData.Transform.M11);
            var result = circle.ContainsPoint(point);
            return result;
        }

        public override void RespondSceneBoundsChange(Rect oldBounds, Rect newBounds)
        {
            base.RespondSceneBoundsChange(oldBounds, newBounds);
            // Scales the radius vector by the same factor as the scene: old width 100, new width
            // 200 and X 10 give X 20. The assignment goes through the setter, so Angle and _radius
            // follow.
            var x = RadiusVector.X * newBounds.Width / oldBounds.Width;
            var y = RadiusVector.Y * newBounds.Height / oldBounds.Height;
            RadiusVector = new Vector(x, y);
        }

        public override void SetHandleLoction(ISceneData sceneData, HandleType handleType, Point point)
        {
            switch (handleType)
            {
                case HandleType.RadiusAngle:
                    // The radius handle is kept inside the scene bounds before it becomes the new
                    // radius vector, which also sets Angle.
                    point = Helpers.Clamp(point, sceneData.Bounds.TopLeft, sceneData.Bounds.BottomRight);
                    RadiusVector = point - Location;
                    break;

                case HandleType.ViewAngle1:
                    {
                        // The first view handle sits at Angle minus half the view angle.
                        // betweenAngle is the mouse direction measured from Angle. Past 180,
                        // ViewAngle becomes twice the distance: Angle 0 and mouse 330 give (0 -
                        // 330) * 2 = -660, normalized to 60. Between 90 and 180 the sector opens
                        // fully to 360; otherwise it closes to 0.
                        var vector = point - Location;
                        var itemAngle = Helpers.NormalizeAngleDegree(Angle);

                        var mousesAngle = Helpers.NormalizeAngleDegree(
                            (float) Trigonometry.ConvertoToDegree(Math.Atan2(vector.Y, vector.X)) + 90);

                        var betweenAngle = Helpers.NormalizeAngleDegree(mousesAngle - itemAngle);

                        if (betweenAngle > 90 && betweenAngle <= 180)
                        {
                            ViewAngle = 360;
                        }
                        else if (betweenAngle > 180 && betweenAngle <= 360)
                        {
                            ViewAngle = Helpers.NormalizeAngleDegree((itemAngle - mousesAngle) * 2);
                        }
                        else
                        {
                            ViewAngle = 0;
                        }
                    }
                    break;

                case HandleType.ViewAngle2:
                    {
                        // Mirror case for the second handle, at Angle plus half the view angle.
                        // Directions from 0 up to 180 give twice the distance: Angle 0 and mouse
                        // 30 give 60. Directions from 180 up to 270 give a full 360, and the rest
                        // give 0.
                        var vector = point - Location;
                        var itemAngle = Helpers.NormalizeAngleDegree(Angle);

                        var mousesAngle = Helpers.NormalizeAngleDegree(
                            (float) Trigonometry.ConvertoToDegree(Math.Atan2(vector.Y, vector.X)) + 90);

                        var betweenAngle = Helpers.NormalizeAngleDegree(mousesAngle - itemAngle);

                        if (betweenAngle >= 180 && betweenAngle < 270)
                        {
                            ViewAngle = 360;
                        }
                        else if (betweenAngle >= 0 && betweenAngle < 180)
                        {
                            ViewAngle = Helpers.NormalizeAngleDegree((mousesAngle - itemAngle) * 2);
                        }
                        else
                        {
                            ViewAngle = 0;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Hook for derived cameras to constrain a new radius vector before RadiusVector stores it.
        /// </summary>
        protected virtual void CheckRadiusVector(ref Vector vector)
        {
        }

        /// <summary>
        /// MapItem calls this lazily, the first time GetUiProperties is used.
        /// </summary>
        protected override IUiProperties CreateUiProperties()
        {
            return new CameraUiProperties(this);
        }

        protected override Rect GetVisibleBounds(ISceneData sceneData)
        {
            // Visible bounds are a square around X, Y whose half-side equals the radius, with a
            // minimum of 20 so a short sector still has a usable area.
            var size = Math.Max(20, RadiusVector.Length);
            return new Rect(X - size, Y - size, size * 2, size * 2);
        }

        private static IDictionary<HandleType, Point> CalculateHandles(ISceneData sceneData, Camera item)
        {
            // Handle points are built in a local frame where +X is the sector's start edge.
            // ViewAngle1 sits on that edge and ViewAngle2 on the far edge, both 12 screen pixels
            // beyond the radius; RadiusAngle sits mid-sector at the radius.
            var point1 = new Point(item.RadiusVector.Length + 12 / sceneData.Transform.M11, 0);
            var point2 = new Point(item.RadiusVector.Length, 0);

            var matrix = Matrix.Identity;
            matrix.Rotate(item.ViewAngle);

            var point3 = matrix.Transform(point1);

            var matrix1 = Matrix.Identity;
            matrix1.Rotate(item.ViewAngle / 2);

            var point4 = matrix1.Transform(point2);

            var matrixAngle = Matrix.Identity;
            // Rotating by Angle - 90 - ViewAngle / 2 turns the sector's middle onto Angle, undoing
            // the 90 added to the atan2 direction.
            matrixAngle.Rotate(item.Angle - 90 - item.ViewAngle / 2);

            var matrixOffset = Matrix.Identity;
            matrixOffset.Translate(item.Location.X, item.Location.Y);

            // With WPF's row-vector convention this applies the rotation first and the translation
            // second, placing the points around Location.
            var matrixTransform = Matrix.Multiply(matrixAngle, matrixOffset);

            return new Dictionary<HandleType, Point>
            {
                { HandleType.RadiusAngle, matrixTransform.Transform(point4) },
                { HandleType.ViewAngle1, matrixTransform.Transform(point1) },
                { HandleType.ViewAngle2, matrixTransform.Transform(point3) }
            };
        }
        protected virtual string GetUiData(MapData scene)
        {
            // Location and radius are saved relative to scene.Size. Colors are saved as HTML
            // strings, or as null when unset.
            var uiData = new CameraUiData
            {
                RelativeLocation =
                    HelpersD2D.ToPointF(HelpersD2D.ToRelative(Location, scene.Size)),
                RelativeRadiusPoint =
                    HelpersD2D.ToPointF(HelpersD2D.ToRelative(RadiusVector, scene.Size)),
                ViewAngle = (float)ViewAngle,
                IsSectorVisible = IsSectorVisible,
                IconId = IconId,
                IconColor = IconColor.HasValue
                    ? ColorTranslator.ToHtml(IconColor.Value.ToColor())
                    : null,
                TitleColor = TitleColor.HasValue
                   ? ColorTranslator.ToHtml(TitleColor.Value.ToColor())
                   : null,
                IsIconRotatable = IsIconRotatable
            };

            string result = uiData.SerializeXml();

            return result;
        }
        protected virtual bool SetUiData(MapData scene, string xml)
        {
            CameraUiData uiData;
            // On a failed parse nothing is changed and false is returned.
            if (xml.TryDeserializeXml(out uiData))
            {
                Location = HelpersD2D.ToAbsolute(uiData.RelativeLocation.ToPoint(), scene.Size);
                RadiusVector = HelpersD2D.ToAbsolute(uiData.RelativeRadiusPoint.ToVector(), scene.Size);
                ViewAngle = uiData.ViewAngle;
                IsSectorVisible = uiData.IsSectorVisible;
                IconId = uiData.IconId;

                // A color string that fails to parse is ignored, leaving the previous color in
                // place.
                try
                {
                    IconColor = string.IsNullOrWhiteSpace(uiData.IconColor)
                        ? (Color?)null
                        : ColorTranslator.FromHtml(uiData.IconColor).ToColor();
                }
                catch
                {
                }

                try
                {
                    TitleColor = string.IsNullOrWhiteSpace(uiData.TitleColor)
                        ? (Color?)null
                        : ColorTranslator.FromHtml(uiData.TitleColor).ToColor();
                }
                catch
                {
                }

                // When the XML lacks the rotatable flag, the icon is rotatable only if no IconId
                // was stored.
                IsIconRotatable = uiData.IsIconRotatable.HasValue
                    ? uiData.IsIconRotatable.GetValueOrDefault()
                    : IconId == null;

                return true;
            }

            return false;
        }
        #endregion
    }
}
