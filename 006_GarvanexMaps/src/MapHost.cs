/*
 * Hosts a map view. A loader pushes configuration, door states and geo positions in, a map
 * controller keeps the live item data, and a render host draws it through Direct2D. Configuration
 * callbacks rebuild the controller data and keep a cloned snapshot for drawing, and changes signal
 * an AutoResetEvent. A private worker thread wakes on that event, asks the controller for a
 * time-stamped scene, hands it over in _scene and requests a repaint. The render callbacks then
 * take that scene, create Direct2D resources on first use and draw it. Where a method holds both
 * locks, it takes the controller lock first and _renderLock second.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using Clt;
using Clt.DomainResources;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Ui;
using Garvanex.D2D;
using Garvanex.D2D.BruTile;
using Garvanex.D2D.Maps;
using Garvanex.Maps.GeoMap;
using Garvanex.Maps.ImageMap;
using ViewPortRendering;
using Bitmap = System.Drawing.Bitmap;
using Color = SharpDX.Color;
using Factory = SharpDX.DirectWrite.Factory;
using RenderTarget = SharpDX.Direct2D1.RenderTarget;
using ManagedPtzPosition = ViewPortRendering.PtzPosition;

namespace Garvanex.Maps
{
    [UsedImplicitly]
    public partial class MapHost : IDisposable, IManagedMapStatusHandler, IManagedViewPortRenderHandler
    {
        /// <summary>
        /// Shared by every MapHost and filled once by the static constructor.
        /// Utils.GetBitmapSources reads it alongside the loaded binary data when device bitmaps are
        /// built.
        /// </summary>
        private static readonly Dictionary<string, Bitmap> GdiBitmapCache = new Dictionary<string, Bitmap>();

        private readonly IMapClientController _controller;
        private IDisposable _disposableArgs;
        /// <summary>
        /// Latest door state per door id, merged from configuration updates. UpdateData copies it
        /// onto Door items whose linked resource id matches.
        /// </summary>
        private readonly IDictionary<int, DoorStatus> _doorStatuses;
        /// <summary>
        /// Wakes InternalWorker. Because it is an auto-reset event, several Set calls made before
        /// the worker waits again collapse into a single wake-up, so a burst of changes yields one
        /// new scene.
        /// </summary>
        private readonly AutoResetEvent _event;
        private readonly IMapDataFactory _factory;
        private readonly MapLoader _loader;
        private readonly IFactory _mapClientFactory;
        private readonly ManagedViewPortRender _render;
        /// <summary>
        /// Guards the state shared with the render host's callbacks: _scene, _renderScene,
        /// _renderSize, _loadedData, MapResources and the background color.
        /// </summary>
        private readonly object _renderLock;
        private readonly RenderParameters _renderParameters;
        private readonly CentralServer.ResourceType _resourceType;
        private readonly Thread _thread;
        /// <summary>
        /// Binary data from the last loaded map, used when bitmaps are built for the Direct2D
        /// resources.
        /// </summary>
        private IList<CentralServer.BinaryData> _binaryDatas;
        /// <summary>
        /// Volatile so that _controller_Updated and CheckDisposed can read it without taking a
        /// lock.
        /// </summary>
        private volatile bool _isDisposed;
        /// <summary>
        /// Becomes true on the first LoadMap and never goes back to false. Until then the worker
        /// builds no scenes and PTZ positions are parked in _ptzData.
        /// </summary>
        private bool _loaded;
        /// <summary>
        /// Cloned snapshot of the controller data, taken after each configuration update. It is
        /// null while an update is in progress, which makes OnRender draw nothing.
        /// </summary>
        private MapData _loadedData;
        /// <summary>
        /// Scene currently being drawn, taken over from _scene in OnPreRender.
        /// </summary>
        private IScene _renderScene;
        private IUiEventSource _uiEventSource;
        private int? _selectedId;
        private bool _showOnlySelected;
        /// <summary>
        /// Newest scene built by the worker, waiting for OnPreRender to pick it up and set this
        /// field back to null.
        /// </summary>
        private IScene _scene;
        private Size _renderSize;
        private bool _forced;
        /// <summary>
        /// PTZ position received before the first map load. LoadMap applies it once and then clears
        /// it.
        /// </summary>
        private PtzData? _ptzData;

        static MapHost()
        {
            // Runs once per process, before MapHost is first used.
            ImageHelpers.LoadBitmaps(GdiBitmapCache);
        }

        /// <summary>
        /// Runs before each controller update, so items added or changed since the last pass follow
        /// the show-only-selected hiding rule.
        /// </summary>
        private void Controller_Updating(object sender, EventArgs e)
        {
            using (Controller.Lock())
            {
                if (ShowOnlySelected)
                    UpdateSelection();
            }
        }

        /// <summary>
        /// Chains to the constructor that takes the resource type. It then registers as the
        /// loader's status handler and triggers a configuration update, hooks the render callbacks
        /// and starts the worker thread, which waits on _event until a change signals it.
        /// </summary>
        [UsedImplicitly]
        public MapHost(ManagedViewPortRender render, MapLoader loader, CentralServer.ResourceType resourceType)
            : this(resourceType)
        {
            _loader = loader;
            _render = render;

            _loader.AddStatusHandler(this);
            _loader.UpdateConfiguration();

            _render.SetManagedViewPortRenderHandler(this);

            _thread = new Thread(InternalWorker);
            _thread.Start();
        }

        /// <summary>
        /// Read and written under the controller lock. Setting a new value recomputes which items
        /// are hidden and requests a controller update; setting the current value does nothing.
        /// </summary>
        [UsedImplicitly]
        public bool ShowOnlySelected
        {
            get
            {
                bool value;
                using (Controller.Lock())
                {
                    value = _showOnlySelected;
                }
                return value;
            }
            set
            {
                using (Controller.Lock())
                {
                    if (_showOnlySelected == value)
                        return;
                    _showOnlySelected = value;
                    UpdateSelection();
                    Controller.RequestUpdate();
                }
            }
        }

        [UsedImplicitly]
        public Point Center
        {
            // Reads the controller's current data on each call; nothing is cached.
            get { return Controller.GetData().Center; }
        }

        [UsedImplicitly]
        public Rect RelativeViewPort
        {
            get
            {
                Rect viewPort = Controller.RelativeViewPort;
                // Copies the controller's rectangle into a new Rect with the same position and
                // size.
                return new Rect(new Point(viewPort.X, viewPort.Y), new Size(viewPort.Width, viewPort.Height));
            }
            set
            {
                // Each component is narrowed to float before the Rect is built, so values round to
                // single precision. For example, 0.1 reads back as 0.100000001490116.
                var viewPort = new Rect((float)value.X, (float)value.Y, (float)value.Width, (float)value.Height);
                Controller.RelativeViewPort = viewPort;
            }
        }

        /// <summary>
        ///   Event source of user interface input.
        /// </summary>
        [UsedImplicitly]
        public IUiEventSource UiEventSource
        {
            get { return _uiEventSource; }
            set
            {
                // The new source is stored and passed on to the controller under its lock, and an
                // update is requested so the view reflects it.
                using (Controller.Lock())
                {
                    _uiEventSource = value;
                    if (Controller != null)
                        Controller.UiEventSource = value;
                    Controller.RequestUpdate();
                }
            }
        }

        [UsedImplicitly]
        public double Zoom
        {
            get { return Controller.GetData().RelativeZoom; }
        }

        internal IMapClientController Controller
        {
            get { return _controller; }
        }

        /// <summary>
        /// Direct2D resources for the current render target. It stays null until
        /// InitializeResources runs and becomes null again after DeleteResources.
        /// </summary>
        internal MapResources MapResources { get; private set; }

        internal ISceneRenderer Renderer { get; private set; }

        #region IDisposable Members

        public void Dispose()
        {
            // Sets the disposed flag under both locks, so any callback already inside either lock
            // finishes first and every later one sees the flag and returns early. A second call to
            // Dispose returns here.
            using (Controller.Lock())
            {
                lock (_renderLock)
                {
                    if (_isDisposed)
                        return;
                    _isDisposed = true;
                }
            }

            // Wakes the worker so it sees the flag and leaves its loop, and Join waits for it to
            // end. Neither lock is held at this point, because the worker needs the controller
            // lock before it can check the flag.
            _event.Set();
            _thread.Join();

            using (Controller.Lock())
            {
                lock (_renderLock)
                {
                    // Clearing the snapshot makes any later OnRender return false.
                    _loadedData = null;
                    if (_renderParameters.OsmData != null)
                        _renderParameters.OsmData.Updated -= OsmData_Updated;
                    DeleteResources();
                }

                // The loader, render host and controller are each unhooked from this host and then
                // disposed by their using blocks.
                using (_loader)
                {
                    _loader.RemoveStatusHandler(this);
                }

                using (_render)
                {
                    _render.SetManagedViewPortRenderHandler(null);
                }

                using (Controller)
                {
                    Controller.ItemClicked -= _controller_ItemClicked;
                    Controller.ItemDoubleClicked -= _controller_ItemDoubleClicked;
                    Controller.ItemDragged -= _controller_ItemDragged;
                    Controller.RelativeViewPortChanged -= _controller_RelativeViewPortChanged;
                    Controller.Updating -= Controller_Updating;
                    Controller.Updated -= _controller_Updated;
                }

                // Releases whatever was kept from the last configuration that carried a map.
                if (_disposableArgs != null)
                    _disposableArgs.Dispose();

                _event.Dispose();
            }
        }

        #endregion

        /// <summary>
        /// Does nothing after disposal or for a non-positive duration. Every item linked to the
        /// resource id blinks, so zero, one or many items may be affected, followed by a single
        /// update request.
        /// </summary>
        [UsedImplicitly]
        public void Blink(int linkedResourceId, double milliseconds)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                if (milliseconds <= 0)
                    return;
                IList<MapItem> items = GetMapItemByLinkedResourceId(linkedResourceId);
                foreach (MapItem item in items)
                {
                    Controller.BlinkItem(item, milliseconds);
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Drops the Direct2D resources but keeps the host usable. OnRender rebuilds them on its
        /// next pass because MapResources is then null.
        /// </summary>
        public void DeinitializeRendering()
        {
            using (Controller.Lock())
            {
                lock (_renderLock)
                {
                    if (_isDisposed)
                        return;
                    DeleteResources();
                }
            }
        }

        /// <summary>
        /// Returns null after disposal. Otherwise it clones the item found at the point, so the
        /// caller gets a copy rather than the controller's live item, and returns null when that
        /// copy is not an ICsMapItem.
        /// </summary>
        [UsedImplicitly]
        public ICsMapItem GetLinkedResourceByHitPoint(Point point)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return null;
                CheckDisposed();
                ICsMapItem control = _controller.GetItemsByHitPoint(point.X, point.Y).Clone() as ICsMapItem;
                return control;
            }
        }

        /// <summary>
        /// Follows the same pattern as Blink, applying the controller's highlight to each item
        /// linked to the resource id.
        /// </summary>
        [UsedImplicitly]
        public void Highlight(int linkedResourceId, double milliseconds)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                if (milliseconds <= 0)
                    return;
                IList<MapItem> items = GetMapItemByLinkedResourceId(linkedResourceId);
                foreach (MapItem item in items)
                {
                    Controller.HighlightItem(item, milliseconds);
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Builds Direct2D resources up front for a given render target and loads bitmaps from a
        /// clone of the controller data, instead of leaving OnRender to create them from the
        /// snapshot.
        /// </summary>
        public void InitializeRendering(RenderTarget renderTarget, Factory directWriteFactory)
        {
            using (Controller.Lock())
            {
                lock (_renderLock)
                {
                    if (_isDisposed)
                        return;
                    CheckDisposed();

                    MapData data = (MapData)Controller.GetData().Clone();
                    CentralServer.ResourceType resourceType = _resourceType;
                    InitializeResources(renderTarget, directWriteFactory, resourceType);

                    IDictionary<string, IBitmapSource> bitmapSources = Utils.GetBitmapSources(data, MapResources, _binaryDatas, GdiBitmapCache);
                    MapResources.UpdateBitmaps(renderTarget, bitmapSources);
                }
            }
        }

        /// <summary>
        /// Raised each time a new MapResources has been created and initialized, before its bitmaps
        /// are loaded.
        /// </summary>
        public event EventHandler<MapResourcesEventArgs> InitializingResources;

        [UsedImplicitly]
        public event EventHandler<MapDataEventArgs> ObjectClicked;

        [UsedImplicitly]
        public event EventHandler<MapDataEventArgs> ObjectDoubleClicked;

        [UsedImplicitly]
        public event EventHandler<MapDataEventArgs> ObjectDragged;

        [UsedImplicitly]
        public event EventHandler RelativeViewPortChanged;

        /// <summary>
        /// Clears blinking on every item linked to the resource id, then requests one update.
        /// Unlike Blink, it has no duration check.
        /// </summary>
        [UsedImplicitly]
        public void ResetBlink(int linkedResourceId)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                IList<MapItem> items = GetMapItemByLinkedResourceId(linkedResourceId);
                foreach (MapItem item in items)
                {
                    _controller.ResetBlink(item);
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Resets each linked item through the controller's ResetWarn, then requests one update.
        /// </summary>
        [UsedImplicitly]
        public void ResetHighlight(int linkedResourceId)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                IList<MapItem> items = GetMapItemByLinkedResourceId(linkedResourceId);
                foreach (MapItem item in items)
                {
                    _controller.ResetWarn(item);
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Resets each item linked to the resource id through the controller, then requests one
        /// update.
        /// </summary>
        [UsedImplicitly]
        public void ResetItem(int linkedResourceId)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                IList<MapItem> items = GetMapItemByLinkedResourceId(linkedResourceId);
                foreach (MapItem item in items)
                {
                    _controller.ResetItem(item);
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Resets all items through the controller in one call.
        /// </summary>
        [UsedImplicitly]
        public void ResetItems()
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                _controller.ResetItems();
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Stores the id and recomputes the selection at once; passing null clears the selection.
        /// </summary>
        [UsedImplicitly]
        public void SelectItem(int? id)
        {
            using (Controller.Lock())
            {
                _selectedId = id;
                UpdateSelection();
            }
        }

        /// <summary>
        /// With no selected id the selection list is empty and nothing is brought into view. Only
        /// ICsMapItem items take part in hiding: with ShowOnlySelected on, each one not in the
        /// selection gets the Hidden flag, and otherwise the flag is cleared. With the mode on and
        /// nothing selected, every such item is hidden.
        /// </summary>
        private void UpdateSelection()
        {
            using (Controller.Lock())
            {
                // Example: if id 7 is linked by two items, both become the selection and the first
                // of them is brought into view.
                IList<MapItem> items = !_selectedId.HasValue ? new List<MapItem>() : GetMapItemByLinkedResourceId(_selectedId.Value);
                Controller.SetSelectedItems(items);
                MapItem item = items.FirstOrDefault();
                if (item != null)
                    Controller.BringIntoView(item);
                foreach (MapItem control in _controller.GetData().GetAllItems())
                {
                    if (!(control is ICsMapItem))
                        continue;
                    if (_showOnlySelected && !items.Contains(control))
                        control.Status |= ItemStatuses.Hidden;
                    else
                        control.Status &= ~ItemStatuses.Hidden;
                }
                Controller.RequestUpdate();
            }
        }

        protected virtual void OnInitializingResources(MapResourcesEventArgs e)
        {
            // Copies the delegate before the null check, so a handler removed on another thread
            // between the check and the call cannot lead to invoking null.
            EventHandler<MapResourcesEventArgs> handler = InitializingResources;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectClicked(MapDataEventArgs e)
        {
            EventHandler<MapDataEventArgs> handler = ObjectClicked;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectDoubleClicked(MapDataEventArgs e)
        {
            EventHandler<MapDataEventArgs> handler = ObjectDoubleClicked;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnObjectDragged(MapDataEventArgs e)
        {
            EventHandler<MapDataEventArgs> handler = ObjectDragged;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnRelativeViewPortChanged()
        {
            EventHandler handler = RelativeViewPortChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises ObjectClicked only for items that wrap a domain object. The linked resource is
        /// passed as null when the item is not an ICsMapItem.
        /// </summary>
        private void _controller_ItemClicked(object sender, MapItemEvenArgs e)
        {
            var objectHandler = e.MapItem as ICsObjectWrapper;
            var mapItem = e.MapItem as ICsMapItem;

            if (objectHandler != null)
            {
                var args = new MapDataEventArgs(objectHandler.CSObject, mapItem == null ? null : mapItem.LinkedResource);
                OnObjectClicked(args);
            }
        }

        /// <summary>
        /// Same mapping as for clicks, raising ObjectDoubleClicked.
        /// </summary>
        private void _controller_ItemDoubleClicked(object sender, MapItemEvenArgs e)
        {
            var objectHandler = e.MapItem as ICsObjectWrapper;
            var mapItem = e.MapItem as ICsMapItem;

            if (objectHandler != null)
            {
                var args = new MapDataEventArgs(objectHandler.CSObject, mapItem == null ? null : mapItem.LinkedResource);
                OnObjectDoubleClicked(args);
            }
        }

        /// <summary>
        /// Same mapping as for clicks, raising ObjectDragged.
        /// </summary>
        private void _controller_ItemDragged(object sender, MapItemEvenArgs e)
        {
            var objectHandler = e.MapItem as ICsObjectWrapper;
            var mapItem = e.MapItem as ICsMapItem;

            if (objectHandler != null)
            {
                var args = new MapDataEventArgs(objectHandler.CSObject, mapItem == null ? null : mapItem.LinkedResource);
                OnObjectDragged(args);
            }
        }

        private void _controller_RelativeViewPortChanged(object sender, EventArgs e)
        {
            OnRelativeViewPortChanged();
        }

        /// <summary>
        /// Wakes the worker after each controller update so a fresh scene is built; skipped once
        /// the host is disposed.
        /// </summary>
        private void _controller_Updated(object sender, EventArgs e)
        {
            if (_isDisposed)
                return;

            _event.Set();
        }

        /// <summary>
        /// Throws with the object's ToString text as the object name.
        /// </summary>
        private void CheckDisposed()
        {
            if (_isDisposed)
                throw new ObjectDisposedException(ToString());
        }

        /// <summary>
        /// Does nothing when no resources exist, so it may be called repeatedly. The lock is
        /// re-entrant, so callers that already hold _renderLock can call it.
        /// </summary>
        private void DeleteResources()
        {
            lock (_renderLock)
            {
                if (MapResources == null)
                    return;
                MapResources.Dispose();
                MapResources = null;
            }
        }

        /// <summary>
        /// Returns every ICsMapItem whose linked resource has the given id, as a new list. Items
        /// without a linked resource never match, and an unknown id gives an empty list.
        /// </summary>
        private IList<MapItem> GetMapItemByLinkedResourceId(int linkedResourceId)
        {
            using (Controller.Lock())
            {
                IEnumerable<ICsMapItem> items = _controller.GetData().GetAllItems().OfType<ICsMapItem>();
                return items.Where(x => x.LinkedResource != null && x.LinkedResource.Id == linkedResourceId).Cast<MapItem>().ToList();
            }
        }

        /// <summary>
        /// Replaces any existing resources with new ones from the client factory and applies the
        /// background color and OSM data from the render parameters. It then raises
        /// InitializingResources.
        /// </summary>
        private void InitializeResources(RenderTarget renderTarget, Factory directWriteFactory, CentralServer.ResourceType resourceType)
        {
            lock (_renderLock)
            {
                DeleteResources();
                MapResources = (MapResources)_mapClientFactory.CreateResources();
                MapResources.Initialize(renderTarget, directWriteFactory);
                MapResources.BackColor = _renderParameters.BackgroundColor;
                MapResources.SlippyMapData = _renderParameters.OsmData;
                OnInitializingResources(new MapResourcesEventArgs(MapResources));
            }
        }

        /// <summary>
        /// Runs until disposal. Each wake-up builds at most one scene, stores it for the render
        /// thread and asks the host to repaint.
        /// </summary>
        private void InternalWorker()
        {
            while (true)
            {
                _event.WaitOne();

                using (Controller.Lock())
                {
                    if (_isDisposed)
                        break;

                    // Before the first map load, wake-ups are consumed without building a scene.
                    if (!_loaded)
                        continue;

                    long timestamp = System.Diagnostics.Stopwatch.GetTimestamp();
                    long frequency = System.Diagnostics.Stopwatch.Frequency;
                    // Converts the Stopwatch timestamp to TimeSpan ticks as whole seconds plus
                    // remainder, which avoids the overflow of multiplying the raw timestamp. For
                    // example, timestamp 25 at frequency 10 gives 2 × 10,000,000 + 5 × 10,000,000
                    // / 10 = 25,000,000 ticks, or 2.5 seconds.
                    var scene = Controller.GetScene(new TimeSpan(timestamp / frequency * TimeSpan.TicksPerSecond + timestamp % frequency * TimeSpan.TicksPerSecond / frequency));
                    Size size;
                    lock (_renderLock)
                    {
                        _scene = scene;
                        size = _renderSize;
                    }

                    // The controller's client size follows the size last reported by OnPreRender.
                    // Empty sizes such as 0 by 0 are skipped, which leaves the previous size in
                    // place.
                    if (Controller.ClientSize != size)
                    {
                        if (size.Width > 0 && size.Height > 0)
                            Controller.ClientSize = size;
                    }
                }

                // Requests a repaint after the controller lock is released. This call is not
                // reached once the loop has exited on disposal.
                _render.RequestRendering();
            }
        }

        /// <summary>
        /// Builds controller data from the server records according to the resource type: GeoMap
        /// and Map each have their own factory method, and any other type sets null data. Existing
        /// Direct2D resources are dropped so OnRender recreates them with the new map's bitmaps.
        /// </summary>
        private void LoadMap(CentralServer.Map map, IList<CentralServer.MapItem> mapItems, IList<CentralServer.Resource> resources, IList<CentralServer.BinaryData> binaryDatas)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();
                DeleteResources();

                MapData data;
                switch (_resourceType)
                {
                    case CentralServer.ResourceType.GeoMap:
                        data = ClientGeoGeoMapData.Create(_factory, map, mapItems, resources);
                        break;
                    case CentralServer.ResourceType.Map:
                        data = ClientImageImageMapData.Create(_factory, map, mapItems, resources);
                        break;
                    default:
                        data = null;
                        break;
                }

                // On a reload, the controller's current PTZ position is kept across SetData. On
                // the first load, the position parked by OnSetDPtzPosition, if any, is used
                // instead, and Reset runs only in that case.
                var ptzPosition = _loaded ? Controller.PtzData : _ptzData;
                Controller.SetData(data);
                if (!_loaded)
                    Controller.Reset();

                if (ptzPosition.HasValue)
                    Controller.PtzData = ptzPosition.Value;
                _ptzData = null;

                _binaryDatas = binaryDatas;
                _loaded = true;
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// OSM data changes only wake the worker; no controller data is touched.
        /// </summary>
        private void OsmData_Updated(object sender, EventArgs e)
        {
            _event.Set();
        }

        /// <summary>
        /// Copies the open and lock state from _doorStatuses onto each Door item. Items that are
        /// not doors, have no linked resource or have no stored status keep their current state.
        /// </summary>
        private void UpdateData()
        {
            using (Controller.Lock())
            {
                IEnumerable<ICsMapItem> items = _controller.GetData().GetAllItems().OfType<ICsMapItem>();
                foreach (ICsMapItem item in items)
                {
                    var door = item as Door;
                    DoorStatus status;

                    if (door == null || item.LinkedResource == null || !_doorStatuses.TryGetValue(item.LinkedResource.Id, out status))
                        continue;

                    door.DoorState = status.OpenState;
                    door.LockState = status.LockState;
                }
                Controller.RequestUpdate();
            }
        }

        /// <summary>
        /// Added and Updated entries are handled alike: a missing id gets a new DoorStatus, and the
        /// fields are copied into the stored object instead of storing the incoming one. Removals
        /// run last, so an id listed as both updated and removed ends up absent, and removing an
        /// unknown id does nothing.
        /// </summary>
        private void UpdateDoorStatuses(ObjectUpdate<DoorStatus> updates)
        {
            foreach (DoorStatus status in updates.Added)
            {
                DoorStatus currentStatus;
                if (!_doorStatuses.TryGetValue(status.DoorId, out currentStatus))
                {
                    currentStatus = new DoorStatus();
                    _doorStatuses.Add(status.DoorId, currentStatus);
                }

                currentStatus.AlertFlags = status.AlertFlags;
                currentStatus.OpenState = status.OpenState;
                currentStatus.LockState = status.LockState;
            }

            foreach (DoorStatus status in updates.Updated)
            {
                DoorStatus currentStatus;
                if (!_doorStatuses.TryGetValue(status.DoorId, out currentStatus))
                {
                    currentStatus = new DoorStatus();
                    _doorStatuses.Add(status.DoorId, currentStatus);
                }

                currentStatus.AlertFlags = status.AlertFlags;
                currentStatus.OpenState = status.OpenState;
                currentStatus.LockState = status.LockState;
            }

            foreach (int id in updates.Removed)
            {
                _doorStatuses.Remove(id);
            }
        }

        /// <summary>
        /// After disposal the arguments are disposed and otherwise ignored. Otherwise the render
        /// snapshot is cleared so OnRender draws nothing while the data changes, and door statuses
        /// are merged. When a map is included, the previous disposable arguments are released, the
        /// OSM base URL is set and the map is loaded.
        /// </summary>
        void IManagedMapStatusHandler.OnConfigurationUpdated(MapConfigurationUpdatingEventArgs args)
        {
            using (Controller.Lock())
            {
                lock (_renderLock)
                {
                    if (_isDisposed)
                    {
                        MapHostHelpers.Dispose(args);
                        return;
                    }
                    _loadedData = null;
                }

                if (args.DoorStatuses != null)
                    UpdateDoorStatuses(args.DoorStatuses);
                if (args.Map != null)
                {
                    if (_disposableArgs != null)
                        _disposableArgs.Dispose();
                    _disposableArgs = MapHostHelpers.GetDisposable(args);
                    if (_renderParameters.OsmData != null)
                        _renderParameters.OsmData.BaseUrl = args.GeoMapUrl;
                    LoadMap(args.Map, args.Items, args.Resources, args.BinaryDatas);
                }

                // Selection and door states are applied to the new data before it is cloned into
                // the snapshot for the render thread.
                UpdateSelection();
                UpdateData();

                lock (_renderLock)
                {
                    _loadedData = (MapData)Controller.GetData().Clone();
                }

                _event.Set();
            }
        }

        /// <summary>
        /// Updates the position and heading of every trackable item that is linked to the channel
        /// id and has tracking enabled. A value whose flag is not set in the update is passed as
        /// null.
        /// </summary>
        void IManagedMapStatusHandler.OnGeoPositionUpdated(GeoPositionUpdatingEventArgs args)
        {
            using (Controller.Lock())
            {
                if (_isDisposed)
                    return;
                CheckDisposed();

                IList<MapItem> items = GetMapItemByLinkedResourceId(args.ChannelId);
                foreach (ITrackable control in items.OfType<ITrackable>().Where(x => x.IsLocationTrackacble))
                {
                    GeoCoordinate? position = args.Position.Flags.HasFlag(GeoPositionFlags.HasPosition)
                                                 ? new GeoCoordinate(args.Position.Longtitude, args.Position.Latitude)
                                                 : (GeoCoordinate?)null;
                    double? heading = args.Position.Flags.HasFlag(GeoPositionFlags.HasHeading)
                                          ? args.Position.Heading
                                          : (double?)null;
                    control.Update(position, heading);
                }

                // Selection is reapplied so that a selected item that moved is brought into view
                // again.
                UpdateSelection();
                Controller.RequestUpdate();
            }
        }

        #region IManagedViewPortRenderHandler Members

        /// <summary>
        /// Left empty; resources are created on demand in OnRender instead.
        /// </summary>
        void IManagedViewPortRenderHandler.OnRenderInitialize(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr)
        {
        }

        /// <summary>
        /// Runs on the render side and takes only _renderLock. A changed size is recorded and wakes
        /// the worker, which resizes the controller and builds a new scene. Returns true when a new
        /// scene was handed over by moving it to _renderScene; otherwise it returns the host's
        /// forced flag, so a forced pass redraws the previous scene.
        /// </summary>
        bool IManagedViewPortRenderHandler.OnPreRender(IntPtr renderTargetPtr, Rect rect, bool forced)
        {
            lock (_renderLock)
            {
                if (_isDisposed)
                    return false;

                _forced = forced;
                if (_renderSize != rect.Size)
                {
                    _renderSize = rect.Size;
                    _event.Set();
                }

                if (_scene != null)
                {
                    _renderScene = _scene;
                    _scene = null;
                    return true;
                }

                return forced;
            }
        }

        /// <summary>
        /// Draws nothing and returns false after disposal, during a configuration update, or before
        /// any scene has arrived.
        /// </summary>
        bool IManagedViewPortRenderHandler.OnRender(IntPtr renderTargetPtr, IntPtr directWriteFactoryPtr, Rect rect)
        {
            lock (_renderLock)
            {
                if (_isDisposed)
                    return false;
                if (_loadedData == null)
                    return false;
                if (_renderScene == null)
                    return false;

                CentralServer.ResourceType resourceType = _resourceType;
                // SharpDX wrappers built from a native pointer do not add a reference, but
                // disposing them releases one, so AddReference keeps the host's reference count
                // balanced.
                using (var renderTarget = new RenderTarget(renderTargetPtr))
                {
                    ((SharpDX.IUnknown)renderTarget).AddReference();
                    using (var directWriteFactory = new Factory(directWriteFactoryPtr))
                    {
                        ((SharpDX.IUnknown)directWriteFactory).AddReference();
                        // Resources are created on the first draw and again after
                        // DeinitializeRendering or a map load has dropped them. Bitmaps come from
                        // the snapshot, not from the live controller data.
                        if (MapResources == null)
                        {
                            InitializeResources(renderTarget, directWriteFactory, resourceType);
                            if (MapResources == null)
                                return false;
                            IDictionary<string, IBitmapSource> bitmapSources = Utils.GetBitmapSources(_loadedData, MapResources, _binaryDatas, GdiBitmapCache);
                            MapResources.UpdateBitmaps(renderTarget, bitmapSources);
                        }

                        // Applied on every pass, so a color set through OnSetBackgroundColor takes
                        // effect without recreating resources.
                        MapResources.BackColor = _renderParameters.BackgroundColor;

                        // Draws a clone of the scene, leaving _renderScene as it was for a later
                        // forced pass.
                        Renderer.RenderPart(renderTarget, MapResources, _renderScene.Clone(), rect);
                        return true;
                    }
                }
            }
        }

        void IManagedViewPortRenderHandler.OnRenderDeinitialize()
        {
            // Shares its path with DeinitializeRendering, so it does nothing after disposal.
            DeinitializeRendering();
        }

        /// <summary>
        /// Stores the components as a SharpDX Color, then wakes the worker so a new scene is built
        /// and a repaint is requested.
        /// </summary>
        void IManagedViewPortRenderHandler.OnSetBackgroundColor(float r, float g, float b)
        {
            lock (_renderLock)
            {
                _renderParameters.BackgroundColor = new Color(r, g, b);
            }
            _event.Set();
        }

        /// <summary>
        /// Before the first load, the position is parked in _ptzData for LoadMap to apply. After
        /// that it goes straight to the controller together with an update request.
        /// </summary>
        void IManagedViewPortRenderHandler.OnSetDPtzPosition(ManagedPtzPosition position)
        {
            using (Controller.Lock())
            {
                var pan = new PtzData(position.Pan, position.Tilt, position.Zoom);
                if (_loaded)
                {
                    _controller.PtzData = pan;
                    Controller.RequestUpdate();
                }
                else
                {
                    _ptzData = pan;
                }
            }
        }

        /// <summary>
        /// Before the first load, returns the parked position, or (0.5, 0.5, 1) when none is
        /// parked. After that it reads the controller's current position.
        /// </summary>
        ManagedPtzPosition IManagedViewPortRenderHandler.OnGetDPtzPosition()
        {
            using (Controller.Lock())
            {
                if (!_loaded)
                    return _ptzData.HasValue ? new ManagedPtzPosition(_ptzData.Value.X, _ptzData.Value.Y, _ptzData.Value.Zoom) : new ManagedPtzPosition(0.5, 0.5, 1);
                PtzData ptzData = _controller.PtzData;
                return new ManagedPtzPosition(ptzData.X, ptzData.Y, ptzData.Zoom);
            }
        }

        #endregion

        /// <summary>
        /// Render settings read by InitializeResources and OnRender; the background color starts as
        /// black.
        /// </summary>
        private class RenderParameters
        {
            public OsmData OsmData;

            public Color? BackgroundColor = Color.Black;
        }
    }
}
