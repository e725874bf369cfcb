namespace Garvanex.D2D.Maps
{
    using Infrastructure;
    using global::SharpDX;
    using GeoMap;

    /// <summary>
    ///     Factory class responsible dynamically create the requires components to render a map.
    /// </summary>
    public class MapEditorFactory : IFactory
    {
        /// <summary>
        /// Creates the renderer that draws the map scene.
        /// </summary>
        public ISceneRenderer CreateRenderer()
        {
            return new MapRenderer();
        }

        public IController CreateController(IUiEventSource ui)
        {
            return new GeoMapMapEditorController(ui);
        }

        /// <summary>
        /// Creates the scene resources, with a white background.
        /// </summary>
        public ISceneResources CreateResources()
        {
            return new MapResources
            {
                BackColor = Color.White
            };
        }
    }
}
