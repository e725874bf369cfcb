namespace Garvanex.Maps.GeoMap
{
    #region using Directives

    using System.Collections.Generic;
    using System.Linq;

    using CentralServer;

    using Garvanex.D2D.Maps;
    using Garvanex.D2D.Maps.GeoMap;
    using Garvanex.Infrastructure.Serialization;

    #endregion

    /// <summary>
    /// Client Geo-specific GeoMapData object.
    /// </summary>
    public class ClientGeoGeoMapData : GeoMapData, ICsObjectWrapper
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGeoGeoMapData"/> class.
        /// </summary>
        public ClientGeoGeoMapData()
        {
            // Map stays null until Initialize is called, so Id throws before that.
            this.Attribution = new Attribution();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientGeoGeoMapData"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public ClientGeoGeoMapData(ClientGeoGeoMapData other)
            : base(other)
        {
            // The copy shares the source's Map record.
            this.Map = other.Map;
        }

        /// <summary> The map ID. </summary>
        public int Id
        {
           // This throws if Initialize has not yet set Map.
           get { return this.Map.Id; }
        }

        /// <summary> Gets or sets the map. </summary>
        /// <value> The map. </value>
        public Map Map { get; private set; }

        #region CSObject Handling

        /// <summary>Gets the csObject. </summary>
        public ICSObject CSObject
        {
            get
            {
                return this.Map;
            }
        }

        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A clone.</returns>
        public override object Clone()
        {
            return new ClientGeoGeoMapData(this);
        }

        /// <summary>
        /// Creates the specified map.
        /// </summary>
        /// <param name="factory">
        /// The factory.
        /// </param>
        /// <param name="map">
        /// The map.
        /// </param>
        /// <param name="mapItems">
        /// The map items.
        /// </param>
        /// <param name="resources">
        /// The resources.
        /// </param>
        /// <returns>
        /// A ClientGeoGeoMapData.
        /// </returns>
        public static ClientGeoGeoMapData Create(
            IMapDataFactory factory,
            Map map,
            IEnumerable<CentralServer.MapItem> mapItems,
            IEnumerable<Resource> resources)
        {
            // Each item is initialized before it is added, so the default-title counts include
            // only the items added earlier in this loop.
            var mapData = new ClientGeoGeoMapData();
            // The result of Initialize is ignored, so a map whose layout cannot be read is still
            // built with default positions.
            mapData.Initialize(map);

            // ToDictionary throws on duplicate resource Ids.
            var resourceMap = resources.ToDictionary(x => x.Id, x => x as IResource);

            foreach (var mapItem in mapItems)
            {
                var type = (MapItemType)mapItem.Type;
                var item = factory.CreateMapItem(mapData, type);
                var init = item as ICsMapItemInitialize;
                if (init != null)
                {
                    IResource linkedResource;
                    // A missing resource leaves linkedResource null, which makes the item fall
                    // back to a numbered default title.
                    resourceMap.TryGetValue(mapItem.LinkedResourceId, out linkedResource);
                    // The Boolean result is ignored, so an item whose layout fails to parse is
                    // still added with its defaults.
                    init.Initialize(mapData, mapItem, linkedResource);
                }

                // Types the factory does not know return null and are skipped.
                if (item != null)
                {
                    mapData.Items.Add(item);
                }
            }

            return mapData;
        }

        /// <summary>
        /// Initializes the specified map.
        /// </summary>
        /// <param name="map">
        /// The map.
        /// </param>
        /// <returns>
        /// true if successful.
        /// </returns>
        public bool Initialize(Map map)
        {
            this.Map = map;
            // A map with no stored layout keeps the default home and lock settings.
            if (string.IsNullOrWhiteSpace(map.UIData))
            {
                return true;
            }

            GeoMapUiData uidata;
            // On a parse failure Map is already set, but the home and lock settings are left
            // unchanged.
            if (!map.UIData.TryDeserializeXml(out uidata))
            {
                return false;
            }

            this.HomePosition = uidata.HomePosition;
            this.LockPosition = uidata.LockPosition;
            return true;
        }
    }
}
