namespace Garvanex.Maps.ImageMap
{
    #region using Directives

    using System.Collections.Generic;
    using System.Linq;

    using CentralServer;

    using Garvanex.D2D;
    using Garvanex.D2D.Maps;
    using Garvanex.D2D.Maps.ImageMap;
    using Garvanex.Infrastructure.Serialization;

    using SharpDX;

    #endregion

    /// <summary>
    /// Client Image-specific ImageMapData object.
    /// </summary>
    public class ClientImageImageMapData : ImageMapData, ICsObjectWrapper
    {
        /// <summary>
        /// This static flag is shared by every instance, so successive maps alternate their
        /// background colour.
        /// </summary>
        private static bool _ok;

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientImageImageMapData"/> class.
        /// </summary>
        public ClientImageImageMapData()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ClientImageImageMapData"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public ClientImageImageMapData(ClientImageImageMapData other)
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
        /// <returns> A clone. </returns>
        public override object Clone()
        {
            return new ClientImageImageMapData(this);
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
        /// A ClientImageImageMapData.
        /// </returns>
        public static ClientImageImageMapData Create(
            IMapDataFactory factory,
            Map map,
            IList<CentralServer.MapItem> mapItems,
            IList<Resource> resources)
        {
            // The result of Initialize is ignored, so an unreadable layout leaves the default
            // size.
            var mapData = new ClientImageImageMapData();
            mapData.Initialize(map);

            // ToDictionary throws on duplicate resource Ids.
            var resourceMap = resources.ToDictionary(x => x.Id, x => (IResource)x);

            foreach (var mapItem in mapItems)
            {
                var type = (MapItemType)mapItem.Type;
                var item = factory.CreateMapItem(mapData, type);
                var init = item as ICsMapItemInitialize;
                if (init != null)
                {
                    IResource linkedResource;
                    // A missing resource leaves linkedResource null, which gives the item a
                    // numbered default title.
                    resourceMap.TryGetValue(mapItem.LinkedResourceId, out linkedResource);
                    // Items are initialized before being added, so the default-title numbering
                    // counts only earlier items.
                    init.Initialize(mapData, mapItem, linkedResource);
                }

                // Null items from unknown types are dropped.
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
            // The colour is toggled before the empty-layout check, so it changes on every call,
            // including ones that return early.
            this.Background.Color = _ok ? Color.Blue : Color.Green;
            _ok = !_ok;

            this.Map = map;
            if (string.IsNullOrWhiteSpace(map.UIData))
            {
                return true;
            }

            CsMapUiData uidata;
            // On a parse failure Map stays set and the size and background are unchanged.
            if (!map.UIData.TryDeserializeXml(out uidata))
            {
                return false;
            }

            // Size must be set first, because the relative location and size, stored in the range
            // 0 to 1, are scaled by it. For example, 0.5 on a width of 800 gives 400.
            this.Size = uidata.Size.ToWindowsSize();
            this.Background.Location = uidata.RelativeImageLocation
                       .ToPoint().ToAbsolute(this.Size);
            this.Background.Size = uidata.RelativeImageSize
                       .ToWindowsSize().ToAbsolute(this.Size);
            return true;
        }
    }
}
