/*
 * Draws the slippy map tile by tile in screen pixels. For each placeholder it clips to the
 * placeholder's pixel-snapped screen rectangle and paints a placeholder fill. It then draws either
 * the cached bitmap for that tile or substitutes from coarser and finer levels found by GetTiles.
 * After the pass, the indices of all drawn images go to resources.CleanupTiles in one call.
 */
namespace Garvanex.D2D.Maps.GeoMap
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Garvanex.D2D.BruTile;
    using Garvanex.Infrastructure.Extensions;

    using global::BruTile;

    using SharpDX;
    using SharpDX.Direct2D1;

    /// <summary>The slippy map renderer.</summary>
    public class SlippyMapRenderer : MapItemRenderer
    {
        /// <summary>The render.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="sceneItem">The scene item.</param>
        /// <param name="enumLayer">The enum layer.</param>
        public override void Render(RenderTarget renderTarget, MapResources resources, IScene scene, ISceneItem sceneItem, MapLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case MapLayer.MapLayerType.SlippyMap:
                    this.DrawSlippyMap(renderTarget, scene, (SlippyMap)sceneItem, resources);
                    break;
            }
        }

        /// <summary>The draw slippy map.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="scene">The scene data.</param>
        /// <param name="slippyMap">The slippy map.</param>
        /// <param name="resources">The resources.</param>
        private void DrawSlippyMap(
            SharpDX.Direct2D1.RenderTarget renderTarget, 
            IScene scene, 
             SlippyMap slippyMap,
             MapResources resources)
        {
            // Tile rects are transformed by the scene matrix in code, so the render target uses
            // the identity.
            renderTarget.Transform = Matrix3x2.Identity;

            var cleanUps = new List<TileIndex>();
            foreach (var tile in slippyMap.Tiles)
            {
                var p1 = scene.Matrix.Transform(tile.Rect.TopLeft);
                var p2 = scene.Matrix.Transform(tile.Rect.BottomRight);
                
                var rect = new System.Windows.Rect(p1, p2);
                // Snapping to whole pixels keeps neighbouring tiles from leaving seams between
                // them.
                var rect1 = Helpers.ToRectangleF(Helpers.SnapToPixels(rect));

                // The clip cuts substitute tiles, which can be larger than this slot, down to the
                // placeholder's area. Every push here is paired with the pop after the inner loop.
                renderTarget.PushAxisAlignedClip(
                             rect1, 
                             AntialiasMode.Aliased);

                // The placeholder fill shows wherever no image covers the slot.
                renderTarget.FillRectangle(rect1, resources.TilePlaceHolderBrush);

                var renderedTiles = GetTiles(renderTarget, scene, slippyMap, resources, tile);

                foreach (var tileToRender in renderedTiles)
                {
                    var tp1 = scene.Matrix.Transform(tileToRender.Rect.TopLeft);
                    var tp2 = scene.Matrix.Transform(tileToRender.Rect.BottomRight);

                    var trect = new System.Windows.Rect(tp1, tp2);
                    var trect1 = Helpers.ToRectangleF(Helpers.SnapToPixels(trect));

                    // Nearest-neighbour sampling with pixel-snapped rects keeps tile edges sharp.
                    renderTarget.DrawBitmap(
                        tileToRender.Image,
                        trect1,
                        1,
                        BitmapInterpolationMode.NearestNeighbor);
                    // The index of each drawn image is recorded, including substitute tiles.
                    cleanUps.Add(tileToRender.Index);
                }

                renderTarget.PopAxisAlignedClip();
            }

            resources.CleanupTiles(cleanUps);
        }

        /// <summary>The get tile.</summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="scene">The scene data.</param>
        /// <param name="slippyMap">The slippy map.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="tile">The tile placeholder.</param>
        /// <returns>The tiles to render.</returns>
        private static IList<TilePlaceholder> GetTiles(
            RenderTarget renderTarget, 
            IScene scene, 
            SlippyMap slippyMap,
            MapResources resources, 
            TilePlaceholder tile)
        {
            var tilesToRender = new List<TilePlaceholder>();

            // The tile's own image is tried first, and when it is found no substitute search runs.
            tile.Image = resources.GetTile(tile.Index, renderTarget);

            if (tile.Image != null)
            {
                tilesToRender.Add(tile);
            }
            else
            {
                var unitsPerPixel = tile.UnitsPerPixel;

                var level = 0;

                IList<TilePlaceholder> tiles;
                // The coarse search snaps the current resolution to a level on each pass, queries
                // that level's tiles covering this slot, and then doubles units per pixel. The
                // first pass snaps to the tile's own resolution, so its own level is queried once
                // more before any coarser one. The search stops at the first level with any cached
                // tile, keeping every hit there, or when the snapped level is "0", which is never
                // queried.
                while (true)
                {
                    var snappedLevel = Utilities.GetNearestLevel(OsmData.TileSchema.Resolutions, unitsPerPixel);

                    if (snappedLevel == "0")
                    {
                        break;
                    }

                    unitsPerPixel = unitsPerPixel * 2;
                    tiles = SlippyMap.GetTiles(tile, scene.Bounds, snappedLevel);

                    bool got = false;

                    for (var i = 0; i < tiles.Count; i++)
                    {
                        var nextTile = tiles[i];

                        nextTile.Image = resources.GetTile(nextTile.Index, renderTarget);

                        if (nextTile.Image != null)
                        {
                            tilesToRender.Add(nextTile);
                            got = true;
                        }
                    }

                    if (got)
                    {
                        break;
                    }

                    level++;
                }

                unitsPerPixel = tile.UnitsPerPixel;

                int i1 = 0;
                // The fine search runs even when the coarse pass found tiles, and its results are
                // added later, so they are drawn on top. Like the coarse pass, its first query is
                // at the tile's own level. It halves units per pixel on each pass and stops at the
                // first level with hits, at level "18" without querying it, or after three passes
                // with no hits.
                while (true)
                {
                    var snappedLevel = Utilities.GetNearestLevel(OsmData.TileSchema.Resolutions, unitsPerPixel);
                    if (snappedLevel == "18")
                    {
                        break;
                    }

                    unitsPerPixel = unitsPerPixel / 2;

                    var  got = false;

                    tiles = SlippyMap.GetTiles(tile, scene.Bounds, snappedLevel);

                    for (var i = 0; i < tiles.Count; i++)
                    {
                        var nextTile = tiles[i];

                        nextTile.Image = resources.GetTile(nextTile.Index, renderTarget);

                        if (nextTile.Image != null)
                        {
                            tilesToRender.Add(nextTile);
                            got = true;
                        }
                    }

                    if (got)
                    {
                        break;
                    }

                    i1++;
                    if (i1 > 2)
                    {
                        break;
                    }
                }
            }

            // An empty list means nothing was found, so only the placeholder fill shows for this
            // slot.
            return tilesToRender;
        }
    }
}
