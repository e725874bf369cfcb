/*
 * Fixes the resource and layer types for every layout template item renderer.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D.LayoutTemplate
{
    public abstract class LayoutTemplateItemRenderer : SceneItemRender<LayoutTemplateResources, LayoutTemplateLayer>
    {
    }
}
