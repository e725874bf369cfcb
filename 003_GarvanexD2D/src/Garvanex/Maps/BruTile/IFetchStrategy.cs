/*
 * Internal contract returning the list of tiles wanted for a schema, extent and level id.
 */
using System.Collections.Generic;
using BruTile;

namespace Garvanex.Maps.BruTile
{
    internal interface IFetchStrategy
    {
        IList<TileInfo> GetTilesWanted(ITileSchema schema, Extent extent, string levelId);
    }
}
