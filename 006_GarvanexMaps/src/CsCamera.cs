namespace Garvanex.Maps
{
    #region Using Directives
    using System.Linq;
    using p=Garvanex.Maps.Properties;
    using Garvanex.D2D;
    using Garvanex.D2D.Maps;
    using Garvanex.Infrastructure.Ui;

    using CentralServer;

    #endregion

    /// <summary>
    /// Camera item
    /// </summary>
    public class CsCamera : Camera, ICsObjectWrapper, ICsMapItem, ICsMapItemInitialize, ITrackable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CsCamera"/> class.
        /// </summary>
        public CsCamera()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CsCamera"/> class.
        /// </summary>
        /// <param name="other">
        /// The other.
        /// </param>
        public CsCamera(CsCamera other)
            : base(other)
        {
            // The copy shares the source's MapItem and LinkedResource references.
            this.MapItem = other.MapItem;
            this.LinkedResource = other.LinkedResource;
        }

        /// <summary>
        /// Gets or sets the map item.
        /// </summary>
        /// <value>
        /// The map item.
        /// </value>
        public CentralServer.MapItem MapItem { get; private set; }

        /// <summary> Gets or sets linked Resource. </summary>
        public IResource LinkedResource { get; private set; }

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
            // With no linked resource the title is numbered from the cameras already present on
            // the map.
            this.Title = linkedResource != null
                             ? linkedResource.Title
                             : string.Format(p.Resources.Camera_DefaultTitle_Format, data.GetAllItems().OfType<Camera>().Count() + 1);

            // The trackable flag is set before the layout check, so it applies even when there is
            // no stored layout.
            this.IsLocationTrackacble = mapItem.Trackable;

            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // False means only that the layout was not applied. The title and trackable flag are
            // already set.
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
                return this.MapItem;
            }
        }

        #endregion

        #region ITrackable Members

        /// <summary>
        /// Updates the location data.
        /// </summary>
        /// <param name="coordinate">
        /// The coordinate.
        /// </param>
        /// <param name="heading">
        /// The heading.
        /// </param>
        public void Update(GeoCoordinate? coordinate, double? heading)
        {
            // A null coordinate leaves the location unchanged. The conversion uses the scene
            // bounds, so SceneData must be set.
            if (coordinate != null)
            {
                this.Location = Helpers.GeoCoordinateToPoint(coordinate.Value, this.SceneData.Bounds);
            }

            if (heading != null)
            {
                // The radius length is saved because setting RadiusVector may change _radius. It
                // is restored after the call.
                var oldRad = this._radius;
                // The vector starts pointing straight up with the current radius length and is
                // then rotated by the heading. A heading of 0 keeps it pointing up.
                var vec = new System.Windows.Vector(0, -oldRad);
                vec = vec.Rotate(heading.Value);
                this.RadiusVector = vec;
                // Only the direction changes. The radius length stays at its earlier value.
                this._radius = oldRad;
            }
        }
        #endregion

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>A new instance with the same data.</returns>
        public override object Clone()
        {
            return new CsCamera(this);
        }

        #region ITrackable Members

        bool ITrackable.IsLocationTrackacble
        {
            get
            {
                // The explicit interface member returns the base flag that Initialize copies from
                // mapItem.Trackable.
                return base.IsLocationTrackacble;
            }
        }
        #endregion
    }
}
