/*
 * Draws the map layer by layer, choosing each item's renderer from a static table keyed by the
 * item's type. Every layer except Attribution is clipped to the scene bounds. The Handles layer
 * draws only selected or hovered items and paints active ones last so they sit above the rest; the
 * other listed layers draw every item that accepts the layer.
 */
namespace Garvanex.D2D.Maps
{
    using System;
    using System.Collections.Generic;
    using Garvanex.D2D.Maps.GeoMap;
    using Infrastructure.Utililities;
    using global::SharpDX;
    using global::SharpDX.Direct2D1;

    /// <summary>
    ///     Main renderer class for the map
    /// </summary>
    public class MapRenderer : SceneRenderer<MapResources, Scene, MapLayer>
    {
        /// <summary>
        /// Lookup is by exact runtime type, so a subclass of a listed type has no entry unless it
        /// is added here; the renderer instances are static and shared by every MapRenderer.
        /// </summary>
        private static readonly IDictionary<Type, ISceneItemRenderer> Renderers = new Dictionary<Type, ISceneItemRenderer>
        {
            {typeof (SlippyMap), new SlippyMapRenderer()},
            {typeof (Camera), new CameraRenderer()},
            {typeof (MapLink), new MapLinkRenderer()},
            {typeof (UserButton), new UserButtonRenderer()},
            {typeof (Attribution), new AttributionRenderer()},
            {typeof (SharedLayout), new SharedLayoutRenderer()},
            {typeof (Door), new DoorRenderer()},
        };

        public MapRenderer()
            : base(EnumLayer<MapLayer.MapLayerType, MapLayer>.CreateLayers())
        {
        }

        protected override ISceneItemRenderer GetRenderer(ISceneItem item)
        {
            return Renderers.GetValueOrDefault(item.GetType());
        }

        protected override void OnClearing(RenderingEventArgs<MapResources, Scene> e)
        {
            e.RenderTarget.Clear(e.Resources.BackColor);
        }

        protected override void OnLayerRendering(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            // Attribution is left unclipped so it can draw outside the scene bounds; each pushed
            // clip is popped after the layer is drawn.
            RectangleF? clip = e.Layer.LayerType != MapLayer.MapLayerType.Attribution ? e.Scene.Bounds.ToRectangleF() : (RectangleF?) null;

            if (clip != null)
            {
                e.RenderTarget.PushAxisAlignedClip(clip.Value, AntialiasMode.PerPrimitive);
            }

            // Layer types not listed here draw nothing, though their clip is still pushed and
            // popped.
            switch (e.Layer.LayerType)
            {
                case MapLayer.MapLayerType.SlippyMap:
                case MapLayer.MapLayerType.Sectors:
                case MapLayer.MapLayerType.Items:
                case MapLayer.MapLayerType.Attribution:
                    RenderLayer(e);
                    break;

                case MapLayer.MapLayerType.Handles:
                    RenderHandles(e);
                    break;
            }

            if (clip != null)
            {
                e.RenderTarget.PopAxisAlignedClip();
            }
        }

        protected override void OnRendering(RenderingEventArgs<MapResources, Scene> e)
        {
            e.RenderTarget.Clear(e.Resources.BackColor);
            base.OnRendering(e);
        }

        private void RenderHandles(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            // Active items are collected and drawn in a second pass so they overlay the other
            // selected or hovered items.
            var activeItems = new List<ISceneItem>();

            // Selected or MouseOver
            foreach (ISceneItem item in e.Scene.Items)
            {
                if (item.IsDrawableOnLayer(e.Layer))
                {
                    // Items that are not ISceneDataItem have no status and are skipped on this
                    // layer.
                    var sdi = item as ISceneDataItem;

                    if (sdi != null)
                    {
                        if (sdi.Status.HasFlag(ItemStatuses.Selected) || sdi.Status.HasFlag(ItemStatuses.MouseOver))
                        {
                            if (sdi.Status.HasFlag(ItemStatuses.Active))
                            {
                                activeItems.Add(item);
                            }
                            else
                            {
                                SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
                            }
                        }
                    }
                }
            }

            foreach (ISceneItem item in activeItems)
            {
                SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
            }
        }

        private void RenderLayer(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            // Items are drawn in scene order, so later items paint over earlier ones.
            foreach (ISceneItem item in e.Scene.Items)
            {
                if (item.IsDrawableOnLayer(e.Layer))
                {
                    SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
                }
            }
        }
    }
}
