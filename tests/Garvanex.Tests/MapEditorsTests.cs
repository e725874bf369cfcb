/*
 * Tests drive the scene editors and the map plug-in with no screen: TestUi stands in for a control
 * and raises the mouse and key events each controller listens to, so a drag becomes a down, two
 * moves and an up at exact client points. Positions are turned from scene into client coordinates
 * with each data object's TransformtPoint before being fed in, and results are read back from the
 * data objects. TileServer answers every HTTP path with one blank PNG and records the paths, so
 * the geo-map tests can wait for tile requests, while Draw pumps the offscreen renderer until the
 * plug-in stops asking for frames. The last class drives the layout template dialog inside a
 * console session and checks what a reopened editor loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using Garvanex.D2D;
using Garvanex.D2D.ExclusionGrid;
using Garvanex.D2D.LayoutTemplate;
using Garvanex.D2D.Maps;
using Garvanex.D2D.Maps.GeoMap;
using Garvanex.D2D.Maps.ImageMap;
using Garvanex.D2D.VideoOverlay;
using Garvanex.D2D.VideoWall;
using Garvanex.Infrastructure.Serialization;
using Garvanex.Infrastructure.Ui;
using Garvanex.Maps;
using Garvanex.Maps.GeoMap;
using ViewPortRendering;
using Xunit;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Vector = System.Windows.Vector;

namespace Garvanex.Tests
{
    /// <summary>
    /// The Direct2D scene editors (003) and the map plug-in (006), driven through the project's
    /// IUiEventSource as a control would drive them, with no screen.
    /// </summary>
    public class MapEditorsTests
    {
        [Fact]
        public void ImageMapEditorPlacesMovesRotatesAndDeletesItemsAndKeepsTheirUiData()
        {
            // The client size matches the 400 × 300 map created below.
            var ui = new TestUi(400, 300);
            using (var editor = new ImageMapMapEditorController(ui))
            {
                var data = new ImageMapData { Size = new System.Windows.Size(400, 300) };
                editor.SetData(data);
                editor.Reset();

                var camera = new StoredCamera { RadiusVector = new Vector(0, -50), ViewAngle = 60 };
                var door = new StoredDoor();
                // AddItem takes a client point; the four items sit at the corners of a 200 × 150
                // rectangle, so each click below is meant for one item only.
                editor.AddItem(camera, new System.Drawing.Point(100, 100));
                editor.AddItem(door, new System.Drawing.Point(300, 100));
                editor.AddItem(new MapLink(), new System.Drawing.Point(100, 250));
                editor.AddItem(new UserButton(), new System.Drawing.Point(300, 250));
                Assert.Equal(4, data.Items.Count);
                // System.Windows.Point is a struct, so this keeps the position before the drag for
                // comparison afterwards.
                var cameraAt = camera.Location;

                // Drag the camera by 40, 20 screen pixels.
                ui.Drag(data.TransformtPoint(camera.Location), data.TransformtPoint(camera.Location) + new Vector(40, 20));
                // A screen delta becomes a map delta by dividing by the transform's scale M11;
                // with M11 = 2, for example, the 40, 20 pixel drag would move the camera 20, 10
                // map units. The drag also leaves the camera as the active item.
                Assert.Equal(cameraAt + new Vector(40, 20) / data.Transform.M11, camera.Location);
                Assert.Same(camera, editor.GetActiveItem());

                // Turn the view sector from north to east by dragging the handle at its tip.
                var tip = camera.Location + camera.RadiusVector;
                // The handle at the tip of RadiusVector is dragged to 70 units east of the camera;
                // the asserts expect the angle to follow the vector, measured clockwise from north
                // (up, as y grows downward), and the radius to take the new length.
                ui.Drag(data.TransformtPoint(tip), data.TransformtPoint(camera.Location + new Vector(70, 0)));
                // The third argument of Assert.Equal for doubles is the number of decimal places
                // compared.
                Assert.Equal(90, camera.Angle, 3);
                Assert.Equal(70, camera.RadiusVector.Length, 3);

                // Select the door and delete it.
                ui.Click(data.TransformtPoint(door.Location));
                Assert.Same(door, editor.GetActiveItem());
                // Delete removes whichever item is active, which the click above made the door.
                ui.Key(Keys.Delete);
                Assert.DoesNotContain(door, data.Items);
                Assert.Equal(3, data.Items.Count);

                // The camera's UIData XML holds what was edited and reads back into a new camera.
                var xml = camera.Save(data);
                Assert.Contains("CsCameraUiData", xml);
                var loaded = new StoredCamera();
                // Load returns true on success; the loaded camera must reproduce the location, the
                // angle and the view angle of 60 set at creation, all resolved against the same
                // map data.
                Assert.True(loaded.Load(data, xml));
                Assert.Equal(camera.Location.X, loaded.Location.X, 3);
                Assert.Equal(camera.Location.Y, loaded.Location.Y, 3);
                Assert.Equal(camera.Angle, loaded.Angle, 3);
                Assert.Equal(60, loaded.ViewAngle, 3);

                // The door round-trips the same way; only its X is compared.
                var doorXml = door.Save(data);
                var loadedDoor = new StoredDoor();
                Assert.True(loadedDoor.Load(data, doorXml));
                Assert.Equal(door.Location.X, loadedDoor.Location.X, 3);
            }
        }

        [Fact]
        public void GeoMapEditorPlacesItemsAtCoordinatesAndPansAndZoomsOverTheTileSource()
        {
            // The tile server wraps the editor's using block, so the editor is disposed before the
            // listener closes.
            using (var tiles = new TileServer())
            {
                var ui = new TestUi(512, 512);
                using (var editor = new GeoMapMapEditorController(ui))
                {
                    var data = new GeoMapData();
                    editor.SetData(data);
                    // The tile URL is set before GoTo, and the level-10 requests asserted below
                    // are expected at this server.
                    editor.OsmData.BaseUrl = tiles.BaseUrl;
                    // GeoCoordinate takes longitude first, then latitude, as the two asserts below
                    // read back.
                    editor.GoTo(new GeoPosition { Coordinate = new GeoCoordinate(13.40, 52.52), Zoom = 10 });
                    Assert.Equal(10, editor.ZoomLevel);
                    Assert.Equal(13.40, data.CenterCoordinate.Longitude, 3);
                    Assert.Equal(52.52, data.CenterCoordinate.Latitude, 3);

                    // A camera dropped where a coordinate shows on screen sits at that coordinate.
                    var at = new GeoCoordinate(13.45, 52.50);
                    // Geo coordinate to map point within data.Bounds, then map point to client
                    // pixel; the pixel is rounded to whole numbers for AddItem, so the placed
                    // coordinate is checked to 2 decimal places rather than 3.
                    var client = data.TransformtPoint(at.GeoCoordinateToPoint(data.Bounds));
                    var camera = new Camera();
                    editor.AddItem(camera, new System.Drawing.Point((int)Math.Round(client.X), (int)Math.Round(client.Y)));
                    var placed = camera.Location.PointToGeoCoordinate(data.Bounds);
                    Assert.Equal(13.45, placed.Longitude, 2);
                    Assert.Equal(52.50, placed.Latitude, 2);

                    // The tiles of the view (level 10) are fetched from the tile source.
                    Assert.True(tiles.WaitFor(r => r.StartsWith("/10/550/"), 10000), string.Join(" ", tiles.Requests));

                    // Dragging empty map 256 pixels to the left pans a quarter of a level-10 tile row east.
                    var before = data.CenterCoordinate;
                    // At level 10, 2^10 = 1024 tile columns span 360° of longitude, and longitude
                    // 13.40 falls in column (13.40 + 180) / 360 × 1024 ≈ 550.1, hence the /10/550/
                    // paths. Dragging 256 pixels left moves the centre east by 360 / 1024 ≈
                    // 0.352°, the width of one 256-pixel column, which the next assert expects.
                    ui.Drag(new Point(400, 60), new Point(144, 60));
                    Assert.Equal(before.Longitude + 360.0 / 1024, data.CenterCoordinate.Longitude, 3);

                    // A wheel step zooms in one level; the source is then asked for level-11 tiles.
                    ui.Wheel(new Point(256, 256), 120);
                    // A wheel delta of 120 is one notch in Windows Forms; the test expects it to
                    // raise the zoom by exactly one level.
                    Assert.Equal(11, editor.ZoomLevel);
                    Assert.True(tiles.WaitFor(r => r.StartsWith("/11/"), 10000), string.Join(" ", tiles.Requests));
                    // The cache is expected to hold at least one downloaded tile.
                    Assert.True(editor.OsmData.Cache.TileCount > 0);
                }
            }
        }

        [Fact]
        public void GeoMapEditorLoadsTilesFromTheUrlSetAfterItIsCreated()
        {
            using (var tiles = new TileServer())
            using (var editor = new GeoMapMapEditorController(new TestUi(512, 512)))
            {
                // As the geo-map page does: the editor exists (and has its view), then gets the server's tile URL.
                editor.OsmData.BaseUrl = tiles.BaseUrl;
                // Any request counts, so this only checks that setting BaseUrl on an editor that
                // already exists starts tile loading.
                Assert.True(tiles.WaitFor(r => true, 10000), "no tile was asked for");
            }
        }

        [Fact]
        public void ExclusionGridSelectsAndClearsCells()
        {
            var ui = new TestUi(320, 320);
            using (var editor = new ExclusionGridController(ui))
            {
                // With a 320-pixel square client and an 8 × 8 grid each cell is 40 pixels, so (5,
                // 5) falls in cell 0, 0 and (75, 75) in cell 1, 1.
                editor.ClientRect = new Rect(0, 0, 320, 320);
                editor.Resize(8, 8);
                var updates = 0;
                // Subscribed after Resize, so only changes made by the drags are counted.
                editor.DataUpdated += (s, e) => updates++;

                // Drag over the top-left 2 x 2 cells (40 pixels each): they become excluded.
                ui.Drag(new Point(5, 5), new Point(75, 75));
                var excluded = editor.Data.GridCells.Where(c => c.IsExcluded).ToList();
                Assert.Equal(4, excluded.Count);
                Assert.All(excluded, c => Assert.True(c.Cell.X < 2 && c.Cell.Y < 2));
                Assert.True(updates > 0);

                // A drag that starts on an excluded cell clears the cells it covers.
                ui.Drag(new Point(5, 5), new Point(35, 75));
                excluded = editor.Data.GridCells.Where(c => c.IsExcluded).ToList();
                // The second drag starts in the excluded cell 0, 0 and spans x 5–35 and y 5–75,
                // clearing cells (0, 0) and (0, 1); cells (1, 0) and (1, 1) stay excluded, hence
                // two cells, both with X equal to 1.
                Assert.Equal(2, excluded.Count);
                Assert.All(excluded, c => Assert.Equal(1, c.Cell.X));
            }
        }

        [Fact]
        public void LayoutTemplateMergesAndSplitsCells()
        {
            var ui = new TestUi(404, 404);
            using (var editor = new LayoutTemplateController(ui))
            {
                // A 4 × 4 grid yields 16 viewports; the drag below treats each one as 100 × 100
                // scene units.
                editor.SetGridSize(4, 4);
                var data = editor.Data;
                Assert.Equal(16, data.Viewports.Count());

                // Drag from the first cell to the second cell of the second row (cells of 100 x 100).
                ui.Drag(data.TransformtPoint(new Point(50, 50)), data.TransformtPoint(new Point(150, 150)));
                // Scene points (50, 50) to (150, 150) cover columns 0–1 and rows 0–1, so four
                // cells are selected.
                Assert.Equal(4, editor.SelectedItems.Count);

                editor.Merge();
                // Merging four cells into one leaves 16 − 4 + 1 = 13 viewports; the merged one
                // spans 2 × 2 cells, 200 × 200 units from the origin, and takes the title "1".
                Assert.Equal(13, data.Viewports.Count());
                var merged = Assert.Single(data.Viewports, v => v.Cell.Width == 2);
                Assert.Equal(2, merged.Cell.Height);
                Assert.Equal(new Rect(0, 0, 200, 200), new Rect(merged.Location, merged.Size));
                Assert.Equal("1", merged.Title);

                editor.Unmerge();
                Assert.Equal(16, data.Viewports.Count());
                Assert.All(data.Viewports, v => Assert.Equal(1, v.Cell.Width * v.Cell.Height));
                // Splitting restores 16 single cells, and the four pieces remain selected.
                Assert.Equal(4, editor.SelectedItems.Count);
            }
        }

        [Fact]
        public void VideoWallScreenLayoutIsEdited()
        {
            var ui = new TestUi(304, 204);
            using (var editor = new VideoWallController(ui))
            {
                // 3 columns by 2 rows make 6 screens, none of them yet part of the wall.
                editor.Resize(3, 2, false);
                var data = editor.Data;
                Assert.Equal(6, data.Screens.Count());
                Assert.All(data.Screens, s => Assert.False(s.IsUsed));

                // Select the top row (screens of 100 x 100) and use it for the wall.
                ui.Drag(data.TransformtPoint(new Point(50, 50)), data.TransformtPoint(new Point(250, 50)));
                // The drag from (50, 50) to (250, 50) crosses all three screens of the top row.
                Assert.Equal(3, editor.SelectedItems.Count);
                editor.Add();
                // Screens added to the wall are numbered 1, 2, 3 from left to right.
                Assert.Equal(new[] { 1, 2, 3 }, data.Screens.Where(s => s.IsUsed).OrderBy(s => s.Cell.Left).Select(s => s.Index));

                // Merge the two left screens of that row into one.
                ui.Drag(data.TransformtPoint(new Point(50, 50)), data.TransformtPoint(new Point(150, 50)));
                // Merging the two left screens gives 6 − 2 + 1 = 5 screens; the merged screen
                // stays in the wall and the numbering closes up to 1, 2.
                editor.Merge();
                Assert.Equal(5, data.Screens.Count());
                var wide = Assert.Single(data.Screens, s => s.Cell.Width == 2);
                Assert.True(wide.IsUsed);
                Assert.Equal(new[] { 1, 2 }, data.Screens.Where(s => s.IsUsed).OrderBy(s => s.Cell.Left).Select(s => s.Index));

                // Removing it gives back two unused screens; a larger grid keeps the layout.
                editor.Remove();
                // Remove acts on the current selection, the wide screen: it splits back into two
                // unused screens, leaving 6, with only the screen at column 2 still used.
                Assert.Equal(6, data.Screens.Count());
                Assert.Single(data.Screens, s => s.IsUsed);
                editor.Resize(4, 2, false);
                Assert.Equal(8, data.Screens.Count());
                // Widening to 4 columns adds two screens, and the used screen keeps its place at
                // column 2, row 0.
                Assert.Single(data.Screens, s => s.IsUsed && s.Cell.Left == 2 && s.Cell.Top == 0);
            }
        }

        [Fact]
        public void VideoOverlayPortalPosOutputAndFisheyeAreEdited()
        {
            var ui = new TestUi(640, 480);
            using (var editor = new VideoOverlayController(ui))
            {
                editor.ClientRect = new Rect(0, 0, 640, 480);
                var data = editor.Data;

                var portal = new Portal { Rectangle = new Rect(0, 0, 100, 80) };
                var pos = new PosOutput { Rectangle = new Rect(0, 0, 120, 60) };
                var fisheye = new Fisheye { Rectangle = new Rect(0, 0, 100, 100) };
                // AddItem puts each item's top-left corner at the given point, as the results
                // below bear out: the portal covers 100–200 by 100–180, the POS output 300–420 by
                // 100–160 and the fisheye 200–300 by 250–350.
                editor.AddItem(portal, new System.Drawing.Point(100, 100));
                editor.AddItem(pos, new System.Drawing.Point(300, 100));
                editor.AddItem(fisheye, new System.Drawing.Point(200, 250));
                Assert.Equal(3, data.Items.Count);

                // The portal is resized by its south-east corner.
                ui.Click(data.TransformtPoint(new Point(150, 140)));
                // (150, 140) lies inside the portal only, so the click makes it active.
                Assert.Same(portal, editor.GetActiveItem());
                ui.Drag(data.TransformtPoint(new Point(200, 180)), data.TransformtPoint(new Point(260, 220)));
                // The south-east corner moves from (200, 180) to (260, 220), so the size grows by
                // 60 × 40 to 160 × 120 while the top-left corner stays.
                Assert.Equal(new Rect(100, 100, 160, 120), portal.Rectangle);

                // The POS output is moved.
                ui.Drag(data.TransformtPoint(new Point(360, 130)), data.TransformtPoint(new Point(410, 160)));
                Assert.Same(pos, editor.GetActiveItem());
                // The drag starts inside the POS output, which becomes active, and moves it by 50,
                // 30, from (300, 100) to (350, 130).
                Assert.Equal(new Rect(350, 130, 120, 60), pos.Rectangle);

                // The fisheye circle grows from its east handle and stays centred.
                ui.Click(data.TransformtPoint(new Point(250, 300)));
                Assert.Same(fisheye, editor.GetActiveItem());
                ui.Drag(data.TransformtPoint(new Point(300, 300)), data.TransformtPoint(new Point(330, 300)));
                // The centre stays at (250, 300); the east handle goes from x 300 to 330, so the
                // radius grows from 50 to 80 and the bounds become 170, 220, 160 × 160.
                Assert.Equal(new Rect(170, 220, 160, 160), fisheye.Rectangle);

                // Delete removes the selected item.
                ui.Key(Keys.Delete);
                Assert.DoesNotContain(fisheye, data.Items);
                Assert.Equal(2, data.Items.Count);
            }
        }

        [Fact]
        public void MapPluginRendersAMapAndFollowsDoorStatusAndPositionUpdates()
        {
            var home = new GeoCoordinate(13.405, 52.52);
            var bounds = new GeoMapData().Bounds;
            // Turns a coordinate into a position relative to the map bounds, a fraction of the
            // width and of the height, which is the form RelativeLocation is stored in.
            Func<GeoCoordinate, System.Drawing.PointF> relative = c =>
            {
                var p = c.GeoCoordinateToPoint(bounds);
                return new System.Drawing.PointF((float)(p.X / bounds.Width), (float)(p.Y / bounds.Height));
            };
            // The map's UI data centres the view on home at zoom 16; the door sits on home, so it
            // shows at the middle of the 640 × 480 frame.
            var map = new CentralServer.Map
            {
                Id = 1001,
                Title = "City centre",
                UIData = new GeoMapUiData { HomePosition = new GeoPosition { Coordinate = home, Zoom = 16 }, LockPosition = true }.SerializeXml()
            };
            // Items reach their resources through LinkedResourceId: the door through 301, the
            // camera through 201; only the camera is marked Trackable.
            var items = new List<CentralServer.MapItem>
            {
                new CentralServer.MapItem { Id = 1002, Type = (int)MapItemType.Door, LinkedResourceId = 301, UIData = new DoorUiData { RelativeLocation = relative(home) }.SerializeXml() },
                new CentralServer.MapItem { Id = 1003, Type = (int)MapItemType.Camera, LinkedResourceId = 201, Trackable = true, UIData = new CameraUiData { RelativeLocation = relative(new GeoCoordinate(13.402, 52.521)) }.SerializeXml() }
            };
            var resources = new List<CentralServer.Resource>
            {
                new CentralServer.Resource { Id = 301, Type = CentralServer.ResourceType.DoorConfig, Title = "Main door" },
                new CentralServer.Resource { Id = 201, Type = CentralServer.ResourceType.DeviceChannel, Title = "Patrol car" }
            };
            // The middle of the 640 × 480 frame, where the home coordinate appears.
            var centre = new Point(320, 240);

            using (var loader = new Clt.MapLoader())
            using (var render = new ManagedViewPortRender(640, 480))
            {
                // The loader gets its configuration before MapHost is built over it.
                loader.SetConfiguration(map, items, resources, new List<CentralServer.BinaryData>(), null);
                using (var host = new MapHost(render, loader, CentralServer.ResourceType.GeoMap))
                {
                    // Hit tests are made only after Draw has let a frame be drawn.
                    var first = Draw(render);
                    var door = Assert.IsAssignableFrom<Door>(host.GetLinkedResourceByHitPoint(centre));
                    Assert.Equal("Main door", ((ICsMapItem)door).LinkedResource.Title);
                    // With no status received yet, the door reports Unknown.
                    Assert.Equal(Clt.DomainResources.DoorOpenStates.Unknown, door.DoorState);

                    var update = new Clt.ObjectUpdate<Clt.DomainResources.DoorStatus>();
                    update.Added.Add(new Clt.DomainResources.DoorStatus { DoorId = 301, OpenState = Clt.DomainResources.DoorOpenStates.Opened, LockState = Clt.DomainResources.DoorLockStates.Unlocked });
                    // The status arrives as an added entry of an object update, keyed by door id
                    // 301.
                    loader.UpdateDoorStatuses(update);
                    Draw(render);
                    // The door is fetched again by hit test after redrawing, and now carries the
                    // open and lock states of the update.
                    door = Assert.IsAssignableFrom<Door>(host.GetLinkedResourceByHitPoint(centre));
                    Assert.Equal(Clt.DomainResources.DoorOpenStates.Opened, door.DoorState);
                    Assert.Equal(Clt.DomainResources.DoorLockStates.Unlocked, door.LockState);

                    // The camera follows its channel's GPS position to the home coordinate, at the centre.
                    loader.UpdateGeoPosition(201, new Clt.GeoPositionInfo(Clt.GeoPositionFlags.HasPosition | Clt.GeoPositionFlags.HasHeading, home.Longitude, home.Latitude, 90));
                    var last = Draw(render);
                    // Camera and door now share the centre, and the assertion expects the hit
                    // there to be the camera.
                    var camera = Assert.IsAssignableFrom<Camera>(host.GetLinkedResourceByHitPoint(centre));
                    Assert.Equal(90, camera.Angle, 3);
                    Assert.Equal("Patrol car", ((ICsMapItem)camera).LinkedResource.Title);

                    // The frames show the map (not the renderer's black), and the camera's move changed what was drawn.
                    Assert.NotEqual(System.Drawing.Color.Black.ToArgb(), last.GetPixel(10, 10).ToArgb());
                    // Compares every column of rows 150 to 249 between the first and last frames;
                    // a single differing pixel is enough.
                    Assert.True(Enumerable.Range(0, 640).Any(x => Enumerable.Range(150, 100).Any(y => first.GetPixel(x, y) != last.GetPixel(x, y))));
                }
            }
        }

        [Fact]
        public void AMapSceneRepaintedIntoTheSameRegionStaysInPlace()
        {
            var factory = new Garvanex.D2D.Maps.ImageMap.MapClientFactory();
            var frame = new SharpDX.WIC.Bitmap(new SharpDX.WIC.ImagingFactory(), 400, 300, SharpDX.WIC.PixelFormat.Format32bppPBGRA, SharpDX.WIC.BitmapCreateCacheOption.CacheOnLoad);
            var target = new SharpDX.Direct2D1.WicRenderTarget(new SharpDX.Direct2D1.Factory(SharpDX.Direct2D1.FactoryType.MultiThreaded, SharpDX.Direct2D1.DebugLevel.None), frame,
                new SharpDX.Direct2D1.RenderTargetProperties(new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, SharpDX.Direct2D1.AlphaMode.Premultiplied)));
            // The factory builds the controller over a test event source of the same 400 × 300
            // size as the target bitmap.
            using (var controller = (ImageMapClientController)factory.CreateController(new TestUi(400, 300)))
            {
                controller.SetData(new ImageMapData { Size = new System.Windows.Size(400, 300) });
                var scene = controller.GetScene(TimeSpan.Zero);
                // The matrix is captured before any rendering.
                var placed = scene.Matrix;
                var renderer = factory.CreateRenderer();
                target.BeginDraw();
                renderer.RenderPart(target, factory.CreateResources(), scene, new Rect(10, 20, 200, 100));
                // Rendering the same part a second time, into the region starting at 10, 20, must
                // leave the scene's matrix as it was captured.
                renderer.RenderPart(target, factory.CreateResources(), scene, new Rect(10, 20, 200, 100));
                target.EndDraw();
                Assert.Equal(placed, scene.Matrix);
            }
        }

        /// <summary>Lets the renderer draw each frame the plug-in asks for until it asks for no more.</summary>
        private static System.Drawing.Bitmap Draw(ManagedViewPortRender render)
        {
            // Waits up to 10 seconds for the first request, then only 500 ms for each further one,
            // so the loop ends soon after the plug-in falls quiet.
            var drawn = false;
            while (render.WaitForRenderingRequest(drawn ? 500 : 10000))
                drawn |= render.Render(false);
            Assert.True(drawn);
            return render.Frame;
        }

        /// <summary>
        /// Exposes the camera's UI data reading and writing through Save and Load for the
        /// round-trip test.
        /// </summary>
        private sealed class StoredCamera : Camera
        {
            public string Save(MapData scene)
            {
                return GetUiData(scene);
            }

            public bool Load(MapData scene, string xml)
            {
                return SetUiData(scene, xml);
            }
        }

        /// <summary>
        /// Does for doors what StoredCamera does for cameras.
        /// </summary>
        private sealed class StoredDoor : Door
        {
            public string Save(MapData scene)
            {
                return GetUiData(scene);
            }

            public bool Load(MapData scene, string xml)
            {
                return SetUiData(scene, xml);
            }
        }

        /// <summary>Serves a small PNG for every tile path on this machine and records the paths asked for.</summary>
        private sealed class TileServer : IDisposable
        {
            private readonly HttpListener _listener = new HttpListener();
            private readonly List<string> _requests = new List<string>();
            /// <summary>
            /// One PNG of an empty 256 × 256 bitmap, encoded once and returned for every path.
            /// </summary>
            private readonly byte[] _png;

            public TileServer()
            {
                using (var bitmap = new System.Drawing.Bitmap(256, 256))
                using (var stream = new System.IO.MemoryStream())
                {
                    bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    _png = stream.ToArray();
                }

                // Random.Next excludes its upper bound, so the port lies in 20000–39999.
                var port = new Random().Next(20000, 40000);
                BaseUrl = "http://localhost:" + port;
                // HttpListener prefixes must end with a slash; this one takes every path on the
                // port.
                _listener.Prefixes.Add(BaseUrl + "/");
                _listener.Start();
                // A background thread, so a blocked GetContext does not keep the process alive.
                new Thread(Serve) { IsBackground = true }.Start();
            }

            public string BaseUrl { get; private set; }

            public IList<string> Requests
            {
                // Copies under the lock, so callers can enumerate while Serve keeps adding.
                get { lock (_requests) return _requests.ToList(); }
            }

            /// <summary>
            /// Polls every 50 ms until a recorded path matches or the time runs out; a path
            /// recorded before the call also counts.
            /// </summary>
            public bool WaitFor(Func<string, bool> match, int milliseconds)
            {
                var end = DateTime.UtcNow.AddMilliseconds(milliseconds);
                while (DateTime.UtcNow < end)
                {
                    if (Requests.Any(match)) return true;
                    Thread.Sleep(50);
                }
                return false;
            }

            public void Dispose()
            {
                // Closing the listener makes the pending GetContext throw, which ends Serve.
                _listener.Close();
            }

            private void Serve()
            {
                while (true)
                {
                    HttpListenerContext context;
                    try
                    {
                        context = _listener.GetContext();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    // AbsolutePath leaves out any query string, so tests match on the path alone.
                    lock (_requests) _requests.Add(context.Request.Url.AbsolutePath);
                    context.Response.ContentType = "image/png";
                    context.Response.OutputStream.Write(_png, 0, _png.Length);
                    context.Response.Close();
                }
            }
        }

        /// <summary>Raises the mouse and key events of a control for the controllers.</summary>
        private sealed class TestUi : IUiEventSource
        {
            /// <summary>
            /// Only ClientSize is set; no event is raised here.
            /// </summary>
            public TestUi(int width, int height)
            {
                ClientSize = new System.Drawing.Size(width, height);
            }

            public System.Drawing.Size ClientSize { get; private set; }

            public event EventHandler<HandledMouseEventArgs> MouseMove;
            public event EventHandler<HandledMouseEventArgs> MouseWheel;
            public event EventHandler<HandledMouseEventArgs> MouseDown;
            public event EventHandler<HandledMouseEventArgs> MouseUp;
            public event EventHandler<KeyEventArgs> KeyDown;
            public event EventHandler MouseLeave;
            public event EventHandler Resize;

            public void Click(Point point)
            {
                Raise(MouseDown, point, 0);
                Raise(MouseUp, point, 0);
            }

            /// <summary>
            /// Raises a down, a move to the midpoint, a move to the end and an up; from (5, 5) to
            /// (75, 75) the midpoint is (40, 40).
            /// </summary>
            public void Drag(Point from, Point to)
            {
                Raise(MouseDown, from, 0);
                Raise(MouseMove, from + (to - from) / 2, 0);
                Raise(MouseMove, to, 0);
                Raise(MouseUp, to, 0);
            }

            public void Wheel(Point at, int delta)
            {
                Raise(MouseWheel, at, delta);
            }

            /// <summary>
            /// Only KeyDown is raised; there is no key-up.
            /// </summary>
            public void Key(Keys key)
            {
                var handler = KeyDown;
                if (handler != null) handler(this, new KeyEventArgs(key));
            }

            public void SetSize(int width, int height)
            {
                ClientSize = new System.Drawing.Size(width, height);
                var handler = Resize;
                if (handler != null) handler(this, EventArgs.Empty);
            }

            /// <summary>
            /// Does nothing when no one subscribed; each mouse event reports the left button and a
            /// single click, with coordinates rounded to whole pixels.
            /// </summary>
            private void Raise(EventHandler<HandledMouseEventArgs> handler, Point point, int delta)
            {
                if (handler != null)
                    handler(this, new HandledMouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(point.X), (int)Math.Round(point.Y), delta));
            }
        }
    }
}

namespace Garvanex.Tests
{
    using System.Reflection;
    using CentralServer;
    using Garvanex.Data;
    using Garvanex.Shell;
    using Garvanex.Shell.Views.DetailViews;
    using Garvanex.Shell.Views.DetailViews.LayoutTemplate;
    using Garvanex.Shell.Views.DetailViews.Shared.DefaultDetail;

    /// <summary>The layout template dialog's Cells page, hosting the layout-template scene.</summary>
    [Collection("Central server")]
    public class LayoutTemplateDialogTests
    {
        [Fact]
        public void CellsMergedWithTheMouseAreSavedAndShownOnReopening()
        {
            // Every step, including the read-back through Globals.CurrentSession, runs inside the
            // console session.
            using (new ConsoleTestSession())
            {
                var view = ConsoleTestSession.OpenNewEditor(CSObjectTypes.LayoutTemplate);
                var dialog = (BaseObjectViewModel)view.ViewModel;
                ((DefaultDetailPageViewModel<CentralServer.LayoutTemplate>)dialog.PageViewModelInfos[PageViewType.Details].ViewModel).Title = "Quad";
                using (var form = new Form { ClientSize = new System.Drawing.Size(900, 600) })
                {
                    form.Controls.Add((Control)view);
                    ((Control)view).Dock = DockStyle.Fill;
                    form.Show();
                    // The Cells page is activated, and DoEvents lets pending window messages run
                    // before its controls are looked up.
                    dialog.ActiveViewType = PageViewType.LayoutTemplateCells;
                    Application.DoEvents();
                    // Single throws unless exactly one control with that name exists anywhere in
                    // the form.
                    Func<string, Control> find = name => form.Controls.Find(name, true).Single();
                    ((Garvanex.Controls.Controls.GarvanexSpinEdit)find("_columns")).Value = 2;
                    ((Garvanex.Controls.Controls.GarvanexSpinEdit)find("_rows")).Value = 2;

                    // A drag from the top left cell to the top right one, then Merge.
                    var host = ((Garvanex.Controls.LayoutTemplate.GarvanexLayoutTemplate)find("_template")).WfHost;
                    var size = host.ClientSize;
                    // Reflection calls the protected OnMouse methods of the host directly. y is a
                    // quarter of the height, the middle of the top row; x at a quarter and three
                    // quarters of the width are the middles of the left and right columns, e.g.
                    // 200 and 600 for a width of 800.
                    Action<string, int> mouse = (name, x) => typeof(Control).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(host, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, size.Height / 4, 0) });
                    mouse("OnMouseDown", size.Width / 4);
                    mouse("OnMouseMove", size.Width * 3 / 4);
                    mouse("OnMouseUp", size.Width * 3 / 4);
                    ((IButtonControl)find("_merge")).PerformClick();
                    // Executing OK commits the dialog before the form is disposed.
                    dialog.OkCommand.Execute(null);
                }

                // Exactly one layout template is expected in the store.
                var stored = Globals.CurrentSession.DataManager.GetObjects(new ObjectRequestEx { ObjectTypes = { CSObjectTypes.LayoutTemplate } })
                    .GetCsObjects<CentralServer.LayoutTemplate>().Single();
                var reopened = (BaseObjectViewModel)ConsoleTestSession.OpenEditor(stored).ViewModel;
                var cells = ((LayoutTemplateCellsViewModel)reopened.PageViewModelInfos[PageViewType.LayoutTemplateCells].ViewModel).Data.Viewports
                    .Select(x => x.Cell).OrderBy(x => x.Y).ThenBy(x => x.X).ToList();
                // Sorted by row, then column: SharpDX.Rectangle takes x, y, width, height, so the
                // top row is one cell two wide and the bottom row two single cells.
                Assert.Equal(new[] { new SharpDX.Rectangle(0, 0, 2, 1), new SharpDX.Rectangle(0, 1, 1, 1), new SharpDX.Rectangle(1, 1, 1, 1) }, cells);
            }
        }
    }
}
