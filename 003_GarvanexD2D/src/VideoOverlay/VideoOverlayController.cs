/*
 * Turns mouse and keyboard events from an IUiEventSource into edits of a VideoOverlayData scene:
 * selecting items, dragging them, dragging a handle of the active item, select-all and delete.
 * Every handler and the ClientRect property run inside Lock(), and most of them call RequestUpdate
 * so a redraw follows. A left-button press chooses the drag mode and records a start point. Each
 * move applies the pointer delta since the previous event and then moves the start point forward.
 * Release applies the last delta, returns to Mode.None and calls OnTouched after item or handle
 * drags. The constructor subscribes the handlers and OnDispose removes them.
 */
using Garvanex.Data;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using SharpDX.Direct2D1;
using Garvanex.Infrastructure.Utililities;
using System.Windows.Forms;

namespace Garvanex.D2D.VideoOverlay
{
    public class VideoOverlayController : EditorController<VideoOverlayData, VideoOverlayItem>, IController
    {            
        /// <summary>
        /// Drag state, chosen on a left-button press and cleared on release; while it is None,
        /// pointer moves only update the hover item.
        /// </summary>
        private enum Mode
        {
            None,
            Move,
            ItemMove,
            HandleMove,
        }
        private readonly IUiEventSource _ui;

        /// <summary>
        /// Area of the control the scene is drawn in; its origin offsets pointer coordinates and
        /// its size becomes the scene size. It starts at 10 by 10 until it is set.
        /// </summary>
        private Rect _clientRect = new Rect(0, 0, 10, 10);

        /// <summary>
        /// Handle grabbed on press, reused by every move until release.
        /// </summary>
        private HandleType _activeHandleType;

        private Mode _mode;

        /// <summary>
        /// Client point of the previous press or move; drag deltas are measured from it.
        /// </summary>
        private Point _startPoint;

        public Rect ClientRect
        {
            get
            {
                using(Lock())
                    return _clientRect;
            }
            // An equal rectangle returns early with no redraw. Otherwise the new size is copied
            // into both ClientSize and Size of the data and an update is requested; without data
            // only the field changes.
            set
            {
                using (Lock())
                {
                    if (_clientRect == value)
                        return;

                    _clientRect = value;

                    if (_data != null)
                    {
                        _data.ClientSize = _clientRect.Size;
                        _data.Size = _clientRect.Size;
                        RequestUpdate();
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes seven UI events and starts with an empty VideoOverlayData sized to the
        /// current client rectangle.
        /// </summary>
        public VideoOverlayController(IUiEventSource ui)
        {
            _ui = ui;

            _ui.MouseWheel += _ui_MouseWheel;
            _ui.MouseDown += _ui_MouseDown;
            _ui.MouseUp += _ui_MouseUp;
            _ui.MouseMove += _ui_MouseMove;
            _ui.MouseLeave += _ui_MouseLeave;
            _ui.KeyDown += _ui_KeyDown;
            _ui.Resize += _ui_Resize;

            this.SetData(new VideoOverlayData());
           
        }

        /// <summary>
        /// Selects the first selectable item in list order and leaves the selection unchanged when
        /// there is none.
        /// </summary>
        public void EnsureSelection()
        {
            using (Lock())
            {
                var item = _data.Items.FirstOrDefault(x => x.IsSelectable);

                if (item == null)
                    return;

                SelectItem(item);
            }
        }

        /// <summary>
        /// Replaces the scene and sizes it to the client rectangle, so a scene set after a resize
        /// still matches the control.
        /// </summary>
        public void SetData(VideoOverlayData data)
        {
            using (Lock())
            {
                _data = data;
                _data.ClientSize = this._clientRect.Size;
                _data.Size = this._clientRect.Size;
                RequestUpdate();
            }
        }
        /// <summary>
        /// Tests items from the end of GetAllItems backwards, so a caller taking FirstOrDefault
        /// gets the last-listed item under the point. The Where is lazy, so each enumeration runs
        /// HitTest again.
        /// </summary>
        protected virtual IEnumerable<VideoOverlayItem> GetItemsByHitPoint(Point point)
        {
            var items = _data.GetAllItems().Reverse().Where(item => item.HitTest(_data, point));

            return items;
        }

        /// <summary>
        /// Removes the same seven handlers the constructor added, then runs the base disposal.
        /// </summary>
        protected override void OnDispose()
        {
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
                // Ctrl+A selects all items and Delete removes the selection; other keys are
                // ignored.
                if (e.KeyCode == Keys.A && Garvanex.Infrastructure.Utililities.Keyboard.IsKeyDown(Keys.ControlKey))
                {
                    SelectAll();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    RemoveSelectedItems();
                }
            }
        }

        /// <summary>
        /// Makes a control point relative to the client rectangle: with the rectangle at (50, 30),
        /// a pointer at (60, 40) becomes (10, 10).
        /// </summary>
        protected override void AdjustClientPoint(ref System.Windows.Point point)
        {            
            point.Offset(-_clientRect.X, -_clientRect.Y);
        }

        private void _ui_MouseDown(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                // Only the left button starts a drag; other buttons leave the mode unchanged.
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    return;

                this.RequestUpdate();

                // Read now so that a Control-click changes the selection instead of starting a
                // drag.
                Boolean isControlPressed = Keyboard.IsKeyDown(Keys.LControlKey);

                var clientPoint = e.Location.ToPoint();

                this.AdjustClientPoint(ref clientPoint);

                // Hit testing runs in scene coordinates, while _startPoint stays in client
                // coordinates for the delta arithmetic.
                var scenePoint = Helpers.TransformClientPoint(_data, clientPoint);
                
                // Reset first so that a press on empty space or with Control starts no drag.
                _mode = Mode.None;

                var activeItem = this.GetActiveItem();

                // Handles are looked up only on the active item, and a press on one of them takes
                // priority over hitting any item.
                var handleType = activeItem == null ? HandleType.None : activeItem.GetHandleTypeByPoint(_data, scenePoint);

                if (handleType == HandleType.None)
                {
                    //item hit test
                    var itemHit = this.GetItemsByHitPoint(scenePoint).FirstOrDefault(x => x.IsSelectable);

                    if (itemHit != null)
                    {
                        if (!isControlPressed)
                        {         
                          
                            _mode = Mode.ItemMove;                            
                            
                            // Clicking an unselected item makes it the only selection and starts
                            // dragging it; clicking an item already selected keeps the existing
                            // selection for the drag.
                            if (this.SelectedItems.Contains(itemHit) == false)
                            {
                                this.ClearSelection();
                                this.AddRemoveSelection(itemHit);
                            }
                            else
                            {
                                // A selected item at index 0 of SelectedItems is left as it is;
                                // one further down the list is passed to SelectItem before the
                                // drag.
                                int index = this.SelectedItems.IndexOf(itemHit);
                                if (index == 0)
                                {
                                    _mode = Mode.ItemMove;
                                }
                                else
                                {
                                    this.SelectItem(itemHit);
                                }
                            }
                            
                        }
                        else
                        {
                            // A Control-click hands the item to AddRemoveSelection and starts no
                            // drag.
                            _mode = Mode.None;
                            this.AddRemoveSelection(itemHit);
                        }
                    }

                    // A press on empty space leaves the selection as it was and the mode at None,
                    // but still records the start point.
                    _startPoint = clientPoint;
                    _activeHandleType = HandleType.None;
                }
                else
                {
                    // The handle type is kept so each later move drives the same handle, even
                    // after the pointer leaves it.
                    _activeHandleType = handleType;
                    _mode = Mode.HandleMove;

                    _startPoint = clientPoint;
                }

               
            }
        }

        private void _ui_MouseLeave(object sender, EventArgs e)
        {
            using (Lock())
            {
                // Clears the hover item when the pointer leaves the control.
                this.SetMouseOverItem(null);
                this.RequestUpdate();
            }
        }
        private void _ui_MouseMove(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                this.RequestUpdate();

                var clientPoint = e.Location.ToPoint();

                this.AdjustClientPoint(ref clientPoint);

                switch (_mode)
                {
                    // With no drag, the last-listed selectable item under the pointer becomes the
                    // hover item, or null when nothing is hit.
                    case Mode.None:
                        {

                            var scenePoint = Helpers.TransformClientPoint(_data, clientPoint);

                            var itemHit = GetItemsByHitPoint(scenePoint).FirstOrDefault(x => x.IsSelectable);

                            this.SetMouseOverItem(itemHit);

                            break;
                        }
                    case Mode.Move:
                        {
                            // The client delta is divided by the transform's diagonal scale terms
                            // to get scene units: a 20 pixel move with M11 of 2 gives 10 units.
                            // The viewport moves opposite to the pointer.
                            Vector offsetVector = new Vector(
                              (clientPoint.X - _startPoint.X) / _data.Transform.M11,
                              (clientPoint.Y - _startPoint.Y) / _data.Transform.M22);

                            _startPoint = clientPoint;

                            _data.MoveViewPort(-offsetVector);

                            break;
                        }
                    case Mode.ItemMove:
                        {
                            Vector offsetVector = new Vector(
                              (clientPoint.X - _startPoint.X) / _data.Transform.M11,
                              (clientPoint.Y - _startPoint.Y) / _data.Transform.M22);

                            // The start point moves forward on each event, so deltas add up: after
                            // a press at x=100, moves to 110 and then 115 apply 10 and then 5.
                            _startPoint = clientPoint;
                            this.MoveSelection(offsetVector);


                            break;
                        }
                    case Mode.HandleMove:
                        {
                            // The handle is placed at the absolute scene point rather than moved
                            // by a delta.
                            var scenePoint = Helpers.TransformClientPoint(_data, clientPoint);

                            var activeItem = this.GetActiveItem();

                            // If the active item disappears during the drag, the drag ends instead
                            // of failing.
                            if (activeItem == null)
                            {
                                _mode = Mode.None;
                                _activeHandleType = HandleType.None;
                            }
                            else
                            {
                                activeItem.SetHandleLoction(_data, _activeHandleType, scenePoint);
                            }

                            break;
                        }
                }
            }
        }

        private void _ui_MouseUp(object sender, MouseEventArgs e)
        {
            using (Lock())
            {
                if (e.Button != System.Windows.Forms.MouseButtons.Left)
                    return;

                this.RequestUpdate();

                var clientPoint = e.Location.ToPoint();

                this.AdjustClientPoint(ref clientPoint);

                // Release applies the delta since the last move, so the final position matches the
                // release point even when no move event came before it.
                if (_mode == Mode.Move)
                {
                    Vector offsetVector = new Vector(
                        (clientPoint.X - _startPoint.X) / _data.Transform.M11,
                        (clientPoint.Y - _startPoint.Y) / _data.Transform.M22);

                    _data.MoveViewPort(-offsetVector);

                    _mode = Mode.None;
                }
                else if (_mode == Mode.ItemMove)
                {
                    Vector offsetVector = new Vector(
                      (clientPoint.X - _startPoint.X) / _data.Transform.M11,
                      (clientPoint.Y - _startPoint.Y) / _data.Transform.M22);

                    MoveSelection(offsetVector);
                    _mode = Mode.None;
                    // OnTouched runs only after items or a handle were dragged, not after a plain
                    // click.
                    OnTouched();
                }
                else if (_mode == Mode.HandleMove)
                {
                    var scenePoint = Helpers.TransformClientPoint(_data, clientPoint);

                    var activeItem = this.GetActiveItem();

                    if (activeItem == null)
                    {
                        _mode = Mode.None;
                        _activeHandleType = HandleType.None;
                    }
                    else
                    {
                        activeItem.SetHandleLoction(_data, _activeHandleType, scenePoint);
                    }

                    // Mode and handle are reset whether or not the active item still existed.
                    _mode = Mode.None;
                    _activeHandleType = HandleType.None;
                    OnTouched();
                }
            }
        }

        private void _ui_MouseWheel(object sender, MouseEventArgs e)
        {

        }

        private void _ui_Resize(object sender, EventArgs e)
        {
        }
    }
}
