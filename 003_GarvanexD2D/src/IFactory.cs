/*
 * Creates renderers, scene resources, and controllers driven by a UI event source.
 */
namespace Garvanex.D2D
{
    public interface IFactory
    {
        ISceneRenderer CreateRenderer();
        IController CreateController(IUiEventSource ui);
        ISceneResources CreateResources();
    }
}
