/*
 * Pairs an ICSObject with an image map item: a bool-returning initializer takes map data and an
 * item, and an update step sets the object's UI data from a scene.
 */
using CentralServer;
using Garvanex.D2D.Maps.ImageMap;

namespace Garvanex.Shell.Views.DetailViews.Map.Data
{
	public interface IGarvanexMapObject
	{
		ICSObject CSObject { get; }

		bool Initialize(ImageMapData data, MapItem mapItem);

		void UpdateCSObjectUiData(ImageMapData scene);
	}
}
