using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using CentralServer;
using Clt;
using Clt.DomainResources;
using Garvanex.D2D;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Ui;
using Garvanex.Maps;
using Garvanex.Maps.GeoMap;
using ViewPortRendering;
using MapItem = CentralServer.MapItem;

namespace MapHost.Example
{
    /// <summary>
    /// Does what the operator client does with the map plug-in: creates a viewport renderer and a
    /// map loader, hands MapHost a geo map with a door and a trackable camera, sends a door status
    /// and a GPS position, and saves each frame the plug-in draws (map-1.png .. map-3.png in the
    /// folder given as the first argument, else the current one).
    /// </summary>
    internal static class Program
    {
        private const int Width = 640;
        private const int Height = 480;
        private const int CameraChannelId = 201;
        private const int DoorId = 301;

        private static readonly GeoCoordinate Home = new GeoCoordinate(13.4050, 52.5200);

        private static int Main(string[] args)
        {
            var folder = args.Length > 0 ? args[0] : Directory.GetCurrentDirectory();
            Directory.CreateDirectory(folder);

            var bounds = new GeoMapData().Bounds;
            var map = new Map
            {
                Id = 1001,
                Title = "City centre",
                UIData = new GeoMapUiData { HomePosition = new GeoPosition { Coordinate = Home, Zoom = 16 }, LockPosition = true }.SerializeXml()
            };
            var items = new List<MapItem>
            {
                new MapItem
                {
                    Id = 1002, ResourceId = map.Id, Type = (int)MapItemType.Door, LinkedResourceId = DoorId,
                    UIData = new DoorUiData { RelativeLocation = Relative(Home, bounds) }.SerializeXml()
                },
                new MapItem
                {
                    Id = 1003, ResourceId = map.Id, Type = (int)MapItemType.Camera, LinkedResourceId = CameraChannelId, Trackable = true,
                    UIData = new CameraUiData { RelativeLocation = Relative(new GeoCoordinate(13.4020, 52.5210), bounds), ViewAngle = 60 }.SerializeXml()
                }
            };
            var resources = new List<Resource>
            {
                new Resource { Id = DoorId, Type = ResourceType.DoorConfig, Title = "Main door" },
                new Resource { Id = CameraChannelId, Type = ResourceType.DeviceChannel, Title = "Patrol car" }
            };

            using (var loader = new MapLoader())
            using (var render = new ManagedViewPortRender(Width, Height))
            {
                loader.SetConfiguration(map, items, resources, new List<BinaryData>(), null);
                using (var host = new Garvanex.Maps.MapHost(render, loader, ResourceType.GeoMap))
                {
                    Save(render, folder, 1);
                    Console.WriteLine("At the centre: {0}", Describe(host));

                    var doorStatus = new ObjectUpdate<DoorStatus>();
                    doorStatus.Added.Add(new DoorStatus { DoorId = DoorId, OpenState = DoorOpenStates.Opened, LockState = DoorLockStates.Unlocked });
                    loader.UpdateDoorStatuses(doorStatus);
                    Save(render, folder, 2);
                    Console.WriteLine("After the door status: {0}", Describe(host));

                    loader.UpdateGeoPosition(CameraChannelId,
                        new GeoPositionInfo(GeoPositionFlags.HasPosition | GeoPositionFlags.HasHeading, Home.Longitude, Home.Latitude, 90));
                    Save(render, folder, 3);
                    Console.WriteLine("After the GPS position: {0}", Describe(host));
                }
            }
            return 0;
        }

        /// <summary>A coordinate as a location relative to the map's size, as the map items store it.</summary>
        private static PointF Relative(GeoCoordinate coordinate, System.Windows.Rect bounds)
        {
            var point = coordinate.GeoCoordinateToPoint(bounds);
            return new PointF((float)(point.X / bounds.Width), (float)(point.Y / bounds.Height));
        }

        /// <summary>The topmost item at the centre of the view, where the home position shows.</summary>
        private static string Describe(Garvanex.Maps.MapHost host)
        {
            var item = host.GetLinkedResourceByHitPoint(new System.Windows.Point(Width / 2, Height / 2));
            var door = item as Door;
            if (door != null)
                return string.Format("door \"{0}\", {1}, {2}", item.LinkedResource.Title, door.DoorState, door.LockState);
            var camera = item as Camera;
            if (camera != null)
                return string.Format("camera \"{0}\", heading {1:0} degrees", item.LinkedResource.Title, camera.Angle);
            return "nothing";
        }

        /// <summary>
        /// Lets the renderer draw each frame the plug-in asks for until it asks for no more, then
        /// saves the last one.
        /// </summary>
        private static void Save(ManagedViewPortRender render, string folder, int number)
        {
            var drawn = false;
            while (render.WaitForRenderingRequest(drawn ? 500 : 10000))
                drawn |= render.Render(false);

            var path = Path.Combine(folder, string.Format("map-{0}.png", number));
            using (var frame = render.Frame)
            {
                frame.Save(path, ImageFormat.Png);
                Console.WriteLine("Frame {0}: {1} ({2})", number, path, drawn ? "drawn" : "nothing new to draw");
            }
        }
    }
}
