/*
 * Factory for the editor variant of the image map. It pairs a MapRenderer with an
 * ImageMapMapEditorController, and its resources use a white back color.
 */
using SharpDX;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class MapEditorFactory : IFactory
    {
        public ISceneRenderer CreateRenderer()
        {
            var renderer = new MapRenderer();
            return renderer;       
        }

        public IController CreateController(IUiEventSource ui)
        {
            return new ImageMapMapEditorController(ui);
        }

        public ISceneResources CreateResources()
        {
            return new MapResources {BackColor = Color.White};
        }
    }
}
