/*
 * Represents a shared-layout marker on a geo map that is backed by a server map item record. It
 * has the same structure as the map link, but uses a cube as its default icon and the
 * shared-layout editor to pick its linked resource. Initialize binds the record, numbers a default
 * title from the shared layouts already present and restores state from UIData. UpdateCsObject
 * stores that state back. The nested adapter maps grid edits onto the owner and treats Color.Empty
 * and the default cube id as no override.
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

// ReSharper disable InconsistentNaming
using CentralServer;
using MapItem = CentralServer.MapItem;
using SharedLayout = Garvanex.D2D.Maps.SharedLayout;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    public class GarvanexGeoSharedLayout : SharedLayout, IGarvanexGeoMapObject
    {
        //------------------------------------------------------------------------------
        public GarvanexGeoSharedLayout()
        {
        }

        //------------------------------------------------------------------------------
        public GarvanexGeoSharedLayout(GarvanexGeoSharedLayout other)
            : base(other)
        {
            // Copies the titles as they stand and shares the source's MapItem object, so both
            // instances read and write the same LinkedResourceId and UIData.
            DefaultTitle = other.DefaultTitle;
            MapItem = other.MapItem;
            Title = other.Title;
        }

        //------------------------------------------------------------------------------
        public string DefaultTitle { get; set; }

        //------------------------------------------------------------------------------
        public int LinkedResourceId
        {
            // The value is stored on the record, not on this object, so MapItem must be bound by
            // Initialize before use.
            get { return MapItem.LinkedResourceId; }
            set
            {
                MapItem.LinkedResourceId = value;
                // Refreshes Title right away, so the grid's read-only title follows the change.
                UpdateTitle();
            }
        }

        //------------------------------------------------------------------------------
        public MapItem MapItem { get; private set; }

        //------------------------------------------------------------------------------
        public bool Initialize(GeoMapData data, MapItem mapItem)
        {
            // The record is bound first because UpdateTitle below reads it.
            MapItem = mapItem;

            // Counts the scene's shared layouts, plus one. During Create the item is not yet
            // added, so with one existing layout the number is 2.
            int count = data.GetAllItems().OfType<SharedLayout>().Count() + 1;
            DefaultTitle = string.Format(Resources.GarvanexMapData_SharedLayout_DefaultTitle_Format, count);

            UpdateTitle();

            // A blank UIData, as on a record the factory has just made, keeps the defaults and
            // still succeeds.
            if (string.IsNullOrWhiteSpace(mapItem.UIData))
            {
                return true;
            }

            // Initialize returns false only when the base class cannot apply the stored string.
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
            // Replaces the record's UIData with the current state as GetUiData serializes it for
            // this scene; SetUiData in Initialize reads it back.
            MapItem.UIData = GetUiData(scene);
        }

        //------------------------------------------------------------------------------
        public override object Clone()
        {
            return new GarvanexGeoSharedLayout(this);
        }

        //------------------------------------------------------------------------------
        protected override IUiProperties CreateUiProperties()
        {
            return new GarvanexGeoSharedLayoutUiProperties(this);
        }

        //------------------------------------------------------------------------------
        private void UpdateTitle()
        {
            // For example, LinkedResourceId 42 shows resource 42's name through the display-name
            // formatter, while 0 shows DefaultTitle.
            Title = MapItem.LinkedResourceId != 0
                ? MapItem.LinkedResourceId.FormatWith(Globals.Formatters.ResourceDisplayNameFormatter)
                : DefaultTitle;
        }


        /// <summary>
        /// Grid order is title, linked resource, icon, icon colour, title colour, then coordinate.
        /// </summary>
        public class GarvanexGeoSharedLayoutUiProperties : UiProperties<GarvanexGeoSharedLayout>
        {
            //------------------------------------------------------------------------------
            public GarvanexGeoSharedLayoutUiProperties(GarvanexGeoSharedLayout owner)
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
                    // Location is converted against the scene's Bounds in both directions, which
                    // needs SceneData; the factory sets it at creation.
                    return Owner.Location.PointToGeoCoordinate(Owner.SceneData.Bounds);
                }

                set
                {
                    Owner.Location = value.GeoCoordinateToPoint(Owner.SceneData.Bounds);
                }
            }

            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"GarvanexUiProperties_IconColor", ResourceType = typeof(Resources), Order = 3)]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            public System.Drawing.Color IconColor
            {
                get
                {
                    // A null colour shows as Empty, and setting Empty stores null, clearing the
                    // override.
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
            [Display(Name = @"GarvanexUiProperties_Icon", ResourceType = typeof(Resources), Order = 2)]
            [EditorControl(typeof(CustomRepositoryItem<DynamicIconEditor>), true)]
            public string IconId
            {
                get
                {
                    // Falls back to the cube's standard id when the owner's id is blank or has no
                    // bitmap in the cache.
                    return (!string.IsNullOrWhiteSpace(Owner.IconId)
                            && UiGlobals.BitmapCache.ContainsKey(Owner.IconId))
                        ? Owner.IconId
                        : "_" + (int)StandardIconIds.Cube;
                }

                set
                {
                    // Choosing the cube default writes null, so the setter never stores that id
                    // explicitly. Other ids are stored without checking the cache.
                    if (value == "_" + (int)StandardIconIds.Cube)
                    {
                        value = null;
                    }

                    Owner.IconId = value;
                    OnUpdated();
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"GarvanexSharedLayoutUiProperties_LinkedResource", ResourceType = typeof(Resources), Order = 1)]
            [EditorControl(typeof(CustomRepositoryItem<SharedLayoutEditor>), true)]
            public int LinkedResourceId
            {
                get { return Owner.LinkedResourceId; }
                set
                {
                    // Goes through the owner's setter, so Title is recomputed.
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
                    // No setter is exposed; the title changes by linking a resource or through
                    // DefaultTitle.
                    return Owner.Title;
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"GarvanexUiProperties_TitleColor", ResourceType = typeof(Resources), Order = 4)]
            [EditorControl(typeof(RepositoryItemColorEdit), true)]
            public System.Drawing.Color TitleColor
            {
                get
                {
                    // Uses the same Empty and null convention as IconColor.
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
