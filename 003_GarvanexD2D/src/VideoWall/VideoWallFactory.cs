/*
 * Creates the video wall renderer, resources and controller; the controller must be built with a
 * UI event source.
 */
using System;

namespace Garvanex.D2D.VideoWall
{
	public class VideoWallFactory : IFactory
	{
		public ISceneRenderer CreateRenderer()
		{
			return new VideoWallRenderer();
		}

		public IController CreateController()
		{
			throw new NotSupportedException();
		}

		public IController CreateController(IUiEventSource ui)
		{
			return new VideoWallController(ui);
		}

		public ISceneResources CreateResources()
		{
			return new VideoWallResources();
		}
	}
}
