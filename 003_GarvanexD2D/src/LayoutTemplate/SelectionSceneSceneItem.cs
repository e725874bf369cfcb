/*
 * Snapshot of a selection that can be drawn, and that is accepted only on the Selection layer.
 */
using SharpDX;

namespace Garvanex.D2D.LayoutTemplate
{
    public class SelectionSceneSceneItem : SelectionScene, ISceneItem
    {
        public SelectionSceneSceneItem(SelectionScene source)
            : base(source)
        {
        }

        public bool IsDrawableOnLayer(ILayer layer)
        {
            return ((LayoutTemplateLayer)layer).LayerType == LayoutTemplateLayer.LayoutTemplateLayerType.Selection;
        }
    }
}
