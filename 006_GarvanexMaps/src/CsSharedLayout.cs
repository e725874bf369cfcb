namespace Garvanex.Maps
{
    #region Using Directives

    using System.Linq;

    using Garvanex.D2D.Maps;

    using CentralServer;

    #endregion

    /// <summary>
    /// Shared layout item
    /// </summary>
    public class CsSharedLayout : SharedLayout, ICsObjectWrapper, ICsMapItem, ICsMapItemInitialize
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsSharedLayout"/> class.
        /// </summary>
        public CsSharedLayout()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsSharedLayout"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public CsSharedLayout(CsSharedLayout other)
            : base(other)
        {
            // The copy shares the same MapItem and LinkedResource references as the source, so
            // edits to either record show through both.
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
            // With no linked resource the title is numbered from the shared layouts already on the
            // map. With one present this gives the format filled with 2. Create initializes before
            // adding, so the new item is not counted.
            this.Title = linkedResource != null
                             ? linkedResource.Title
                             : string.Format(Properties.Resources.SharedLayout_DefaultTitle_Format, data.GetAllItems().OfType<SharedLayout>().Count() + 1);

            // An item with no stored layout keeps its defaults and still counts as initialized.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // The result reports only whether the stored layout was applied. The other fields are
            // set even when this returns false.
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
            return new CsSharedLayout(this);
        }
    }
}
