/*
 * Draws the selection highlight, but only on the Selection layer. It fills the selected rectangle
 * with the translucent selection brush. It then outlines the same rectangle with a two-pixel
 * frame.
 */
using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.LayoutTemplate
{
    public class SelectionRectangleRenderer : LayoutTemplateItemRenderer
    {
        public override void Render(RenderTarget renderTarget, LayoutTemplateResources resources, IScene scene, ISceneItem sceneItem, LayoutTemplateLayer enumLayer)
        {
            switch (enumLayer.LayerType)
            {
                case LayoutTemplateLayer.LayoutTemplateLayerType.Selection:
                    DrawSelection(renderTarget, (SelectionSceneSceneItem)sceneItem, resources);
                    break;
            }
        }

        private void DrawSelection(RenderTarget renderTarget, SelectionSceneSceneItem sceneItem, LayoutTemplateResources resources)
        {
            renderTarget.AntialiasMode = AntialiasMode.Aliased;
            // The fill comes first so that the frame is painted on top of it and stays fully
            // visible.
            renderTarget.FillRectangle(sceneItem.Rectangle.ToRectangleF(), resources.SelectionFillBrush);
            renderTarget.DrawRectangle(sceneItem.Rectangle.ToRectangleF(), resources.SelectionFrameBrush, 2f);
        }
    }
}
