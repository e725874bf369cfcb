/*
 * Turns mouse, wheel, key and resize events from an injected UI source into viewport and item
 * edits on an ImageMapData, taking Lock() around each handler and public operation. A press on the
 * left button picks a Mode: a handle of the active item, an item, or empty space. Later moves read
 * that Mode and act incrementally from _startPoint, which is kept in screen pixels. Release
 * applies the last delta and returns to Mode.None. Zoom is held as _data.RelativeZoom within
 * [_minZoom, _maxZoom], and resizes go through ClientRect, which keeps the view's scale and
 * center.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Garvanex.Infrastructure.Utililities;
using MouseEventArgs = System.Windows.Forms.MouseEventArgs;

namespace Garvanex.D2D.Maps.ImageMap
{
    public class ImageMapMapEditorController : EditorController<ImageMapData, MapItem>, IMapEditorController
    {
        /// <summary>
        /// Drag state between press and release: None only tracks hover, Move pans the viewport,
        /// ItemMove drags the selection, HandleMove drags one handle of the active item.
        /// </summary>
        private enum Mode
        {
            None,
            Move,
            ItemMove,
            HandleMove
        }

        private readonly IUiEventSource _ui;

        private readonly double _maxZoom = 100.0;

        /// <summary>
        /// About 0.1; the float literal is widened to double.
        /// </summary>
        private readonly double _minZoom = 1/10.0f;

        private HandleType _activeHandleType;

        /// <summary>
        /// Placeholder 10x10 size until the constructor assigns the real client size.
        /// </summary>
        private Rect _clientRect = new Rect(0.0, 0.0, 10.0, 10.0);

        private Mode _mode;

        /// <summary>
        /// Last mouse position in screen pixels. Each move resets it, so every drag step applies
        /// only the distance since the previous event.
        /// </summary>
        private Point _startPoint;

        public MapData MapData { get { return Data; } }

        public ImageMapMapEditorController(IUiEventSource ui)
        {
            _ui = ui;

            _ui.MouseWheel += _ui_MouseWheel;
            _ui.MouseDown += _ui_MouseDown;
            _ui.MouseUp += _ui_MouseUp;
            _ui.MouseMove += _ui_MouseMove;
            _ui.MouseLeave += _ui_MouseLeave;
            _ui.KeyDown += _ui_KeyDown;
            _ui.Resize += _ui_Resize;

            // Data must exist before ClientSize is set, otherwise the ClientRect setter would
            // store the rect but skip ApplyClientRect.
            _data = new ImageMapData();
            ClientSize = _ui.ClientSize.ToSize();
        }

        public Size ClientSize
        {
            get { using (Lock())
            {
                return _clientRect.Size;
            }
            }
            set { using (Lock())
            {
                ClientRect = new Rect(_clientRect.X, _clientRect.Y, value.Width, value.Height);
            }
            }
        }

        public Rect ClientRect
        {
            get { using (Lock())
            {
                return _clientRect;
            }
            }
            set
            {
                using (Lock())
                {
                    // Unchanged rects do nothing. With no data the rect is only stored; SetData
                    // applies it later through ApplyClientRect.
                    if (_clientRect != value)
                    {
                        _clientRect = value;
                        if (_data == null)
                            return;
                        ApplyClientRect();
                        RequestUpdate();
                    }
                }
            }
        }

        public void Fit()
        {
            using (Lock())
            {
                // Relative zoom 1.0 is treated as the fitted view; Reset instead restores a unit
                // ScaleVector.
                SetZoom(1.0);
                Center();
                RequestUpdate();
            }
        }

        public void Reset()
        {
            using (Lock())
            {
                _data.ScaleVector = new Vector(1.0, 1.0);
                Center();
                RequestUpdate();
            }
        }

        public void SetData(MapData data)
        {
            using (Lock())
            {
                // The cast throws InvalidCastException for MapData that is not ImageMapData.
                _data = (ImageMapData)data;
                ApplyClientRect();
                RequestUpdate();
            }
        }

        public void SetZoom(double zoom)
        {
            using (Lock())
            {
                // CheckBounds works on zoom by ref, so the stored value is whatever it leaves in
                // zoom. For example, 120 would be pulled toward _maxZoom, which is 100.
                Helpers.CheckBounds(ref zoom, _minZoom, _maxZoom);
                _data.RelativeZoom = zoom;
                RequestUpdate();
            }
        }

        public void ZoomIn()
        {
            using (Lock())
            {
                // Multiplicative steps, e.g. 1.0 becomes 1.1 and ZoomOut brings 1.1 back to about
                // 1.0. SetZoom takes Lock() again while this scope still holds it.
                SetZoom(_data.RelativeZoom*1.1);
            }
        }

        public void ZoomOut()
        {
            using (Lock())
            {
                SetZoom(_data.RelativeZoom/1.1f);
            }
        }

        protected virtual System.Collections.Generic.IEnumerable<MapItem> GetItemsByHitPoint(Point point)
        {
            // Reversed so the last item in GetAllItems, presumably drawn on top, is hit first.
            // Callers take FirstOrDefault to get the topmost match.
            return _data.GetAllItems().Reverse().Where(item => item.HitTest(_data, point));
        }

        protected override void OnDispose()
        {
            // Detaches the same seven handlers the constructor attached, so the UI source no
            // longer holds this controller.
            _ui.MouseWheel -= _ui_MouseWheel;
            _ui.MouseDown -= _ui_MouseDown;
            _ui.MouseUp -= _ui_MouseUp;
            _ui.MouseMove -= _ui_MouseMove;
            _ui.MouseLeave -= _ui_MouseLeave;
            _ui.Resize -= _ui_Resize;
            _ui.KeyDown -= _ui_KeyDown;
            base.OnDispose();
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            using (Lock())
            {
                // Ctrl+A checks the generic ControlKey, while MouseDown checks LControlKey
                // specifically.
                if (e.KeyCode == Keys.A && Infrastructure.Utililities.Keyboard.IsKeyDown(Keys.ControlKey))
                {
                    SelectAll();
                    return;
                }
                if (e.KeyCode == Keys.Delete)
                {
                    RemoveSelectedItems();
                    return;
                }
            }
        }

        private void _ui_MouseDown(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != MouseButtons.Left)
                    return;
                RequestUpdate();
                var ctrlPushed = Infrastructure.Utililities.Keyboard.IsKeyDown(Keys.LControlKey);

                var screenPoint = e.Location.ToPoint();
                var point = Helpers.TransformClientPoint(_data, screenPoint);

                _mode = Mode.None;

                var activeItem = GetActiveItem();
                
                // Handles of the active item are tested before items, so a handle overlapping
                // another item still starts a handle drag.
                var activeHandleType = activeItem == null ? HandleType.None : activeItem.GetHandleTypeByPoint(_data, point);

                if (activeHandleType == HandleType.None)
                {
                    var item = GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);

                    if (item != null)
                    {
                        // A plain click on an unselected item replaces the selection with it. On
                        // an already selected item the selection is kept so the whole group can be
                        // dragged. If that item is not first in SelectedItems, it is passed to
                        // SelectItem.
                        if (!ctrlPushed)
                        {
                            _mode = Mode.ItemMove;

                            if (!SelectedItems.Contains(item))
                            {
                                ClearSelection();
                                AddRemoveSelection(item);
                            }
                            else
                            {
                                var index = SelectedItems.IndexOf(item);

                                if (index == 0)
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
                            // Ctrl+click toggles the item's selection and starts no drag.
                            _mode = Mode.None;
                            AddRemoveSelection(item);
                        }
                        
                    }
                    else
                    {
                        if (!ctrlPushed)
                        {
                            // A plain click on empty space clears the selection and starts
                            // panning. Ctrl+click on empty space leaves both unchanged.
                            ClearSelection();
                            _mode = Mode.Move;
                        }
                    }

                    

                    _startPoint = screenPoint;
                    _activeHandleType = HandleType.None;
                }
                else
                {
                    _activeHandleType = activeHandleType;
                    _mode = Mode.HandleMove;
                    _startPoint = screenPoint;
                }
            }
        }

        private void _ui_MouseLeave(object sender, EventArgs e)
        {
            using (Lock())
            {
                SetMouseOverItem(null);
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
                        var screenPoint = e.Location.ToPoint();
                        var point = Helpers.TransformClientPoint(_data, screenPoint);
                        var atItem = GetItemsByHitPoint(point).FirstOrDefault(x => x.IsSelectable);
                        // Hover tracking only happens when no drag is in progress.
                        SetMouseOverItem(atItem);
                        break;
                    case Mode.Move:
                        // ReSharper disable RedundantNameQualifier
                        var transl = new System.Windows.Vector((e.X - _startPoint.X)/_data.Transform.M11,
                            (e.Y - _startPoint.Y)/_data.Transform.M22);
                        _startPoint = e.Location.ToPoint();
                        _data.MoveViewPort(-transl);
                        break;
                    case Mode.ItemMove:
                        // ReSharper disable RedundantNameQualifier
                        var translSel = new System.Windows.Vector((e.X - _startPoint.X)/_data.Transform.M11,
                            (e.Y - _startPoint.Y)/_data.Transform.M22);
                        _startPoint = e.Location.ToPoint();
                        MoveSelection(translSel);
                        break;
                    case Mode.HandleMove:
                        var screen2Point = e.Location.ToPoint();
                        var point2 = Helpers.TransformClientPoint(_data, screen2Point);

                        var activeItem = GetActiveItem();
                        // The active item can disappear mid-drag (e.g. after Delete); the drag is
                        // then dropped instead of dereferencing null.
                        if (activeItem == null)
                        {
                            _mode = Mode.None;
                            _activeHandleType = HandleType.None;
                            return;
                        }
                        // Handles are placed at the absolute map point under the cursor, not moved
                        // by a delta.
                        activeItem.SetHandleLoction(_data, _activeHandleType, point2);
                        break;
                }
            }
        }

        private void _ui_MouseUp(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != MouseButtons.Left)
                    return;
                RequestUpdate();
                // Release applies the remaining distance since the last MouseMove, then ends the
                // drag.
                if (_mode == Mode.Move)
                {
                    var transl = new System.Windows.Vector((e.X - _startPoint.X)/_data.Transform.M11,
                        (e.Y - _startPoint.Y)/_data.Transform.M22);
                    _data.MoveViewPort(-transl);
                    _mode = Mode.None;
                    return;
                }
                if (_mode == Mode.ItemMove)
                {
                    var translSel = new System.Windows.Vector((e.X - _startPoint.X)/_data.Transform.M11,
                        (e.Y - _startPoint.Y)/_data.Transform.M22);
                    MoveSelection(translSel);
                    _mode = Mode.None;
                    // OnTouched is raised only after item or handle edits; panning the view does
                    // not raise it.
                    OnTouched();
                    return;
                }
                if (_mode == Mode.HandleMove)
                {
                    var screenPoint = e.Location.ToPoint();
                    var point = Helpers.TransformClientPoint(_data, screenPoint);
                    var activeItem = GetActiveItem();
                    if (activeItem == null)
                    {
                        _mode = Mode.None;
                        _activeHandleType = HandleType.None;
                    }
                    else
                    {
                        activeItem.SetHandleLoction(_data, _activeHandleType, point);
                    }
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
                var screenPoint = e.Location.ToPoint();
                // Map point under the cursor before zooming. After zooming the same screen pixel
                // maps elsewhere, and moving the viewport by the difference keeps that map point
                // under the cursor.
                var point = Helpers.TransformClientPoint(_data, screenPoint);

                if (e.Delta > 0)
                {
                    ZoomIn();
                }
                else
                {
                    ZoomOut();
                }

                var point2 = Helpers.TransformClientPoint(_data, screenPoint);

                var transl = point - point2;

                _data.MoveViewPort(transl);
            }
        }

        private void _ui_Resize(object sender, EventArgs e)
        {
            using (Lock())
            {
                ClientSize = _ui.ClientSize.ToSize();
            }
        }

        private void ApplyClientRect()
        {
            // Scale and center are captured before ClientSize is assigned and written back
            // afterwards, so a resize keeps the same zoom and focus whatever the assignment does
            // to them.
            var scale = _data.ScaleVector;
            var center = _data.Center;
            _data.ClientSize = _clientRect.Size;
            _data.ScaleVector = scale;
            _data.Center = center;
            // Rechecks that the resulting RelativeZoom still lies within the allowed range.
            EnsureZoom();
        }

        private void Center()
        {
            using (Lock())
            {
                var c = _data.Bounds.Center();
                // Keeps the viewport size and centers it on the map bounds, e.g. bounds center
                // (100,50) with a 40x20 viewport gives origin (80,40).
                _data.ViewPort = new Rect(c.X - _data.ViewPort.Width/2.0, c.Y - _data.ViewPort.Height/2.0,
                    _data.ViewPort.Width, _data.ViewPort.Height);
                RequestUpdate();
            }
        }

        private void EnsureZoom()
        {
            using (Lock())
            {
                var zoom = _data.RelativeZoom;
                // When CheckBounds returns true, the stored zoom is left as is and no redraw is
                // requested. Otherwise the value it wrote into zoom is stored.
                if (Helpers.CheckBounds(ref zoom, _minZoom, _maxZoom))
                {
                    return;
                }
                _data.RelativeZoom = zoom;
                RequestUpdate();
            }
        }
    }
}
