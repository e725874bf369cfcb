/*
 * Builds the map renderer, a GeoMapClientController wired to the given UI event source, and map
 * resources with no back color and a yellow brush for selected handles.
 */
using Garvanex.Infrastructure.Ui;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DXGI;
using FactoryDirect2D = SharpDX.Direct2D1.Factory;

namespace Garvanex.D2D.Maps.GeoMap
{
    public class GepMapClientFactory : IFactory
    {
        public ISceneRenderer CreateRenderer()
        {
            return new MapRenderer();
        }

        public IController CreateController(IUiEventSource ui)
        {
            return new GeoMapClientController(ui);
        }

        public ISceneResources CreateResources()
        {
            var resources = new MapResources
            {
                BackColor = null,
                HandleSelectedBrushColor = new Color4(Color.Yellow.ToVector4())
            };
            return resources;
        }
    }
}
