/*
 * Shows migration objects in a read-only, single-select tree list with check boxes, and keeps each
 * node's check state in step with its grid item's IsSelected flag through a custom node class. The
 * constructor formats and hides columns and wires the tree events. Binding a view model hooks
 * Searching and Refreshed, so that searches match the visible columns' display text and a refresh
 * reapplies the node filter. A click on the header check box is passed to the view model's
 * migration context rather than applied to nodes one by one. Cell styling greys out rows that are
 * invalid or cannot be checked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Infrastructure.Bindings;
using Garvanex.Infrastructure.Extensions;
using Garvanex.Migration.Migrations;
using Garvanex.Views.Grids;
using DevExpress.Utils;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Data;
using DevExpress.XtraTreeList.Nodes;
using static Garvanex.Controls.UiGlobals;

namespace Garvanex.Migration.Views
{
    public partial class MigrationsListView : TreeListView
    {
        public MigrationsListView()
        {
            InitializeComponent();

            // Custom formatting hands each cell value to the formatter object, and the format
            // string is cleared so that only the formatter produces the shown text.
            _action.Format.FormatType = FormatType.Custom;
            _action.Format.Format = FormaterCollection.EnumDisplayNameFormatter;
            _action.Format.FormatString = null;

            _isImport.Format.FormatType = FormatType.Custom;
            _isImport.Format.Format = FormaterCollection.YesNoFormatter;
            _isImport.Format.FormatString = null;

            // These eight columns stay bound but hidden, so GetSearchDelegates, which only takes
            // visible columns, never searches them.
            _sourceId.Visible =
            _sourceRefs.Visible =
            _targetId.Visible =
            _targetRefs.Visible =
            _refreshCount.Visible =
            _isUserSelected.Visible =
            _isParentsOK.Visible =
            _isImport.Visible =
                false;

            _tree.GetNodeDisplayValue += _tree_GetNodeDisplayValue;

            _tree.SingleSelect()
                .Readonly()
                .CapitalizeColumnCaptions();
                
            _tree.StateImageList = ImageStore16.ImageCollection;
            _tree.GetStateImage += _tree_GetStateImage;

            // Every node is created as a TrackTreeListNode, which the style, header and search
            // code casts nodes back to.
            _tree.CreateCustomNode += _tree_CreateCustomNode;
            _tree.NodeCellStyle += _tree_NodeCellStyle;

            _tree.HeaderCheckboxClicked += _tree_HeaderCheckboxClicked;

            ViewModelBinding += TracksListView_ViewModelBinding;
            ViewModelUnbinding += TracksListView_ViewModelUnbinding;
        }

        private void _debug_Click(object sender, EventArgs e)
        {
            var node = _tree.FocusedNode as TrackTreeListNode;
            if ( node == null )
                return;

            var m = node.TableItem.Migration;

            var msg = string.Join("\r\n", m.Dependencies.Select(x => x.GetShortText()));

            DialogUtils.ShowMessageBox2(m.GetShortText(), m.GetShortText(), msg, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public GarvanexTreeList2 Tree
        {
            get { return _tree; }
        }

        void _tree_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            var node = e.Node as TrackTreeListNode;
            if ( node == null )
                return;

            if ( !node.CanCheck() )
            {
                e.CanCheck = false;
            }
        }

        void _tree_CreateCustomNode(object sender, CreateCustomNodeEventArgs e)
        {
            var node = new TrackTreeListNode(e.NodeID, e.Owner);
            e.Node = node;
        }

        void _tree_GetNodeDisplayValue(object sender, GetNodeDisplayValueEventArgs e)
        {
        }

        void _tree_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            // Nodes whose record is not a MigrationObjectGridItem, or whose ImageType is None,
            // keep the default state image.
            var record = _tree.GetDataRecordByNode(e.Node) as MigrationObjectGridItem;
            if ( record == null )
                return;

            if ( record.ImageType == ImageType.None )
                return;

            // Maps the record's image type to its position in the shared 16-pixel collection
            // assigned as StateImageList.
            e.NodeImageIndex = ImageStore16.IndexOf( record.ImageType );
        }

        void _tree_HeaderCheckboxClicked(object sender, GarvanexTreeList2.HeaderCheckboxEventArgs e)
        {
            // The first checkable node that is not indeterminate decides the toggle. If no node
            // qualifies, the state the event arrived with is kept.
            var first = _tree.GetNodeList().OfType<TrackTreeListNode>().FirstOrDefault( x => x.CanCheck() && x.CheckState != CheckState.Indeterminate );
            if (first != null)
                e.CheckState = first.CheckState;

            var vm = ViewModel as MigrationObjectsGridViewModel;
            if (vm == null)
                return;

            // The toggle inverts the current state. For example, if the first checkable node is
            // Checked, ClearAll runs; if it is Unchecked, SelectAll runs.
            if ( e.CheckState == CheckState.Unchecked )
                vm.MigrationContext.SelectAll();
            else
                vm.MigrationContext.ClearAll();

            // Marks the click as handled so the tree does not also apply its own header check
            // logic.
            e.Handled = true;
        }

        private void _tree_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            var node = e.Node as TrackTreeListNode;
            if ( node == null )
                return;

            // Invalid items are greyed whatever their check state.
            if (!node.TableItem.IsValid)
                e.Appearance.ForeColor = UiGlobals.DisabledTextColor;

            // A checked or checkable node keeps its colour. Only an unchecked node that cannot be
            // checked falls through to the grey text below.
            if ( node.Checked )
                return;
            if ( node.CanCheck() )
                return;

            e.Appearance.ForeColor = UiGlobals.DisabledTextColor;
        }

        private IEnumerable<Func<object, string>> GetSearchDelegates()
        {
            // Columns are taken in on-screen order, and only those that are visible and allow
            // incremental search. A column with no matching data column info is skipped.
            foreach (var c in _tree.Columns.Where(x => x.Visible && x.AllowIncrementalSearch).OrderBy(x => x.VisibleIndex))
            {
                var ci = _tree.Data.GetDataColumnInfo(c.FieldName);
                if (ci == null)
                    continue;

                var c1 = c;
                // Each delegate turns a record into text: the column's formatted display text when
                // it has a Format, otherwise the raw value's ToString through the Get extension.
                yield return o => c1.Format != null ? c1.Format.GetDisplayText(ci.Descriptor.GetValue(o)) : ci.Descriptor.GetValue(o).Get(x => x.ToString());
            }
        }

        private void TracksListView_ViewModelBinding(object sender, EventArgs e)
        {
            // The cast requires the bound view model to implement IGridViewModel. The unbinding
            // handler removes exactly the two handlers added here.
            var vm = (IGridViewModel)ViewModel;

            vm.Searching += vm_Searching;
            vm.Refreshed += vm_Refreshed;
        }

        void vm_Refreshed(object sender, EventArgs e)
        {
            // Reapplies the tree filter after the view model refreshes its data.
            _tree.FilterNodes();
        }

        private void TracksListView_ViewModelUnbinding(object sender, EventArgs e)
        {
            var vm = (IGridViewModel)ViewModel;

            vm.Searching -= vm_Searching;
            vm.Refreshed -= vm_Refreshed;
        }

        void vm_Searching(object sender, SearchingEventArgs e)
        {
            // Builds the search delegates again on each search, so they match the columns visible
            // at that moment.
            e.SearchDelegates = GetSearchDelegates().ToList();
        }

        private void _treeView_AfterCheckNode(object sender, NodeEventArgs e)
        {
            _tree.BeginUpdate();
            try
            {
                if ( e.Node.Checked )
                    CheckParents(e.Node);

                UpdateNodes(e.Node.Nodes.OfType<TrackTreeListNode>(), e.Node.Checked);
            }
            finally
            {
                _tree.EndUpdate();
            }
        }

        private void CheckParents(TreeListNode node)
        {
            while (node != null)
            {
                node.Checked = true;
                node = node.ParentNode;
            }
        }

        private void UpdateNodes(IEnumerable<TreeListNode> nodes, bool isChecked)
        {
            foreach (var node in nodes)
            {
                node.Checked = isChecked;
                UpdateNodes(node.Nodes, isChecked);
            }
        }

        /// <summary>
        /// Ties a tree node to its MigrationObjectGridItem. The node listens to the item's
        /// migration StateChanged event so that it can reread the check state.
        /// </summary>
        sealed class TrackTreeListNode : TreeListNode
        {
            private readonly MigrationObjectGridItem _tableItem;

            public TrackTreeListNode(int id, TreeListNodes owner)
                : base(id, owner)
            {
                // The data record is looked up while the node is being constructed and is assumed
                // to be a MigrationObjectGridItem; any other record type makes this cast throw.
                _tableItem = (MigrationObjectGridItem)owner.TreeList.GetDataRecordByNode(this);
                _tableItem.Migration.StateChanged += _tableItem_StateChanged;

                CheckState = _tableItem.IsSelected ? CheckState.Checked : CheckState.Unchecked;
            }

            public override CheckState CheckState
            {
                get { return base.CheckState; }
                set
                {
                    // Returning on an unchanged value ends the round trip if setting IsSelected
                    // leads back here through StateChanged.
                    if ( CheckState == value )
                        return;

                    // An indeterminate state is stored as Checked, so a node only ever holds
                    // Checked or Unchecked.
                    if (value == CheckState.Indeterminate)
                        value = CheckState.Checked;

                    base.CheckState = value;

                    // Any state other than Unchecked means selected. The item is written only when
                    // its IsSelected differs.
                    var select = CheckState != CheckState.Unchecked;

                    if ( _tableItem.IsSelected == select )
                        return;

                    // The tree is held in update mode while the item changes, so that any changes
                    // the item triggers are applied together.
                    TreeList.BeginUpdate();
                    _tableItem.IsSelected = select;
                    TreeList.EndUpdate();
                }
            }

            public MigrationObjectGridItem TableItem
            {
                get { return _tableItem; }
            }

            public bool CanCheck()
            {
                // Whether a node may be checked comes entirely from the item's IsSelectable flag.
                return _tableItem.IsSelectable;
            }

            void _tableItem_StateChanged(object sender, EventArgs e)
            {
                CheckState = _tableItem.IsSelected ? CheckState.Checked : CheckState.Unchecked;
            }
        }
    }
}
