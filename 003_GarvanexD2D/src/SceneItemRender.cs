/*
 * Bridges the untyped renderer interface to typed renderers: the untyped Render casts resources
 * and layer and calls the typed overload, so mismatched types throw InvalidCastException.
 */
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
  public abstract class SceneItemRender<TSceneResources, TLayer> : ISceneItemRenderer
    where TSceneResources : ISceneResources
    where TLayer : ILayer
  {
    public abstract void Render(RenderTarget renderTarget, TSceneResources resources, IScene scene, ISceneItem sceneItem, TLayer layer);

    public virtual void Render(RenderTarget renderTarget, ISceneResources resources, IScene scene, ISceneItem sceneItem, ILayer layer)
    {
      Render(renderTarget, (TSceneResources)resources, scene, sceneItem, (TLayer)layer);
    }
  }
}
