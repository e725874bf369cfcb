/*
 * Draws a UserButton. On the Items layer it draws its bitmap centered on the item's screen point
 * and a title below it. On the Handles layer it draws a ring while the button is selected or
 * hovered. Other layers draw nothing.
 */
using System.Windows;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;

using Garvanex.Infrastructure.Utililities;

namespace Garvanex.D2D.Maps
{
	using Ellipse = SharpDX.Direct2D1.Ellipse;
	public class UserButtonRenderer : MapItemRenderer
	{
		public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
		{
			switch (enumLayer.LayerType)
			{
				case MapLayer.MapLayerType.Items:
					DrawItem( renderTarget, scene, (UserButton)sceneItem, resources );
					break;
				case MapLayer.MapLayerType.Handles:
					DrawHandles(renderTarget, scene, (UserButton)sceneItem, resources);
					break;
				default:
					return;
			}
		}

		private void DrawItem(RenderTarget renderTarget, IScene scene, UserButton item, MapResources resources)
		{
			// A missing bitmap skips only the image; the title is still drawn.
			var bitmap = resources.Bitmaps.GetValueOrDefault(GetRenderBitmapId(item, resources));
			if (bitmap != null)
			{
				var p = scene.Matrix.Transform(new Point(item.X, item.Y)) +
						new Vector(-bitmap.Size.Width / 2, -bitmap.Size.Height / 2);
				renderTarget.Transform = Matrix3x2.Translation(p.ToVector2());
				renderTarget.DrawBitmap(bitmap, 1.0f, BitmapInterpolationMode.Linear);
			}

		    // Null, empty and whitespace titles are all skipped. The text box is 200 wide starting
		    // at x -100 and begins 10 below the icon's lower edge, at y 26 for a 32-high icon.
		    if (!item.IsTitleVisible || string.IsNullOrWhiteSpace(item.Title)) return;
			using ( var brush = CreateItemTitleBrush( renderTarget, item, resources ) )
			{
				var textFormat = resources.MapItemTitleFormat;

				renderTarget.Transform = Matrix3x2.Translation( scene.Matrix.Transform( new Point( item.X, item.Y ) ).ToVector2() );
				renderTarget.DrawText( item.Title, textFormat, new RectangleF( -100, (float)(item.IconSize.Height / 2 + 10), 200, 60 ), brush );
			}
		}

		private void DrawHandles(RenderTarget renderTarget, IScene scene, UserButton item, MapResources resources)
		{
			if (!((item.Status).HasFlag(ItemStatuses.Selected) || (item.Status).HasFlag(ItemStatuses.MouseOver))) return;

			// The ring radius is half the icon diagonal plus 5 screen pixels, drawn 3 wide. The
			// translation-only transform keeps zoom from scaling it.
			var radius = new Vector(item.IconSize.Width, item.IconSize.Height).Length / 2 + 5;
			var delta = scene.Matrix.Transform(new Point(item.X, item.Y));
			renderTarget.Transform = Matrix3x2.Translation(delta.ToVector2());

			var brush = GetHandleBrush(item.Status, resources);
			renderTarget.DrawEllipse(new Ellipse(new Vector2(0, 0), (float)radius, (float)radius), brush, 3);
		}
	}
}
