// Stand-in for BruTile's YAxis: where tile row 0 lies (TMS: at the bottom, OSM: at the top).
namespace BruTile
{
    public enum YAxis
    {
        TMS,
        OSM
    }
}
