// Stand-in for the DevExpress WinForms suite: the tree list (DevExpress.XtraTreeList), its nodes, columns and events, shown through a TreeView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum FilterMode { Default, Standard, Smart, Extended, ParentBranch, EntireBranch, Matches }
    public enum HitInfoType { None, Empty, Column, ColumnEdge, Cell, Button, CheckBox, StateImage, SelectImage, RowIndicator, Row, HScrollBar, VScrollBar, ColumnPanel }

    [Flags]
    public enum NodeChangeTypeEnum { Add = 1, Remove = 2, Expanded = 4, Checked = 8, CheckedState = 16, Selected = 32, Tag = 64, ImageIndex = 128, SelectImageIndex = 256, StateImageIndex = 512, Visible = 1024, User1 = 2048 }

    /// <summary>A control that shows nodes in a tree, with columns of values, checks and a focused node.</summary>
    public class TreeList : Control, ISupportInitialize
    {
        private readonly TreeListNodes _nodes;
        private readonly TreeListColumnCollection _columns;
        private readonly TreeListData _data;
        private readonly TreeListView _view;
        private readonly TreeListHeader _header;
        private readonly DevExpress.XtraEditors.Repository.RepositoryItemCollection _repositoryItems = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
        private TreeListViewInfo _viewInfo;
        private TreeListNode _focusedNode;
        private object _dataSource;
        private int _updateCount;
        private bool _syncing;
        private bool _structureChanged;
        private BorderStyles _borderStyle = BorderStyles.Default;

        public TreeList()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            _nodes = new TreeListNodes(this, null);
            _columns = CreateColumns();
            _data = new TreeListData(this);
            Appearance = new TreeListAppearanceCollection();
            OptionsBehavior = new TreeListOptionsBehavior(this);
            OptionsView = new TreeListOptionsView(this);
            OptionsSelection = new TreeListOptionsSelection(this);
            OptionsCustomization = new TreeListOptionsCustomization();
            OptionsFilter = new TreeListOptionsFilter();
            OptionsLayout = new TreeListOptionsLayout();
            OptionsMenu = new TreeListOptionsMenu();
            OptionsNavigation = new TreeListOptionsNavigation();
            KeyFieldName = "ID";
            ParentFieldName = "ParentID";
            _view = new TreeListView(this);
            _view.Dock = DockStyle.Fill;
            _header = new TreeListHeader(this);
            _header.Dock = DockStyle.Top;
            Controls.Add(_view);
            Controls.Add(_header);
            Size = new Size(200, 150);
        }

        public event EventHandler<FocusedNodeChangedEventArgs> FocusedNodeChanged;
        public event EventHandler<CheckNodeEventArgs> BeforeCheckNode;
        public event EventHandler<NodeEventArgs> AfterCheckNode;
        public event EventHandler<NodeChangedEventArgs> NodeChanged;
        public event EventHandler<BeforeExpandEventArgs> BeforeExpand;
        public event EventHandler<CreateCustomNodeEventArgs> CreateCustomNode;
        public event EventHandler<FilterNodeEventArgs> FilterNode;
        public event EventHandler<CompareNodeValuesEventArgs> CompareNodeValues;
        public event EventHandler<GetStateImageEventArgs> GetStateImage;
        public event EventHandler<GetNodeDisplayValueEventArgs> GetNodeDisplayValue;
        public event EventHandler<GetCustomNodeCellStyleEventArgs> NodeCellStyle;
        public event EventHandler<CustomDrawNodeCellEventArgs> CustomDrawNodeCell;
        public event EventHandler<CustomDrawNodeCheckBoxEventArgs> CustomDrawNodeCheckBox;
        /// <summary>
        /// CustomDrawNodeImages is declared but never raised here, since no node images are drawn.
        /// DevExpress raises it each time it paints a node's select and state images.
        /// </summary>
        public event EventHandler<CustomDrawNodeImagesEventArgs> CustomDrawNodeImages;
        public event EventHandler<CustomDrawNodeIndentEventArgs> CustomDrawNodeIndent;
        public event EventHandler<CustomDrawColumnHeaderEventArgs> CustomDrawColumnHeader;
        public event EventHandler NodesReloaded;
        public event EventHandler SelectionChanged;

        public TreeListNodes Nodes { get { return _nodes; } }

        public TreeListColumnCollection Columns { get { return _columns; } }

        public TreeListData Data { get { return _data; } }

        public TreeListAppearanceCollection Appearance { get; private set; }

        public TreeListOptionsBehavior OptionsBehavior { get; private set; }
        public TreeListOptionsView OptionsView { get; private set; }
        public TreeListOptionsSelection OptionsSelection { get; private set; }
        public TreeListOptionsCustomization OptionsCustomization { get; private set; }
        public TreeListOptionsFilter OptionsFilter { get; private set; }
        public TreeListOptionsLayout OptionsLayout { get; private set; }
        public TreeListOptionsMenu OptionsMenu { get; private set; }
        public TreeListOptionsNavigation OptionsNavigation { get; private set; }

        public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get { return _repositoryItems; } }

        public string KeyFieldName { get; set; }

        public string ParentFieldName { get; set; }

        public string PreviewFieldName { get; set; }

        public int RowHeight { get; set; } = -1;

        /// <summary>
        /// StateImageList is stored only, and no state image is ever drawn. DevExpress draws each
        /// node's state image from this list beside the node.
        /// </summary>
        public object StateImageList { get; set; }

        public int TreeLevelWidth { get { return _view.Indent; } set { _view.Indent = value; } }

        /// <summary>
        /// LeftCoord is fixed at 0 and cannot be set in this stub. In DevExpress it gets and sets
        /// the horizontal scroll position in pixels.
        /// </summary>
        public int LeftCoord { get { return 0; } }

        public BorderStyles BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                _view.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        public bool IsLoading { get { return _updateCount > 0; } }

        protected bool HasAllColumnsFixedRight { get { return false; } }

        protected TreeListViewInfo ViewInfo
        {
            get
            {
                if (_viewInfo == null) _viewInfo = CreateViewInfo();
                return _viewInfo;
            }
        }

        [AttributeProvider(typeof(IListSource))]
        public object DataSource
        {
            get { return _dataSource; }
            set
            {
                if (_dataSource == value) return;
                var oldList = _data.List as IBindingList;
                if (oldList != null) oldList.ListChanged -= OnListChanged;
                _dataSource = value;
                _data.SetDataSource(value);
                var newList = _data.List as IBindingList;
                if (newList != null) newList.ListChanged += OnListChanged;
                if (OptionsBehavior.AutoPopulateColumns && _columns.Count == 0) PopulateColumns();
                RefreshDataSource();
            }
        }

        public TreeListNode FocusedNode
        {
            get { return _focusedNode; }
            set { SetFocusedNode(value); }
        }

        public TreeListColumn FocusedColumn { get; set; }

        /// <summary>
        /// Selection builds a new List on each read, so adding to it or removing from it selects
        /// nothing. DevExpress returns the control's own selection collection, whose changes do
        /// select and unselect nodes.
        /// </summary>
        public List<TreeListNode> Selection
        {
            get { return GetNodeList().Where(n => n.Selected).ToList(); }
        }

        public void BeginInit()
        {
            _updateCount++;
        }

        public void EndInit()
        {
            EndUpdate();
        }

        public void BeginUpdate()
        {
            _updateCount++;
        }

        public void EndUpdate()
        {
            if (_updateCount > 0) _updateCount--;
            if (_updateCount == 0) LayoutChanged();
        }

        public void LayoutChanged()
        {
            if (_updateCount > 0) return;
            _header.Visible = OptionsView.ShowColumns;
            _view.CheckBoxes = OptionsView.ShowCheckBoxes;
            _view.ShowRootLines = OptionsView.ShowRoot;
            _view.ShowPlusMinus = OptionsView.ShowButtons;
            _view.ItemHeight = RowHeight > 0 ? RowHeight : Math.Max(16, Font.Height + 4);
            if (_structureChanged) SyncTree();
            else SyncChecks();
            _header.Invalidate();
            _view.Invalidate();
        }

        protected virtual TreeListColumnCollection CreateColumns()
        {
            return new TreeListColumnCollection(this);
        }

        protected virtual TreeListViewInfo CreateViewInfo()
        {
            return new TreeListViewInfo(this);
        }

        protected virtual TreeListNode CreateNode(int nodeID, TreeListNodes owner, object tag)
        {
            if (CreateCustomNode != null)
            {
                var args = new CreateCustomNodeEventArgs(nodeID, owner, tag);
                CreateCustomNode(this, args);
                if (args.Node != null) return args.Node;
            }
            return new TreeListNode(nodeID, owner);
        }

        protected virtual void RestoreNodesData(Hashtable nodesData)
        {
            if (nodesData == null) return;
            foreach (TreeListNode node in GetNodeList())
            {
                object key = GetNodeKey(node);
                var state = key != null ? nodesData[key] as NodeData : null;
                if (state == null) continue;
                node.ExpandedCore = state.Expanded;
                node.CheckStateCore = state.CheckState;
            }
        }

        protected FilterMode GetActualTreeListFilterMode()
        {
            return OptionsFilter.FilterMode == FilterMode.Default ? FilterMode.Standard : OptionsFilter.FilterMode;
        }

        private void PopulateColumns()
        {
            _columns.Clear();
            int index = 0;
            foreach (PropertyDescriptor property in _data.Properties)
            {
                // PopulateServiceColumns is never read, so the key and parent fields never get
                // columns. In DevExpress, setting that option creates columns for them too.
                if (!property.IsBrowsable || property.Name == KeyFieldName || property.Name == ParentFieldName) continue;
                TreeListColumn column = _columns.Add();
                column.FieldName = property.Name;
                column.Caption = property.DisplayName;
                column.VisibleIndex = index++;
            }
        }

        /// <summary>Builds the nodes again from the data source, keeping expansion and checks of nodes whose keys remain.</summary>
        public void RefreshDataSource()
        {
            if (_dataSource == null) return;
            Hashtable saved = new Hashtable();
            foreach (TreeListNode node in GetNodeList())
            {
                object key = GetNodeKey(node);
                if (key != null && !saved.ContainsKey(key)) saved[key] = new NodeData { Expanded = node.Expanded, CheckState = node.CheckState };
            }
            object focusedKey = _focusedNode != null ? GetNodeKey(_focusedNode) : null;
            BeginUpdate();
            try
            {
                _nodes.ClearCore();
                IList list = _data.List;
                PropertyDescriptor keyProperty = _data.GetProperty(KeyFieldName);
                PropertyDescriptor parentProperty = _data.GetProperty(ParentFieldName);
                var byKey = new Dictionary<object, TreeListNode>();
                var pending = new List<KeyValuePair<TreeListNode, object>>();
                for (int i = 0; i < list.Count; i++)
                {
                    object row = list[i];
                    object parentKey = parentProperty != null ? parentProperty.GetValue(row) : null;
                    TreeListNode node = CreateNode(i, _nodes, null);
                    node.Id = i;
                    if (keyProperty != null)
                    {
                        object key = keyProperty.GetValue(row);
                        if (key != null && !byKey.ContainsKey(key)) byKey[key] = node;
                    }
                    pending.Add(new KeyValuePair<TreeListNode, object>(node, parentKey));
                }
                foreach (var pair in pending)
                {
                    TreeListNode parent;
                    if (pair.Value != null && byKey.TryGetValue(pair.Value, out parent) && parent != pair.Key)
                    {
                        parent.Nodes.AddCore(pair.Key);
                    }
                    else
                    {
                        _nodes.AddCore(pair.Key);
                    }
                }
                SortNodes(_nodes);
                RestoreNodesData(saved);
                FilterNodes();
                _focusedNode = null;
                TreeListNode focus = focusedKey != null ? GetNodeList().FirstOrDefault(n => Equals(GetNodeKey(n), focusedKey)) : null;
                if (focus == null && _nodes.Count > 0) focus = _nodes[0];
                _structureChanged = true;
                _focusedNode = focus;
            }
            finally
            {
                EndUpdate();
            }
            NodesReloaded?.Invoke(this, EventArgs.Empty);
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null, _focusedNode));
        }

        private object GetNodeKey(TreeListNode node)
        {
            if (_dataSource == null) return node.Id;
            PropertyDescriptor keyProperty = _data.GetProperty(KeyFieldName);
            object row = GetDataRecordByNode(node);
            return keyProperty != null && row != null ? keyProperty.GetValue(row) : node.Id;
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                _view.Invalidate();
                return;
            }
            RefreshDataSource();
        }

        private void SortNodes(TreeListNodes nodes)
        {
            TreeListColumn sortColumn = _columns.Cast<TreeListColumn>().FirstOrDefault(c => c.SortOrder != SortOrder.None);
            if (sortColumn != null || CompareNodeValues != null)
            {
                nodes.Sort((a, b) =>
                {
                    object value1 = sortColumn != null ? GetNodeValue(a, sortColumn) : null;
                    object value2 = sortColumn != null ? GetNodeValue(b, sortColumn) : null;
                    var args = new CompareNodeValuesEventArgs(a, b, sortColumn, value1, value2, sortColumn != null ? sortColumn.SortOrder : SortOrder.Ascending);
                    if (CompareNodeValues != null) CompareNodeValues(this, args);
                    int result = args.Result;
                    if (result == 0 && sortColumn != null)
                    {
                        result = Comparer.Default.Compare(value1 is IComparable ? value1 : Convert.ToString(value1), value2 is IComparable && value2.GetType() == (value1 == null ? null : value1.GetType()) ? value2 : Convert.ToString(value2));
                    }
                    if (sortColumn != null && sortColumn.SortOrder == SortOrder.Descending) result = -result;
                    return result;
                });
            }
            foreach (TreeListNode node in nodes) SortNodes(node.Nodes);
        }

        /// <summary>Asks FilterNode of each node whether it stays visible.</summary>
        public void FilterNodes()
        {
            // FilterNodeEventArgs.Handled is never read, and no filter criteria or FilterMode is
            // applied. Only what a FilterNode handler sets on Node.Visible hides a node. In
            // DevExpress, an unhandled node is judged by the active filter.
            if (FilterNode == null) return;
            foreach (TreeListNode node in GetNodeList())
            {
                var args = new FilterNodeEventArgs(node);
                FilterNode(this, args);
            }
            _structureChanged = true;
            LayoutChanged();
        }

        internal void OnStructureChanged()
        {
            _structureChanged = true;
            LayoutChanged();
        }

        /// <summary>All nodes, parents before children.</summary>
        public List<TreeListNode> GetNodeList()
        {
            var result = new List<TreeListNode>();
            AddNodes(_nodes, result);
            return result;
        }

        private static void AddNodes(TreeListNodes nodes, List<TreeListNode> result)
        {
            foreach (TreeListNode node in nodes)
            {
                result.Add(node);
                AddNodes(node.Nodes, result);
            }
        }

        public TreeListNode FindNodeByID(int nodeID)
        {
            return GetNodeList().FirstOrDefault(n => n.Id == nodeID);
        }

        public TreeListNode FindNodeByKeyID(object keyID)
        {
            PropertyDescriptor keyProperty = _data.GetProperty(KeyFieldName);
            if (keyProperty == null) return null;
            return GetNodeList().FirstOrDefault(n => Equals(keyProperty.GetValue(GetDataRecordByNode(n)), keyID));
        }

        public object GetDataRecordByNode(TreeListNode node)
        {
            if (node == null || _dataSource == null) return null;
            IList list = _data.List;
            return node.Id >= 0 && node.Id < list.Count ? list[node.Id] : null;
        }

        public void SetFocusedNode(TreeListNode node)
        {
            if (_focusedNode == node) return;
            TreeListNode old = _focusedNode;
            _focusedNode = node;
            // With MultiSelect on, clicks in this stub only move focus and never add to the
            // selection. Nodes are selected only through Selected or SelectNode. DevExpress
            // selects several nodes with Ctrl and Shift clicks.
            if (!OptionsSelection.MultiSelect)
            {
                if (old != null) old.SelectedCore = false;
                if (node != null) node.SelectedCore = true;
            }
            if (!_syncing && node != null && node.ViewNode != null)
            {
                _syncing = true;
                try
                {
                    _view.SelectedNode = node.ViewNode;
                }
                finally
                {
                    _syncing = false;
                }
            }
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
            if (!OptionsSelection.MultiSelect) SelectionChanged?.Invoke(this, EventArgs.Empty);
            _view.Invalidate();
        }

        internal void SelectNode(TreeListNode node)
        {
            if (node == null) return;
            if (!OptionsSelection.MultiSelect)
            {
                SetFocusedNode(node);
                return;
            }
            node.SelectedCore = true;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            _view.Invalidate();
        }

        internal void UnselectNode(TreeListNode node)
        {
            if (node == null) return;
            node.SelectedCore = false;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            _view.Invalidate();
        }

        public void ClearSelection()
        {
            foreach (TreeListNode node in GetNodeList()) node.SelectedCore = false;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
            _view.Invalidate();
        }

        /// <summary>Sets a node's check state, and with recursive, its children's and its parents' states.</summary>
        public void SetNodeCheckState(TreeListNode node, CheckState state, bool recursive)
        {
            if (node == null) return;
            BeginUpdate();
            try
            {
                node.CheckState = state;
                if (recursive)
                {
                    SetChildrenCheckState(node, state);
                    UpdateParentCheckState(node.ParentNode);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private static void SetChildrenCheckState(TreeListNode node, CheckState state)
        {
            foreach (TreeListNode child in node.Nodes)
            {
                child.CheckState = state;
                SetChildrenCheckState(child, state);
            }
        }

        private static void UpdateParentCheckState(TreeListNode parent)
        {
            while (parent != null)
            {
                CheckState state = parent.Nodes.Count == 0 ? parent.CheckState : parent.Nodes[0].CheckState;
                foreach (TreeListNode child in parent.Nodes)
                {
                    if (child.CheckState != state) state = CheckState.Indeterminate;
                }
                parent.CheckState = state;
                parent = parent.ParentNode;
            }
        }

        public void ExpandAll()
        {
            BeginUpdate();
            foreach (TreeListNode node in GetNodeList()) node.ExpandedCore = true;
            _structureChanged = true;
            EndUpdate();
        }

        public void RefreshNode(TreeListNode node)
        {
            if (node != null && node.ViewNode != null && _view.IsHandleCreated)
            {
                Rectangle bounds = node.ViewNode.Bounds;
                _view.Invalidate(new Rectangle(0, bounds.Top, _view.ClientSize.Width, bounds.Height));
            }
        }

        public void BestFitColumns()
        {
            BestFitColumns(false);
        }

        public void BestFitColumns(bool applyAutoWidth)
        {
            using (Graphics g = CreateGraphics())
            {
                foreach (TreeListColumn column in _columns)
                {
                    int width = TextRenderer.MeasureText(g, column.GetCaption(), Font).Width + 10;
                    foreach (TreeListNode node in GetNodeList())
                    {
                        width = Math.Max(width, TextRenderer.MeasureText(g, GetDisplayText(node, column), Font).Width + 10 + (column.VisibleIndex == 0 ? (node.Level + 2) * TreeLevelWidth : 0));
                    }
                    column.Width = width;
                }
            }
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            var info = new TreeListHitInfo();
            Point viewPoint = _view.PointToClient(PointToScreen(point));
            if (_header.Visible && _header.Bounds.Contains(point))
            {
                info.HitInfoType = HitInfoType.Column;
                info.Column = _header.ColumnAt(point.X);
                return info;
            }
            if (!_view.ClientRectangle.Contains(viewPoint))
            {
                info.HitInfoType = HitInfoType.None;
                return info;
            }
            TreeViewHitTestInfo hit = _view.HitTest(viewPoint);
            var node = hit.Node != null ? hit.Node.Tag as TreeListNode : null;
            info.Node = node;
            info.Column = node != null ? _header.ColumnAt(point.X) : null;
            // No point is ever reported as ColumnEdge, RowIndicator, HScrollBar, VScrollBar or
            // ColumnPanel here. DevExpress reports those areas when a point falls on them.
            switch (hit.Location)
            {
                case TreeViewHitTestLocations.StateImage:
                    info.HitInfoType = OptionsView.ShowCheckBoxes ? HitInfoType.CheckBox : HitInfoType.StateImage;
                    break;
                case TreeViewHitTestLocations.PlusMinus:
                    info.HitInfoType = HitInfoType.Button;
                    break;
                case TreeViewHitTestLocations.Image:
                    info.HitInfoType = HitInfoType.SelectImage;
                    break;
                case TreeViewHitTestLocations.Label:
                case TreeViewHitTestLocations.RightOfLabel:
                    info.HitInfoType = HitInfoType.Cell;
                    break;
                case TreeViewHitTestLocations.Indent:
                    info.HitInfoType = HitInfoType.Row;
                    break;
                default:
                    info.HitInfoType = node != null ? HitInfoType.Row : HitInfoType.Empty;
                    break;
            }
            return info;
        }

        public CheckNodeEventArgs RaiseBeforeCheckNode(TreeListNode node, CheckState prevState, CheckState state)
        {
            var args = new CheckNodeEventArgs(node, prevState, state);
            BeforeCheckNode?.Invoke(this, args);
            return args;
        }

        public void RaiseAfterCheckNode(TreeListNode node)
        {
            AfterCheckNode?.Invoke(this, new NodeEventArgs(node));
        }

        internal void RaiseNodeChanged(TreeListNode node, NodeChangeTypeEnum changeType)
        {
            NodeChanged?.Invoke(this, new NodeChangedEventArgs(node, changeType));
        }

        internal bool RaiseBeforeExpand(TreeListNode node)
        {
            var args = new BeforeExpandEventArgs(node);
            BeforeExpand?.Invoke(this, args);
            return args.CanExpand;
        }

        internal void OnNodeVisualChanged(TreeListNode node)
        {
            if (_updateCount > 0) return;
            if (node.ViewNode != null && node.ViewNode.Checked != node.Checked)
            {
                _syncing = true;
                try
                {
                    node.ViewNode.Checked = node.Checked;
                }
                finally
                {
                    _syncing = false;
                }
            }
            RefreshNode(node);
        }

        internal object GetNodeValue(TreeListNode node, TreeListColumn column)
        {
            object row = GetDataRecordByNode(node);
            PropertyDescriptor property = _data.GetProperty(column.FieldName);
            return row != null && property != null ? property.GetValue(row) : null;
        }

        internal string GetDisplayText(TreeListNode node, TreeListColumn column)
        {
            object value = GetNodeValue(node, column);
            if (GetNodeDisplayValue != null)
            {
                var args = new GetNodeDisplayValueEventArgs(node, column, value);
                GetNodeDisplayValue(this, args);
                value = args.Value;
            }
            // A custom format provider with no format string formats the value itself, as string.Format(provider, "{0}", value) does.
            var custom = string.IsNullOrEmpty(column.Format.FormatString) && column.Format.Format != null ? column.Format.Format.GetFormat(typeof(ICustomFormatter)) as ICustomFormatter : null;
            if (custom != null && value != null && !(value is DBNull))
            {
                string text = custom.Format(null, value, column.Format.Format);
                return column.ColumnEdit != null ? column.ColumnEdit.RaiseCustomDisplayText(value, text) : text;
            }
            if (column.ColumnEdit != null) return column.ColumnEdit.GetDisplayText(value);
            return column.Format.GetDisplayText(value);
        }

        internal int GetStateImageIndex(TreeListNode node)
        {
            if (GetStateImage == null) return node.StateImageIndex;
            var args = new GetStateImageEventArgs(node, node.StateImageIndex);
            GetStateImage(this, args);
            return args.NodeImageIndex;
        }

        /// <summary>Puts the nodes into the TreeView: visible nodes in order, with their checks and expansion.</summary>
        private void SyncTree()
        {
            _structureChanged = false;
            _syncing = true;
            _view.BeginUpdate();
            try
            {
                _view.Nodes.Clear();
                AddViewNodes(_nodes, _view.Nodes);
                if (_focusedNode != null && _focusedNode.ViewNode != null) _view.SelectedNode = _focusedNode.ViewNode;
            }
            finally
            {
                _view.EndUpdate();
                _syncing = false;
            }
        }

        private void SyncChecks()
        {
            _syncing = true;
            try
            {
                foreach (TreeListNode node in GetNodeList())
                {
                    if (node.ViewNode != null && node.ViewNode.Checked != node.Checked) node.ViewNode.Checked = node.Checked;
                }
            }
            finally
            {
                _syncing = false;
            }
        }

        private void AddViewNodes(TreeListNodes nodes, TreeNodeCollection target)
        {
            foreach (TreeListNode node in nodes)
            {
                node.ViewNode = null;
                if (!node.Visible) continue;
                var viewNode = new TreeNode(node.Id.ToString()) { Tag = node, Checked = node.Checked };
                node.ViewNode = viewNode;
                target.Add(viewNode);
                AddViewNodes(node.Nodes, viewNode.Nodes);
                if (node.Expanded) viewNode.Expand();
            }
        }

        internal bool Syncing { get { return _syncing; } }

        internal TreeListView View { get { return _view; } }

        internal void RaiseCustomDrawColumnHeader(Graphics graphics, Rectangle bounds, TreeListColumn column, ref bool handled)
        {
            if (CustomDrawColumnHeader == null) return;
            var cache = new GraphicsCache(graphics);
            var info = new ColumnInfo(column) { Bounds = bounds, CaptionRect = bounds, Cache = cache };
            var args = new CustomDrawColumnHeaderEventArgs(cache, bounds, Appearance.HeaderPanel, column, info, new ColumnHeaderPainter());
            CustomDrawColumnHeader(this, args);
            handled = args.Handled;
        }

        internal void DrawNode(DrawTreeNodeEventArgs e)
        {
            var node = e.Node.Tag as TreeListNode;
            if (node == null)
            {
                e.DrawDefault = true;
                return;
            }
            var cache = new GraphicsCache(e.Graphics);
            bool selected = node.Selected || node.Focused;
            var rowAppearance = new AppearanceObject();
            rowAppearance.Assign(Appearance.Row);
            if (selected && (_view.Focused || !OptionsSelection.EnableAppearanceHideSelection))
            {
                rowAppearance.Assign(node.Focused && OptionsSelection.EnableAppearanceFocusedRow ? Appearance.FocusedRow : Appearance.SelectedRow);
            }
            else if (selected)
            {
                rowAppearance.Assign(Appearance.HideSelectionRow);
            }
            Rectangle row = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(0, _view.ClientSize.Width - e.Bounds.X), e.Bounds.Height);
            // Handled is not read after this handler runs, and the native TreeView still paints
            // the indent and tree lines. In DevExpress, Handled set to true suppresses the default
            // indent painting.
            if (CustomDrawNodeIndent != null)
            {
                var indent = new CustomDrawNodeIndentEventArgs(cache, new Rectangle(0, e.Bounds.Y, e.Bounds.X, e.Bounds.Height), rowAppearance, node);
                CustomDrawNodeIndent(this, indent);
            }
            // As with the indent, Handled is ignored, and the TreeView's own check box is drawn
            // whatever the handler does. DevExpress skips its default check box when the handler
            // sets Handled.
            if (CustomDrawNodeCheckBox != null && OptionsView.ShowCheckBoxes)
            {
                var checkBounds = new Rectangle(Math.Max(0, e.Bounds.X - 16), e.Bounds.Y, 16, e.Bounds.Height);
                var checkInfo = new CheckObjectInfoArgs { Bounds = checkBounds, Cache = cache, CheckState = node.CheckState };
                var checkArgs = new CustomDrawNodeCheckBoxEventArgs(cache, checkBounds, rowAppearance, node, checkInfo, new ObjectPainter());
                CustomDrawNodeCheckBox(this, checkArgs);
            }
            int x = e.Bounds.X;
            List<TreeListColumn> columns = _columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
            int left = 0;
            for (int i = 0; i < columns.Count; i++)
            {
                TreeListColumn column = columns[i];
                int right = left + column.Width;
                if (i == columns.Count - 1) right = Math.Max(right, _view.ClientSize.Width);
                int cellLeft = i == 0 ? x : left;
                var bounds = new Rectangle(cellLeft, e.Bounds.Y, Math.Max(0, right - cellLeft), e.Bounds.Height);
                var appearance = new AppearanceObject();
                appearance.Assign(rowAppearance);
                if (column.AppearanceCell.Options.UseForeColor) appearance.ForeColor = column.AppearanceCell.ForeColor;
                if (NodeCellStyle != null) NodeCellStyle(this, new GetCustomNodeCellStyleEventArgs(node, column, appearance));
                string text = GetDisplayText(node, column);
                var cellArgs = new CustomDrawNodeCellEventArgs(cache, bounds, appearance, node, column, text);
                if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, cellArgs);
                if (!cellArgs.Handled)
                {
                    Color back = appearance.BackColor.IsEmpty || appearance.BackColor.A == 0 ? _view.BackColor : appearance.BackColor;
                    using (var brush = new SolidBrush(back)) e.Graphics.FillRectangle(brush, bounds);
                    Color fore = appearance.ForeColor.IsEmpty ? (selected ? SystemColors.HighlightText : _view.ForeColor) : appearance.ForeColor;
                    if (selected && appearance.ForeColor.IsEmpty && appearance.BackColor.IsEmpty) fore = _view.ForeColor;
                    Font font = appearance.Options.UseFont && appearance.Font != null ? appearance.Font : _view.Font;
                    TextRenderer.DrawText(e.Graphics, cellArgs.CellText, font, new Rectangle(bounds.X + 2, bounds.Y, Math.Max(0, bounds.Width - 4), bounds.Height), fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                }
                left = right;
            }
            if (columns.Count == 0) e.DrawDefault = true;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (BackColor.A == 255) _view.BackColor = BackColor;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                var list = _data.List as IBindingList;
                if (list != null) list.ListChanged -= OnListChanged;
            }
            base.Dispose(disposing);
        }

        private class NodeData
        {
            public bool Expanded;
            public CheckState CheckState;
        }

        internal void ForwardMouseDown(MouseEventArgs e) { OnMouseDown(e); }
        internal void ForwardMouseUp(MouseEventArgs e) { OnMouseUp(e); }
        internal void ForwardMouseMove(MouseEventArgs e) { OnMouseMove(e); }
        internal void ForwardMouseWheel(MouseEventArgs e) { OnMouseWheel(e); }
        internal void ForwardMouseLeave(EventArgs e) { OnMouseLeave(e); }
        internal void ForwardClick(EventArgs e) { OnClick(e); }
        internal void ForwardDoubleClick(EventArgs e) { OnDoubleClick(e); }
        internal void ForwardKeyDown(KeyEventArgs e) { OnKeyDown(e); }
    }

    /// <summary>The TreeView that shows a tree list's nodes.</summary>
    internal class TreeListView : TreeView
    {
        private readonly TreeList _owner;

        public TreeListView(TreeList owner)
        {
            _owner = owner;
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            HideSelection = false;
            FullRowSelect = true;
            BorderStyle = System.Windows.Forms.BorderStyle.None;
        }

        private MouseEventArgs ToOwner(MouseEventArgs e)
        {
            Point p = _owner.PointToClient(PointToScreen(e.Location));
            return new MouseEventArgs(e.Button, e.Clicks, p.X, p.Y, e.Delta);
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            _owner.DrawNode(e);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (_owner.Syncing) return;
            var node = e.Node != null ? e.Node.Tag as TreeListNode : null;
            _owner.SetFocusedNode(node);
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (_owner.Syncing) return;
            var node = e.Node.Tag as TreeListNode;
            if (node == null) return;
            CheckState next = node.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
            var args = _owner.RaiseBeforeCheckNode(node, node.CheckState, next);
            e.Cancel = !args.CanCheck;
            if (!e.Cancel) node.PendingCheckState = args.State;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (_owner.Syncing) return;
            var node = e.Node.Tag as TreeListNode;
            if (node == null) return;
            CheckState state = node.PendingCheckState ?? (e.Node.Checked ? CheckState.Checked : CheckState.Unchecked);
            node.PendingCheckState = null;
            _owner.SetNodeCheckState(node, state, _owner.OptionsBehavior.AllowRecursiveNodeChecking);
            _owner.RaiseAfterCheckNode(node);
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (_owner.Syncing) return;
            var node = e.Node.Tag as TreeListNode;
            if (node != null) e.Cancel = !_owner.RaiseBeforeExpand(node);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            var node = e.Node.Tag as TreeListNode;
            if (node == null || _owner.Syncing) return;
            node.ExpandedCore = true;
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            var node = e.Node.Tag as TreeListNode;
            if (node == null || _owner.Syncing) return;
            node.ExpandedCore = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _owner.ForwardMouseDown(ToOwner(e));
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _owner.ForwardMouseUp(ToOwner(e));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            _owner.ForwardMouseMove(ToOwner(e));
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            _owner.ForwardMouseWheel(ToOwner(e));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _owner.ForwardMouseLeave(e);
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            _owner.ForwardClick(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            _owner.ForwardDoubleClick(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            _owner.ForwardKeyDown(e);
            if (!e.Handled) base.OnKeyDown(e);
        }
    }

    /// <summary>The column captions above a tree list's nodes.</summary>
    internal class TreeListHeader : Control
    {
        private readonly TreeList _owner;

        public TreeListHeader(TreeList owner)
        {
            _owner = owner;
            DoubleBuffered = true;
            Height = 22;
        }

        private List<TreeListColumn> VisibleColumns
        {
            get { return _owner.Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList(); }
        }

        public TreeListColumn ColumnAt(int x)
        {
            int left = 0;
            List<TreeListColumn> columns = VisibleColumns;
            for (int i = 0; i < columns.Count; i++)
            {
                int right = left + columns[i].Width;
                if (x >= left && (x < right || i == columns.Count - 1)) return columns[i];
                left = right;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int left = 0;
            List<TreeListColumn> columns = VisibleColumns;
            AppearanceObject appearance = _owner.Appearance.HeaderPanel;
            Font font = appearance.Options.UseFont && appearance.Font != null ? appearance.Font : Font;
            Color fore = appearance.Options.UseForeColor ? appearance.ForeColor : SystemColors.ControlText;
            for (int i = 0; i < columns.Count; i++)
            {
                int width = i == columns.Count - 1 ? Math.Max(columns[i].Width, Width - left) : columns[i].Width;
                var bounds = new Rectangle(left, 0, width, Height);
                bool handled = false;
                _owner.RaiseCustomDrawColumnHeader(e.Graphics, bounds, columns[i], ref handled);
                if (!handled)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
                    e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 1, 2, bounds.Right - 1, bounds.Bottom - 3);
                    TextRenderer.DrawText(e.Graphics, columns[i].GetCaption(), font, new Rectangle(bounds.X + 3, 0, Math.Max(0, bounds.Width - 6), Height), fore, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                }
                left += width;
            }
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            TreeListColumn column = ColumnAt(e.X);
            if (column == null || !column.OptionsColumn.AllowSort) return;
            SortOrder next = column.SortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            foreach (TreeListColumn other in _owner.Columns) other.SortOrderCore = SortOrder.None;
            column.SortOrder = next;
        }
    }

    /// <summary>Draws a column header as the header control does.</summary>
    internal class ColumnHeaderPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            var info = e as ColumnInfo;
            if (info == null || e.Graphics == null) return;
            e.Graphics.FillRectangle(SystemBrushes.Control, info.Bounds);
            TextRenderer.DrawText(e.Graphics, info.Caption, Control.DefaultFont, info.CaptionRect, SystemColors.ControlText, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }

    public class TreeListAppearanceCollection
    {
        public TreeListAppearanceCollection()
        {
            Row = new AppearanceObject();
            Empty = new AppearanceObject();
            HeaderPanel = new AppearanceObject();
            SelectedRow = new AppearanceObject();
            SelectedRow.BackColor = SystemColors.Highlight;
            SelectedRow.ForeColor = SystemColors.HighlightText;
            FocusedRow = new AppearanceObject();
            FocusedRow.BackColor = SystemColors.Highlight;
            FocusedRow.ForeColor = SystemColors.HighlightText;
            HideSelectionRow = new AppearanceObject();
            HideSelectionRow.BackColor = SystemColors.InactiveCaption;
            Row.PaintChanged += (s, e) => PaintChanged?.Invoke(this, e);
            Empty.PaintChanged += (s, e) => PaintChanged?.Invoke(this, e);
        }

        public event EventHandler PaintChanged;

        public AppearanceObject Row { get; private set; }
        public AppearanceObject Empty { get; private set; }
        public AppearanceObject HeaderPanel { get; private set; }
        public AppearanceObject SelectedRow { get; private set; }
        public AppearanceObject FocusedRow { get; private set; }
        public AppearanceObject HideSelectionRow { get; private set; }
    }

    public class TreeListOptionsBehavior
    {
        private readonly TreeList _owner;

        public TreeListOptionsBehavior(TreeList owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Editable, ReadOnly, EnableFiltering and AllowIncrementalSearch are stored only. This
        /// stub has no in-place cell editors, no filtering UI and no type-to-find. In DevExpress
        /// they enable cell editing, filtering and incremental search.
        /// </summary>
        public bool Editable { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowCopyToClipboard { get; set; } = true;
        public bool AutoPopulateColumns { get; set; } = true;
        public bool CopyToClipboardWithColumnHeaders { get; set; } = true;
        public bool PopulateServiceColumns { get; set; }
        public bool AllowRecursiveNodeChecking { get; set; }
        public bool AllowIndeterminateCheckState { get; set; }
        public bool AllowExpandOnDblClick { get; set; } = true;
        public DefaultBoolean AllowPixelScrolling { get; set; }
        public bool EnableFiltering { get; set; }
        public bool AllowIncrementalSearch { get; set; }
    }

    public class TreeListOptionsView
    {
        private readonly TreeList _owner;
        private bool _showCheckBoxes;
        private bool _showColumns = true;
        private bool _showRoot = true;
        private bool _showButtons = true;

        public TreeListOptionsView(TreeList owner)
        {
            _owner = owner;
        }

        public bool ShowCheckBoxes
        {
            get { return _showCheckBoxes; }
            set { _showCheckBoxes = value; _owner.LayoutChanged(); }
        }

        public bool ShowColumns
        {
            get { return _showColumns; }
            set { _showColumns = value; _owner.LayoutChanged(); }
        }

        public bool ShowRoot
        {
            get { return _showRoot; }
            set { _showRoot = value; _owner.LayoutChanged(); }
        }

        public bool ShowButtons
        {
            get { return _showButtons; }
            set { _showButtons = value; _owner.LayoutChanged(); }
        }

        /// <summary>
        /// ShowIndicator, ShowHorzLines, ShowVertLines and AutoWidth have no effect here. In
        /// DevExpress they show the row indicator column and the grid lines, and they stretch the
        /// columns to fit the control's width.
        /// </summary>
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool AutoWidth { get; set; } = true;
        public bool AllowGlyphSkinning { get; set; }
        public bool AllowHtmlDrawHeaders { get; set; }
        public DefaultBoolean ShowBandsMode { get; set; }
        public bool AutoScaleBands { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
    }

    public class TreeListOptionsSelection
    {
        private readonly TreeList _owner;

        public TreeListOptionsSelection(TreeList owner)
        {
            _owner = owner;
        }

        public bool MultiSelect { get; set; }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
        public bool EnableAppearanceFocusedRow { get; set; } = true;
        public bool EnableAppearanceHideSelection { get; set; } = true;
    }

    public class TreeListOptionsCustomization
    {
        /// <summary>
        /// None of these customization options is read, and the header here offers no column
        /// dragging or resizing at all. DevExpress lets the user move and resize columns and bands
        /// when they are set.
        /// </summary>
        public bool AllowBandMoving { get; set; } = true;
        public bool AllowBandResizing { get; set; } = true;
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool ShowBandsInCustomizationForm { get; set; } = true;
    }

    public class TreeListOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
        public bool ShowAllValuesInCheckedFilterPopup { get; set; } = true;
        public FilterMode FilterMode { get; set; }
    }

    public class TreeListOptionsLayout
    {
        public bool AddNewColumns { get; set; } = true;
    }

    public class TreeListOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
    }

    public class TreeListOptionsNavigation
    {
        public bool AutoMoveRowFocus { get; set; }
        public bool UseTabKey { get; set; }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; private set; }
    }

    public class CheckNodeEventArgs : NodeEventArgs
    {
        public CheckNodeEventArgs(TreeListNode node, CheckState prevState, CheckState state)
            : base(node)
        {
            PrevState = prevState;
            State = state;
            CanCheck = true;
        }

        public CheckState PrevState { get; private set; }
        public CheckState State { get; set; }
        public bool CanCheck { get; set; }
    }

    public class NodeChangedEventArgs : NodeEventArgs
    {
        public NodeChangedEventArgs(TreeListNode node, NodeChangeTypeEnum changeType)
            : base(node)
        {
            ChangeType = changeType;
        }

        public NodeChangeTypeEnum ChangeType { get; private set; }
    }

    public class BeforeExpandEventArgs : NodeEventArgs
    {
        public BeforeExpandEventArgs(TreeListNode node)
            : base(node)
        {
            CanExpand = true;
        }

        public bool CanExpand { get; set; }
    }

    public class CreateCustomNodeEventArgs : EventArgs
    {
        public CreateCustomNodeEventArgs(int nodeID, TreeListNodes owner, object tag)
        {
            NodeID = nodeID;
            Owner = owner;
            Tag = tag;
        }

        public int NodeID { get; private set; }
        public TreeListNodes Owner { get; private set; }
        public object Tag { get; private set; }
        public TreeListNode Node { get; set; }
    }

    public class FilterNodeEventArgs : NodeEventArgs
    {
        public FilterNodeEventArgs(TreeListNode node)
            : base(node)
        {
        }

        public bool Handled { get; set; }
    }

    public class CompareNodeValuesEventArgs : EventArgs
    {
        public CompareNodeValuesEventArgs(TreeListNode node1, TreeListNode node2, TreeListColumn column, object nodeValue1, object nodeValue2, SortOrder sortOrder)
        {
            Node1 = node1;
            Node2 = node2;
            Column = column;
            NodeValue1 = nodeValue1;
            NodeValue2 = nodeValue2;
            SortOrder = sortOrder;
        }

        public TreeListNode Node1 { get; private set; }
        public TreeListNode Node2 { get; private set; }
        public TreeListColumn Column { get; private set; }
        public object NodeValue1 { get; private set; }
        public object NodeValue2 { get; private set; }
        public SortOrder SortOrder { get; private set; }
        public int Result { get; set; }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node, int nodeImageIndex)
            : base(node)
        {
            NodeImageIndex = nodeImageIndex;
        }

        public int NodeImageIndex { get; set; }
    }

    public class GetNodeDisplayValueEventArgs : NodeEventArgs
    {
        public GetNodeDisplayValueEventArgs(TreeListNode node, TreeListColumn column, object value)
            : base(node)
        {
            Column = column;
            Value = value;
        }

        public TreeListColumn Column { get; private set; }
        public object Value { get; set; }
    }

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column, AppearanceObject appearance)
            : base(node)
        {
            Column = column;
            Appearance = appearance;
        }

        public TreeListColumn Column { get; private set; }
        public AppearanceObject Appearance { get; private set; }
    }

    public class CustomDrawEventArgs : EventArgs
    {
        public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance)
        {
            Cache = cache;
            Bounds = bounds;
            Appearance = appearance;
        }

        public GraphicsCache Cache { get; private set; }
        public Graphics Graphics { get { return Cache.Graphics; } }
        public Rectangle Bounds { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }

    public class CustomDrawNodeIndentEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeIndentEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
            : base(cache, bounds, appearance)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class CustomDrawNodeImagesEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeImagesEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node)
            : base(cache, bounds, appearance)
        {
            Node = node;
        }

        public TreeListNode Node { get; private set; }
    }

    public class CustomDrawNodeCheckBoxEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCheckBoxEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, ObjectInfoArgs objectArgs, ObjectPainter painter)
            : base(cache, bounds, appearance)
        {
            Node = node;
            ObjectArgs = objectArgs;
            Painter = painter;
        }

        public TreeListNode Node { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
        public ObjectPainter Painter { get; private set; }
    }

    public class CustomDrawNodeCellEventArgs : CustomDrawEventArgs
    {
        public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListNode node, TreeListColumn column, string cellText)
            : base(cache, bounds, appearance)
        {
            Node = node;
            Column = column;
            CellText = cellText;
        }

        public TreeListNode Node { get; private set; }
        public TreeListColumn Column { get; private set; }
        public string CellText { get; set; }
    }

    public class CustomDrawColumnHeaderEventArgs : CustomDrawEventArgs
    {
        public CustomDrawColumnHeaderEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, TreeListColumn column, ObjectInfoArgs objectArgs, ObjectPainter painter)
            : base(cache, bounds, appearance)
        {
            Column = column;
            ObjectArgs = objectArgs;
            Painter = painter;
        }

        public TreeListColumn Column { get; private set; }
        public ObjectInfoArgs ObjectArgs { get; private set; }
        public ObjectPainter Painter { get; private set; }
    }

    /// <summary>What lies under a point of a tree list.</summary>
    public class TreeListHitInfo
    {
        public HitInfoType HitInfoType { get; set; }
        public TreeListNode Node { get; set; }
        public TreeListColumn Column { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a tree list: its values, children, check state and expansion.</summary>
    public class TreeListNode
    {
        private readonly TreeListNodes _nodes;
        private CheckState _checkState;
        private bool _expanded;
        private bool _visible = true;
        private bool _selected;

        public TreeListNode(int id, TreeListNodes owner)
        {
            Id = id;
            Owner = owner;
            TreeList = owner != null ? owner.TreeList : null;
            _nodes = new TreeListNodes(TreeList, this);
            StateImageIndex = -1;
        }

        public int Id { get; internal set; }

        public TreeListNodes Owner { get; internal set; }

        public TreeList TreeList { get; internal set; }

        public TreeListNodes Nodes { get { return _nodes; } }

        public TreeListNode ParentNode { get { return Owner != null ? Owner.ParentNode : null; } }

        public int Level { get { return ParentNode == null ? 0 : ParentNode.Level + 1; } }

        /// <summary>
        /// The setter ignores its value, so HasChildren reports only whether child nodes exist. In
        /// DevExpress, setting it to true shows an expand button on a node without children, so
        /// children can be loaded on demand when it expands.
        /// </summary>
        public virtual bool HasChildren { get { return _nodes.Count > 0; } set { } }

        public object Tag { get; set; }

        public int StateImageIndex { get; set; }

        internal TreeNode ViewNode { get; set; }

        internal CheckState? PendingCheckState { get; set; }

        public bool Focused
        {
            get { return TreeList != null && TreeList.FocusedNode == this; }
            set
            {
                if (TreeList != null && value) TreeList.FocusedNode = this;
            }
        }

        public bool Selected
        {
            get { return _selected; }
            set
            {
                if (TreeList == null) return;
                if (value) TreeList.SelectNode(this);
                else TreeList.UnselectNode(this);
            }
        }

        internal bool SelectedCore
        {
            get { return _selected; }
            set { _selected = value; }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (TreeList != null)
                {
                    TreeList.OnStructureChanged();
                    TreeList.RaiseNodeChanged(this, NodeChangeTypeEnum.Visible);
                }
            }
        }

        public bool Expanded
        {
            get { return _expanded; }
            set
            {
                if (_expanded == value) return;
                if (value && TreeList != null && !TreeList.RaiseBeforeExpand(this)) return;
                _expanded = value;
                if (ViewNode != null)
                {
                    if (value) ViewNode.Expand();
                    else ViewNode.Collapse();
                }
                if (TreeList != null) TreeList.RaiseNodeChanged(this, NodeChangeTypeEnum.Expanded);
            }
        }

        internal bool ExpandedCore
        {
            get { return _expanded; }
            set { _expanded = value; }
        }

        public virtual CheckState CheckState
        {
            get { return _checkState; }
            set
            {
                if (_checkState == value) return;
                bool wasChecked = Checked;
                _checkState = value;
                if (TreeList != null)
                {
                    TreeList.OnNodeVisualChanged(this);
                    NodeChangeTypeEnum change = NodeChangeTypeEnum.CheckedState;
                    if (wasChecked != Checked) change |= NodeChangeTypeEnum.Checked;
                    TreeList.RaiseNodeChanged(this, change);
                }
            }
        }

        internal CheckState CheckStateCore
        {
            get { return _checkState; }
            set { _checkState = value; }
        }

        public bool Checked
        {
            get { return _checkState == CheckState.Checked; }
            set { CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
        }

        public void CheckAll()
        {
            Checked = true;
            foreach (TreeListNode node in _nodes) node.CheckAll();
        }

        public void UncheckAll()
        {
            Checked = false;
            foreach (TreeListNode node in _nodes) node.UncheckAll();
        }

        public void ExpandAll()
        {
            Expanded = true;
            foreach (TreeListNode node in _nodes) node.ExpandAll();
        }
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree list.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly List<TreeListNode> _items = new List<TreeListNode>();

        public TreeListNodes(TreeList treeList)
            : this(treeList, null)
        {
        }

        public TreeListNodes(TreeList treeList, TreeListNode parentNode)
        {
            TreeList = treeList;
            ParentNode = parentNode;
        }

        public TreeList TreeList { get; private set; }

        public TreeListNode ParentNode { get; private set; }

        public int Count { get { return _items.Count; } }

        public TreeListNode this[int index] { get { return _items[index]; } }

        public int IndexOf(TreeListNode node)
        {
            return _items.IndexOf(node);
        }

        internal void AddCore(TreeListNode node)
        {
            node.Owner = this;
            node.TreeList = TreeList;
            _items.Add(node);
        }

        internal void ClearCore()
        {
            _items.Clear();
        }

        internal void Sort(Comparison<TreeListNode> comparison)
        {
            var sorted = _items.Select((n, i) => new { n, i }).OrderBy(x => x.n, Comparer<TreeListNode>.Create(comparison)).ThenBy(x => x.i).Select(x => x.n).ToList();
            _items.Clear();
            _items.AddRange(sorted);
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            return _items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>Runs an operation on every node of a collection and their descendants.</summary>
    public static class NodesIterator
    {
        public static void DoLocalOperation(Action<TreeListNode> operation, TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                operation(node);
                DoLocalOperation(operation, node.Nodes);
            }
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>A column of a tree list.</summary>
    public class TreeListColumn : Component
    {
        private string _caption = string.Empty;
        private int _visibleIndex = -1;
        private bool _visible;
        private int _width = 75;
        private SortOrder _sortOrder;

        public TreeListColumn()
        {
            Format = new FormatInfo();
            AppearanceCell = new AppearanceObject();
            AppearanceHeader = new AppearanceObject();
            OptionsColumn = new TreeListOptionsColumn();
            OptionsFilter = new TreeListOptionsColumnFilter();
            FieldName = string.Empty;
        }

        public TreeList TreeList { get; internal set; }

        public string Name { get; set; }

        public string FieldName { get; set; }

        public virtual string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                Changed();
            }
        }

        public int VisibleIndex
        {
            get { return _visibleIndex; }
            set
            {
                _visibleIndex = value;
                _visible = value >= 0;
                Changed();
            }
        }

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value) return;
                _visible = value;
                if (value && _visibleIndex < 0) _visibleIndex = TreeList != null ? TreeList.Columns.Cast<TreeListColumn>().Count(c => c != this && c.Visible) : 0;
                if (!value) _visibleIndex = -1;
                Changed();
            }
        }

        public int Width
        {
            get { return _width; }
            set
            {
                _width = Math.Max(value, MinWidth);
                Changed();
            }
        }

        public int MinWidth { get; set; } = 20;

        public FormatInfo Format { get; private set; }

        public DevExpress.XtraEditors.Repository.RepositoryItem ColumnEdit { get; set; }

        public AppearanceObject AppearanceCell { get; private set; }

        public AppearanceObject AppearanceHeader { get; private set; }

        public TreeListOptionsColumn OptionsColumn { get; private set; }

        public TreeListOptionsColumnFilter OptionsFilter { get; private set; }

        public bool AllowIncrementalSearch { get { return OptionsColumn.AllowIncrementalSearch; } }

        public SortOrder SortOrder
        {
            get { return _sortOrder; }
            set
            {
                _sortOrder = value;
                // Re-sorting happens only through RefreshDataSource, which returns at once when no
                // data source is set. Unbound nodes therefore keep their order in this stub.
                // DevExpress sorts unbound nodes too.
                if (TreeList != null) TreeList.RefreshDataSource();
            }
        }

        internal SortOrder SortOrderCore
        {
            set { _sortOrder = value; }
        }

        /// <summary>
        /// Only one sort level exists here, so any sorted column reports 0. DevExpress numbers each
        /// sorted column by its place in a multi-column sort.
        /// </summary>
        public int SortIndex
        {
            get { return _sortOrder == SortOrder.None ? -1 : 0; }
            set { SortOrder = value < 0 ? SortOrder.None : (_sortOrder == SortOrder.None ? SortOrder.Ascending : _sortOrder); }
        }

        public DevExpress.XtraGrid.ColumnSortMode SortMode { get; set; }

        public string GetCaption()
        {
            return string.IsNullOrEmpty(Caption) ? FieldName : Caption;
        }

        public void BestFit()
        {
            if (TreeList != null) TreeList.BestFitColumns();
        }

        protected void Changed()
        {
            if (TreeList != null) TreeList.LayoutChanged();
        }
    }

    public class TreeListOptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool ReadOnly { get; set; }
        public bool AllowFocus { get; set; } = true;
        public bool AllowSort { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowMoveToCustomizationForm { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool FixedWidth { get; set; }
    }

    public class TreeListOptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
    }

    /// <summary>The columns of a tree list.</summary>
    public class TreeListColumnCollection : CollectionBase, IEnumerable<TreeListColumn>
    {
        private readonly TreeList _owner;

        public TreeListColumnCollection(TreeList owner)
        {
            _owner = owner;
        }

        public TreeList TreeList { get { return _owner; } }

        public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }

        public TreeListColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        public TreeListColumn ColumnByFieldName(string fieldName)
        {
            foreach (TreeListColumn column in List)
            {
                if (column.FieldName == fieldName) return column;
            }
            return null;
        }

        protected virtual TreeListColumn CreateColumn()
        {
            return new TreeListColumn();
        }

        public TreeListColumn Add()
        {
            TreeListColumn column = CreateColumn();
            Add(column);
            return column;
        }

        public void Add(TreeListColumn column)
        {
            if (!List.Contains(column)) List.Add(column);
        }

        public void AddRange(TreeListColumn[] columns)
        {
            foreach (TreeListColumn column in columns) Add(column);
        }

        public void Remove(TreeListColumn column)
        {
            if (List.Contains(column)) List.Remove(column);
        }

        public int IndexOf(TreeListColumn column)
        {
            return List.IndexOf(column);
        }

        IEnumerator<TreeListColumn> IEnumerable<TreeListColumn>.GetEnumerator()
        {
            foreach (TreeListColumn column in List) yield return column;
        }

        protected override void OnInsertComplete(int index, object value)
        {
            ((TreeListColumn)value).TreeList = _owner;
            if (_owner != null) _owner.LayoutChanged();
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            ((TreeListColumn)value).TreeList = null;
            if (_owner != null) _owner.LayoutChanged();
        }
    }
}

namespace DevExpress.XtraTreeList.Data
{
    /// <summary>The list behind a bound tree list and the properties of its records.</summary>
    public class TreeListData
    {
        private readonly TreeList _owner;
        private IList _list = new object[0];
        private PropertyDescriptorCollection _properties = new PropertyDescriptorCollection(new PropertyDescriptor[0]);

        public TreeListData(TreeList owner)
        {
            _owner = owner;
        }

        internal IList List { get { return _list; } }

        internal PropertyDescriptorCollection Properties { get { return _properties; } }

        internal void SetDataSource(object dataSource)
        {
            _list = dataSource == null ? new object[0] : (ListBindingHelper.GetList(dataSource) as IList ?? new object[0]);
            _properties = dataSource == null ? new PropertyDescriptorCollection(new PropertyDescriptor[0]) : _list is ITypedList ? ListBindingHelper.GetListItemProperties(_list) : TypeDescriptor.GetProperties(GetItemType(_list));
        }

        /// <summary>The record type the list declares (its typed indexer), so records of derived types share one set of properties.</summary>
        private static Type GetItemType(IList list)
        {
            var indexer = list.GetType().GetProperty("Item", new[] { typeof(int) });
            return indexer != null && indexer.PropertyType != typeof(object) ? indexer.PropertyType : ListBindingHelper.GetListItemType(list);
        }

        internal PropertyDescriptor GetProperty(string name)
        {
            return string.IsNullOrEmpty(name) ? null : _properties.Find(name, false);
        }

        public TreeListDataColumnInfo GetDataColumnInfo(string fieldName)
        {
            PropertyDescriptor property = GetProperty(fieldName);
            return property != null ? new TreeListDataColumnInfo(property) : null;
        }
    }

    public class TreeListDataColumnInfo
    {
        public TreeListDataColumnInfo(PropertyDescriptor descriptor)
        {
            Descriptor = descriptor;
        }

        public PropertyDescriptor Descriptor { get; private set; }

        public Type Type { get { return Descriptor.PropertyType; } }
    }
}

namespace DevExpress.XtraTreeList.ViewInfo
{
    /// <summary>The computed layout of a tree list: rows, columns and sizes the project's view info adjusts.</summary>
    public class TreeListViewInfo
    {
        public TreeListViewInfo(TreeList treeList)
        {
            TreeList = treeList;
            RC = new ResourceInfo();
            ViewRects = new TreeListViewRects();
            ColumnsInfo = new ColumnsInfo();
            RowsInfo = new RowsInfo();
        }

        public TreeList TreeList { get; private set; }

        public ResourceInfo RC { get; private set; }

        public TreeListViewRects ViewRects { get; private set; }

        public ColumnsInfo ColumnsInfo { get; private set; }

        public RowsInfo RowsInfo { get; private set; }

        protected int RootLevel { get { return 0; } }

        protected bool IsFixedIndent { get { return false; } }

        public virtual void CalcColumnsInfo()
        {
            ColumnsInfo.Columns.Clear();
            int left = 0;
            foreach (TreeListColumn column in TreeList.Columns.Cast<TreeListColumn>().Where(c => c.Visible).OrderBy(c => c.VisibleIndex))
            {
                var info = new ColumnInfo(column) { Bounds = new Rectangle(left, 0, column.Width, 22) };
                info.CaptionRect = info.Bounds;
                ColumnsInfo.Columns.Add(info);
                left += column.Width;
            }
        }

        public virtual TreeListHitTest GetHitTest(Point pt)
        {
            return new TreeListHitTest { HitInfo = TreeList.CalcHitInfo(pt) };
        }

        protected virtual void CalcRowIndentInfo(RowInfo ri)
        {
        }

        protected virtual Point GetDataBoundsLocation(TreeListNode node, int top)
        {
            return new Point((node.Level + 1) * RC.LevelWidth, top);
        }

        protected void UpdateIndicatorInfo(IndicatorObjectInfoArgs info, Rectangle bounds)
        {
            info.Bounds = bounds;
        }

        protected int GetRowIndicatorImageIndex(RowInfo ri)
        {
            return ri.Node != null && ri.Node.Focused ? 0 : -1;
        }

        protected bool IsAutoFilterRow(RowInfo ri)
        {
            return false;
        }

        protected int GetViewLevel(int level)
        {
            return level;
        }

        /// <summary>
        /// CalcSelectImage has an empty body, so it leaves the row's select image bounds untouched.
        /// In DevExpress the view info computes them.
        /// </summary>
        protected void CalcSelectImage(RowInfo ri)
        {
        }

        protected void CalcStateImage(RowInfo ri)
        {
            ri.StateImageIndex = ri.Node != null && TreeList != null ? TreeList.GetStateImageIndex(ri.Node) : -1;
        }

        protected Brush CalcTreeLineBrush(RowInfo ri)
        {
            return SystemBrushes.ControlDark;
        }

        protected void CalcRowIndentItems(RowInfo ri)
        {
            ri.IndentInfo.Levels = ri.Level + 1;
        }
    }

    /// <summary>Sizes of a tree list's glyphs.</summary>
    public class ResourceInfo
    {
        public Size CheckBoxSize { get; set; } = new Size(16, 16);
        public Size SelectImageSize { get; set; } = Size.Empty;
        public Size StateImageSize { get; set; } = Size.Empty;
        public Size PlusMinusButtonSize { get; set; } = new Size(9, 9);
        public int LevelWidth { get; set; } = 19;
    }

    public class TreeListViewRects
    {
        public int IndicatorWidth { get; set; } = 12;
    }

    public class ColumnsInfo
    {
        public List<ObjectInfoArgs> Columns { get; } = new List<ObjectInfoArgs>();
    }

    public class RowsInfo
    {
        public List<RowInfo> Rows { get; } = new List<RowInfo>();
    }

    /// <summary>A column header's parts.</summary>
    public class ColumnInfo : ObjectInfoArgs
    {
        public ColumnInfo(TreeListColumn column)
        {
            Column = column;
            Caption = column != null ? column.GetCaption() : string.Empty;
        }

        public TreeListColumn Column { get; private set; }
        public string Caption { get; set; }
        public Rectangle CaptionRect { get; set; }
    }

    public class IndicatorObjectInfoArgs : ObjectInfoArgs
    {
        public int ImageIndex { get; set; } = -1;
    }

    public class IndentInfo
    {
        public Rectangle Bounds { get; set; }
        public int LevelWidth { get; set; }
        public int Levels { get; set; }
        public Brush TreeLineBrush { get; set; }
    }

    /// <summary>A shown row's parts.</summary>
    public class RowInfo
    {
        public RowInfo(TreeListNode node)
        {
            Node = node;
            IndicatorInfo = new IndicatorObjectInfoArgs();
            IndentInfo = new IndentInfo();
        }

        public TreeListNode Node { get; private set; }
        public int Level { get { return Node != null ? Node.Level : 0; } }
        public Rectangle Bounds { get; set; }
        public IndicatorObjectInfoArgs IndicatorInfo { get; private set; }
        public IndentInfo IndentInfo { get; private set; }
        public bool TopMostIndicator { get; set; }
        public Rectangle ButtonBounds { get; set; }
        public Rectangle CheckBounds { get; set; }
        public Rectangle SelectImageBounds { get; set; }
        public Rectangle StateImageBounds { get; set; }
        public int StateImageIndex { get; set; } = -1;
    }

    public class TreeListHitTest
    {
        public TreeListHitInfo HitInfo { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Internal
{
    public static class TreeListFilterHelper
    {
        /// <summary>Whether a node has a visible child; in smart mode a visible descendant counts too.</summary>
        public static bool HasVisibleChildren(TreeListNode node, bool smart)
        {
            foreach (TreeListNode child in node.Nodes)
            {
                if (child.Visible) return true;
                if (smart && HasVisibleChildren(child, true)) return true;
            }
            return false;
        }
    }
}

namespace DevExpress.XtraTreeList.Localization
{
    internal static class NamespaceMarker
    {
    }
}
