/*
 * Factory creating map data and map items of a given MapItemType for that data.
 */
namespace Garvanex.D2D.Maps
{
    public interface IMapDataFactory
    {
        MapData CreateMapData();
        MapItem CreateMapItem(MapData data, MapItemType type);
    }
}
