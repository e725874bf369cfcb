/*
 * Draws a layout template scene. It clears the target with the background color, then renders each
 * layer in turn. For each layer, it hands every scene item that accepts that layer to the renderer
 * registered for the item's exact runtime type. Drawing is clipped to the target area, widened
 * slightly.
 */
namespace Garvanex.D2D.LayoutTemplate
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using Garvanex.Infrastructure.Utililities;
    using SharpDX;

    public class LayoutTemplateRenderer : SceneRenderer<LayoutTemplateResources, Scene, LayoutTemplateLayer>
    {
        /// <summary>
        /// The lookup key is the item's exact runtime type, so a subclass of a mapped type finds no
        /// renderer. These renderer instances are static and shared by every
        /// LayoutTemplateRenderer.
        /// </summary>
        public static readonly IDictionary<Type, ISceneItemRenderer> Renderers = new Dictionary<Type, ISceneItemRenderer>
        {
            { typeof(GridSceneItem), new GridRenderer() },
            { typeof(ViewportSceneItem), new ViewportRenderer()  },
            { typeof(SelectionSceneSceneItem), new SelectionRectangleRenderer()  }
        };

        public LayoutTemplateRenderer()
            : base(EnumLayer<LayoutTemplateLayer.LayoutTemplateLayerType, LayoutTemplateLayer>.CreateLayers())
        {
        }

        protected override void OnRendering(RenderingEventArgs<LayoutTemplateResources, Scene> e)
        {
            // Clearing must come before base.OnRendering, because the layers are drawn during that
            // call; clearing afterwards would erase them.
            e.RenderTarget.Clear(e.Resources.BackColor);
            base.OnRendering(e);
        }

        protected override void OnLayerRendering(LayerRenderingEventArgs<LayoutTemplateResources, Scene, LayoutTemplateLayer> e)
        {
            // Every item is checked on every layer. An item appears only on the layers for which
            // its IsDrawableOnLayer returns true.
            foreach (var item in e.Scene.Items)
            {
                if (item.IsDrawableOnLayer(e.Layer))
                {
                    SafeRender(e.RenderTarget, e.Scene, item, e.Resources, e.Layer);
                }
            }
        }

        protected override RectangleF? GetSceneClip(RenderingEventArgs<LayoutTemplateResources, Scene> e)
        {
            var windowBounds = e.RenderTarget.Size.ToRectangleF();
            // Inflate widens each side by 2, so an 800×600 target gives a clip of 804×604 starting
            // at (-2, -2). This leaves room for two-pixel frames drawn on the border.
            windowBounds.Inflate(2f, 2f);
            return windowBounds;
        }

        protected override ISceneItemRenderer GetRenderer(ISceneItem item)
        {
            // Returns the registered renderer for this exact type, with nothing found for types
            // that are not in the map.
            return Renderers.GetValueOrDefault(item.GetType());
        }
    }
}
