/*
 * Creates new geo map data and new map items for the geo map editor. CreateMapData allocates a
 * session id for a fresh server map record, and CreateMapItem dispatches on the item type to a
 * per-kind builder. Each builder first checks that the scene is the Garvanex map data. It then
 * allocates a server item record tied to that map's id, constructs the item with SceneData set,
 * initializes it and gives it a numbered default title. Nothing is added to the scene here; the
 * caller adds the returned item.
 */
using System;
using System.Linq;
using System.Windows;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using CentralServer;
using GeoMapData = Garvanex.D2D.Maps.GeoMap.GeoMapData;
using System.ComponentModel.DataAnnotations;
using Garvanex.Controls.Grids.CustomPropertyGrid;
using static Garvanex.D2D.Helpers;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using Garvanex.Infrastructure.Utililities;
using Garvanex.Maps.GeoMap;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using Garvanex.Shell.Views.DetailViews.Map.Editors;

namespace Garvanex.Shell.Views.DetailViews.GeoMap.Data
{
    // ReSharper disable once InheritdocConsiderUsage
    public class GarvanexGeoMapDataFactory : IMapDataFactory
    {
        //------------------------------------------------------------------------------
        public MapData CreateMapData()
        {
            // The new record has no UIData, so the data's constructor returns early and leaves the
            // home and lock positions at their base defaults.
            var map = new CentralServer.GeoMap { Id = Globals.CurrentSession.ObjectFactory.GetNextId() };
            var mapData = new GarvanexGeoGeoMapData(map);
            return mapData;
        }

        //------------------------------------------------------------------------------
        public Garvanex.D2D.Maps.MapItem CreateMapItem(MapData data, MapItemType type)
        {
            // The casts throw InvalidCastException if data is not a GeoMapData. An unlisted type
            // returns null, and Create skips the record in that case.
            switch (type)
            {
                case MapItemType.Camera:
                    return CreateCamera((GeoMapData)data);
                case MapItemType.MapLink:
                    return CreateMapLink((GeoMapData)data);
                case MapItemType.UserButton:
                    return CreateUserButton((GeoMapData)data);
                case MapItemType.SharedLayout:
                    return CreateSharedLayout((GeoMapData)data);
                case MapItemType.Door:
                    return CreateDoor((GeoMapData)data);
            }

            return null;
        }

        //------------------------------------------------------------------------------
        public Garvanex.D2D.Maps.Camera CreateCamera(GeoMapData geoMapData)
        {
            var geoGarvanexGeoMapData = geoMapData as GarvanexGeoGeoMapData;
            if (geoGarvanexGeoMapData == null)
            {
                // Items need the Garvanex map data because the new item's resource id is the map
                // id.
                throw new Exception("Unexpected type");
            }

            var mapItem = CreateMapItem(MapItemType.Camera, geoGarvanexGeoMapData.Id);

            var camera = new GarvanexGeoCamera { SceneData = geoMapData };
            // Initialize runs before the DefaultTitle assignment below, so any default title
            // Initialize derived is replaced with the factory's format.
            camera.Initialize(geoMapData, mapItem);

            // Counts cameras already in the scene, plus one. The new camera is not in the scene
            // yet, so with two existing cameras the title uses 3.
            camera.DefaultTitle = string.Format(Resources.GarvanexMapFactory_Camera_DefaultTitle_Format,
                (geoMapData.GetAllItems().OfType<Garvanex.D2D.Maps.Camera>().Count() + 1));
            // Each radius component is the scene width divided by 40075.016685578485 and then
            // halved. For example, a Bounds.Width of 80150.03337115697 gives 1.0 for both.
            camera.RadiusVector = new Vector(geoMapData.Bounds.Width / 40075.016685578485 / 2.0,
                    geoMapData.Bounds.Width / 40075.016685578485 / 2.0);

            // New cameras start with their sector shown and a ViewAngle of 60.
            camera.IsSectorVisible = true;
            camera.ViewAngle = 60;

            return camera;
        }

        //------------------------------------------------------------------------------
        protected virtual CentralServer.MapItem CreateMapItem(MapItemType mapItemType, int resourceId)
        {
            // Every call takes a new id from the session's object factory, even when Create later
            // rebinds the item to a stored record. Type holds the enum's integer value, which
            // Create casts back to MapItemType.
            var mapItem = new CentralServer.MapItem
            {
                Id = Globals.CurrentSession.ObjectFactory.GetNextId(),
                Type = (int)mapItemType,
                ResourceId = resourceId
            };

            return mapItem;
        }

        //------------------------------------------------------------------------------
        private Garvanex.D2D.Maps.Door CreateDoor(GeoMapData geoMapData)
        {
            // Same guard as in the camera builder: a scene that is not the Garvanex map data is
            // rejected before any id is allocated.
            var geoGarvanexGeoMapData = geoMapData as GarvanexGeoGeoMapData;
            if (geoGarvanexGeoMapData == null)
            {
                throw new Exception("Unexpected type");
            }

            var mapItem = CreateMapItem(MapItemType.Door, geoGarvanexGeoMapData.Id);

            var door = new GarvanexGeoDoor { SceneData = geoMapData };
            door.Initialize(geoMapData, mapItem);

            door.DefaultTitle = string.Format(Resources.GarvanexMapFactory_Door_DefaultTitle_Format,
                (geoMapData.GetAllItems().OfType<Garvanex.D2D.Maps.Door>().Count() + 1));

            return door;
        }

        //------------------------------------------------------------------------------
        private Garvanex.D2D.Maps.MapLink CreateMapLink(GeoMapData geoMapData)
        {
            var geoGarvanexGeoMapData = geoMapData as GarvanexGeoGeoMapData;
            if (geoGarvanexGeoMapData == null)
            {
                throw new Exception("Unexpected type");
            }

            var mapItem = CreateMapItem(MapItemType.MapLink, geoGarvanexGeoMapData.Id);

            var link = new GarvanexGeoGeoMapLink { SceneData = geoMapData };
            // GarvanexGeoGeoMapLink.Initialize derives a default title from its own resource
            // format. The assignment below replaces DefaultTitle with the factory's format and the
            // same link count plus one.
            link.Initialize(geoMapData, mapItem);

            link.DefaultTitle = string.Format(Resources.GarvanexMapFactory_MapLink_DefaultTitle_Format,
                (geoMapData.GetAllItems().OfType<Garvanex.D2D.Maps.MapLink>().Count() + 1));

            return link;
        }

        //------------------------------------------------------------------------------
        private Garvanex.D2D.Maps.SharedLayout CreateSharedLayout(GeoMapData geoMapData)
        {
            var geoGarvanexGeoMapData = geoMapData as GarvanexGeoGeoMapData;
            if (geoGarvanexGeoMapData == null)
            {
                throw new Exception("Unexpected type");
            }

            var mapItem = CreateMapItem(MapItemType.SharedLayout, geoGarvanexGeoMapData.Id);

            var layout = new GarvanexGeoSharedLayout { SceneData = geoMapData };
            // Shared layouts follow the same order: record, construction with SceneData,
            // Initialize, then the factory's default title.
            layout.Initialize(geoMapData, mapItem);

            layout.DefaultTitle = string.Format(Resources.GarvanexMapFactory_SharedLayout_DefaultTitle_Format,
                geoMapData.GetAllItems().OfType<Garvanex.D2D.Maps.SharedLayout>().Count() + 1);

            return layout;
        }

        //------------------------------------------------------------------------------
        private Garvanex.D2D.Maps.UserButton CreateUserButton(GeoMapData geoMapData )
        {
            var geoGarvanexGeoMapData = geoMapData as GarvanexGeoGeoMapData;
            if (geoGarvanexGeoMapData == null)
            {
                throw new Exception("Unexpected type");
            }

            var mapItem = CreateMapItem(MapItemType.UserButton, geoGarvanexGeoMapData.Id);

            // SceneData is set in the initializer so the item already belongs to this scene when
            // Initialize receives it.
            var button = new GarvanexGeoUserButton { SceneData = geoMapData };
            button.Initialize(geoMapData, mapItem);

            button.DefaultTitle = string.Format(Resources.GarvanexMapFactory_UserButton_DefaultTitle_Format,
                (geoMapData.GetAllItems().OfType<Garvanex.D2D.Maps.UserButton>().Count() + 1));

            return button;
        }
    }
}
