/*
 * Controls a map view held in MapData, managing timed blink and highlight effects on items, the
 * Selected and MouseOver status flags, hit testing and recentring, with public operations running
 * under Lock. Starting an effect stamps an end time on the item and calls RequestUpdate. On each
 * Monitor Updating pass, OnUpdate clears the end times that have passed and reports whether any
 * are still pending, and that result switches a 100 ms timer which keeps requesting updates until
 * every effect has run out. On Monitor Updated the abstract PtzData is compared with the last
 * value seen, and RelativeViewPortChanged is raised when it differs. Click, double-click and drag
 * events are raised through protected virtual methods for subclasses to call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Garvanex.Infrastructure.Annotations;
using Garvanex.Infrastructure.Utililities;
using Regin = System.Drawing.RectangleF;
using Vector = System.Drawing.PointF;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;

namespace Garvanex.D2D.Maps {
    public abstract class MapClientController<T> : Controller<T> where T : MapData {
        private readonly Timer _timer;
        private MapItem _mouseOverItem;

        protected MapClientController() {
            Monitor.Updating += (o, e) => OnUpdating();
            Monitor.Updated += new EventHandler(Monitor_Updated);
            // The timer starts off and runs only while OnUpdate reports a pending effect;
            // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why its handler
            // takes the lock.
            _timer = new Timer(100) {Enabled = false};
            _timer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);
        }

        public abstract PtzData PtzData { get; set; }

        /// <summary>
        /// Last PtzData seen by Monitor_Updated, starting at (.5, .5, 0), so the first value that
        /// differs from this raises RelativeViewPortChanged.
        /// </summary>
        private PtzData _ptz = new PtzData(.5, .5, 0);

        #region IMapClient Members

        public void BlinkItem(MapItem item, double milliseconds) {
            using (Lock()) {
                var end = DateTime.Now.AddMilliseconds(milliseconds);
                // An effect can be lengthened but never shortened: with a blink already ending 500
                // ms from now, a call for 200 ms returns here, while a call for 1000 ms moves the
                // end time.
                if (item.BlinkEndTime.HasValue && !(end > item.BlinkEndTime.Value)) {
                    return;
                }
                item.BlinkEndTime = end;
                RequestUpdate();
            }
        }

        public void BringIntoView(MapItem item) {
            using (Lock()) {
                if (item == null) {
                    return;
                }
                var oldCenter = _data.Center;
                // When the item already sits at the centre, nothing moves and no update is
                // requested.
                if (item.Location == oldCenter) {
                    return;
                }
                var itemPoint = Helpers.TransformtPoint(_data, item.Location);
                var centerPoint = Helpers.TransformtPoint(_data, oldCenter);
                var offset = centerPoint - itemPoint;
                // The viewport shifts by the map-space difference between the item and the old
                // centre, so the item becomes the new centre; ProcessUser then gives subclasses a
                // hook before the redraw.
                _data.MoveViewPort(item.Location - oldCenter);
                ProcessUser();
                RequestUpdate();
            }
        }

        public MapData GetData() {
            return _data;
        }

        public MapItem GetItemsByHitPoint(double x, double y) {
            using (Lock()) {
                var p = new Point(x, y);
                // Client coordinates are converted to map coordinates first. Because the search
                // runs over the items in reverse, the item latest in the list wins; non-selectable
                // items are passed over, and null comes back when nothing is hit.
                var localPoint = Helpers.TransformClientPoint(_data, p);
                var item = GetItemsByHitPoint(localPoint).FirstOrDefault(i => i.IsSelectable);
                return item;
            }
        }

        public void HighlightItem(MapItem item, double milliseconds) {
            using (Lock()) {
                var end = DateTime.Now.AddMilliseconds(milliseconds);
                if (item.WarnEndTime.HasValue && !(end > item.WarnEndTime.Value)) {
                    return;
                }
                item.WarnEndTime = end;
                RequestUpdate();
            }
        }

        public event EventHandler<MapItemEvenArgs> ItemClicked;
        public event EventHandler<MapItemEvenArgs> ItemDoubleClicked;
        public event EventHandler<MapItemEvenArgs> ItemDragged;
        public event EventHandler RelativeViewPortChanged;

        public void ResetBlink(MapItem item) {
            using (Lock()) {
                if (!item.BlinkEndTime.HasValue) {
                    return;
                }
                item.BlinkEndTime = null;
                RequestUpdate();
            }
        }

        public void ResetItem(MapItem item) {
            using (Lock()) {
                // Each reset requests an update only if it actually cleared an end time.
                ResetWarn(item);
                ResetBlink(item);
            }
        }

        [UsedImplicitly]
        public void ResetItems() {
            using (Lock()) {
                foreach (var item in GetData().GetAllItems()) {
                    ResetItem(item);
                }
                // This update is requested even when no item had an effect to clear.
                RequestUpdate();
            }
        }

        public void ResetWarn(MapItem item) {
            using (Lock()) {
                if (!item.WarnEndTime.HasValue) {
                    return;
                }
                item.WarnEndTime = null;
                RequestUpdate();
            }
        }

        public void SetSelectedItems(IList<MapItem> items) {
            using (Lock()) {
                // Selected is cleared on every item before it is set on the given ones, so the
                // list replaces the selection and an empty list deselects everything.
                foreach (var d in GetData().GetAllItems()) {
                    d.Status = d.Status & ~ItemStatuses.Selected;
                }
                foreach (var item in items) {
                    item.Status = item.Status | ItemStatuses.Selected;
                }
                RequestUpdate();
            }
        }

        #endregion

        protected virtual IEnumerable<MapItem> GetItemsByHitPoint(Point point) {
            return _data.GetAllItems().Reverse().Where(item => item.HitTest(_data, point));
        }

        protected override void OnDispose() {
            _timer.Dispose();
            base.OnDispose();
        }

        private void _timer_Elapsed(object sender, ElapsedEventArgs e) {
            // A tick that arrives after disposal is dropped before the lock is taken.
            if (IsDisposed) {
                return;
            }
            using (Lock()) {
                RequestUpdate();
            }
        }

        private void OnUpdating() {
            if (IsDisposed) {
                return;
            }
            // The timer stays enabled only while some item still has an effect that has not yet
            // ended.
            _timer.Enabled = OnUpdate();
            if (Updating != null) {
                Updating(this, EventArgs.Empty);
            }
        }

        public event EventHandler Updating;

        /// <summary>
        /// For each item, an end time at or before now is cleared and a later one makes the result
        /// true. For example, a warning ending 200 ms from now is kept and returns true, and a pass
        /// 300 ms later clears it.
        /// </summary>
        private bool OnUpdate() {
            var result = false;
            var now = DateTime.Now;
            foreach (var item in _data.Items) {
                if (item.WarnEndTime.HasValue) {
                    if (item.WarnEndTime <= now) {
                        item.WarnEndTime = null;
                    }
                    else {
                        result = true;
                    }
                }
                if (item.BlinkEndTime.HasValue) {
                    if (item.BlinkEndTime <= now) {
                        item.BlinkEndTime = null;
                    }
                    else {
                        result = true;
                    }
                }
            }
            return result;
        }

        protected virtual void OnItemClicked(MapItemEvenArgs e) {
            // Copying the delegate first keeps a handler removed on another thread from turning
            // the null check into a null call.
            var handler = ItemClicked;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnItemDoubleClicked(MapItemEvenArgs e) {
            var handler = ItemDoubleClicked;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnItemDragged(MapItemEvenArgs e) {
            var handler = ItemDragged;
            if (handler != null) {
                handler(this, e);
            }
        }

        protected virtual void OnRelativeViewPortChanged() {
            var handler = RelativeViewPortChanged;
            if (handler != null) {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void ProcessUser() {
        }

        protected void SetMouseOverItem(MapItem item) {
            // Setting the same item again changes nothing and requests no redraw. Moving from one
            // item to another clears MouseOver on the old item and sets it on the new one, and
            // passing null just clears it.
            if (ReferenceEquals(_mouseOverItem, item)) {
                return;
            }
            if (_mouseOverItem != null) {
                _mouseOverItem.Status &= ~ItemStatuses.MouseOver;
            }
            _mouseOverItem = item;
            if (_mouseOverItem != null) {
                _mouseOverItem.Status |= ItemStatuses.MouseOver;
            }
            RequestUpdate();
        }

        private void Monitor_Updated(object sender, EventArgs e) {
            PtzData ptz;
            using (Lock()) {
                if (IsDisposed) {
                    return;
                }
                ptz = PtzData;
                // PtzData is read and compared under the lock, and the event is raised while still
                // holding it, so handlers run inside the lock.
                if (_ptz.Equals(ptz)) {
                    return;
                }
                _ptz = ptz;
                OnRelativeViewPortChanged();
            }
        }
    }

}
