/*
 * Draws a Door on two map layers. On Items it draws a door bitmap chosen by DoorState and a lock
 * bitmap chosen by LockState, both recolored while a warning is active, plus an optional title. On
 * Handles it draws a selection ring. Door.EnumerateBitmaps also calls GetRenderBitmapInfo, so the
 * IDs it produces match the keys looked up in resources.Bitmaps.
 */
using System.Collections.Generic;
using System.Windows;

using Clt.DomainResources;

using Garvanex.Infrastructure.Utililities;

using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.WIC;

namespace Garvanex.D2D.Maps
{
    using Ellipse = SharpDX.Direct2D1.Ellipse;
    public class DoorRenderer : MapItemRenderer
    {
        /// <summary>
        /// Keeps the image Id and swaps only the color: Warn uses resources.WarnColor, and every
        /// other state keeps the slot's own color.
        /// </summary>
        public static BitmapInfo GetRenderBitmapInfo( BitmapInfo bitmapInfo, BitmapState state, MapResources resources )
        {
            var color = state == BitmapState.Warn ? resources.WarnColor : 
                            bitmapInfo.Color;

            var result = new BitmapInfo(bitmapInfo.Id, color);
            return result;
        }

        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            switch ( enumLayer.LayerType )
            {
                case MapLayer.MapLayerType.Items:
                    // The casts throw InvalidCastException if the item is not a Door; any other
                    // layer type draws nothing.
                    DrawItem( renderTarget, scene, (Door)sceneItem, resources );
                    break;
                case MapLayer.MapLayerType.Handles:
                    DrawHandles( renderTarget, scene, (Door)sceneItem, resources );
                    break;
                default:
                    return;
            }
        }

        private void DrawHandles( RenderTarget renderTarget, IScene scene, Door item, MapResources resources )
        {
			if (!( ( item.Status ).HasFlag( ItemStatuses.Selected ) || ( item.Status ).HasFlag( ItemStatuses.MouseOver ) )) return;

			// The ring radius is half the icon diagonal plus 5, so a 32 by 32 icon gives about
			// 27.6. The transform only translates to the item's screen point, so zoom does not
			// scale the ring.
			var radius = new Vector( item.IconSize.Width, item.IconSize.Height ).Length / 2 + 5;
			var delta = scene.Matrix.Transform( new Point( item.X, item.Y ) );
			renderTarget.Transform = Matrix3x2.Translation( delta.ToVector2() );

			var brush = GetHandleBrush( item.Status, resources );
			renderTarget.DrawEllipse( new Ellipse( new Vector2( 0, 0 ), (float)radius, (float)radius ), brush, 3 );
		}

		private void DrawItem( RenderTarget renderTarget, IScene scene, Door item, MapResources resources )
        {
            // Any non-null WarnEndTime selects the warn state; the time itself is not compared
            // here.
            var state = item.WarnEndTime != null ? BitmapState.Warn : BitmapState.Default;

            var doorBitmapInfo = item.DoorState == DoorOpenStates.Opened ? item.BitmapInfo2 : 
                                    item.DoorState == DoorOpenStates.Closed ?  item.BitmapInfo1 : 
                                                                                item.BitmapInfo5;

            var doorBitmapId = GetRenderBitmapInfo( doorBitmapInfo, state, resources ).BitmapId;
			var bitmapDoor = resources.Bitmaps.GetValueOrDefault( doorBitmapId );

			if ( bitmapDoor != null )
            {
				// Subtracting half the bitmap size centers the door image on the item's screen
				// point. A bitmap missing from resources is skipped without error.
				var p = scene.Matrix.Transform( new Point( item.X, item.Y ) ) + new Vector(-bitmapDoor.Size.Width / 2, -bitmapDoor.Size.Height / 2);

                renderTarget.Transform = Matrix3x2.Translation( p.ToVector2() );
                renderTarget.DrawBitmap( bitmapDoor, 1f, BitmapInterpolationMode.Linear );
			}

            //lock
            var lockBitmapInfo = item.LockState == DoorLockStates.Locked ? item.BitmapInfo3 :
                                    item.LockState == DoorLockStates.Unlocked ?  item.BitmapInfo4 : item.BitmapInfo6;

            var lockBitmapId = GetRenderBitmapInfo(lockBitmapInfo, state, resources).BitmapId;
            var bitmapLock = resources.Bitmaps.GetValueOrDefault( lockBitmapId );

			if ( bitmapLock != null )
            {
				// The lock's top-left corner sits half a lock width to the right and one and a
				// half lock heights above the center. A 16 by 16 lock at screen point (200, 200)
				// covers x 208 to 224 and y 176 to 192.
				var p = scene.Matrix.Transform( new Point( item.X, item.Y ) ) + new Vector( 0.5 * bitmapLock.Size.Width, -1.5 * bitmapLock.Size.Height );

                renderTarget.Transform = Matrix3x2.Translation( p.ToVector2() );
                renderTarget.DrawBitmap( bitmapLock, 1f, BitmapInterpolationMode.Linear );
            }

			// Only a null title is skipped. The text box is 200 wide, centered on the item, and
			// starts half the icon height plus 10 below it.
			if (!item.IsTitleVisible || item.Title == null) return;
			using ( var brush = CreateItemTitleBrush( renderTarget, item, resources ) )
			{
				var textFormat = resources.MapItemTitleFormat;

				renderTarget.Transform = Matrix3x2.Translation( scene.Matrix.Transform( new Point( item.X, item.Y ) ).ToVector2() );
				renderTarget.DrawText( item.Title, textFormat, new RectangleF( -100, (float)(item.IconSize.Height / 2 + 10), 200, 60 ), brush );
			}
        }
    }
}
