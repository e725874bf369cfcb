/*
 * Scene renderer contract: Render takes the whole scene, and RenderPart adds a nullable bounds
 * rectangle.
 */
using System.Windows;
using SharpDX.Direct2D1;

namespace Garvanex.D2D
{
    public interface ISceneRenderer
    {
        void Render(RenderTarget renderTarget, ISceneResources resources, IScene scene);
        void RenderPart(RenderTarget renderTarget, ISceneResources resources, IScene scene, Rect? bounds);
    }
}
