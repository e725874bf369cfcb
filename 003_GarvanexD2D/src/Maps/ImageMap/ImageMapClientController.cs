/*
 * Turns mouse input from an IUiEventSource into panning, wheel zooming and item click,
 * double-click and drag events over an ImageMapData. Mouse handlers share _mode, _mouseDownPoint,
 * _moveStartPoint and _clicks: MouseDown records them, MouseMove reads them to pan or detect
 * drags, and MouseUp finishes the gesture and clears them. PtzData exposes the view in relative
 * form: the center is relative to map size, and zoom is normalized between MinZoom and MaxZoom.
 * Client-size and data changes save PtzData first and reapply it afterward. State changes happen
 * under Lock(), and click events are raised after it is released.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Garvanex.Infrastructure.Annotations;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using MouseButtons = System.Windows.Forms.MouseButtons;
using HandledMouseEventArgs = System.Windows.Forms.HandledMouseEventArgs;
using System.Linq;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class ImageMapClientController : MapClientController<ImageMapData>, IMapClientController
    {
        int _clicks;
        Mode _mode;
        Point? _mouseDownPoint;
        Point? _moveStartPoint;
        IUiEventSource _ui;
        /// <summary>
        /// Starts at 10x10 and is replaced by the constructor's 320x240 size.
        /// </summary>
        Rect _clientRect = new Rect(0, 0, 10, 10);

        public ImageMapClientController()
        {
            SetData(new ImageMapData());
            ClientSize = new Size(320, 240);
        }

        public ImageMapClientController(IUiEventSource ui) : this()
        {
            SetUiEventSource(ui);
        }

        public double MaxZoom
        {
            get { return 100; }
        }

        public double MinZoom
        {
            get { return 1; }
        }

        public Size ClientSize
        {
            get
            {
                Size size;
                using (Lock())
                {
                    size = _clientRect.Size;
                }
                return size;
            }
            set
            {
                using (Lock())
                {
                    // Only the size changes; the X and Y position of the client rectangle is kept.
                    ClientRect = new Rect(_clientRect.X, _clientRect.Y, value.Width, value.Height);
                }
            }
        }

        public Rect ClientRect
        {
            get
            {
                Rect rect;
                using (Lock())
                {
                    rect = _clientRect;
                }
                return rect;
            }
            set
            {
                using (Lock())
                {
                    if (_clientRect == value)
                        return;

                    _clientRect = value;
                    if (_data == null)
                        return;

                    // Saves PtzData before the client size changes and reapplies it afterward, so
                    // the relative center and zoom survive a resize.
                    PtzData ptzData = _data.PtzData;
                    _data.ClientSize = _clientRect.Size;
                    PtzData = ptzData;

                    RequestUpdate();
                }
            }
        }

        public override PtzData PtzData
        {
            get
            {
                PtzData ptzData;
                using (Lock())
                {
                    // Normalizes zoom to 0..1 between MinZoom and MaxZoom. Example: RelativeZoom
                    // 50.5 gives (50.5-1)/99 = 0.5.
                    var z = ToRelative(_data.RelativeZoom, MinZoom, MaxZoom);
                    var world = _data.Center.ToRelative(_data.Size);
                    ptzData = new PtzData(world, z);
                }
                return ptzData;
            }
            set
            {
                using (Lock())
                {
                    var wp = HelpersD2D.ToAbsolute(new Point(value.X, value.Y), _data.Size);
                    // Example: Zoom 0.5 becomes 1 + 99*0.5 = 50.5. Values outside 0..1 are then
                    // clamped to 1..100 by CheckBounds.
                    var z = ToAbsolute(value.Zoom, MinZoom, MaxZoom);
                    Helpers.CheckBounds(ref z, MinZoom, MaxZoom);
                    _data.RelativeZoom = z;
                    _data.Center = wp;
                    _data.PtzData = value;

                    RequestUpdate();
                }
            }
        }

        public IUiEventSource UiEventSource
        {
            get { return _ui; }
            set
            {
                if (Equals(_ui, value))
                    return;

                // Detaches handlers from the old source before attaching to the new one.
                // ResetState then drops any half-finished gesture from the old source.
                SetUiEventSource(value);
                ResetState();
            }
        }

        public Rect RelativeViewPort
        {
            get
            {
                Rect viewPort;
                using (Lock())
                {
                    viewPort = _data.ViewPort.ToRelative(_data.Size);
                }
                return viewPort;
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

        public new void SetData(MapData data)
        {
            using (Lock())
            {
                // The cast throws for MapData that is not ImageMapData. The PtzData round trip
                // refits the stored view to the current client size.
                _data = (ImageMapData) data;
                PtzData ptzData = _data.PtzData;
                _data.ClientSize = _clientRect.Size;
                PtzData = ptzData;
                RequestUpdate();
            }
        }

        [UsedImplicitly]
        public void Reset()
        {
            using (Lock())
            {
                // Zoom 1 is MinZoom, the widest view. The viewport is then centered on the data
                // bounds.
                SetZoom(1);
                Center();
                RequestUpdate();
            }
        }

        public void ResetState()
        {
            using (Lock())
            {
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

        public bool Resize()
        {
            // Returns false without a UI source. Otherwise it copies the source's client size into
            // ClientSize.
            if (_ui == null)
                return false;

            ClientSize = _ui.ClientSize.ToSize();
            return true;
        }

        public void SetZoom(double zoom)
        {
            using (Lock())
            {
                Helpers.CheckBounds(ref zoom, MinZoom, MaxZoom);
                _data.RelativeZoom = zoom;
                RequestUpdate();
            }
        }

        public void ZoomIn()
        {
            using (Lock())
            {
                // Each step multiplies by the float literal 1.1. Repeated zooming stops at MaxZoom
                // 100 because SetZoom clamps.
                SetZoom(_data.RelativeZoom*1.1f);
            }
        }

        public void ZoomOut()
        {
            using (Lock())
            {
                SetZoom(_data.RelativeZoom/1.1f);
            }
        }

        protected override void OnDispose()
        {
            SetUiEventSource(null);
            base.OnDispose();
        }

        protected override void ProcessUser()
        {
            // Reading and writing PtzData back clamps zoom and writes the current center and zoom
            // into _data.PtzData, keeping the stored relative view in step with panning and
            // zooming.
            PtzData = PtzData;
        }

        void _ui_MouseDown(object sender, HandledMouseEventArgs e)
        {
            using (Lock())
            {
                // Only the left button starts gestures; other buttons are ignored without marking
                // the event handled.
                if (e.Button != MouseButtons.Left)
                    return;

                RequestUpdate();
                _clicks = e.Clicks;

                var point = e.Location.ToPoint();
                // Hit testing needs scene coordinates, but _mouseDownPoint keeps the raw client
                // point for later comparison with the release position.
                var tp = Helpers.TransformClientPoint(_data, point);
                _mouseDownPoint = point;
                var mapItem = GetItemsByHitPoint(tp).FirstOrDefault(x => x.IsSelectable);
                // The event is marked handled only when a selectable item is under the cursor.
                e.Handled = mapItem != null;

                if (_clicks != 1)
                    return;

                // Panning starts only on a single click over empty space. A double click or a
                // press on an item leaves _mode at None.
                if (mapItem != null)
                    return;

                _mode = Mode.Move;
                _moveStartPoint = point;
            }
        }

        void _ui_MouseLeave(object sender, EventArgs e)
        {
            ResetState();
        }

        void _ui_MouseMove(object sender, HandledMouseEventArgs e)
        {
            MapItem localMapItem = null;
            using (Lock())
            {
                if (_mode == Mode.Move)
                {
                    // move
                    if (_moveStartPoint.HasValue)
                    {
                        Point smsp = _moveStartPoint.Value;
                        // Dividing the client-pixel delta by the transform's M11 and M22 converts
                        // it to scene units. Example: a 20-pixel drag at M11 = 2 moves 10 units,
                        // and the viewport shifts by -10 so the content follows the cursor.
                        Vector rmv = new Vector((e.X - smsp.X) / _data.Transform.M11, (e.Y - smsp.Y) / _data.Transform.M22);
                        _data.MoveViewPort(-rmv);
                    }

                    // Resetting the start point on every move makes each delta incremental instead
                    // of cumulative.
                    _moveStartPoint = e.Location.ToPoint();

                    ProcessUser();

                    RequestUpdate();
                    return;
                }

                if (_mode == Mode.None)
                {
                    var point = e.Location.ToPoint();
                    point = Helpers.TransformClientPoint(_data, point);
                    // When not panning, hovering updates the mouse-over item. A drag is reported
                    // only when a selectable item is under the cursor, the button was pressed, and
                    // the cursor has left the press point.
                    localMapItem = GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                    SetMouseOverItem(localMapItem);

                    if (localMapItem == null)
                        return;

                    if (_mouseDownPoint == null)
                        return;

                    if (e.Location.ToPoint() == _mouseDownPoint)
                        return;
                }
            }

            if (localMapItem != null)
                OnItemDragged(new MapItemEvenArgs(localMapItem));
        }

        void _ui_MouseUp(object sender, HandledMouseEventArgs e)
        {
            int clicks = 0;
            MapItem mouseDownOn = null;
            using (Lock())
            {
                if (e.Button != MouseButtons.Left)
                    return;

                RequestUpdate();

                var screenPoint = e.Location.ToPoint();
                var point = Helpers.TransformClientPoint(_data, screenPoint);
                if (_mode == Mode.Move)
                {
                    // move
                    if (_moveStartPoint.HasValue)
                    {
                        Point smsp = _moveStartPoint.Value;
                        // Applies the final part of the pan that happened since the last move
                        // event. A release at the same point adds nothing.
                        if (screenPoint != smsp)
                        {
                            Vector rmv = new Vector((e.X - smsp.X) / _data.Transform.M11,
                                                    (e.Y - smsp.Y) / _data.Transform.M22);
                            _data.MoveViewPort(-rmv);
                        }
                    }

                    _mode = Mode.None;
                }
                else if (_mode == Mode.None)
                {
                    // A click counts only when the release is at exactly the press point; any
                    // movement in between cancels it.
                    if (screenPoint == _mouseDownPoint)
                    {
                        mouseDownOn = GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                        clicks = _clicks;
                    }
                }

                _clicks = 0;
            }

            _mouseDownPoint = null;
            if (mouseDownOn == null)
                return;

            // A click count of 1 or less raises ItemClicked, and 2 or more raises
            // ItemDoubleClicked. Both are raised outside the lock.
            if (clicks <= 1)
            {
                MapItemEvenArgs mapItemEvenArgs = new MapItemEvenArgs(mouseDownOn);
                OnItemClicked(mapItemEvenArgs);
            }
            else
            {
                MapItemEvenArgs mapItemEvenArgs = new MapItemEvenArgs(mouseDownOn);
                OnItemDoubleClicked(mapItemEvenArgs);
            }
        }

        void _ui_MouseWheel(object sender, HandledMouseEventArgs e)
        {
            using (Lock())
            {
                var screenPoint = e.Location.ToPoint();
                // Zooms around the cursor. The scene point under the cursor is taken before and
                // after the zoom, and the viewport is moved by their difference so that the same
                // scene point stays under the cursor.
                var point = Helpers.TransformClientPoint(_data, screenPoint);

                if (e.Delta > 0)
                    ZoomIn();
                else
                    ZoomOut();
                var point2 = Helpers.TransformClientPoint(_data, screenPoint);

                var v = point - point2;
                _data.MoveViewPort(v);

                var point3 = Helpers.TransformClientPoint(_data, screenPoint);
                // The hover item is refreshed because zooming changes what lies under a still
                // cursor.
                var mapItem = GetItemsByHitPoint(point3).FirstOrDefault(x => x.IsSelectable);
                SetMouseOverItem(mapItem);

                ProcessUser();

                RequestUpdate();
            }
        }

        void _ui_Resize(object sender, EventArgs e)
        {
        }

        void Center()
        {
            using (Lock())
            {
                var center = HelpersD2D.Center(_data.Bounds);
                // Keeps the current viewport size and moves only its position so that it is
                // centered on the data bounds.
                _data.ViewPort = new Rect(center.X - (_data.ViewPort.Width/2), center.Y - (_data.ViewPort.Height/2),
                                          _data.ViewPort.Width, _data.ViewPort.Height);

                RequestUpdate();
            }
        }

        void EnsureZoom()
        {
            double zoom = _data.RelativeZoom;

            // CheckBounds returns true when zoom is already within 1..100, so data is written only
            // when a clamp happened.
            if (Helpers.CheckBounds(ref zoom, MinZoom, MaxZoom))
                return;

            using (Lock())
            {
                _data.RelativeZoom = zoom;
                RequestUpdate();
            }
        }

        void SetUiEventSource(IUiEventSource ui)
        {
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

                // Pulls the new source's client size immediately, so the map is sized before any
                // Resize event arrives.
                Resize();
            }
        }

        static double ToAbsolute(double value, double min, double max)
        {
            // ToAbsolute and ToRelative are inverse linear maps between 0..1 and min..max.
            // ToRelative divides by max-min, which is 99 here.
            return min + (max - min)*value;
        }

        static double ToRelative(double value, double min, double max)
        {
            return (value - min)/(max - min);
        }

        enum Mode
        {
            /// <summary>
            /// None covers hovering and item clicks; Move is active while dragging empty space to
            /// pan.
            /// </summary>
            None,
            Move,
        }
    }
}
