/*
 * Turns mouse and resize events from a UI event source into panning, zooming and item hover, drag,
 * click and double-click notifications on geographic map data. It also keeps an OSM tile set in
 * step with the visible extent. Most members take Lock() before touching _data, the client
 * rectangle or the gesture fields, and call RequestUpdate after a change. A left press on empty
 * map enters Move mode, moves pan the viewport, and the release ends the pan, while a press and
 * release at the same point over a selectable item raises a click. Monitor's Updated event drives
 * UpdateSlippyMap, which picks the nearest tile resolution for the current extent.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Garvanex.D2D.BruTile;
using Garvanex.Infrastructure.Annotations;

namespace Garvanex.D2D.Maps.GeoMap
{
    public class GeoMapClientController : MapClientController<GeoMapData>, IMapClientController
    {
        /// <summary>
        /// Gesture state: None tracks hover and clicks, Move means a single left press on empty map
        /// has started a drag-pan.
        /// </summary>
        private enum Mode
        {
            None,
            Move
        }

        private readonly OsmData _osmData = new OsmData();
        /// <summary>
        /// The constructor resizes this to 320x240 before SetData, so ApplyClientRect hands a
        /// nonzero size to the data.
        /// </summary>
        private Rect _clientRect = new Rect(0, 0, 10, 10);
        /// <summary>
        /// Click count of the last left press, read on release to choose click or double click;
        /// zeroed on every left release and by ResetState.
        /// </summary>
        private int _clicks;
        private bool _isAutoResize;
        private Mode _mode;
        /// <summary>
        /// Client-pixel point of the left press; MouseUp reports a click only if the release lands
        /// exactly here.
        /// </summary>
        private Point? _mouseDownPoint;
        /// <summary>
        /// Last client point seen while panning; each move pans by the delta since this point and
        /// then replaces it, so panning is incremental.
        /// </summary>
        private Point? _moveStartPoint;
        private IUiEventSource _ui;

        public GeoMapClientController()
        {
            _clientRect.Size = new Size(320, 240);
            SetData(new GeoMapData());
            // Each Monitor update recomputes the tile extent through Monitor_Updated.
            Monitor.Updated += Monitor_Updated;
        }

        public GeoMapClientController(IUiEventSource ui) : this()
        {
            SetUiEventSource(ui);
        }

        [UsedImplicitly]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        public bool IsAutoResize
        {
            get { return _isAutoResize; }
            // Turning auto-resize on takes the UI size at once; turning it off keeps the current
            // size.
            set
            {
                if (_isAutoResize == value)
                {
                    return;
                }
                _isAutoResize = value;
                if (_isAutoResize)
                {
                    Resize();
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
                int value;
                using (Lock()) { value = _data.ZoomLevel; }
                return value;
            }
            set
            {
                using (Lock())
                {
                    _data.ZoomLevel = value;
                    RequestUpdate();
                }
            }
        }

        public Size ClientSize
        {
            get
            {
                Size result;
                using (Lock())
                {
                    result = _clientRect.Size;
                }
                return result;
            }
            set
            {
                using (Lock())
                {
                    // Keeps the current origin and goes through ClientRect, so its equality check
                    // and ApplyClientRect both run.
                    ClientRect = new Rect(_clientRect.X, _clientRect.Y, value.Width, value.Height);
                    RequestUpdate();
                }
            }
        }

        public Rect ClientRect
        {
            get
            {
                Rect value;
                using (Lock()) { value = _clientRect; }
                return value;
            }
            set
            {
                using (Lock())
                {
                    // An unchanged rectangle returns early, so repeated resize events of the same
                    // size do no work.
                    if (_clientRect == value) { return; }
                    _clientRect = value;
                    // Before any data is set only the rectangle is stored; SetData applies it
                    // later.
                    if (_data == null) { return; }
                    ApplyClientRect();
                    RequestUpdate();
                }
            }
        }

        public override PtzData PtzData
        {
            get
            {
                double zoom;
                PtzData result;
                using (Lock())
                {
                    zoom = _data.RelativeScale;
                    result = new PtzData(_data.Center.ToRelative(_data.Size), zoom);
                }
                return result;
            }
            // Applies the zoom, lets EnsureZoom swap in a preset zoom-level scale, then turns the
            // relative X/Y into an absolute center using the data size.
            set
            {
                using (Lock())
                {
                    _data.RelativeScale = value.Zoom;
                    EnsureZoom();
                    _data.Center =  new Point(value.X,value.Y).ToAbsolute(_data.Size);
                    RequestUpdate();
                }
            }
        }

        public IUiEventSource UiEventSource
        {
            get
            {
                return _ui;
            }
            set
            {
                using (Lock())
                {
                    // The same source returns early; a new one also clears any press or pan in
                    // progress.
                    if (Equals(_ui, value)) { return; }
                    SetUiEventSource(value);
                    ResetState();
                    RequestUpdate();
                }
            }
        }

        public Rect RelativeViewPort
        {
            get
            {
                Rect value;
                using (Lock()) { value = _data.ViewPort.ToRelative(_data.Size); }
                return value;
            }
            set
            {
                using (Lock())
                {
                    _data.ViewPort = value.ToAbosolute(_data.Size);
                    RequestUpdate();
                }
            }
        }

        [UsedImplicitly]
        public void Reset()
        {
            using (Lock())
            {
                GoTo(_data.HomePosition);
                RequestUpdate();
            }
        }

        public void SetData(MapData data)
        {
            using (Lock())
            {
                if (_data != null)
                {
                    _data.Items.CollectionChanged -= Items_CollectionChanged;
                }
                // A non-null MapData that is not GeoMapData makes this cast throw
                // InvalidCastException.
                _data = (GeoMapData)data;
                if (_data != null)
                {
                    _data.Items.CollectionChanged += Items_CollectionChanged;
                    // A Reset notification is raised by hand so the handler sees the new
                    // collection as a whole.
                    Items_CollectionChanged(_data.Items,
                        new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                }
                ApplyClientRect();
                RequestUpdate();
            }
        }

        public void GoTo(Infrastructure.Ui.GeoPosition position)
        {
            using (Lock())
            {
                _data.CenterCoordinate = position.Coordinate;
                // The cast truncates the zoom, so 12.7 becomes level 12; the center is set before
                // the zoom.
                ZoomLevel = (int)position.Zoom;
                RequestUpdate();
            }
        }

        public bool HitTest(System.Drawing.Point clientPoint)
        {
            var point = Helpers.TransformClientPoint(_data, clientPoint.ToPoint());
            // The point is mapped into map coordinates and must lie within 0..Size on both axes,
            // edges included.
            return (point.X >= 0 && point.Y >= 0 && point.X <= _data.Size.Width && point.Y <= _data.Size.Height);
        }

        public void ResetState()
        {
            using (Lock())
            {
                // Only a real mode change asks for a redraw; the pointer fields are cleared either
                // way.
                if (_mode != Mode.None)
                {
                    _mode = Mode.None;
                    RequestUpdate();
                }
                _mouseDownPoint = null;
                _moveStartPoint = null;
                _clicks = 0;
                SetMouseOverItem(null);
            }
        }

        public void ZoomIn()
        {
            using (Lock()) { ZoomLevel += 1; }
        }

        public void ZoomOut()
        {
            using (Lock()) { ZoomLevel -= 1; }
        }

        protected override void OnDispose()
        {
            // Tile data is disposed and all UI handlers are detached before the base cleanup.
            _osmData.Dispose();
            SetUiEventSource(null);
            base.OnDispose();
        }

        private void _ui_MouseDown(object sender, HandledMouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != MouseButtons.Left) { return; }
                RequestUpdate();
                _clicks = e.Clicks;
                var clientPoint = e.Location.ToPoint();
                var point = Helpers.TransformClientPoint(_data, clientPoint);
                _mouseDownPoint = clientPoint;
                var hitItem =
                    GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                // Handled reports whether a selectable item is under the press.
                e.Handled = hitItem != null;
                // Only a single press on empty map starts panning; a double press or a press on an
                // item stays in None so the release can count as a click.
                if (_clicks != 1) { return; }
                if (hitItem != null) { return; }
                _mode = Mode.Move;
                _moveStartPoint = clientPoint;
            }
        }

        private void _ui_MouseLeave(object sender, EventArgs e)
        {
            ResetState();
        }

        private void _ui_MouseMove(object sender, HandledMouseEventArgs e)
        {
            MapItem mouseMovedItem = null;
            using (Lock())
            {
                if (_mode == Mode.Move)
                {
                    if (_moveStartPoint != null)
                    {
                        var startMovePoint = _moveStartPoint.Value;
                        // The pixel delta divided by the transform scales gives map units, e.g. 30
                        // px at M11 = 2 is 15 units. The delta is negated so the content follows
                        // the pointer.
                        var moveDelta = new Vector((e.X - startMovePoint.X) / _data.Transform.M11,
                            (e.Y - startMovePoint.Y) / _data.Transform.M22);
                        _data.MoveViewPort(-moveDelta);
                    }
                    _moveStartPoint = e.Location.ToPoint();
                    RequestUpdate();
                }
                else if (_mode == Mode.None)
                {
                    var clientPoint = e.Location.ToPoint();
                    var point = Helpers.TransformClientPoint(_data, clientPoint);
                    mouseMovedItem =
                        GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                    SetMouseOverItem(mouseMovedItem);
                    // A drag is reported only over an item, while a press is active, and once the
                    // pointer has left the press point; in Move mode no item is set, so no drag
                    // fires.
                    if (mouseMovedItem == null) { return; }
                    if (_mouseDownPoint == null) { return; }
                    if (clientPoint == _mouseDownPoint) { return; }
                }
            }
            if (mouseMovedItem != null)
            {
                // Raised after the lock is released, so handlers run without holding it.
                OnItemDragged(new MapItemEvenArgs(mouseMovedItem));
            }
        }

        private void _ui_MouseUp(object sender, HandledMouseEventArgs e)
        {
            var clicks = 0;
            MapItem clickedItem = null;
            using (Lock())
            {
                if (e.Button != MouseButtons.Left) { return; }
                RequestUpdate();
                var clientPoint = e.Location.ToPoint();
                var point = Helpers.TransformClientPoint(_data, clientPoint);
                if (_mode == Mode.Move)
                {
                    if (_moveStartPoint != null)
                    {
                        var startMovePoint = _moveStartPoint.Value;
                        // The last step of the pan covers the distance moved since the last
                        // MouseMove.
                        if (clientPoint != startMovePoint)
                        {
                            var moveDelta = new Vector((e.X - startMovePoint.X) / _data.Transform.M11,
                                (e.Y - startMovePoint.Y) / _data.Transform.M22);
                            _data.MoveViewPort(-moveDelta);
                        }
                    }
                    _mode = Mode.None;
                }
                else if (_mode == Mode.None)
                {
                    // Any movement between press and release cancels the click, because the points
                    // must match exactly.
                    if (clientPoint == _mouseDownPoint)
                    {
                        clickedItem =
                            GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                        clicks = _clicks;
                    }
                }
                _clicks = 0;
            }
            _mouseDownPoint = null;
            if (clickedItem == null) { return; }
            // A second press of a double click arrives with Clicks = 2, so the first release
            // raises a click and the second a double click.
            if (clicks <= 1)
            {
                var e2 = new MapItemEvenArgs(clickedItem);
                OnItemClicked(e2);
            }
            else
            {
                var e2 = new MapItemEvenArgs(clickedItem);
                OnItemDoubleClicked(e2);
            }
        }

        private void _ui_MouseWheel(object sender, HandledMouseEventArgs e)
        {
            using (Lock())
            {
                var clientPoint = e.Location.ToPoint();
                // The map point under the cursor is read before and after the zoom, and the
                // viewport is shifted by the difference so that point stays under the cursor.
                var firstPoint = Helpers.TransformClientPoint(_data, clientPoint);
                // Any positive delta zooms in exactly one level whatever its size; zero or
                // negative zooms out one level.
                if (e.Delta > 0) { ZoomIn(); }
                else { ZoomOut(); }
                var secondPoint = Helpers.TransformClientPoint(_data, clientPoint);
                var moveDelta = firstPoint - secondPoint;
                _data.MoveViewPort(moveDelta);
                // Items have moved under the cursor, so hover is computed again.
                var point = Helpers.TransformClientPoint(_data, clientPoint);
                var mouseMovedItem =
                    GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                SetMouseOverItem(mouseMovedItem);
                RequestUpdate();
            }
        }

        private void _ui_Resize(object sender, EventArgs e)
        {
            using (Lock())
            {
                if (_isAutoResize) { Resize(); }
            }
        }

        private void ApplyClientRect()
        {
            // Scale and center are saved before the new client size is set and restored after it,
            // so a resize keeps the view; EnsureZoom then snaps the scale.
            var scale = _data.ScaleVector;
            var center = _data.Center;
            _data.ClientSize = _clientRect.Size;
            _data.ScaleVector = scale;
            _data.Center = center;
            EnsureZoom();
        }

        private void EnsureZoom()
        {
            using (Lock())
            {
                var zoomLevel = GeoMapData.GetBestZoomLevel(_data);
                // A negative level means no preset level fits, and the scale is left as it is.
                if (zoomLevel < 0) { return; }
                _data.ScaleVector = GeoMapData.Scales[zoomLevel];
                RequestUpdate();
            }
        }

        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
        }

        private void Monitor_Updated(object sender, EventArgs e)
        {
            using (Lock()) { UpdateSlippyMap(); }
        }

        private void Resize()
        {
            if (_ui == null) { return; }
            // Runs whether or not IsAutoResize is set, so attaching a source always takes its
            // size.
            ClientSize = _ui.ClientSize.ToSize();
        }

        private void SetUiEventSource(IUiEventSource ui)
        {
            // All six handlers come off the old source first, so it no longer drives this
            // controller.
            if (_ui != null)
            {
                _ui.MouseWheel -= _ui_MouseWheel;
                _ui.MouseDown -= _ui_MouseDown;
                _ui.MouseUp -= _ui_MouseUp;
                _ui.MouseMove -= _ui_MouseMove;
                _ui.MouseLeave -= _ui_MouseLeave;
                _ui.Resize -= _ui_Resize;
                _ui = null;
            }
            if (ui != null)
            {
                _ui = ui;
                _ui.MouseWheel += _ui_MouseWheel;
                _ui.MouseDown += _ui_MouseDown;
                _ui.MouseUp += _ui_MouseUp;
                _ui.MouseMove += _ui_MouseMove;
                _ui.MouseLeave += _ui_MouseLeave;
                _ui.Resize += _ui_Resize;
                Resize();
            }
        }

        private void UpdateSlippyMap()
        {
            if (_osmData == null) { return; }
            var schema = OsmData.TileSchema;
            // A zero-width or zero-height client area makes no tile request.
            if (_data.ClientSize.Width.Equals(0) || _data.ClientSize.Height.Equals(0))
            {
                return;
            }
            // Extent and units come from the map view, the nearest schema resolution gives units
            // per pixel, and both go to the tile data.
            var extent = OsmData.GetExtent(_data, schema.Extent);
            var units = OsmData.GetUnits(_data, extent);
            var level = global::BruTile.Utilities.GetNearestLevel(schema.Resolutions, units);
            var unitsPerPixel = schema.Resolutions[level].UnitsPerPixel;
            _osmData.UpdateExtent(extent, unitsPerPixel);
        }
    }
}
