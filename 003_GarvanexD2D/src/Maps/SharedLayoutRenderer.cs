/*
 * Draws a SharedLayout item on two layers. Items gets its bitmap centered on the item's screen
 * point plus an optional title below it. Handles gets a ring when the item is selected or under
 * the mouse. Other layers draw nothing.
 */
using System.Collections.Generic;
using System.Windows;
using SharpDX;
using SharpDX.DirectWrite;
using SharpDX.Direct2D1;
using SharpDX.WIC;

using Garvanex.Infrastructure.Utililities;

namespace Garvanex.D2D.Maps
{
	using Ellipse = SharpDX.Direct2D1.Ellipse;
	public class SharedLayoutRenderer : MapItemRenderer
	{
		public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
		{
			switch (enumLayer.LayerType)
			{
				case MapLayer.MapLayerType.Items:
					// The casts throw InvalidCastException if the item is not a SharedLayout.
					DrawItem( renderTarget, scene, (SharedLayout)sceneItem, resources );
					break;
				case MapLayer.MapLayerType.Handles:
					DrawHandles(renderTarget, scene, (SharedLayout)sceneItem, resources);
					break;
				default:
					return;
			}
		}

		private void DrawItem( RenderTarget renderTarget, IScene scene, SharedLayout item, MapResources resources )
		{
			// The bitmap key comes from GetRenderBitmapId; when no bitmap is stored under that
			// key, only the title is drawn.
			var bitmap = resources.Bitmaps.GetValueOrDefault( GetRenderBitmapId( item, resources ) );
			if (bitmap != null)
			{
				var p = scene.Matrix.Transform( new Point( item.X, item.Y ) ) + new Vector(-bitmap.Size.Width / 2, -bitmap.Size.Height / 2);
				renderTarget.Transform = Matrix3x2.Translation( p.ToVector2() );
				renderTarget.DrawBitmap( bitmap, 1.0f, BitmapInterpolationMode.Linear );
			}

			// Only a null title is skipped. The text box spans x -100 to 100 around the center and
			// begins half the icon height plus 10 below it, for example at 26 for a 32-high icon.
			if (!item.IsTitleVisible || item.Title == null) return;
			using ( var brush = CreateItemTitleBrush( renderTarget, item, resources ) )
			{
				var textFormat = resources.MapItemTitleFormat;

				renderTarget.Transform = Matrix3x2.Translation( scene.Matrix.Transform( new Point( item.X, item.Y ) ).ToVector2() );
				renderTarget.DrawText( item.Title, textFormat, new RectangleF( -100, (float)(item.IconSize.Height / 2 + 10), 200, 60 ), brush );
			}
		}

		private void DrawHandles( RenderTarget renderTarget, IScene scene, SharedLayout item, MapResources resources)
		{
			if (!( ( item.Status ).HasFlag( ItemStatuses.Selected ) || ( item.Status ).HasFlag( ItemStatuses.MouseOver ) )) return;

			// The radius is half the icon diagonal plus 5, in screen pixels because the transform
			// only translates: about 27.6 for a 32 by 32 icon.
			var radius = new Vector( item.IconSize.Width, item.IconSize.Height ).Length / 2 + 5;
			var delta = scene.Matrix.Transform( new Point( item.X, item.Y ) );
			renderTarget.Transform = Matrix3x2.Translation( delta.ToVector2() );

			var brush = GetHandleBrush( item.Status, resources );
			renderTarget.DrawEllipse( new Ellipse( new Vector2( 0, 0 ), (float)radius, (float)radius ), brush, 3 );
		}
	}
}
