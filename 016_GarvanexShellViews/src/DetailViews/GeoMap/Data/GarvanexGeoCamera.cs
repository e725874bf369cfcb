/*
 * Places a camera on a geographic map and binds it to a CentralServer.MapItem. Initialize stores
 * the item, numbers a default title and applies any saved UI data, and UpdateCsObject writes the
 * tracking flag and current UI data back into the item. Title follows LinkedResourceId: the linked
 * resource's display name when set, the default title otherwise. A nested adapter exposes the
 * camera to a property grid, converting nullable SharpDX colors to System.Drawing colors, the
 * radius vector to a rounded length, and map points to geo coordinates through the scene bounds.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

using CentralServer;

using Garvanex.Data;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;

using SharpDX;
using Garvanex.Shell.Data;
using DevExpress.XtraEditors.Repository;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.Controls;

using Color = System.Drawing.Color;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    public class GarvanexGeoCamera : Camera, IGarvanexGeoMapObject
    {
        public GarvanexGeoCamera()
        {
        }

        /// <summary>
        /// DefaultTitle and MapItem are declared on this class, so they are assigned here;
        /// everything else is left to the Camera copy constructor.
        /// </summary>
        public GarvanexGeoCamera(GarvanexGeoCamera other)
            : base(other)
        {
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
        }

        #region IGarvanexGeoMapObject Members
        public string DefaultTitle { get; set; }

        /// <summary>
        /// Reads and writes straight through MapItem, so Initialize or the copy constructor must
        /// have set MapItem first; each set also recomputes Title.
        /// </summary>
        public int LinkedResourceId
        {
            get { return MapItem.LinkedResourceId; }
            set
            {
                MapItem.LinkedResourceId = value;
                UpdateTitle();
            }
        }

        public CentralServer.MapItem MapItem { get; private set; }

        public bool Initialize(Garvanex.D2D.Maps.GeoMap.GeoMapData data, CentralServer.MapItem mapItem)
        {
            // Assigned first because UpdateTitle below reads MapItem.LinkedResourceId.
            MapItem = mapItem;

            // get sequential title n integer representation.
            int titleNumber = data.GetAllItems().OfType<Camera>().Count() + 1;

            // set default title
            DefaultTitle = string.Format(Garvanex.Shell.Properties.Resources.GarvanexMapData_Camera_DefaultTitle_Format, titleNumber);
            // Runs after DefaultTitle is set, because an item with LinkedResourceId 0 takes that
            // title; with two cameras already in data, the format gets 3.
            UpdateTitle();

            // Tracking starts from the map item, the same field UpdateCsObject writes back.
            IsLocationTrackacble = ((CentralServer.MapItem)mapItem).Trackable;

            // initialize ui data
            if (string.IsNullOrWhiteSpace(mapItem.UIData)) return true;
            // Blank UIData counts as success with defaults kept; otherwise Initialize returns
            // exactly what SetUiData returns.
            if (SetUiData(data, mapItem.UIData)) return true;

            return false;
        }

        public ICSObject CsObject { get { return MapItem; } }

        /// <summary>
        /// Inverse of Initialize: puts the tracking flag and the serialized UI state into MapItem.
        /// LinkedResourceId is not touched here because its setter already writes through.
        /// </summary>
        public void UpdateCsObject(Garvanex.D2D.Maps.GeoMap.GeoMapData scene)
        {
            MapItem.Trackable = IsLocationTrackacble;
            MapItem.UIData = GetUiData(scene);
        }

        #endregion

        /// <summary>
        /// Goes through the copy constructor so the clone stays a GarvanexGeoCamera with the same
        /// DefaultTitle and MapItem.
        /// </summary>
        public override object Clone()
        {
            return new GarvanexGeoCamera(this);
        }

        /// <summary>
        /// Caps the radius vector's length at Bounds.Width divided by the equator constant, keeping
        /// its direction; without scene data the vector is left as is. Worked: Width 360 gives a
        /// cap of about 0.008983 map units, which the Radius property reports as 1000, the same
        /// ceiling its setter clamps to.
        /// </summary>
        protected override void CheckRadiusVector(ref System.Windows.Vector vector)
        {
            if (this.SceneData == null) return;
            double r = this.SceneData.Bounds.Width / 40075.016685578485;  // 적도 길이 = 40,075.0166855785km(1도=111km)
            if (vector.Length > r)
            {
                vector.Normalize();
                vector = vector * r;
            }
        }

        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexGeoCameraUiProperties(this);
        }

        /// <summary>
        /// A non-zero LinkedResourceId goes through the resource display-name formatter; zero means
        /// unlinked and shows DefaultTitle.
        /// </summary>
        private void UpdateTitle()
        {
            if (MapItem.LinkedResourceId != 0)
                Title = MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter);
            else
                Title = DefaultTitle;
        }

        /// <summary>
        /// Each property forwards to Owner; Display Order sets the grid order and EditorControl
        /// picks the editor. The color and icon setters call OnUpdated, while the check-box, link,
        /// radius and coordinate setters do not.
        /// </summary>
        public class GarvanexGeoCameraUiProperties : UiProperties<GarvanexGeoCamera>
        {
            public GarvanexGeoCameraUiProperties(GarvanexGeoCamera owner) : base(owner)
            {
            }

            [EditorControl(typeof(RepositoryItemColorEdit), true), Category("Appearance"), Display(Name = "GarvanexUiProperties_IconColor", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 3), UsedImplicitly]
            public Color IconColor
            {
                get
                {
                    // A null owner color shows as Color.Empty, and the setter stores Empty back as
                    // null, so emptying the color in the editor removes it.
                    var converted = Owner.IconColor;
                    if (converted == null)
                        return Color.Empty;
                    else
                        return Owner.IconColor.Value.ToColor();
                }

                set
                {
                    Owner.IconColor = value.IsEmpty ? null : (SharpDX.Color?)value.ToColor();
                    OnUpdated();
                }
            }

            [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true), Category("Appearance"), Display(Name = "GarvanexUiProperties_Icon", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 2), UsedImplicitly]
            public string IconId
            {
                // An id that is blank or not a key in UiGlobals.BitmapCache shows as the fallback
                // key "_9" built from "_" + 9; the setter turns that key back into null, so
                // choosing it clears the owner's icon.
                get { return !string.IsNullOrWhiteSpace(Owner.IconId) && UiGlobals.BitmapCache.ContainsKey(Owner.IconId) ? Owner.IconId : "_" + 9; }
                set
                {
                    if (value == "_" + 9)
                        value = null;

                    Owner.IconId = value;
                    OnUpdated();
                }
            }

            [EditorControl(typeof(RepositoryItemCheckEdit)), Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_RotateImage", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 9), UsedImplicitly]
            public bool IsIconRotatable
            {
                get { return Owner.IsIconRotatable; }
                set { Owner.IsIconRotatable = value; }
            }

            [EditorControl(typeof(RepositoryItemCheckEdit)), Category("Tracking"), Display(Name = "GarvanexCameraUiProperties_TrackLocation", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 11), UsedImplicitly, RequiredFeature(Feature.CameraDoorGeoMap)]
            public bool IsLocationTrackacble
            {
                get { return Owner.IsLocationTrackacble; }
                set
                {
                    Owner.IsLocationTrackacble = value;
                }
            }

            [EditorControl(typeof(RepositoryItemCheckEdit)), Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_ShowSector", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 8), UsedImplicitly]
            public bool IsSectorVisible
            {
                get { return Owner.IsSectorVisible; }
                set { Owner.IsSectorVisible = value; }
            }

            /// <summary>
            /// Setting this relinks the map item and refreshes Title through the owner's setter.
            /// </summary>
            [EditorControl(typeof(CustomRepositoryItem<ChannelEditor>), true), Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_LinkedResource", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 1), UsedImplicitly]
            public int LinkedResourceId
            {
                get { return Owner.LinkedResourceId; }
                set { Owner.LinkedResourceId = value; }
            }

            [Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_Radius", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 7), UsedImplicitly]
            public double Radius
            {
                // Scales map-unit length by the equator constant written in full, the kilometre
                // figure from CheckRadiusVector times 1000, per unit of Bounds.Width, then rounds
                // to one decimal; Owner.SceneData must be set. Worked: Width 360 and length 0.001
                // give 0.001 × 111319.49, shown as 111.3.
                get { return Math.Round(Owner.RadiusVector.Length * (40075016.68557849 / Owner.SceneData.Bounds.Width), 1); }
                set
                {
                    // Input is clamped to 0..1000 before rescaling; a negative entry becomes 0 and
                    // leaves a zero-length vector, whose direction the next set replaces with the
                    // x axis.
                    if (value <= 0) value = 0;
                    if (value > 1000) value = 1000;
                    var vector = Owner.RadiusVector;
                    // Keeps the current direction and only rescales length; a zero-length vector
                    // has no direction to keep, so it takes the x axis direction.
                    if (vector.Length == 0)
                        vector = new System.Windows.Vector(1, 0);
                    else
                        vector.Normalize();
                    // Divides by the same per-unit factor to get map units; with Width 360, an
                    // entry of 500 becomes about 0.004492 along the kept direction.
                    vector *= (value / (40075016.68557849 / Owner.SceneData.Bounds.Width));
                    Owner.RadiusVector = vector;
                }
            }

            /// <summary>
            /// Read-only, since the title is derived from the link or DefaultTitle.
            /// </summary>
            [Category("Appearance"), Display(Name = "GarvanexUiProperties_Title", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 0), UsedImplicitly]
            public string Title { get { return Owner.Title; } }

            [EditorControl(typeof(RepositoryItemColorEdit), true), Category("Appearance"), Display(Name = "GarvanexUiProperties_TitleColor", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 4), UsedImplicitly]
            public Color TitleColor
            {
                get
                {
                    var converted = Owner.TitleColor;
                    if (converted == null)
                        return Color.Empty;
                    else
                        return Owner.TitleColor.Value.ToColor();
                }

                set
                {
                    Owner.TitleColor = value.IsEmpty ? null : (SharpDX.Color?)value.ToColor();
                    OnUpdated();
                }
            }

            [Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_ViewAngle", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 6), UsedImplicitly]
            public double ViewAngle { get { return Owner.ViewAngle; } }

            [Category("Appearance"), Display(Name = "GarvanexCameraUiProperties_RotationAngle", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 5), UsedImplicitly]
            public double Angle { get { return Owner.Angle; } }

            [Category("Appearance"), Display(Name = "UiProperties_Coordinate", ResourceType = typeof(Garvanex.Shell.Properties.Resources), Order = 10), UsedImplicitly]
            public GeoCoordinate Coordinate
            {
                // Converts between Location and a geo coordinate through SceneData.Bounds both
                // ways, so setting it moves the camera on the map.
                get
                {
                    var converted = Owner.Location.PointToGeoCoordinate(Owner.SceneData.Bounds);
                    return converted;
                }
                set
                {
                    var converted = value.GeoCoordinateToPoint(Owner.SceneData.Bounds);
                    Owner.Location = converted;
                }
            }
        }
    }
}
