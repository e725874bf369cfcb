/*
 * Layer type whose values come from the nested MapLayerType enumeration, which is passed to
 * EnumLayer with the class itself.
 */
namespace Garvanex.D2D.Maps
{
    public class MapLayer : EnumLayer<MapLayer.MapLayerType, MapLayer>
    {
        public MapLayer()
        {
        }

        public enum MapLayerType
        {
            Background,
            SlippyMap,
            Sectors,
            Items,
            Handles,
            Attribution,
            DebugInfo,
        }
    }
}
