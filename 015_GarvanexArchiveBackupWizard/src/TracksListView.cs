/*
 * Shows the flat rows of an item table as a TreeView and keeps the two in step. Binding hooks the
 * table's Refreshed event and, when Items is an IBindingList, its ListChanged event. Item changes
 * and refreshes rewrite node text and check marks in place, while any other list change, or a node
 * count that no longer matches the rows, rebuilds the tree. Checking a node pushes the value down
 * to its descendants, then recomputes each ancestor from its children, and writes IsSelected back
 * to the rows. The _filling flag is state shared by every writer, so the check handlers ignore
 * changes the view makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using static Garvanex.Controls.UiGlobals;
using Garvanex.Infrastructure.Utililities;

namespace Garvanex.ArchiveBackupWizard
{
    /// <summary>
    /// Shows the rows of an <see cref="ItemTable"/> as a tree (channel, track, stream, file),
    /// linked by Id and ParentId. The Show* switches choose the columns written beside each title;
    /// with ShowSelection each row has a check box that sets the row's IsSelected where the row
    /// allows it.
    /// </summary>
    public class TracksListView : GarvanexXtraView
    {
        private readonly TreeView _tree;
        /// <summary>
        /// True while the view itself writes text or check marks. BeforeCheck and AfterCheck then
        /// return at once instead of vetoing or cascading those changes.
        /// </summary>
        private bool _filling;

        public TracksListView()
        {
            _tree = new TreeView
            {
                Dock = DockStyle.Fill,
                BorderStyle = BorderStyle.None,
                HideSelection = false,
                Name = "_tree"
            };
            // BeforeCheck can veto a user's check; AfterCheck spreads an accepted one through the
            // tree.
            _tree.BeforeCheck += _tree_BeforeCheck;
            _tree.AfterCheck += _tree_AfterCheck;
            Controls.Add(_tree);

            ViewModelBinding += TracksListView_ViewModelBinding;
            ViewModelUnbinding += TracksListView_ViewModelUnbinding;
        }

        [DefaultValue(false)]
        public bool ShowHResult { get; set; }

        [DefaultValue(false)]
        public bool ShowProgress { get; set; }

        [DefaultValue(false)]
        public bool ShowSelection
        {
            // Unlike the other Show* switches, this one has no field of its own and changes the
            // tree at once. The others only take effect the next time UpdateNode runs.
            get { return _tree.CheckBoxes; }
            set { _tree.CheckBoxes = value; }
        }

        [DefaultValue(false)]
        public bool ShowServer { get; set; }

        [DefaultValue(false)]
        public bool ShowSize { get; set; }

        [DefaultValue(false)]
        public bool ShowStatus { get; set; }

        private ItemTable ItemTable
        {
            // Null when the bound view model is not an ItemTable; binding, unbinding and Fill then
            // treat the view as empty.
            get { return ViewModel as ItemTable; }
        }

        private void TracksListView_ViewModelBinding(object sender, EventArgs e)
        {
            var table = ItemTable;
            if (table == null)
                return;

            table.Refreshed += ItemTable_Refreshed;
            // A plain list raises no ListChanged, so only Refreshed keeps the tree current.
            var list = table.Items as IBindingList;
            if (list != null)
                list.ListChanged += Items_ListChanged;

            Fill();
        }

        private void TracksListView_ViewModelUnbinding(object sender, EventArgs e)
        {
            var table = ItemTable;
            if (table == null)
                return;

            table.Refreshed -= ItemTable_Refreshed;
            var list = table.Items as IBindingList;
            if (list != null)
                list.ListChanged -= Items_ListChanged;

            // Clearing the nodes also drops their Tag references to the old rows.
            _tree.Nodes.Clear();
        }

        private void ItemTable_Refreshed(object sender, EventArgs e)
        {
            UpdateNodes();
        }

        private void Items_ListChanged(object sender, ListChangedEventArgs e)
        {
            // ItemChanged keeps the same rows, so only text and checks are rewritten. Adds,
            // removes, moves and resets change the structure and rebuild.
            if (e.ListChangedType == ListChangedType.ItemChanged)
                UpdateNodes();
            else
                Fill();
        }

        /// <summary>
        /// Builds the tree again from the rows. A row whose parent is not in the table is a root.
        /// </summary>
        private void Fill()
        {
            var table = ItemTable;

            // Set before BeginUpdate and reset in finally, so an exception cannot leave later user
            // checks ignored.
            _filling = true;
            _tree.BeginUpdate();
            try
            {
                _tree.Nodes.Clear();
                if (table == null)
                    return;

                // Every row gets its node first, so a child can find a parent that comes later in
                // the list.
                var nodes = new Dictionary<object, TreeNode>();
                var items = table.Items.ToList();
                foreach (var item in items)
                    nodes[item.Id] = new TreeNode { Tag = item };

                foreach (var item in items)
                {
                    TreeNode parent;
                    var node = nodes[item.Id];
                    // A null ParentId, or one with no row, makes a root. For example, rows Id 1,
                    // Id 2 with ParentId 1 and Id 3 with ParentId 9 give roots 1 and 3, with 2
                    // under 1.
                    if (item.ParentId != null && nodes.TryGetValue(item.ParentId, out parent))
                        parent.Nodes.Add(node);
                    else
                        _tree.Nodes.Add(node);
                }

                // Runs while _filling is true, so the Checked assignments inside UpdateNode do not
                // cascade.
                foreach (var node in nodes.Values)
                    UpdateNode(node);

                _tree.ExpandAll();
            }
            finally
            {
                _tree.EndUpdate();
                _filling = false;
            }
        }

        private void UpdateNodes()
        {
            var table = ItemTable;
            if (table == null)
                return;

            // Rows added since the tree was built need a new tree.
            if (CountNodes(_tree.Nodes) != table.Items.Count)
            {
                Fill();
                return;
            }

            _filling = true;
            _tree.BeginUpdate();
            try
            {
                // Every node is rewritten, but UpdateNode assigns only values that differ, so
                // unchanged rows cause no redraw.
                foreach (var node in AllNodes(_tree.Nodes))
                    UpdateNode(node);
            }
            finally
            {
                _tree.EndUpdate();
                _filling = false;
            }
        }

        private static int CountNodes(TreeNodeCollection nodes)
        {
            // Counts every level, not just the roots, to compare with the flat row list.
            return AllNodes(nodes).Count();
        }

        private static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
        {
            // Depth-first and parent first: a node is yielded before any of its children.
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (var child in AllNodes(node.Nodes))
                    yield return child;
            }
        }

        private void UpdateNode(TreeNode node)
        {
            var item = (BaseTableItem)node.Tag;
            // The title always comes first, followed by any enabled fields in a fixed order:
            // server, size, progress, status, HResult.
            var parts = new List<string> { item.Title };

            // The server is written only on Track rows, even when ShowServer is on.
            if (ShowServer && item.Server != null && item.ItemType == ItemType.Track)
                parts.Add(item.Server);
            if (ShowSize && item.SelectedSize.HasValue)
                parts.Add(Conversion.FormatWith(item.SelectedSize.Value, FormaterCollection.BytesFormatter, null));
            // The format drops decimals; a progress of 42.6 shows as "43%".
            if (ShowProgress && item.Progress.HasValue)
                parts.Add(string.Format("{0:0}%", item.Progress.Value));
            if (ShowStatus && item.Status != null)
                parts.Add(Conversion.FormatWith(item.Status, FormaterCollection.EnumDisplayNameFormatter, null));
            if (ShowHResult && item.HResult.HasValue)
                parts.Add(Conversion.FormatWith(item.HResult.Value, FormaterCollection.HexFormatter, null));

            // Empty parts are dropped and the rest joined by four spaces, such as "Cam 1
            // srv-a".
            var text = string.Join("    ", parts.Where(x => !string.IsNullOrEmpty(x)));
            // Assigning only on change avoids a redraw and, for Checked, an extra round of check
            // events.
            if (node.Text != text)
                node.Text = text;
            if (node.Checked != item.IsSelected)
                node.Checked = item.IsSelected;
        }

        private void _tree_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            if (_filling || e.Node == null)
                return;

            var item = (BaseTableItem)e.Node.Tag;
            // A row that refuses checking cancels the user's click before the box changes.
            if (!item.CanCheck())
                e.Cancel = true;
        }

        /// <summary>
        /// A check goes down to the children and the row's parents follow: a parent is selected
        /// while any of its children is.
        /// </summary>
        private void _tree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (_filling || e.Node == null)
                return;

            // Set so that the Checked assignments below do not re-enter this handler, and
            // BeforeCheck does not consult CanCheck for the parents.
            _filling = true;
            try
            {
                SetChecked(e.Node, e.Node.Checked);

                // Walks upward one level at a time. Unchecking a track's last checked stream
                // unchecks the track, and the channel too if none of its other tracks stays
                // checked.
                for (var parent = e.Node.Parent; parent != null; parent = parent.Parent)
                {
                    var selected = parent.Nodes.Cast<TreeNode>().Any(x => x.Checked);
                    parent.Checked = selected;
                    ((BaseTableItem)parent.Tag).IsSelected = selected;
                }
            }
            finally
            {
                _filling = false;
            }

            // Runs after _filling is cleared and rereads every row, so text and marks match
            // whatever IsSelected the rows ended up holding.
            UpdateNodes();
        }

        private static void SetChecked(TreeNode node, bool value)
        {
            var item = (BaseTableItem)node.Tag;
            // A row that cannot be checked is forced off, and that false is what its whole subtree
            // receives.
            if (value && !item.CanCheck())
                value = false;

            node.Checked = value;
            item.IsSelected = value;

            foreach (TreeNode child in node.Nodes)
                SetChecked(child, value);
        }
    }
}
