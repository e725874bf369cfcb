/*
 * Draws map scenes layer by layer, with one layer per MapLayer.MapLayerType value. Each item is
 * handed to a renderer chosen from a static table by the item's exact runtime type. Layers other
 * than Attribution and DebugInfo are clipped to the scene bounds. The Handles layer draws only
 * selected or hovered items and paints the active ones last. Every other layer draws each item
 * that reports itself drawable there.
 */
using System;
using System.Collections.Generic;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.D2D.Maps.ImageMap
{
    /// <summary>
    /// Represents a renderer for map scenes.
    /// </summary>
    public class MapRenderer : SceneRenderer<MapResources, Scene, MapLayer>
    {
        /// <summary>
        /// Shared by all renderer instances. Keys are exact types, so a subclass of a listed type
        /// finds no entry.
        /// </summary>
        private static readonly IDictionary<Type, ISceneItemRenderer> Renderers = new Dictionary
            <Type, ISceneItemRenderer>
            {
                {typeof (Background), new BackgroundRenderer()},
                {typeof (Camera), new CameraRenderer()},
                {typeof (MapLink), new MapLinkRenderer()},
                {typeof (UserButton), new UserButtonRenderer()},
                {typeof (SharedLayout), new SharedLayoutRenderer()},
                {typeof (Door), new DoorRenderer()},
                {typeof (DebugInfo), new DebugInfoRenderer()}
            };

        /// <summary>
        /// Initializes a new instance of the <see cref="MapRenderer"/> class.
        /// </summary>
        public MapRenderer()
            : base(EnumLayer<MapLayer.MapLayerType, MapLayer>.CreateLayers())
        {
        }

        protected override ISceneItemRenderer GetRenderer(ISceneItem item)
        {
            // Types without an entry yield the dictionary's default value instead of throwing.
            return Renderers.GetValueOrDefault(item.GetType());
        }

        protected override void OnClearing(RenderingEventArgs<MapResources, Scene> e)
        {
            e.RenderTarget.Clear(e.Resources.BackColor);
        }

        protected override void OnLayerRendering(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            // Apply AxisAlignedClip except Attribution and DebugInfo
            // ReSharper disable once ExpressionIsAlwaysNull
            var clipRect = e.Layer.LayerType == MapLayer.MapLayerType.Attribution || e.Layer.LayerType == MapLayer.MapLayerType.DebugInfo
                    ? (SharpDX.RectangleF?)null
                    : e.Scene.Bounds.ToRectangleF();
            // Pop happens only when a clip was pushed, keeping the Direct2D clip stack balanced
            // for the next layer.
            if (clipRect != null)
            {
                e.RenderTarget.PushAxisAlignedClip(clipRect.Value, SharpDX.Direct2D1.AntialiasMode.PerPrimitive);
            }

            switch (e.Layer.LayerType)
            {
                case MapLayer.MapLayerType.Handles:
                    RenderHandles(e);
                    break;
                default:
                    RenderLayer(e);
                    break;
            }
            // Pop clip
            if (clipRect != null)
            {
                e.RenderTarget.PopAxisAlignedClip();
            }
        }

        private void RenderHandles(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            var activeItems = new List<ISceneItem>();
            foreach (var item in e.Scene.Items)
            {
                if (!item.IsDrawableOnLayer(e.Layer))
                    continue;
                var dataItem = item as ISceneDataItem;
                if (dataItem == null)
                    continue;
                // Selected or hovered items qualify for handles. Items with no data status are
                // skipped entirely.
                if ((dataItem.Status & ItemStatuses.Selected) == ItemStatuses.Selected ||
                    (dataItem.Status & ItemStatuses.MouseOver) == ItemStatuses.MouseOver)
                {
                    // Active items are held back and drawn after the rest, so their handles end up
                    // above overlapping handles of other items.
                    if ((dataItem.Status & ItemStatuses.Active) == ItemStatuses.Active)
                    {
                        activeItems.Add(item);
                    }
                    else
                    {
                        SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
                    }
                }
            }

            foreach (var activeItem in activeItems)
            {
                SafeRender(e.RenderTarget, e.Scene, activeItem, e.Resources, e.Layer);
            }
        }

        private void RenderLayer(LayerRenderingEventArgs<MapResources, Scene, MapLayer> e)
        {
            foreach (var item in e.Scene.Items)
            {
                // Render item on target surface.
                if (!item.IsDrawableOnLayer(e.Layer))
                    continue;
                // Items draw in Scene.Items order, so later items paint over earlier ones on the
                // same layer.
                SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
            }
        }
    }
}
