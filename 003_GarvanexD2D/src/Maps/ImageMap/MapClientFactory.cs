/*
 * Factory for the client (viewer) variant of the image map. It pairs a MapRenderer with an
 * ImageMapClientController, and its resources have no back color and a yellow brush color for
 * selected handles.
 */
using SharpDX;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class MapClientFactory : IFactory
    {
        public ISceneRenderer CreateRenderer()
        {
            var renderer = new MapRenderer();
            return renderer;
        }

        public IController CreateController(IUiEventSource ui)
        {
            return new ImageMapClientController(ui);
        }

        public ISceneResources CreateResources()
        {
            return new MapResources
                       {
                           BackColor = null,
                           HandleSelectedBrushColor = new Color4(Color.Yellow.ToVector4())
                       };
        }
    }
}
