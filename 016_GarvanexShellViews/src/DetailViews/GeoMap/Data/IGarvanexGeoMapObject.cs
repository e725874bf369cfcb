/*
 * Pairs an ICSObject with a geo map item: a bool-returning initializer takes map data and an item,
 * and an update step takes a scene.
 */
using CentralServer;
using Garvanex.D2D.Maps.GeoMap;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
	public interface IGarvanexGeoMapObject
	{
		ICSObject CsObject { get; }
		bool Initialize(GeoMapData data, MapItem mapItem);
		void UpdateCsObject(GeoMapData scene);
	}
}
