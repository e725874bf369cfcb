using Garvanex.D2D;
using Garvanex.D2D.ExclusionGrid;

using SharpDX;
using SharpDX.Direct2D1;

namespace Garvanex.D2D.ExclusionGrid
{
    /// <summary>
    /// Describes the selection seleciton.
    /// </summary>
    /// <seealso cref="Garvanex.D2D.ExclusionGrid.ExclusionGridItemRenderer" />
    public class SelectionRectangleRenderer : ExclusionGridItemRenderer
    {
        #region Overrides of ExclusionGridItemRenderer

        /// <summary>
        /// Performs specific rendering actions for current object.
        /// </summary>
        /// <param name="renderTarget">The render target.</param>
        /// <param name="resources">The resources.</param>
        /// <param name="scene">The scene.</param>
        /// <param name="sceneItem">The scene item.</param>
        /// <param name="enumLayer">The layer.</param>
        public override void Render(
            RenderTarget renderTarget,
            ExclusionGridResources resources,
            IScene scene,
            ISceneItem sceneItem,
            ExclusionGridLayer enumLayer )
        {
            // Only the Selection layer draws anything here; the Grid and Items layers fall
            // through, so this renderer adds nothing to them.
            switch( enumLayer.LayerType )
            {
                case ExclusionGridLayer.ExclusionGridLayerType.Selection :
                    // The cast assumes the scene item given for the Selection layer is a
                    // SelectionSceneSceneItem; any other item type would throw
                    // InvalidCastException.
                    DrawSelection( renderTarget, ( SelectionSceneSceneItem )sceneItem, resources );
                    break;
            }
        } // Render

        #endregion Overrides of ExclusionGridItemRenderer

        #region Private Section

        private void DrawSelection( RenderTarget renderTarget, SelectionSceneSceneItem sceneItem, ExclusionGridResources resources )
        {
            // Aliased mode keeps the frame edges sharp on cell borders; this sets the mode on the
            // shared render target, so it is still aliased for whatever is drawn after.
            renderTarget.AntialiasMode = AntialiasMode.Aliased;

            // The frame is drawn with a stroke two units wide, centred on the rectangle edge, so
            // half of it falls inside the selected cells.
            renderTarget.DrawRectangle( Helpers.ToRectangleF( sceneItem.Rectangle ), resources.SelectionFrameBrush, 2 );
        } // DrawSelection

        #endregion
    } // SelectionRectangleRenderer
} // Garvanex.D2D.ExclusionGrid
