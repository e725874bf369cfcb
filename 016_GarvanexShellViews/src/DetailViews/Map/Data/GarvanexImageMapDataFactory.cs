/*
 * Creates new map records and editor items for an image map, taking each new Id from the current
 * session's object factory. Every item method follows the same path: it checks that the scene is a
 * GarvanexImageMapData and builds a server MapItem record tied to that map's Id. It then creates
 * the Garvanex item with SceneData set and calls Initialize with the record. Last, it numbers the
 * default title from the count of same-kind items already in the scene. Cameras also get a radius,
 * a visible sector and a view angle.
 */
using CentralServer;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.Shell.Properties;
using Resources = Garvanex.Shell.Properties.Resources;
using System.Linq;
using System.Windows;

namespace Garvanex.Shell.Views.DetailViews.Map.Data {
    /// <summary>
    /// Builds map data and map items for the editor. Every item method accepts only
    /// GarvanexImageMapData, because each new item record takes the owning map's Id as its
    /// ResourceId.
    /// </summary>
    public class GarvanexImageMapDataFactory : IMapDataFactory {
        /// <summary>
        /// The new Map carries only an Id; its UIData is empty, so the scene starts with default
        /// size and background.
        /// </summary>
        public MapData CreateMapData() {
            var map = new CentralServer.Map() { Id = Globals.CurrentSession.ObjectFactory.GetNextId() };
            return new GarvanexImageMapData(map);
        }

        /// <summary>
        /// Unknown item types return null, and GarvanexImageMapData.Create skips those records.
        /// Passing data that is not an ImageMapData throws InvalidCastException.
        /// </summary>
        public Garvanex.D2D.Maps.MapItem CreateMapItem(MapData data, MapItemType type) {
            // An ImageMapData of any class other than GarvanexImageMapData passes the cast here
            // and fails later with the "Unexpected type" exception.
            switch (type) {
                case MapItemType.Camera:
                    return CreateCamera((ImageMapData)data);
                case MapItemType.MapLink:
                    return CreateMapLink((ImageMapData)data);
                case MapItemType.UserButton:
                    return CreateUserButton((ImageMapData)data);
                case MapItemType.SharedLayout:
                    return CreateSharedLayout((ImageMapData)data);
                case MapItemType.Door:
                    return CreateDoor((ImageMapData)data);
            }
            return null;
        }

        public Camera CreateCamera(ImageMapData imageMapData) {
            if (!(imageMapData is GarvanexImageMapData))
                throw new System.Exception("Unexpected type");
            // The record is built before the item, so each call uses up one new Id even if a later
            // step throws.
            var mapItem = this.CreateMapItem(MapItemType.Camera, ((GarvanexImageMapData)imageMapData).Id);
            var res = new GarvanexCamera {
                SceneData = imageMapData
            };
            res.Initialize(imageMapData, mapItem);
            // The title counts cameras already in the scene and adds one; with two present, the
            // format receives 3.
            res.DefaultTitle = string.Format(Resources.GarvanexMapFactory_Camera_DefaultTitle_Format,imageMapData.GetAllItems().OfType<Camera>().Count()+1);
            // Both components are half the length of the vector built from the map size, capped at
            // 45; a 30×40 size gives length 50, half 25, so (25,25), while 600×800 gives (45,45).
            res.RadiusVector = new Vector(System.Math.Min(imageMapData.Size.ToVector().Length / 2, 45), System.Math.Min(imageMapData.Size.ToVector().Length / 2, 45));
            res.IsSectorVisible = true;
            res.ViewAngle = 60;
            return res;
        }
        
        public Door CreateDoor(ImageMapData imageMapData)
        {
            if (!(imageMapData is GarvanexImageMapData))
                throw new System.Exception("Unexpected type");
            // Doors get only a record, SceneData and a numbered title, with no geometry defaults.
            var mapItem = this.CreateMapItem(MapItemType.Door, ((GarvanexImageMapData)imageMapData).Id);
            var res = new GarvanexDoor
            {
                SceneData = imageMapData
            };
            res.Initialize(imageMapData, mapItem);
            res.DefaultTitle = string.Format(Resources.GarvanexMapFactory_Door_DefaultTitle_Format, imageMapData.GetAllItems().OfType<Door>().Count() + 1);
            return res;
        }

        public MapLink CreateMapLink(ImageMapData imageMapData) {
            if (!(imageMapData is GarvanexImageMapData))
                throw new System.Exception("Unexpected type");
            var mapItem = this.CreateMapItem(MapItemType.MapLink, ((GarvanexImageMapData)imageMapData).Id);
            var res = new GarvanexMapLink {
                SceneData = imageMapData
            };
            res.Initialize(imageMapData, mapItem);
            res.DefaultTitle = string.Format(Resources.GarvanexMapFactory_MapLink_DefaultTitle_Format,imageMapData.GetAllItems().OfType<MapLink>().Count()+1);
            return res;
        }

        public SharedLayout CreateSharedLayout(ImageMapData imageMapData) {
            if (!(imageMapData is GarvanexImageMapData))
                throw new System.Exception("Unexpected type");
            // The type check is repeated in each item method because each is public and can be
            // called without going through CreateMapItem.
            var mapItem = CreateMapItem(MapItemType.SharedLayout, ((GarvanexImageMapData)imageMapData).Id);
            var res = new GarvanexSharedLayout {
                SceneData = imageMapData
            };
            res.Initialize(imageMapData, mapItem);
            res.DefaultTitle = string.Format(Resources.GarvanexMapFactory_SharedLayout_DefaultTitle_Format,imageMapData.GetAllItems().OfType<SharedLayout>().Count()+1);
            return res;
        }

        public Garvanex.D2D.Maps.UserButton CreateUserButton(ImageMapData imageMapData) {
            if (!(imageMapData is GarvanexImageMapData))
                throw new System.Exception("Unexpected type");
            var mapItem = this.CreateMapItem(MapItemType.UserButton, ((GarvanexImageMapData)imageMapData).Id);
            var res = new GarvanexUserButton {
                SceneData = imageMapData
            };
            res.Initialize(imageMapData, mapItem);
            res.DefaultTitle = string.Format(Resources.GarvanexMapFactory_UserButton_DefaultTitle_Format,imageMapData.GetAllItems().OfType<Garvanex.D2D.Maps.UserButton>().Count()+1);
            return res;
        }

        /// <summary>
        /// Protected virtual, so a subclass can change how records are made; the enum is stored as
        /// int, and Create casts it back when it rebuilds a scene.
        /// </summary>
        protected virtual CentralServer.MapItem CreateMapItem(MapItemType mapItemType, int resourceId)
        {
            return new CentralServer.MapItem { Id = Globals.CurrentSession.ObjectFactory.GetNextId(), Type = (int)mapItemType, ResourceId = resourceId };
        }
    }
}
