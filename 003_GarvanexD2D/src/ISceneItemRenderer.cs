/*
 * Contract for drawing one scene item on one layer into a Direct2D render target.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
    public interface ISceneItemRenderer
    {
        void Render(RenderTarget renderTarget, ISceneResources resources, IScene scene, ISceneItem sceneItem, ILayer layer);
    }
}
