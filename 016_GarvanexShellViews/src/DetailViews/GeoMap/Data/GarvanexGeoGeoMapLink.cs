/*
 * Represents a link marker on a geo map that is backed by a server map item record. Initialize
 * binds the marker to its record, numbers a default title and restores placement and appearance
 * from the record's UIData. UpdateCsObject writes that state back through GetUiData. The title
 * follows the linked resource: a non-zero LinkedResourceId shows that resource's display name, and
 * zero falls back to DefaultTitle. A nested adapter exposes title, linked resource, icon, colours
 * and coordinate to the property grid, and treats empty colours and the default icon as null
 * overrides.
 */
using Garvanex.Controls;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Garvanex.Controls.CustomRepositoryItem.Generic;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.D2D;
using static Garvanex.D2D.Helpers;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using Garvanex.Shell.Views.DetailViews.Map.Editors;
using DevExpress.XtraEditors.Repository;
using CentralServer;
using MapItem = CentralServer.MapItem;
using MapLink = Garvanex.D2D.Maps.MapLink;


// ReSharper disable InconsistentNaming

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    public class GarvanexGeoGeoMapLink : MapLink, IGarvanexGeoMapObject
    {
        //------------------------------------------------------------------------------
        public GarvanexGeoGeoMapLink()
        {
        }

        //------------------------------------------------------------------------------
        public GarvanexGeoGeoMapLink(GarvanexGeoGeoMapLink other)
            : base(other)
        {
            // Titles are copied as they stand rather than recomputed. The clone shares the
            // source's MapItem object, so a LinkedResourceId change through either instance lands
            // in the same record.
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
            Title = other.Title;
        }

        //------------------------------------------------------------------------------
        public string DefaultTitle { get; set; }

        //------------------------------------------------------------------------------
        public int LinkedResourceId
        {
            // The value lives on the record, so MapItem must be bound by Initialize first. Setting
            // it also refreshes Title.
            get { return MapItem.LinkedResourceId; }
            set
            {
                MapItem.LinkedResourceId = value;
                UpdateTitle();
            }
        }

        //------------------------------------------------------------------------------
        public MapItem MapItem { get; private set; }

        //------------------------------------------------------------------------------
        public bool Initialize(GeoMapData data, MapItem mapItem)
        {
            // Counts MapLink instances already in the scene, plus one. In both Create and the
            // factory the new link is not yet in Items, so the first link on an empty map gets 1
            // and, with two existing links, the new one gets 3.
            var count = data.GetAllItems().OfType<MapLink>().Count() + 1;
            // MapItem must be assigned before UpdateTitle, which reads MapItem.LinkedResourceId.
            MapItem = mapItem;
            DefaultTitle = string.Format(Resources.GarvanexMapData_MapLink_DefaultTitle_Format, count);

            UpdateTitle();

            // A blank UIData keeps the default placement and appearance and still counts as
            // initialized.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // Otherwise, success depends on whether the base class can apply the stored string.
            if (SetUiData(data, mapItem.UIData))
            {
                return true;
            }

            return false;
        }

        //------------------------------------------------------------------------------
        public ICSObject CsObject
        {
            get { return MapItem; }
        }

        //------------------------------------------------------------------------------
        public void UpdateCsObject(GeoMapData scene)
        {
            // Counterpart of SetUiData in Initialize: the current state is serialized for this
            // scene and replaces the record's UIData.
            MapItem.UIData = GetUiData(scene);
        }

        //------------------------------------------------------------------------------
        public override object Clone()
        {
            return new GarvanexGeoGeoMapLink(this);
        }

        //------------------------------------------------------------------------------
        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexGeoMapLinkUiProperties(this);
        }

        //------------------------------------------------------------------------------
        private void UpdateTitle()
        {
            // Zero means no linked resource. For example, with LinkedResourceId 0 Title equals
            // DefaultTitle; after setting a non-zero id, Title becomes that resource's formatted
            // display name.
            Title = MapItem.LinkedResourceId != 0
                ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                : DefaultTitle;
        }

        /// <summary>
        /// Display Order lays the grid out as title, linked resource, icon, icon colour, title
        /// colour, then coordinate.
        /// </summary>
        public class GarvanexGeoMapLinkUiProperties : UiProperties<GarvanexGeoGeoMapLink>
        {
            //------------------------------------------------------------------------------
            public GarvanexGeoMapLinkUiProperties(GarvanexGeoGeoMapLink owner)
                : base(owner)
            {
            }

            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"UiProperties_Coordinate", ResourceType = typeof(Resources), Order = 5)]
            public GeoCoordinate Coordinate
            {
                get
                {
                    // Both directions convert against the scene's Bounds, so SceneData must be
                    // set; the factory assigns it when it creates the link.
                    return Owner.Location.PointToGeoCoordinate(Owner.SceneData.Bounds);
                }

                set
                {
                    Owner.Location = value.GeoCoordinateToPoint(Owner.SceneData.Bounds);
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance")]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            [Display(Name = @"GarvanexUiProperties_IconColor", ResourceType = typeof(Resources), Order = 3)]
            [UsedImplicitly]
            public System.Drawing.Color IconColor
            {
                get
                {
                    // A null colour shows as Color.Empty. Setting Empty stores null, which clears
                    // the override.
                    return Owner.IconColor != null
                        ? Owner.IconColor.Value.ToColor()
                        : System.Drawing.Color.Empty;
                }

                set
                {
                    Owner.IconColor = !(value.IsEmpty) ? value.ToColor() : (SharpDX.Color?)null;
                    OnUpdated();
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [EditorControl(
                typeof(CustomRepositoryItem<DynamicIconEditor>),
                true)]
            [Display(Name = @"GarvanexUiProperties_Icon", ResourceType = typeof(Resources), Order = 2)]
            public string IconId
            {
                get
                {
                    // Shows the green-circle standard id, formed as an underscore plus the enum's
                    // integer, when the owner's id is blank or has no bitmap in the cache.
                    return (!string.IsNullOrWhiteSpace(Owner.IconId)
                            && UiGlobals.BitmapCache.ContainsKey(Owner.IconId))
                        ? Owner.IconId
                        : "_" + (int)StandardIconIds.CircleGreen;
                }

                set
                {
                    // Picking that default stores null, so no explicit icon is kept. Any other id
                    // is stored as given, even one missing from the cache.
                    if (value == "_" + (int)StandardIconIds.CircleGreen)
                    {
                        value = null;
                    }

                    Owner.IconId = value;
                    OnUpdated();
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [EditorControl(typeof(CustomRepositoryItem<MapLinkEditor>), true)]
            [Display(Name = @"GarvanexMapLinkUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
            public int LinkedResourceId
            {
                get { return Owner.LinkedResourceId; }
                set
                {
                    // Goes through the owner's setter, so Title is recomputed together with the
                    // record.
                    Owner.LinkedResourceId = value;
                }
            }

            //------------------------------------------------------------------------------
            [UsedImplicitly]
            [Category("Appearance")]
            [Display(Name = @"GarvanexUiProperties_Title", ResourceType = typeof(Resources), Order = 0)]
            public String Title
            {
                get
                {
                    // No setter is exposed here; the grid changes the title by editing the linked
                    // resource.
                    return Owner.Title;
                }
            }

            //------------------------------------------------------------------------------
            [Category("Appearance")]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            [UsedImplicitly]
            [Display(Name = @"GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 4)]
            public System.Drawing.Color TitleColor
            {
                get
                {
                    // Uses the same null and Empty convention as IconColor.
                    return Owner.TitleColor != null
                        ? Owner.TitleColor.Value.ToColor()
                        : System.Drawing.Color.Empty;
                }

                set
                {
                    Owner.TitleColor = !(value.IsEmpty) ? value.ToColor() : (SharpDX.Color?)null;
                    OnUpdated();
                }
            }
        }
    }

}
