/*
 * Supplies the renderer, resources and controller for the layout template scene; a controller can
 * only be built with a UI event source.
 */
namespace Garvanex.D2D.LayoutTemplate
{
	public class LayoutTemplateFactory : IFactory
	{
		public ISceneRenderer CreateRenderer()
		{
			return new LayoutTemplateRenderer();
		}

		public IController CreateController()
		{
			throw new System.NotSupportedException();
		}

		public IController CreateController(IUiEventSource ui)
		{
			return new LayoutTemplateController(ui);
		}

		public ISceneResources CreateResources()
		{
			return new LayoutTemplateResources();
		}
	}
}
