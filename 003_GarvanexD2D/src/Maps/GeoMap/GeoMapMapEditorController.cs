/*
 * Turns mouse, keyboard and resize events from an IUiEventSource into changes on a GeoMapData:
 * panning the viewport, stepping through tile zoom levels, selecting, dragging and deleting items,
 * and dragging the handles of the active item. A left mouse-down picks a _mode, and the later
 * MouseMove and MouseUp calls act on that mode. Each step is measured from _startPoint, which is
 * reset after every step so movement is applied incrementally. Data changes run inside Lock()
 * blocks and request an update; OnUpdated then passes the visible extent to OsmData so the slippy
 * map tiles follow the view. Handlers are attached in the constructor and detached in OnDispose.
 */
namespace Garvanex.D2D.Maps.GeoMap
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Forms;
    using Garvanex.D2D.BruTile;
    using Infrastructure;
    using Infrastructure.Annotations;
    using Infrastructure.Ui;
    using Infrastructure.Utililities;
    using Forms = System.Windows.Forms;

    /// <summary>
    ///     Controller class responsible for responding to messages from the underlying slippy maps components
    ///     and managing the execution of orders and commands.
    /// </summary>
    public class GeoMapMapEditorController : EditorController<GeoMapData, MapItem>, IMapEditorController
    {
        private readonly IUiEventSource _ui;

        /// <summary>
        /// Limits handed to Helpers.CheckBounds in SetZoom; Fit requests the minimum, 1.
        /// </summary>
        private readonly double _maxRelativeZoom = 1000000;
        private readonly double _minRelativeZoom = 1;
        /// <summary>
        /// Tile data owned by this controller: refreshed by UpdateSlippyMap after each update and
        /// disposed in OnDispose.
        /// </summary>
        private readonly OsmData _osmData = new OsmData();

        /// <summary>
        /// Handle grabbed on mouse-down; used only while _mode is HandleMove and set back to None
        /// when that drag ends.
        /// </summary>
        private HandleType _activeHandleType;
        /// <summary>
        /// Starts as 10x10 and the constructor replaces it with the UI's client size, unless that
        /// size is also 10x10, in which case the setter's equality check returns before
        /// ApplyClientRect runs.
        /// </summary>
        private Rect _clientRect = new Rect(0, 0, 10, 10);
        /// <summary>
        /// Chosen on left mouse-down and read by MouseMove and MouseUp to decide between hovering,
        /// panning, moving items and moving a handle.
        /// </summary>
        private Mode _mode;
        /// <summary>
        /// Client-pixel position of the last processed pointer step during a drag.
        /// </summary>
        private Point _startPoint;

        public GeoMapMapEditorController(IUiEventSource ui)
        {
            _ui = ui;
            _ui.MouseWheel += _ui_MouseWheel;
            _ui.MouseDown += _ui_MouseDown;
            _ui.MouseUp += _ui_MouseUp;
            _ui.MouseMove += _ui_MouseMove;
            _ui.MouseLeave += _ui_MouseLeave;
            _ui.KeyDown += _ui_KeyDown;
            _ui.Resize += _ui_Resize;

            // _data has to exist before ClientRect is set, otherwise the setter would store the
            // rect without applying it to any data.
            _data = new GeoMapData();
            ClientRect = new Rect(0, 0, _ui.ClientSize.Width, _ui.ClientSize.Height);
        }

        public bool LockPosition
        {
            get
            {
                // The value is copied to a local inside the lock and returned after the lock is
                // released.
                bool get;

                using (Lock())
                {
                    get = _data.LockPosition;
                }

                return get;
            }

            set
            {
                using (Lock())
                {
                    // Both locking and unlocking snapshot the current center and zoom level as the
                    // home position, which GoTo and Reset then use while the lock is on.
                    _data.HomePosition = new GeoPosition
                    {
                        Coordinate = _data.CenterCoordinate,
                        Zoom = ZoomLevel
                    };
                    _data.LockPosition = value;

                    RequestUpdate();
                }
            }
        }

        public OsmData OsmData
        {
            get { return _osmData; }
        }

        public int ZoomLevel
        {
            get
            {
                int get;

                using (Lock())
                {
                    get = _data.ZoomLevel;
                }

                return get;
            }

            set
            {
                using (Lock())
                {
                    // The level is stored as given; EnsureZoom then derives the ScaleVector from
                    // GeoMapData.GetBestZoomLevel for the updated data.
                    _data.ZoomLevel = value;

                    EnsureZoom();

                    OnTouched();
                    RequestUpdate();
                }
            }
        }

        public MapData MapData
        {
            get { return Data; }
        }

        public Rect ClientRect
        {
            get
            {
                Rect get;

                using (Lock())
                {
                    get = _clientRect;
                }

                return get;
            }

            set
            {
                using (Lock())
                {
                    // An unchanged rect returns early, so repeated Resize events of the same size
                    // cause no rescale or update.
                    if (_clientRect == value)
                    {
                        return;
                    }

                    _clientRect = value;

                    // Without data the rect is only stored; SetData applies it later through
                    // ApplyClientRect.
                    if (_data == null)
                    {
                        return;
                    }

                    ApplyClientRect();
                    RequestUpdate();
                }
            }
        }

        public event EventHandler<ItemEventArgs> ItemClicked;
        public event EventHandler<ItemEventArgs> ItemMouseOver;

        public void Fit()
        {
            using (Lock())
            {
                // Relative zoom 1 is the lowest allowed; Center then puts the data bounds' center
                // in the middle of the viewport.
                SetZoom(1);
                Center();

                OnTouched();
                RequestUpdate();
            }
        }

        [UsedImplicitly]
        public void Reset()
        {
            using (Lock())
            {
                // While LockPosition is set, GoTo ignores its argument anyway, so both paths end
                // at the home position.
                GoTo(_data.HomePosition);

                RequestUpdate();
            }
        }

        public void GoTo(GeoPosition position)
        {
            using (Lock())
            {
                // A locked position overrides the requested one and the home position is restored
                // instead.
                if (_data.LockPosition)
                {
                    // Zoom is truncated to an int, so a zoom of 12.7 gives level 12; assigning the
                    // property also runs EnsureZoom, OnTouched and RequestUpdate.
                    ZoomLevel = (int) _data.HomePosition.Zoom;
                    _data.CenterCoordinate = _data.HomePosition.Coordinate;
                }
                else
                {
                    ZoomLevel = (int) position.Zoom;
                    _data.CenterCoordinate = position.Coordinate;
                }

                RequestUpdate();
            }
        }

        public void SetData(MapData data)
        {
            using (Lock())
            {
                // A MapData that is not a GeoMapData makes this cast throw InvalidCastException.
                _data = (GeoMapData) data;

                // Reapplies the current client size, scale and center to the new data so it
                // matches the control.
                ApplyClientRect();

                RequestUpdate();
            }
        }

        public void SetZoom(double zoom)
        {
            using (Lock())
            {
                // zoom is passed by reference so CheckBounds can adjust it against the 1 to
                // 1000000 range before it is stored.
                Helpers.CheckBounds(ref zoom, _minRelativeZoom, _maxRelativeZoom);

                _data.RelativeZoom = zoom;

                EnsureZoom();

                OnTouched();
                RequestUpdate();
            }
        }

        public void ZoomIn()
        {
            using (Lock())
            {
                // Goes through the ZoomLevel property so the step is followed by EnsureZoom,
                // OnTouched and RequestUpdate.
                ZoomLevel++;
            }
        }

        public void ZoomOut()
        {
            using (Lock())
            {
                ZoomLevel--;
            }
        }

        protected virtual IEnumerable<MapItem> GetItemsByClientPoint(Point point)
        {
            // Items are scanned in reverse GetAllItems order, so callers taking FirstOrDefault get
            // the last-listed item under the point; this variant tests client-pixel coordinates.
            return _data.GetAllItems().Reverse().Where(item => item.HitTestClient(_data, point));
        }

        protected virtual IEnumerable<MapItem> GetItemsByHitPoint(Point point)
        {
            // Same reverse scan, but hit-testing against a point already transformed from client
            // to map coordinates.
            return _data.GetAllItems().Reverse().Where(item => item.HitTest(_data, point));
        }

        protected virtual void OnAttributionClicked(ItemEventArgs e)
        {
            // Raises ItemClicked; the delegate is copied to a local first so an unsubscribe
            // between the null check and the call cannot leave a null to invoke.
            var handler = ItemClicked;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnDispose()
        {
            // Detaching the same seven handlers added in the constructor stops the UI source from
            // calling into this controller after disposal.
            _ui.MouseWheel -= _ui_MouseWheel;
            _ui.MouseDown -= _ui_MouseDown;
            _ui.MouseUp -= _ui_MouseUp;
            _ui.MouseMove -= _ui_MouseMove;
            _ui.MouseLeave -= _ui_MouseLeave;
            _ui.Resize -= _ui_Resize;
            _ui.KeyDown -= _ui_KeyDown;

            _osmData.Dispose();

            base.OnDispose();
        }

        protected virtual void OnItemMouseOver(ItemEventArgs e)
        {
            var handler = ItemMouseOver;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        protected override void OnUpdated()
        {
            base.OnUpdated();

            // After the base update, the tile extent is refreshed for the current view.
            UpdateSlippyMap();
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            using (Lock())
            {
                // Ctrl+A selects every item and Delete removes the selection; any other key only
                // requests an update.
                if ((e.KeyCode == Keys.A) && Keyboard.IsKeyDown(Keys.ControlKey))
                {
                    SelectAll();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    RemoveSelectedItems();
                }

                RequestUpdate();
            }
        }

        private void _ui_MouseDown(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                RequestUpdate();

                // When left Ctrl is held, clicks toggle selection instead of starting a drag; only
                // the left Ctrl key is checked here.
                var record = Keyboard.IsKeyDown(Keys.LControlKey);

                Point pc = e.Location.ToPoint();
                Point ph = _data.TransformClientPoint(pc);

                // The mode is reset first and stays None unless one of the branches below starts a
                // pan, item move or handle move.
                _mode = Mode.None;

                var activeItem = GetActiveItem();

                // A handle of the active item takes priority over any item under the pointer.
                var activeHandleType = activeItem == null ? HandleType.None : activeItem.GetHandleTypeByPoint(_data, ph);

                if (activeHandleType == HandleType.None)
                {
                    // Attribution is hit-tested in client pixels; raising the click does not end
                    // processing, so the same press still goes on to item selection.
                    var attribution = GetItemsByClientPoint(pc).FirstOrDefault(x => x is Attribution);
                    if (attribution != null)
                    {
                        OnAttributionClicked(new ItemEventArgs
                        {
                            MapItem = attribution
                        });
                    }

                    var item = GetItemsByHitPoint(ph).FirstOrDefault(x => x.IsSelectable);

                    if (item == null)
                    {
                        // Pressing on empty map without Ctrl clears the selection and starts
                        // panning; with Ctrl nothing changes.
                        if (!record)
                        {
                            ClearSelection();

                            _mode = Mode.Move;
                        }
                    }
                    else
                    {
                        if (!record)
                        {
                            _mode = Mode.ItemMove;
                            // An unselected item becomes the only selection; an already selected
                            // one keeps the selection, and if it is not first in SelectedItems it
                            // goes through SelectItem. Either way the mode stays ItemMove.
                            if (!SelectedItems.Contains(item))
                            {
                                ClearSelection();

                                AddRemoveSelection(item);
                            }
                            else
                            {
                                var idx = SelectedItems.IndexOf(item);

                                if (idx == 0)
                                {
                                    _mode = Mode.ItemMove;
                                }
                                else
                                {
                                    SelectItem(item);
                                }
                            }
                        }
                        else
                        {
                            // With Ctrl the item's selection is toggled and no drag starts.
                            _mode = Mode.None;
                            AddRemoveSelection(item);
                        }
                    }

                    // The start point is recorded for every press that misses a handle, including
                    // Ctrl clicks that start no drag.
                    _startPoint = pc;

                    _activeHandleType = HandleType.None;
                }
                else
                {
                    _activeHandleType = activeHandleType;

                    _mode = Mode.HandleMove;
                    _startPoint = pc;
                }

                OnTouched();
            }
        }

        private void _ui_MouseLeave(object sender, EventArgs e)
        {
            using (Lock())
            {
                // Clearing the hover item and raising ItemMouseOver with a null item lets
                // listeners drop any hover state when the pointer leaves.
                SetMouseOverItem(null);

                OnItemMouseOver(new ItemEventArgs
                {
                    MapItem = null
                });

                RequestUpdate();
            }
        }

        private void _ui_MouseMove(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                RequestUpdate();

                switch (_mode)
                {
                    case Mode.None:
                    {
                        Point pc = e.Location.ToPoint();
                        Point ph = _data.TransformClientPoint(pc);

                        // An attribution under the pointer is reported and the hover item is left
                        // unchanged; otherwise ItemMouseOver is raised with no item and the hover
                        // item is set from the map hit test, possibly to null.
                        var attribution = GetItemsByClientPoint(pc).FirstOrDefault(x => x is Attribution);
                        if (attribution != null)
                        {
                            OnItemMouseOver(new ItemEventArgs
                            {
                                MapItem = attribution
                            });
                        }
                        else
                        {
                            OnItemMouseOver(new ItemEventArgs());

                            var item = GetItemsByHitPoint(ph).FirstOrDefault(x => x.IsSelectable);

                            SetMouseOverItem(item);
                        }
                    }
                        break;

                    case Mode.Move:
                    {
                        // Client-pixel movement is divided by the transform scale to get map
                        // units: a 20 px drag right with M11 = 2 gives delta.X = 10. The viewport
                        // moves by the negative delta so the map follows the pointer.
                        var delta = new Vector((e.X - _startPoint.X)/_data.Transform.M11, (e.Y - _startPoint.Y)/_data.Transform.M22);

                        // Resetting the start point makes each move apply only the distance since
                        // the previous event.
                        _startPoint = e.Location.ToPoint();

                        _data.MoveViewPort(-delta);

                        OnTouched();
                    }
                        break;

                    case Mode.ItemMove:
                    {
                        // Same conversion as panning, but the positive delta moves the selected
                        // items.
                        var delta = new Vector((e.X - _startPoint.X) / _data.Transform.M11, (e.Y - _startPoint.Y) / _data.Transform.M22);
                        _startPoint = e.Location.ToPoint();
                        MoveSelection(delta);
                        OnTouched();
                    }
                        break;

                    case Mode.HandleMove:
                    {
                        Point pc = e.Location.ToPoint();
                        Point ph = _data.TransformClientPoint(pc);

                        var activeItem = GetActiveItem();
                        // If no active item remains, the handle drag is abandoned and the mode
                        // returns to None.
                        if (activeItem == null)
                        {
                            _mode = Mode.None;
                            _activeHandleType = HandleType.None;
                        }
                        else
                        {
                            activeItem.SetHandleLoction(_data, _activeHandleType, ph);
                        }

                        OnTouched();
                    }
                        break;
                }
            }
        }

        private void _ui_MouseUp(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != MouseButtons.Left)
                {
                    return;
                }

                RequestUpdate();

                // Each branch applies the movement left since the last MouseMove before ending the
                // drag.
                if (_mode == Mode.Move)
                {
                    var delta = new Vector((e.X - _startPoint.X) / _data.Transform.M11, (e.Y - _startPoint.Y) / _data.Transform.M22);

                    _data.MoveViewPort(-delta);

                    _mode = Mode.None;
                    OnTouched();
                }
                else if (_mode == Mode.ItemMove)
                {
                    var delta = new Vector((e.X - _startPoint.X) / _data.Transform.M11, (e.Y - _startPoint.Y) / _data.Transform.M22);
                    MoveSelection(delta);
                    _mode = Mode.None;
                    OnTouched();
                }
                else if (_mode == Mode.HandleMove)
                {
                    Point pc = e.Location.ToPoint();
                    Point ph = _data.TransformClientPoint(pc);

                    var activeItem = GetActiveItem();
                    if (activeItem == null)
                    {
                        _mode = Mode.None;
                        _activeHandleType = HandleType.None;
                    }
                    else
                    {
                        activeItem.SetHandleLoction(_data, _activeHandleType, ph);
                    }

                    // The handle drag ends here whether or not an active item was found.
                    _mode = Mode.None;
                    _activeHandleType = HandleType.None;
                    OnTouched();
                }
            }
        }

        private void _ui_MouseWheel(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                RequestUpdate();

                Point pc = e.Location.ToPoint();
                // Keeps the map point under the cursor fixed: p is sampled before the zoom step
                // and p2 after, and the viewport moves by p - p2. If p is (100, 50) and p2 becomes
                // (90, 45), the viewport shifts by (10, 5).
                Point p = _data.TransformClientPoint(pc);

                // A positive wheel delta zooms in; zero or negative zooms out.
                if (e.Delta > 0)
                {
                    ZoomIn();
                }
                else
                {
                    ZoomOut();
                }

                var p2 = _data.TransformClientPoint(pc);
                var v = p - p2;
                _data.MoveViewPort(v);
            }
        }

        private void _ui_Resize(object sender, EventArgs e)
        {
            // The ClientRect setter takes the lock and ignores a size that has not changed.
            ClientRect = new Rect(0, 0, _ui.ClientSize.Width, _ui.ClientSize.Height);
        }

        private void ApplyClientRect()
        {
            // Scale and center are captured before ClientSize changes and written back after, so a
            // resize keeps the same scale and map center; EnsureZoom may then replace the scale
            // with the best level for the new size.
            var delta = _data.ScaleVector;
            var center = _data.Center;

            _data.ClientSize = _clientRect.Size;
            _data.ScaleVector = delta;
            _data.Center = center;

            EnsureZoom();
        }

        private void Center()
        {
            using (Lock())
            {
                // The viewport keeps its size and is moved so its center matches the data bounds'
                // center: bounds center (500, 300) with a 200x100 viewport gives origin (400,
                // 250).
                Point center = _data.Bounds.Center();

                _data.ViewPort = new Rect(center.X - _data.ViewPort.Width/2, center.Y - _data.ViewPort.Height/2, _data.ViewPort.Width,
                                          _data.ViewPort.Height);

                RequestUpdate();
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        private void EnsureZoom()
        {
            using (Lock())
            {
                var zoomLevel = GeoMapData.GetBestZoomLevel(_data);

                // A negative level means GetBestZoomLevel found none, and the current ScaleVector
                // is kept.
                if (zoomLevel < 0)
                {
                    return;
                }

                // Scales is indexed by zoom level.
                _data.ScaleVector = GeoMapData.Scales[zoomLevel];

                RequestUpdate();
            }
        }

        private void UpdateSlippyMap()
        {
            using (Lock())
            {
                var tileSchema = OsmData.TileSchema;

                // A zero width or height means no visible area, so no tiles are requested.
                if (_data.ClientSize.Width.Equals(0) || _data.ClientSize.Height.Equals(0))
                {
                    return;
                }

                global::BruTile.Extent extent = OsmData.GetExtent(_data, tileSchema.Extent);
                double unitsPerPixel = OsmData.GetUnits(_data, extent);
                // The tile level whose resolution is nearest the view's units per pixel is chosen,
                // and that level's exact resolution is passed on so tiles come from an existing
                // level.
                var zoom = global::BruTile.Utilities.GetNearestLevel(tileSchema.Resolutions, unitsPerPixel);
                var resolution = tileSchema.Resolutions[zoom].UnitsPerPixel;

                _osmData.UpdateExtent(extent, resolution);
            }
        }

        public class ItemEventArgs : EventArgs
        {
            /// <summary>
            /// Null when the pointer is over no item or has left the control.
            /// </summary>
            public MapItem MapItem { get; set; }
        }

        /// <summary>
        /// None hovers without dragging, Move pans the viewport, ItemMove drags the selected items
        /// and HandleMove drags a handle of the active item.
        /// </summary>
        private enum Mode
        {
            None,
            Move,
            ItemMove,
            HandleMove
        }
    }
}
