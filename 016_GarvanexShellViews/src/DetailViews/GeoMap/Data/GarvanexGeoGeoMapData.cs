/*
 * Wraps a server-side geo map record as editable map data. The constructor reads the home and lock
 * positions from the record's XML UIData, and UpdateCsObject serializes that pair back, so a load,
 * edit and save cycle round-trips both values. Create builds a whole scene: it asks an
 * IMapDataFactory for one item per stored map item, binds each item to its stored record and adds
 * it to Items. A nested property-grid adapter exposes centre, zoom and lock. Centre is read from
 * this object, while zoom and lock go through the editor controller passed in as context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Xml.Serialization;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using Garvanex.D2D;
using static Garvanex.D2D.Helpers;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Maps.GeoMap;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using CentralServer;
using MapItem = CentralServer.MapItem;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    // ReSharper disable once InheritdocConsiderUsage
    public class GarvanexGeoGeoMapData : GeoMapData, IGarvanexGeoMapObject, IUiPropertiesProvider
    {
        //------------------------------------------------------------------------------
        private GarvanexGeoMapUiProperties _uiProperties;

        //------------------------------------------------------------------------------
        public GarvanexGeoGeoMapData(CentralServer.GeoMap map)
        {
            // Attribution is set before any early return, so every instance gets one, even when
            // map is null or its UIData is blank or unreadable.
            Attribution = new Attribution();
            Map = map;

            // Each early return leaves HomePosition and LockPosition at whatever the base class
            // gives them. A failed XML parse is not reported; it falls back the same way as a
            // blank UIData.
            if (map == null)
            {
                return;
            }

            if (string.IsNullOrWhiteSpace(map.UIData))
            {
                return;
            }

            GeoMapUiData uiData;
            if (!map.UIData.TryDeserializeXml(out uiData))
            {
                return;
            }

            // Only these two values are restored, and UpdateCsObject writes back exactly this
            // pair.
            HomePosition = uiData.HomePosition;
            LockPosition = uiData.LockPosition;
        }

        //------------------------------------------------------------------------------
        public GarvanexGeoGeoMapData(GarvanexGeoGeoMapData other)
            : base(other)
        {
            // The clone shares the source's GeoMap object rather than a copy, so saving either
            // instance writes into one record. The UI-properties cache is not carried over, so a
            // clone builds its own on first request.
            Map = other.Map;
        }

        //------------------------------------------------------------------------------
        public int Id
        {
            get { return Map.Id; }
        }

        //------------------------------------------------------------------------------
        public CentralServer.GeoMap Map { get; private set; }

        //------------------------------------------------------------------------------
        public ICSObject CsObject
        {
            get { return Map; }
        }

        //------------------------------------------------------------------------------
        public void UpdateCsObject(GeoMapData scene)
        {
            // Reverses the constructor by packing HomePosition and LockPosition into a new
            // GeoMapUiData. The whole UIData string is replaced with that serialization, so any
            // other content it held does not survive.
            var uiData = new GeoMapUiData { HomePosition = HomePosition, LockPosition = LockPosition };
            string uiDataString = uiData.SerializeXml();

            Map.UIData = uiDataString;
        }

        //------------------------------------------------------------------------------
        bool IGarvanexGeoMapObject.Initialize(GeoMapData data, MapItem mapItem)
        {
            // The constructor already binds the map data to its record, so this interface step
            // does nothing and always reports success.
            return true;
        }

        //------------------------------------------------------------------------------
        IUiProperties IUiPropertiesProvider.GetUiProperties(object context)
        {
            // The adapter is built on the first call and then reused. That first call's context
            // fixes the controller, and later calls return the cached adapter even if they pass a
            // different context.
            return _uiProperties ??
                   (_uiProperties = new GarvanexGeoMapUiProperties(this, context));
        }

        //------------------------------------------------------------------------------
        public override object Clone()
        {
            return new GarvanexGeoGeoMapData(this);
        }

        //------------------------------------------------------------------------------
        public static GarvanexGeoGeoMapData Create(IMapDataFactory factory, CentralServer.GeoMap map, IEnumerable<MapItem> mapitems)
        {
            // Items are initialized against the new map data before they are added to it.
            // Count-based default titles computed during Initialize therefore see only the items
            // added so far.
            var mapdata = new GarvanexGeoGeoMapData(map);

            foreach (var item in mapitems)
            {
                // Stored types map to MapItemType by integer value. A type the factory does not
                // handle comes back as null, and that record is skipped.
                var type = (MapItemType)item.Type;
                var mapItem = factory.CreateMapItem(mapdata, type);
                if (mapItem != null)
                {
                    // Every item the factory returns must implement IGarvanexGeoMapObject, or this
                    // cast throws.
                    var Item = (IGarvanexGeoMapObject)mapItem;
                    // The factory has already initialized the new item with a freshly allocated
                    // record. This call rebinds the item to the stored record and applies that
                    // record's UIData.
                    Item.Initialize(mapdata, item);
                    mapdata.Items.Add(mapItem);
                }
            }

            return mapdata;
        }


        public class GarvanexGeoMapUiProperties : UiProperties<GarvanexGeoGeoMapData>
        {
            //------------------------------------------------------------------------------
            readonly GeoMapMapEditorController _controller;

            //------------------------------------------------------------------------------
            public GarvanexGeoMapUiProperties(GarvanexGeoGeoMapData geoGeoMapOwner, object controller)
                : base(geoGeoMapOwner)
            {
                // `as` leaves the field null when the context is not a GeoMapMapEditorController.
                // Locked and ZoomLevel dereference it, so they need such a context.
                _controller = controller as GeoMapMapEditorController;
            }

            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"UiProperties_Center", ResourceType = typeof(Resources), Order = 0)]
            public GeoCoordinate Center
            {
                // Centre goes straight to the map data, unlike zoom and lock.
                get
                {
                    return Owner.CenterCoordinate;
                }

                set
                {
                    Owner.CenterCoordinate = value;
                }
            }

            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [EditorControl(typeof(DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit))]
            [Display(Name = @"UiProperties_Locked", ResourceType = typeof(Resources), Order = 2)]
            public bool Locked
            {
                // This is the controller's live lock state, not this object's LockPosition.
                get { return _controller.LockPosition; }

                set
                {
                    _controller.LockPosition = value;
                }
            }


            //------------------------------------------------------------------------------
            [Category("Appearance"), UsedImplicitly]
            [Display(Name = @"UiProperties_Zoom", ResourceType = typeof(Resources), Order = 1)]
            public int ZoomLevel
            {
                get
                {
                    return _controller.ZoomLevel;
                }

                set
                {
                    _controller.ZoomLevel = value;
                }
            }
        }

    }


}
