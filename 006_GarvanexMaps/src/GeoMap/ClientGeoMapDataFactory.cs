namespace Garvanex.Maps.GeoMap
{
    using Garvanex.D2D.Maps;

    /// <summary>
    /// Client-Geo map data factory.
    /// </summary>
    public class ClientGeoMapDataFactory : IMapDataFactory
    {
        #region IMapDataFactory Implementation

        /// <summary>
        /// Creates the map data.
        /// </summary>
        /// <returns>
        /// A new map date object.
        /// </returns>
        public MapData CreateMapData()
        {
            // The map data comes back empty. Create fills it from the server records instead.
            return new ClientGeoGeoMapData();
        }

        /// <summary>
        /// Creates the map item.
        /// </summary>
        /// <param name="data">
        /// The parent map data.
        /// </param>
        /// <param name="type">
        /// The type of map item to create.
        /// </param>
        /// <returns>
        /// A new map item object.
        /// </returns>
        public MapItem CreateMapItem(MapData data, MapItemType type)
        {
            // Each supported type maps to its wrapper class so that Create can initialize it
            // through ICsMapItemInitialize.
            switch (type)
            {
                case MapItemType.Camera:
                    // Every creator ignores mapData and returns an uninitialized item. Initialize
                    // must be called before the title or record is used.
                    return this.CreateCamera(data);

                case MapItemType.MapLink:
                    return this.CreateMapLink(data);

                case MapItemType.UserButton:
                    return this.CreateUserButton(data);

                case MapItemType.SharedLayout:
                    return this.CreateSharedLayout(data);

                case MapItemType.Door:
                    return this.CreateDoor(data);

                // Returns null for any other type, and callers must skip the item.
                default:
                    return null;
            }
        }

        #endregion

        #region Private Methods and Operators

        /// <summary>
        /// Creates a Camera.
        /// </summary>
        /// <param name="mapData">
        /// The map data.
        /// </param>
        /// <returns>
        /// The new camera.
        /// </returns>
        private Camera CreateCamera(MapData mapData)
        {
            return new CsCamera();
        }

        /// <summary>
        /// Creates a Door.
        /// </summary>
        /// <param name="mapData">
        /// The map data.
        /// </param>
        /// <returns>
        /// The new door.
        /// </returns>
        private Door CreateDoor(MapData mapData)
        {
            return new CsDoor();
        }

        /// <summary>
        /// Creates a MapLink.
        /// </summary>
        /// <param name="mapData">
        /// The map data.
        /// </param>
        /// <returns>
        /// The new map link.
        /// </returns>
        private MapLink CreateMapLink(MapData mapData)
        {
            return new CsMapLink();
        }

        /// <summary>
        /// Creates a SharedLayout.
        /// </summary>
        /// <param name="mapData">
        /// The map data.
        /// </param>
        /// <returns>
        /// The new shared layout.
        /// </returns>
        private SharedLayout CreateSharedLayout(MapData mapData)
        {
            return new CsSharedLayout();
        }

        /// <summary>
        /// Creates a UserButton.
        /// </summary>
        /// <param name="mapData">
        /// The map data.
        /// </param>
        /// <returns>
        /// The new user button.
        /// </returns>
        private UserButton CreateUserButton(MapData mapData)
        {
            return new CsUserButton();
        }

        #endregion
    }
}
