/*
 * Shows audit event types as a checkable tree and keeps the checked leaves in step with the bound
 * view model's Events list. On binding, event infos are grouped into category and subcategory
 * records, sorted, and given to the tree as a flat list linked by Id and ParentId, optionally
 * under one root per event class. Checking or unchecking a leaf adds or removes its event type in
 * Events, while a Reset of Events rebuilds the check marks from the list. Unbinding detaches the
 * data source and the list handler. Event-type rows are ordered by their group's rank, then by
 * natural order of display name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CentralServer.Audit;
using Garvanex.Controls.Controls;
using Garvanex.Controls.UserControls;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Garvanex.Data.AuditRecords;
using Garvanex.Infrastructure.Utililities;
using Globals = Garvanex.Controls.UiGlobals;

namespace Garvanex.Shell.Views.DetailViews.Shared.Audit
{
    /// <summary>
    /// Control used to filter events
    /// </summary>
    public class AuditEventsFilterView : GarvanexXtraView
    {
        #region Comparers

        /// <summary>
        /// Comparer used to sort audit event types
        /// </summary>
        private class EventTypeComparer : IComparer<EventType>, System.Collections.IComparer
        {
            /// <summary>
            /// Defines the index of each group used for sorting
            /// </summary>
            private readonly IDictionary<EventInfo.EventGroup, int> _groupIndexes;

            /// <summary>
            /// Initializes a new instance of this class
            /// </summary>
            public EventTypeComparer()
            {
                // Groups are ranked by their first appearance in the display-name order of all
                // event types; Distinct keeps first occurrences. For example, sorted names whose
                // groups run B, A, B, C give ranks B=0, A=1, C=2.
                IEnumerable<EventInfo.EventGroup> groups = AuditEventHelpers.EventInfoMap.Values
                    .OrderBy(x => x.EventType.FormatWith(Globals.Formatters.EnumDisplayNameFormatter))
                    .Select(x => x.Group)
                    .Distinct();

                var index = 0;
                // The captured counter rises once per distinct group as ToDictionary walks the
                // sequence, so ranks run 0, 1, 2 in that order.
                _groupIndexes = groups.ToDictionary(x => x, x => index++);
            }

            /// <summary>
            /// Compares two objects
            /// </summary>
            public int Compare(object a, object b)
            {
                // This is a reference test. Two boxed event types with the same value are
                // different objects, so they pass on to the typed comparison, which returns 0 for
                // them.
                if (a == b)
                    return 0;
                // Null sorts before any event type.
                if (a == null)
                    return -1;
                if (b == null)
                    return 1;

                // Any non-null argument that is not an EventType makes this cast throw.
                return Compare((EventType)a, (EventType)b);
            }

            /// <summary>
            /// Compares the two event types a and b and returns a value indicating whether one is less than, equal to, or greater than the other.
            /// </summary>
            /// <param name="a">The first object to compare.</param>
            /// <param name="b">The second object to compare.</param>
            /// <returns>
            /// A negative integer if a is less than b, zero if a is equal to b, or a positive integer if a is greater than b.
            /// </returns>
            public int Compare(EventType a, EventType b)
            {
                if (a == b)
                    return 0;

                // Group rank decides first, so every member of an earlier-ranked group sorts
                // before every member of a later one, whatever their names.
                int compareResult = _groupIndexes[AuditEventHelpers.GetEventInfo(a).Group].CompareTo(_groupIndexes[AuditEventHelpers.GetEventInfo(b).Group]);
                if (compareResult != 0)
                    return compareResult;

                // Within one group, display names are compared naturally, so a name with 2 comes
                // before one with 10.
                return Garvanex.Controls.UiGlobals.Comparers.NaturalStringComparer.Compare(a.FormatWith(Globals.Formatters.EnumDisplayNameFormatter), b.FormatWith(Globals.Formatters.EnumDisplayNameFormatter));
            }
        }

        #endregion

        /// <summary>
        /// Built once per view. Its constructor reads AuditEventHelpers.EventInfoMap to fix the
        /// group ranks.
        /// </summary>
        private readonly EventTypeComparer _eventTypeComparer = new EventTypeComparer();
        /// <summary>
        /// Maps each event type to its leaf record. It is rebuilt on every bind and used by
        /// Events_ListChanged to find the node to check.
        /// </summary>
        private IDictionary<EventType, TreeListItem> _nodeMap;

        private System.ComponentModel.IContainer components;
        private Garvanex.Controls.UserControls.GarvanexViewHeaderControl _header;
        private Garvanex.Controls.UserControls.GarvanexViewFooterControl _footer;
        private Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel _flow;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _clear;
        private Garvanex.Controls.Controls.GarvanexSimpleButton _selectAll;
        /// <summary>
        /// The designer sets KeyFieldName to "Id" and ParentFieldName to "ParentId", so the tree
        /// builds its hierarchy from those TreeListItem properties, not from list order.
        /// </summary>
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2 _tree;
        private Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn _text;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _repositoryItemTextEdit;

        /// <summary>
        /// Initializes a new instance of this class
        /// </summary>
        public AuditEventsFilterView()
        {
            InitializeComponent();

            _tree.NodeChanged += GarvanexTreeList_NodeChanged;
            _tree.ShowCheckboxInHeader = true;

            // Bind events
            this.ViewModelBinding += FilterEventsPageView_ViewModelBinding;
            this.ViewModelUnbinding += FilterEventsPageView_ViewModelUnbinding;
            _tree.CompareNodeValues += _tree_CompareNodeValues;
            // In custom sort mode the tree raises CompareNodeValues for the text column, which is
            // handled by _tree_CompareNodeValues.
            _text.SortMode = ColumnSortMode.Custom;
        }

        /// <summary>
        /// Gets the event filter view model bound to this view
        /// </summary>
        private IEventFilterViewModel EventFilterViewModel
        {
            // This cast throws if the bound view model does not implement IEventFilterViewModel.
            get { return (IEventFilterViewModel)ViewModel; }
        }

        /// <summary>
        /// Handles the Click event of _clear control
        /// </summary>
        private void _clear_Click(object sender, EventArgs e)
        {
            // Every node is unchecked, including grouping nodes. Only leaves carrying an event
            // type change Events, through GarvanexTreeList_NodeChanged.
            List<TreeListNode> nodes = _tree.GetNodeList();
            foreach (TreeListNode node in nodes)
            {
                node.CheckState = CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Handles the Click event of _selectAll control
        /// </summary>
        private void _selectAll_Click(object sender, EventArgs e)
        {
            // This mirrors _clear_Click, checking every node so that each event-type leaf can be
            // added to Events.
            List<TreeListNode> nodes = _tree.GetNodeList();
            foreach (TreeListNode node in nodes)
            {
                node.CheckState = CheckState.Checked;
            }
        }

        /// <summary>
        /// Handles the CompareNodeValues event of _tree control
        /// </summary>
        private void _tree_CompareNodeValues(object sender, CompareNodeValuesEventArgs e)
        {
            // Each node's record is the TreeListItem built by CreateNodes or the class-root code
            // in the binding handler.
            var treeListItem1 = (TreeListItem)e.Node1.TreeList.GetDataRecordByNode(e.Node1);
            var treeListItem2 = (TreeListItem)e.Node2.TreeList.GetDataRecordByNode(e.Node2);
            // Two leaves use the group-then-name comparer. Any pair involving a category,
            // subcategory, class root or unnamed node falls back to comparing Text.
            if (treeListItem1.DataObject is EventType && treeListItem2.DataObject is EventType)
            {
                e.Result = _eventTypeComparer.Compare((EventType)treeListItem1.DataObject, (EventType)treeListItem2.DataObject);
                return;
            }

            e.Result = Garvanex.Controls.UiGlobals.Comparers.NaturalStringComparer.Compare(treeListItem1.Text, treeListItem2.Text);
        }

        /// <summary>
        /// Creates nodes based on the event info
        /// </summary>
        private IList<TreeListItem> CreateNodes(IEnumerable<EventInfo> eventInfos, ITreeListItem root, ref int nextId, IDictionary<EventType, TreeListItem> nodeMap)
        {
            // Keys are (category, null) for a category, (category, subcategory) for a subcategory,
            // and (null, null) for the unnamed bucket. Because a category key always has a
            // non-null category, the unnamed key cannot collide with it.
            var listItemLookup = new Dictionary<Tuple<string, string>, TreeListItem>();
            var listItems = new List<TreeListItem>();
            // A null root places the top-level records at the tree's root level.
            object rootId = root == null ? null : root.Id;

            foreach ( var eventInfo in eventInfos )
            {
                TreeListItem parent;
                // Add category.
                if (eventInfo.Category != null)
                {
                    var key = new Tuple<string, string>(eventInfo.Category, null);
                    if (!listItemLookup.TryGetValue(key, out parent))
                    {
                        // Ids come from the caller's shared counter, so they stay unique across
                        // several CreateNodes calls within one bind. The tree uses them as key
                        // values.
                        var categoryListItem = new TreeListItem((nextId++).ToString())
                            {
                                Text = eventInfo.Category,
                                ParentId = rootId,
                            };
                        listItems.Add(categoryListItem);
                        listItemLookup.Add(key, categoryListItem);
                        parent = categoryListItem;
                    }
                    // When Subcategory is null, parent stays the category record and the event
                    // type hangs directly under it.
                    object parentId = parent.Id;

                    // Add subcategory
                    if (eventInfo.Subcategory != null)
                    {
                        key = new Tuple<string, string>(eventInfo.Category, eventInfo.Subcategory);
                        if (!listItemLookup.TryGetValue(key, out parent))
                        {
                            var subcategoryListItem = new TreeListItem((nextId++).ToString())
                            {
                                Text = eventInfo.Subcategory,
                                ParentId = parentId,
                            };
                            listItems.Add(subcategoryListItem);
                            listItemLookup.Add(key, subcategoryListItem);
                            parent = subcategoryListItem;
                        }
                    }
                }
                else
                {
                    // Group all the EventTypes without any category under an unnamed node.
                    var key = new Tuple<string, string>(null, null);
                    if (!listItemLookup.TryGetValue(key, out parent))
                    {
                        // All uncategorized event types in this call share one record with null
                        // Text.
                        var simpleListItem = new TreeListItem((nextId++).ToString())
                        {
                            Text = null,
                            ParentId = rootId,
                        };
                        listItems.Add(simpleListItem);
                        listItemLookup.Add(key, simpleListItem);
                        parent = simpleListItem;
                    }
                }

                // Add event type
                var eventTypeItem = new TreeListItem((nextId++).ToString())
                    {
                        Text = eventInfo.EventType.FormatWith(Globals.Formatters.EnumDisplayNameFormatter),
                        ParentId = parent.Id,
                        DataObject = eventInfo.EventType
                    };
                listItems.Add(eventTypeItem);

                // Dictionary.Add throws ArgumentException if the same event type reaches this map
                // twice during one bind.
                nodeMap.Add(eventInfo.EventType, eventTypeItem);
            }

            var sortedItems = new List<TreeListItem>();
            // Grouping records, which have no DataObject, come first, ordered by Text with null
            // Text first. Event-type leaves follow in comparer order.
            sortedItems.AddRange(listItems.Where(x => x.DataObject == null).OrderBy(x => x.Text));
            sortedItems.AddRange(listItems.Where(x => x.DataObject != null).OrderBy(x => (EventType)x.DataObject, _eventTypeComparer));

            return sortedItems;
        }

        /// <summary>
        /// Event handled to intercept clicks on checkbox
        /// </summary>
        private void GarvanexTreeList_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // The handler reads the view model, so changes made while unbound are ignored.
            if (!IsBound)
                return;

            // We are only interested in checkstate changes!
            if (!e.ChangeType.HasFlag(NodeChangeTypeEnum.CheckedState))
                return;

            // Indeterminate states, shown on parents whose children are partly checked, carry no
            // choice of their own and are skipped.
            if (e.Node.CheckState != CheckState.Checked &&
                e.Node.CheckState != CheckState.Unchecked)
                return;

            var item = _tree.GetDataRecordByNode(e.Node) as TreeListItem;
            if (item == null)
                return;

            // Category, subcategory, class-root and unnamed records have no event type to add or
            // remove.
            if (item.DataObject == null)
                return;

            // A DataObject that is not an EventType yields 0.
            var eventType = item.DataObject as EventType? ?? 0;
            if (e.Node.CheckState == CheckState.Checked)
            {
                // The Contains checks keep Events free of duplicates and avoid removing types that
                // are absent.
                if (!EventFilterViewModel.Events.Contains(eventType))
                    EventFilterViewModel.Events.Add(eventType);

            }
            else if (e.Node.CheckState == CheckState.Unchecked)
            {
                if (EventFilterViewModel.Events.Contains(eventType))
                    EventFilterViewModel.Events.Remove(eventType);
            }
        }

        /// <summary>
        /// Raised when the list with events has changed so the users choice in the view also will change
        /// </summary>
        private void Events_ListChanged(object sender, ListChangedEventArgs e)
        {
            // Only Reset is mirrored into the tree. Single adds and removes, including those made
            // by GarvanexTreeList_NodeChanged, are ignored, so the two handlers do not feed each
            // other.
            if (e.ListChangedType != ListChangedType.Reset)
                return;

            // Uncheck all check box and check only the checked.
            var eventTypes = new HashSet<EventType>(EventFilterViewModel.Events);

            // First set all Unchecked.
            List<TreeListNode> nodes = _tree.GetNodeList();
            // Events was copied into a set above. Unchecking can reach
            // GarvanexTreeList_NodeChanged, which removes types from Events, and the copy keeps
            // the original choice intact.
            foreach (TreeListNode node in nodes)
            {
                node.CheckState = CheckState.Unchecked;
            }

            foreach (var eventType in eventTypes)
            {
                // Event types in Events with no leaf, for example types from classes not shown,
                // are skipped.
                if (_nodeMap.ContainsKey(eventType))
                {
                    var id = _nodeMap[eventType].Id;
                    TreeListNode node = _tree.FindNodeByKeyID(id);
                    // Checking goes through SetNodeCheckState with the tree's recursive option,
                    // which the designer sets to true, so parent check states follow the leaf.
                    _tree.SetNodeCheckState(node, CheckState.Checked, _tree.OptionsBehavior.AllowRecursiveNodeChecking);
                }
            }
        }

        /// <summary>
        /// Event handler to populate tree on viewmodel bind
        /// </summary>
        private void FilterEventsPageView_ViewModelBinding(object sender, EventArgs e)
        {
            // Ids restart at 0 on each bind because the whole data source is replaced.
            int nextId = 0;
            var listItems = new List<TreeListItem>();
            this._nodeMap = new Dictionary<EventType, TreeListItem>();

            // Without classes, all chosen classes feed a single CreateNodes call, so categories
            // from different classes merge under shared records.
            if (!EventFilterViewModel.ShowClasses)
            {
                // Create nodes based on bit/group/event
                IEnumerable<EventInfo> eventInfos = GetEventTypes(EventFilterViewModel.Classes);
                listItems.AddRange(this.CreateNodes(eventInfos, null, ref nextId, this._nodeMap));
            }
            else
            {
                foreach (var eventClass in EventFilterViewModel.Classes)
                {
                    TreeListItem listItem = null;

                    // Class 0 gets no root record. Its categories sit at the tree's top level.
                    if (eventClass != 0)
                    {
                        // Add an artificial root element for each categorized event class
                        listItem = new TreeListItem((nextId++).ToString())
                        {
                            Text = GetClassDescription(eventClass),
                        };
                    }

                    // Create nodes based on bit/group/event
                    IEnumerable<EventInfo> eventInfos = GetEventTypes(new List<EventClass> { eventClass });
                    // Class roots consume an id even when they are dropped, so ids can have gaps
                    // but remain unique.
                    var nodes = this.CreateNodes(eventInfos, listItem, ref nextId, this._nodeMap);
                    // A class with no event infos adds neither its root nor any records.
                    if (nodes.Count > 0)
                    {
                        if (listItem != null)
                            listItems.Add(listItem);

                        listItems.AddRange(nodes);
                    }
                }
            }

            // The data source must be set before the Reset replay below, or FindNodeByKeyID would
            // find no nodes to check.
            _tree.DataSource = listItems;

            // Initalize TreeNode according to EventFilterViewModel.
            EventFilterViewModel.Events.ListChanged += Events_ListChanged;
            // A synthetic Reset applies the view model's current Events to the freshly built tree.
            Events_ListChanged(EventFilterViewModel.Events, new ListChangedEventArgs(ListChangedType.Reset, -1));
            // Expanding comes last, after the nodes and their check states exist.
            _tree.ExpandAll();
        }

        /// <summary>
        /// Event handler that unconstructs the tree on viewmodel unbind
        /// </summary>
        private void FilterEventsPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            // The handler is detached here so the old list's changes no longer reach this view's
            // tree.
            _tree.DataSource = null;
            EventFilterViewModel.Events.ListChanged -= Events_ListChanged;
        }

        /// <summary>
        /// Gets the description of the specified event class.
        /// </summary>
        /// <param name="eventClass">Event Class</param>
        /// <returns>Description</returns>
        private string GetClassDescription(EventClass eventClass)
        {
            // Three classes have localized descriptions. Any other class shows its enum display
            // name.
            switch (eventClass)
            {
                case EventClass.None: return Properties.Resources.AuditEventsFilterView_GetClassDescription_Uncategorized_events;
                case EventClass.ServerEvents: return Properties.Resources.AuditEventsFilterView_GetClassDescription_Server_events;
                case EventClass.User: return Properties.Resources.AuditEventsFilterView_GetClassDescription_User_events;
                default: return eventClass.FormatWith(Globals.Formatters.EnumDisplayNameFormatter);
            }
        }

        /// <summary>
        /// Gets event infos based on their event class
        /// </summary>
        private IEnumerable<EventInfo> GetEventTypes(ICollection<EventClass> eventClasses)
        {
            // This is a lazy iterator that rescans EventInfoMap each time it is enumerated.
            // CreateNodes walks it once.
            foreach (var eventInfo in AuditEventHelpers.EventInfoMap.Values)
            {
                // Omit none events.
                if (eventInfo.EventType == EventType.None)
                    continue;

                // Only infos whose class is in the given collection are kept. An empty collection
                // yields nothing.
                if (!eventClasses.Contains(eventInfo.EventClass))
                    continue;

                yield return eventInfo;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds designer-created components and is disposed only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._header = new Garvanex.Controls.UserControls.GarvanexViewHeaderControl();
            this._footer = new Garvanex.Controls.UserControls.GarvanexViewFooterControl();
            this._flow = new Garvanex.Controls.Layouts.GarvanexFlowLayoutPanel();
            this._selectAll = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._clear = new Garvanex.Controls.Controls.GarvanexSimpleButton();
            this._tree = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeList2();
            this._text = new Garvanex.Controls.Grids.CustomTreeList.GarvanexTreeListColumn();
            this._repositoryItemTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this._footer.Panel.SuspendLayout();
            this._footer.SuspendLayout();
            this._flow.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tree)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).BeginInit();
            this.SuspendLayout();
            // 
            // _header
            // 
            this._header.AutoSize = true;
            this._header.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            // 
            // 
            // 
            this._header.ControlPanel.AutoSize = true;
            this._header.ControlPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._header.ControlPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._header.ControlPanel.Location = new System.Drawing.Point(0, 0);
            this._header.ControlPanel.Margin = new System.Windows.Forms.Padding(0);
            this._header.ControlPanel.MinimumSize = new System.Drawing.Size(10, 0);
            this._header.ControlPanel.Name = "Panel";
            this._header.ControlPanel.Size = new System.Drawing.Size(10, 30);
            this._header.ControlPanel.TabIndex = 17;
            this._header.Dock = System.Windows.Forms.DockStyle.Top;
            this._header.HeaderMode = Garvanex.Controls.UserControls.GarvanexViewHeaderControl.ViewHeaderControlMode.SubHeader;
            this._header.IsFormHeader = false;
            this._header.Location = new System.Drawing.Point(0, 0);
            this._header.Margin = new System.Windows.Forms.Padding(0);
            this._header.Name = "_header";
            this._header.Size = new System.Drawing.Size(797, 51);
            this._header.TabIndex = 0;
            this._header.Text = "Events";
            // 
            // _footer
            // 
            this._footer.AutoSize = true;
            this._footer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._footer.Location = new System.Drawing.Point(0, 391);
            this._footer.Name = "_footer";
            // 
            // 
            // 
            this._footer.Panel.AutoSize = true;
            this._footer.Panel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._footer.Panel.BackColor = System.Drawing.Color.Transparent;
            this._footer.Panel.Controls.Add(this._flow);
            this._footer.Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._footer.Panel.Location = new System.Drawing.Point(0, 1);
            this._footer.Panel.Margin = new System.Windows.Forms.Padding(0);
            this._footer.Panel.Name = "Panel";
            this._footer.Panel.Size = new System.Drawing.Size(797, 50);
            this._footer.Panel.TabIndex = 1;
            this._footer.Size = new System.Drawing.Size(797, 51);
            this._footer.TabIndex = 1;
            this._footer.Visible = false;
            // 
            // _flow
            // 
            this._flow.AutoSize = true;
            this._flow.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this._flow.Controls.Add(this._selectAll);
            this._flow.Controls.Add(this._clear);
            this._flow.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.FooterPanel;
            this._flow.Dock = System.Windows.Forms.DockStyle.Fill;
            this._flow.Location = new System.Drawing.Point(0, 0);
            this._flow.Name = "_flow";
            this._flow.Padding = new System.Windows.Forms.Padding(10, 5, 10, 5);
            this._flow.Size = new System.Drawing.Size(797, 50);
            this._flow.TabIndex = 0;
            // 
            // _selectAll
            // 
            this._selectAll.AutoSize = true;
            this._selectAll.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._selectAll.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SecondaryButton;
            this._selectAll.Location = new System.Drawing.Point(15, 10);
            this._selectAll.Margin = new System.Windows.Forms.Padding(5);
            this._selectAll.MinimumSize = new System.Drawing.Size(100, 30);
            this._selectAll.Name = "_selectAll";
            this._selectAll.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._selectAll.Size = new System.Drawing.Size(100, 30);
            this._selectAll.TabIndex = 1;
            this._selectAll.Text = "Select all";
            this._selectAll.Click += new System.EventHandler(this._selectAll_Click);
            // 
            // _clear
            // 
            this._clear.AutoSize = true;
            this._clear.GarvanexControlProperties.ControlStyle = Garvanex.Controls.Helpers.ControlStyleKind.Button;
            this._clear.GarvanexControlProperties.UiStyleConrtollerStyle = Garvanex.Controls.Helpers.StyleControllers.Style.SecondaryButton;
            this._clear.Location = new System.Drawing.Point(125, 10);
            this._clear.Margin = new System.Windows.Forms.Padding(5);
            this._clear.MinimumSize = new System.Drawing.Size(100, 30);
            this._clear.Name = "_clear";
            this._clear.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this._clear.Size = new System.Drawing.Size(100, 30);
            this._clear.TabIndex = 0;
            this._clear.Text = "Clear all";
            this._clear.Click += new System.EventHandler(this._clear_Click);
            // 
            // _tree
            // 
            this._tree.Appearance.Empty.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Empty.Options.UseBackColor = true;
            this._tree.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.Appearance.FocusedRow.Options.UseBackColor = true;
            this._tree.Appearance.HeaderPanel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this._tree.Appearance.HeaderPanel.ForeColor = System.Drawing.Color.Gray;
            this._tree.Appearance.HeaderPanel.Options.UseFont = true;
            this._tree.Appearance.HeaderPanel.Options.UseForeColor = true;
            this._tree.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this._tree.Appearance.Row.BackColor = System.Drawing.Color.Transparent;
            this._tree.Appearance.Row.Font = new System.Drawing.Font("Segoe UI", 10.5F);
            this._tree.Appearance.Row.Options.UseBackColor = true;
            this._tree.Appearance.Row.Options.UseFont = true;
            this._tree.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(236)))), ((int)(((byte)(215)))));
            this._tree.Appearance.SelectedRow.Options.UseBackColor = true;
            this._tree.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this._tree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this._text});
            this._tree.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tree.HotTrackBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(253)))), ((int)(((byte)(251)))));
            this._tree.IsHotTrackEnabled = true;
            this._tree.KeyFieldName = "Id";
            this._tree.Location = new System.Drawing.Point(0, 51);
            this._tree.Margin = new System.Windows.Forms.Padding(0);
            this._tree.Name = "_tree";
            this._tree.OptionsBehavior.AllowCopyToClipboard = false;
            this._tree.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this._tree.OptionsBehavior.AutoPopulateColumns = false;
            this._tree.OptionsBehavior.CopyToClipboardWithColumnHeaders = false;
            this._tree.OptionsBehavior.Editable = false;
            this._tree.OptionsBehavior.PopulateServiceColumns = true;
            this._tree.OptionsBehavior.ReadOnly = true;
            this._tree.OptionsCustomization.AllowBandMoving = false;
            this._tree.OptionsCustomization.AllowColumnMoving = false;
            this._tree.OptionsCustomization.AllowQuickHideColumns = false;
            this._tree.OptionsCustomization.ShowBandsInCustomizationForm = false;
            this._tree.OptionsFilter.AllowFilterEditor = false;
            this._tree.OptionsFilter.ShowAllValuesInCheckedFilterPopup = false;
            this._tree.OptionsLayout.AddNewColumns = false;
            this._tree.OptionsMenu.EnableColumnMenu = false;
            this._tree.OptionsMenu.EnableFooterMenu = false;
            this._tree.OptionsMenu.ShowAutoFilterRowItem = false;
            this._tree.OptionsNavigation.AutoMoveRowFocus = true;
            this._tree.OptionsNavigation.UseTabKey = true;
            this._tree.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._tree.OptionsView.AllowGlyphSkinning = true;
            this._tree.OptionsView.AllowHtmlDrawHeaders = true;
            this._tree.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.None;
            this._tree.OptionsView.ShowBandsMode = DevExpress.Utils.DefaultBoolean.False;
            this._tree.OptionsView.ShowCheckBoxes = true;
            this._tree.OptionsView.ShowFilterPanelMode = DevExpress.XtraTreeList.ShowFilterPanelMode.Never;
            this._tree.OptionsView.ShowHorzLines = false;
            this._tree.OptionsView.ShowIndicator = false;
            this._tree.OptionsView.ShowVertLines = false;
            this._tree.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this._tree.ParentFieldName = "ParentId";
            this._tree.PreviewFieldName = "Preview";
            this._tree.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this._repositoryItemTextEdit});
            this._tree.RowHeight = 32;
            this._tree.ShowCheckboxInHeader = true;
            this._tree.Size = new System.Drawing.Size(797, 340);
            this._tree.TabIndex = 2;
            // 
            // _text
            // 
            this._text.AppearanceHeader.Options.UseTextOptions = true;
            this._text.AppearanceHeader.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this._text.Caption = "EVENT";
            this._text.ColumnEdit = this._repositoryItemTextEdit;
            this._text.FieldName = "Text";
            this._text.MinWidth = 32;
            this._text.Name = "_text";
            this._text.Visible = true;
            this._text.VisibleIndex = 0;
            this._text.Width = 91;
            // 
            // _repositoryItemTextEdit
            // 
            this._repositoryItemTextEdit.AutoHeight = false;
            this._repositoryItemTextEdit.Name = "_repositoryItemTextEdit";
            // 
            // AuditEventsFilterView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this._tree);
            this.Controls.Add(this._footer);
            this.Controls.Add(this._header);
            this.Name = "AuditEventsFilterView";
            this.Size = new System.Drawing.Size(797, 442);
            this._footer.Panel.ResumeLayout(false);
            this._footer.Panel.PerformLayout();
            this._footer.ResumeLayout(false);
            this._footer.PerformLayout();
            this._flow.ResumeLayout(false);
            this._flow.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._tree)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._repositoryItemTextEdit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
