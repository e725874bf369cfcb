namespace Garvanex.Maps
{
    #region Using Directives

    using System.Linq;

    using Garvanex.D2D.Maps;

    using CentralServer;

    #endregion

    /// <summary>
    /// Door item
    /// </summary>
    public class CsDoor : Door, ICsObjectWrapper, ICsMapItem, ICsMapItemInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsDoor"/> class.
        /// </summary>
        public CsDoor()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsDoor"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public CsDoor(CsDoor other)
            : base(other)
        {
            // The copy shares the same MapItem and LinkedResource references as the source, so
            // both wrap the same server record.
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
            // With no linked resource the title is numbered from the doors already on the map.
            // With two doors present this gives the format filled with 3. The count includes this
            // item only if it was already added to the map data.
            this.Title = linkedResource != null
                             ? linkedResource.Title
                             : string.Format(Properties.Resources.Door_DefaultTitle_Format, data.GetAllItems().OfType<Door>().Count() + 1);

            // An item with no stored layout keeps its defaults and still counts as initialized.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // The result reports only whether the stored layout was applied. MapItem,
            // LinkedResource and Title are set even when this returns false.
            return this.SetUiData(data, mapItem.UIData) ? true : false;
        }

        #endregion

        #region CsObject Handling

        /// <summary>
        /// Gets the csObject.
        /// </summary>
        public ICSObject CSObject
        {
            // Exposes the wrapped server record, which is null until Initialize runs.
            get
            {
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
            // The clone goes through the copy constructor so that the server record and the linked
            // resource stay attached.
            return new CsDoor(this);
        }
    }
}
