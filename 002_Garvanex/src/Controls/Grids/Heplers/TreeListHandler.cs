/*
 * Keeps a TreeList's focused node and an ICurrent data source's current item in step, in both
 * directions. Setting DataSource or HandleCurrent unsubscribes, stores the value and subscribes
 * again. Events are wired only when HandleCurrent is true and the source implements ICurrent. A
 * SimpleMonitor marks writes coming from the tree, so the CurrentChanged they trigger does not
 * refocus the tree.
 */
namespace Garvanex.Controls.Grids.Heplers {
    using System;
    using System.Collections;
    using DevExpress.XtraTreeList;
    using DevExpress.XtraTreeList.Nodes;
    using Infrastructure.Bindings;
    using Infrastructure.Utililities;

    public class TreeListHandler : IDisposable {
        private readonly TreeList _treeList;
        private ICurrent _current;
        private object _dataSource;
        private bool _isDisposed;
        private readonly SimpleMonitor _uiMonitor = new SimpleMonitor();
        private bool _handleCurrents = true;

        public TreeListHandler(TreeList treeList) {
            _treeList = treeList;
        }


        public object DataSource {
            get { return _dataSource; }
            set {
                Unsubscribe();
                _dataSource = value;
                Subscribe();
            }
        }

        public bool HandleCurrent {
            get { return _handleCurrents; }
            set {
                Unsubscribe();
                _handleCurrents = value;
                Subscribe();
            }
        }

        public TreeList TreeList {
            get { return _treeList; }
        }

        public void Dispose() {
            if (_isDisposed)
                return;
            _isDisposed = true;
            // Detaches both handlers; a second call does nothing.
            Unsubscribe();
            _current = null;
        }

        public object GetFocusedItem() {
            var item = TreeList.GetDataRecordByNode(TreeList.FocusedNode);
            return item;
        }

        /// <summary>
        /// Node IDs are used as list indexes here. If afterwards no node, or a different node, is
        /// focused (for example at index -1 for an item missing from the list), the focused record
        /// is copied back to Current so both sides agree.
        /// </summary>
        public void SetFocusedIndex(int index) {
            var node = TreeList.FindNodeByID(index);
            TreeList.SetFocusedNode(node);

            if (TreeList.FocusedNode == null || TreeList.FocusedNode.Id != index) {
                RespondGridViewFocusedRowChanged();
            }
        }

        public void SetFocusedItem(object item) {
            // Assumes TreeList.DataSource is an IList. IndexOf returns -1 for an item that is not
            // in it.
            var list = (IList) TreeList.DataSource;
            int index = list.IndexOf(item);
            SetFocusedIndex(index);
        }


        void _treeList_FocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e) {
            RespondGridViewFocusedRowChanged();
        }

        private void CurrentCurrentChanged(object sender, EventArgs e) {
            RespondCurrentCurrentChanged();
        }

        private void RespondCurrentCurrentChanged() {
            // Skipped while the handler is itself writing Current, which breaks the loop of tree
            // focus to Current to tree focus.
            if (_uiMonitor.IsBusy)
                return;

            SetFocusedItem(_current.Current);
        }

        private void RespondGridViewFocusedRowChanged() {
            // Nothing is pushed to Current while the tree is being disposed.
            if (_treeList.Disposing)
                return;

            object correspondingItem;
            // The monitor stays busy until the using block ends, so any CurrentChanged raised by
            // the assignment is ignored.
            using (_uiMonitor.Use()) {
                correspondingItem = GetFocusedItem();
                if (_current != null) {
                    _current.Current = correspondingItem;
                }
            }
        }


        /// <summary>
        /// Which handlers are attached depends on _current. That is why Unsubscribe must run before
        /// _dataSource or _handleCurrents changes; otherwise the old handlers would stay attached.
        /// </summary>
        private void Subscribe() {
            _current = _handleCurrents ? _dataSource as ICurrent : null;

            if (_current != null) {
                _treeList.FocusedNodeChanged += _treeList_FocusedNodeChanged;
            }

            if (_current != null) {
                _current.CurrentChanged += CurrentCurrentChanged;
            }
        }

        private void Unsubscribe() {
            if (_current != null) {
                _treeList.FocusedNodeChanged -= _treeList_FocusedNodeChanged;
            }

            if (_current != null) {
                _current.CurrentChanged -= CurrentCurrentChanged;
            }
        }
    }
}
