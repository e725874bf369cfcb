namespace Garvanex.Maps
{
    #region Using Directives

    using System.Linq;

    using Garvanex.D2D.Maps;

    using CentralServer;

    #endregion

    /// <summary>
    /// Map link item
    /// </summary>
    public class CsMapLink : MapLink, ICsObjectWrapper, ICsMapItem, ICsMapItemInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsMapLink"/> class.
        /// </summary>
        public CsMapLink()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsMapLink"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public CsMapLink(CsMapLink other)
            : base(other)
        {
            // The copy shares the source's MapItem and LinkedResource references.
            this.MapItem = other.MapItem;
            this.LinkedResource = other.LinkedResource;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the map item.
        /// </summary>
        /// <value>
        /// The map item.
        /// </value>
        public CentralServer.MapItem MapItem { get; private set; }

        /// <summary>
        /// Gets or sets linked Resource
        /// </summary>
        public IResource LinkedResource { get; private set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Initializes the specified data.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <param name="mapItem">
        /// The map Item.
        /// </param>
        /// <param name="linkedResource">
        /// The linked Resource.
        /// </param>
        /// <returns>
        /// True if successful, otherwise false.
        /// </returns>
        public bool Initialize(MapData data, CentralServer.MapItem mapItem, IResource linkedResource)
        {
            this.MapItem = mapItem;
            this.LinkedResource = linkedResource;
            // With no linked resource the title is numbered from the map links already present.
            // With three present this gives the format filled with 4.
            this.Title = linkedResource != null
                             ? linkedResource.Title
                             : string.Format(Properties.Resources.MapLink_DefaultTitle_Format, data.GetAllItems().OfType<MapLink>().Count() + 1);

            // An empty layout keeps the defaults and counts as success.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // False means only that the layout was not applied. The record and title are already
            // set.
            return this.SetUiData(data, mapItem.UIData) ? true : false;
        }

        #endregion

        #region CsObject Handling

        /// <summary>
        /// Gets the csObject.
        /// </summary>
        public ICSObject CSObject
        {
            get
            {
                // Null until Initialize runs.
                return this.MapItem;
            }
        }

        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A clone.</returns>
        public override object Clone()
        {
            return new CsMapLink(this);
        }
    }
}
