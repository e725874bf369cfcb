/*
 * Draws a Camera scene item in three passes chosen by map layer: a filled view sector on the
 * Sectors layer, the icon bitmap and title on the Items layer, and editing handles on the Handles
 * layer. Each pass sets renderTarget.Transform itself before drawing, so no pass relies on the
 * transform another pass left behind. The sector is built in world units and scaled by the scene
 * matrix. The icon, title and handles are placed at the camera's scene-transformed position and
 * drawn at unscaled pixel sizes.
 */
namespace Garvanex.D2D.Maps
{
    using System.Collections.Generic;

    using Garvanex.D2D.Maps.GeoMap;
    using Garvanex.Infrastructure.Extensions;
    using Garvanex.Infrastructure.Utililities;

    using SharpDX;
    using SharpDX.Direct2D1;

    using DictionaryExtensions = Garvanex.Infrastructure.Utililities.DictionaryExtensions;
    using FigureBegin = SharpDX.Direct2D1.FigureBegin;
    using FigureEnd = SharpDX.Direct2D1.FigureEnd;
    using Point = System.Windows.Point;
    using Vector = System.Windows.Vector;

    /// <summary>The camera renderer.</summary>
    public class CameraRenderer : MapItemRenderer
    {
        /// <summary>The render.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="sceneItem">The scene item.</param>
        /// <param name="enumLayer">The enum layer.</param>
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            // Any other layer type draws nothing for a camera, and the item is cast to Camera
            // without a type check.
            switch (enumLayer.LayerType)
            {
                case MapLayer.MapLayerType.Sectors:
                    this.DrawSector(renderTarget, scene, (Camera)sceneItem, resources);
                    break;
                case MapLayer.MapLayerType.Items:
                    this.DrawItem(renderTarget, scene, (Camera)sceneItem, resources);
                    break;
                case MapLayer.MapLayerType.Handles:
                    this.DrawHandles(renderTarget, scene, (Camera)sceneItem, resources);
                    break;
            }
        }

        /// <summary>The draw item.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="sceneData">The scene data.</param>
        /// <param name="item">The item.</param>
        /// <param name="resources">The resources.</param>
        private void DrawSector(RenderTarget renderTarget, IScene sceneData, Camera item, MapResources resources)
        {
            // A hidden sector is skipped here, but the icon and handles still render on their own
            // layers.
            if (!item.IsSectorVisible)
            {
                return;
            }

            // View angles beyond ±360 degrees are reduced with %, which keeps the sign: 400
            // becomes 40 and -400 becomes -40. Exactly 360 or -360 passes through unchanged.
            var sectorAngle = Helpers.ConvertToRadian(
                ((float)item.ViewAngle > 360 || (float)item.ViewAngle < -360) ? (float)item.ViewAngle % 360 : (float)item.ViewAngle);
            var rotationMatrix = Matrix3x2.Rotation(sectorAngle);

            // The sector is built in a local frame with its apex at the origin. One edge runs
            // along +X at the radius length, and the other edge ends at p3, which is p1 rotated by
            // the view angle.
            var center = new Vector2(0, 0);
            var r = item.RadiusVector;     
            var p1 = new Vector2((float)r.Length, 0);
            var p2 = center;
            var p3 = Matrix3x2.TransformPoint(rotationMatrix, p1);

            using (var factory = renderTarget.Factory)
            using (var cameraItemGeometry = new PathGeometry(factory))
            {
                using (var geomertySink = cameraItemGeometry.Open())
                {
                    geomertySink.BeginFigure(center, FigureBegin.Filled);

                    geomertySink.AddLine(p1);
                    // Arcs of 180 degrees or more need ArcSize.Large, otherwise Direct2D takes the
                    // short way from p1 to p3. The sweep direction reverses only at 360 degrees or
                    // more.
                    geomertySink.AddArc(
                        new ArcSegment
                            {
                                Point = p3,
                                Size = new Size2F((float)item.RadiusVector.Length, (float)item.RadiusVector.Length),
                                RotationAngle = 0,
                                ArcSize =
                                    sectorAngle >= Helpers.ConvertToRadian(180)
                                        ? ArcSize.Large
                                        : ArcSize.Small,
                                SweepDirection =
                                    sectorAngle >= Helpers.ConvertToRadian(360)
                                        ? SweepDirection.CounterClockwise
                                        : SweepDirection.Clockwise
                            });

                    geomertySink.AddLine(p2);
                    geomertySink.EndFigure(FigureEnd.Closed);

                    // The sink is closed before the geometry is filled, because Direct2D can only
                    // draw a path geometry once its sink is closed.
                    geomertySink.Close();

                    // A set WarnEndTime switches the fill to the warning brush.
                    var brush = item.WarnEndTime != null
                                    ? resources.CameraSectorWarnBrush
                                    : resources.CameraSectorNormalBrush;

                    var matrix = System.Windows.Media.Matrix.Identity;
                    // The rotation is in degrees, and turning by Angle - ViewAngle/2 - 90 centres
                    // the sector on Angle - 90. For Angle 90 and ViewAngle 60 the matrix turns by
                    // -30, so the sector spans -30 to +30 degrees around the local X axis.
                    matrix.Rotate(item.Angle - item.ViewAngle / 2d - 90d);
                    matrix.Translate(item.Location.X, item.Location.Y);

                    // The item's world placement is applied first and the scene matrix last, so
                    // pan and zoom scale the sector together with the map.
                    var transform = matrix * sceneData.Matrix;
                    var matrix3X2 = Helpers.ToMatrix3X2(transform);
                    renderTarget.Transform = matrix3X2;
                    renderTarget.FillGeometry(cameraItemGeometry, brush);
                }
            }
        }

        /// <summary>The draw item.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="item">The item.</param>
        /// <param name="resources">The resources.</param>
        private void DrawItem(RenderTarget renderTarget, IScene scene, Camera item, MapResources resources)
        {
            // With no bitmap for the item, the icon is skipped but the title below is still drawn.
            var bitmap = DictionaryExtensions.GetValueOrDefault(resources.Bitmaps, GetRenderBitmapId(item, resources));
            if (bitmap != null)
            {
                // The icon turns by Angle - 90 only when it is rotatable, so Angle 90 gives no
                // turn. C# % keeps the sign, so negative angles give negative radians.
                double angle = item.IsIconRotatable
                           ? Infrastructure.MathUtils.Trigonometry.ConvertToRadian((item.Angle - 90) % 360)
                           : 0;

                // Rotating about the bitmap's own centre lets the icon turn without moving.
                var matrix = Matrix3x2.Rotation(
                    (float)angle, new Vector2(bitmap.Size.Width / 2.0f, bitmap.Size.Height / 2.0f));
                // The scene position is shifted by half the bitmap size, so the bitmap's centre
                // rather than its corner sits on the camera's screen point. The icon is not scaled
                // with zoom.
                var point = Helpers.ToVector2(
                    scene.Matrix.Transform(new Point(item.X, item.Y))
                    + new Vector(-bitmap.Size.Width / 2.0f, -bitmap.Size.Height / 2.0f));

                // Adding the translation after the rotation is built places the rotated bitmap at
                // that screen point.
                matrix.TranslationVector += point;

                renderTarget.Transform = matrix;
                renderTarget.DrawBitmap(bitmap, 1, BitmapInterpolationMode.Linear);
            }

            if (item.IsTitleVisible && item.Title != null)
            {
                // The title brush is created for each draw and disposed once the text is drawn.
                using (var brush = CreateItemTitleBrush(renderTarget, item, resources))
                {
                    var textFormat = resources.MapItemTitleFormat;

                    var point = scene.Matrix.Transform(new Point(item.X, item.Y));
                    var translation = Matrix3x2.Translation(Helpers.ToVector2(point));

                    // Only a translation is set, so the text stays horizontal and unscaled
                    // whatever the icon rotation or zoom.
                    renderTarget.Transform = translation;

                    // The layout box is 200 wide and centred on the camera, from -100 to 100. It
                    // starts 10 pixels below half the icon height, so the title sits under the
                    // icon.
                    renderTarget.DrawText(
                        item.Title,
                        textFormat,
                           new RectangleF(-100, (float)(item.IconSize.Height / 2 + 10), 200, 60),
                        brush);
                }
            }
        }

        private void DrawHandles(RenderTarget renderTarget, IScene scene, Camera item, MapResources resources)
        {
            // Handles appear only for a selected or hovered camera.
            if (!item.Status.HasAnyFlag(ItemStatuses.Selected | ItemStatuses.MouseOver))
            {
                return;
            }

            // This uses the same heading convention as the icon: Angle - 90, in radians.
            float angle = Helpers.ConvertToRadian(((float)item.Angle - 90) % 360);
            float sectorAngle =
                Helpers.ConvertToRadian(
                    item.ViewAngle > 360 || item.ViewAngle < -360 ? (float)item.ViewAngle % 360 : (float)item.ViewAngle);
            // The ring radius is half the icon diagonal plus 5. For example, a 32 by 32 icon gives
            // about 22.6 + 5 = 27.6 pixels.
            var handleOffset = new Vector(item.IconSize.Width, item.IconSize.Height).Length / 2 + 5;

            var center = new Vector2(0, 0);
            // Handle points are in screen pixels, because the world radius is multiplied by the
            // scene's X scale. p1 extends the radius by 8 and p2 by 12, so those points sit just
            // outside the sector edge, while p3 lies exactly at the radius.
            var p1 = new Vector2((float)(item.RadiusVector.Length * Helpers.ScaleVector(scene.Matrix).X + 8), 0);
            var p2 = new Vector2((float)(item.RadiusVector.Length * Helpers.ScaleVector(scene.Matrix).X + 12), 0);
            var p3 = new Vector2((float)(item.RadiusVector.Length * Helpers.ScaleVector(scene.Matrix).X), 0);

            var rotationMatrix = Matrix3x2.Rotation(sectorAngle);
            Vector2 cameraCircleCenter = center;
            // Rotating by the view angle moves the extended points onto the sector's second edge.
            // The bisector point uses half that angle.
            Vector2 cameraLineP1 = Matrix3x2.TransformPoint(rotationMatrix, p1);

            Vector2 cameraRRadiusHandlePoint = Matrix3x2.TransformPoint(rotationMatrix, p2);

            var bisectrixMatrix = Matrix3x2.Rotation(sectorAngle / 2);
            Vector2 cameraArrowHandlePoint = Matrix3x2.TransformPoint(bisectrixMatrix, p3);

            var transformMatrix = Matrix3x2.Rotation(angle);
            transformMatrix.TranslationVector += Helpers.ToVector2(
                    scene.Matrix.Transform(new Point(item.X, item.Y)));

            // Points are turned by -sectorAngle/2, then by the heading, then moved to the camera's
            // screen point. The local X axis therefore becomes the sector's first edge and the
            // bisector lines up with the heading, matching the sector drawn in DrawSector.
            renderTarget.Transform = Matrix3x2.Multiply(Matrix3x2.Rotation(-sectorAngle / 2), transformMatrix);

            var brush = GetHandleBrush(item.Status, resources);

            // optimized circle center
            renderTarget.DrawEllipse(
                new Ellipse(new Vector2(0, 0), (float)handleOffset, (float)handleOffset),
                brush,
                3);

            // Edge lines and round handles are drawn only while the camera is Active; otherwise
            // only the ring shows.
            if (item.Status.HasFlag(ItemStatuses.Active))
            {
                // camera line
                renderTarget.DrawLine(center, p1, brush);

                // camera radius
                renderTarget.DrawLine(cameraCircleCenter, cameraLineP1, brush);
                // The first round handle sits at p2 beyond the first edge. The next sits at the
                // rotated p2 beyond the second edge, and the last sits on the bisector at the
                // radius.
                DrawRoundHandle(renderTarget, p2, item.Status, resources);

                DrawRoundHandle(renderTarget, cameraRRadiusHandlePoint, item.Status, resources);

                // camera view angle
                DrawRoundHandle(renderTarget, cameraArrowHandlePoint, item.Status, resources);
            }
        }
    }
}
