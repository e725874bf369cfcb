/*
 * Wraps a read-only tree list with check boxes in a user control and keeps disabled items from
 * changing their check state. A click on a node's state image goes through the Click handler to
 * UpdateNode, which computes the next state and raises the before-check event. The before-check
 * handler vetoes disabled items, and the check-box draw handler greys their boxes out. The tree's
 * background follows the control's Appearance.BackColor, once at construction and again on every
 * PaintChanged.
 */
using System;
using System.Drawing;
using Garvanex.Controls.Grids.CustomTreeList;
using Garvanex.Controls.Helpers;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Controls.Controls
{
    public partial class GarvanexComponentTree : XtraUserControl
    {
        public GarvanexComponentTree()
        {
            // InitializeComponent must run first, because it creates the tree list that the
            // GarvanexTreeList property returns; without it every later line would meet null.
            InitializeComponent();
            Ui.ApplyUiStyle(GarvanexTreeList, Ui.ControlStyles.ComponentListTreeStyle);
            SetTreeListViewBackColor(Appearance.BackColor);
            GarvanexTreeList.BeforeCheckNode += _treeList_BeforeCheckNode;
            GarvanexTreeList.AfterCheckNode += _garvanexTreeListView_AfterCheckNode;
            GarvanexTreeList.CustomDrawNodeCheckBox += _garvanexTreeListView_CustomDrawNodeCheckBox;
            GarvanexTreeList.CustomDrawNodeCell += _garvanexTreeListView_CustomDrawNodeCell;

            GarvanexTreeList.Click += GarvanexTreeListView_Click;
            Appearance.PaintChanged += Appearance_PaintChanged;
        }

        private void Appearance_PaintChanged(object sender, EventArgs e)
        {
            SetTreeListViewBackColor(Appearance.BackColor);
        }



        public GarvanexTreeList GarvanexTreeList
        {
            get
            {
                return _garvanexTreeList;
            }
        }

        private void GarvanexTreeListView_Click(object sender, EventArgs e)
        {
            var garvanexTreeList = (TreeList)sender;
            TreeListHitInfo hitInfo =
                garvanexTreeList.CalcHitInfo(garvanexTreeList.PointToClient(MousePosition));
            // Only a hit on the node's state image leads to a state change. Data records are
            // expected to implement ITreeListItem.
            if ((hitInfo != null) && (hitInfo.HitInfoType == HitInfoType.StateImage))
            {
                ITreeListItem item = (ITreeListItem)GarvanexTreeList.GetDataRecordByNode(hitInfo.Node);
                if (item.IsEnabled)
                {
                    UpdateNode(hitInfo.Node);
                }
            }
        }

        private void UpdateNode(TreeListNode node)
        {
            // The proposed state goes to before-check subscribers, including
            // _treeList_BeforeCheckNode, which may clear CanCheck; whatever ends up in e.State is
            // what gets applied.
            CheckNodeEventArgs e = _garvanexTreeList.RaiseBeforeCheckNode(node, node.CheckState,
                GetNextCheckState(node.CheckState, _garvanexTreeList.OptionsBehavior.AllowIndeterminateCheckState));
            if (!e.CanCheck)
                return;

            _garvanexTreeList.SetNodeCheckState(node, e.State, _garvanexTreeList.OptionsBehavior.AllowRecursiveNodeChecking);

            _garvanexTreeList.RaiseAfterCheckNode(node);
        }

        /// <summary>
        /// Cycles Unchecked to Checked to Unchecked, or Unchecked to Indeterminate to Checked when
        /// the third state is allowed; any other value throws.
        /// </summary>
        private System.Windows.Forms.CheckState GetNextCheckState(System.Windows.Forms.CheckState checkState, bool allowInterediate)
        {
            switch (checkState)
            {
                case System.Windows.Forms.CheckState.Unchecked:
                    return allowInterediate ? System.Windows.Forms.CheckState.Indeterminate : System.Windows.Forms.CheckState.Checked;

                case System.Windows.Forms.CheckState.Checked:
                    return System.Windows.Forms.CheckState.Unchecked;

                case System.Windows.Forms.CheckState.Indeterminate:
                    return System.Windows.Forms.CheckState.Checked;

                default:
                    throw new ArgumentOutOfRangeException(nameof(checkState), checkState, null);
            }
        }

        /// <summary>
        /// Giving the control, its empty area and its rows the same color keeps a differing strip
        /// from showing around the nodes.
        /// </summary>
        private void SetTreeListViewBackColor(Color color)
        {
            GarvanexTreeList.BackColor = color;
            GarvanexTreeList.Appearance.Empty.BackColor = color;
            GarvanexTreeList.Appearance.Row.BackColor = color;
        }

        void _garvanexTreeListView_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            ITreeListItem dataRow = (ITreeListItem)GarvanexTreeList.GetDataRecordByNode(e.Node);
        }

        void _garvanexTreeListView_CustomDrawNodeCheckBox(object sender, CustomDrawNodeCheckBoxEventArgs e)
        {
            ITreeListItem dataRow = (ITreeListItem)GarvanexTreeList.GetDataRecordByNode(e.Node);
            if (!dataRow.IsEnabled)
            {
                e.ObjectArgs.State = ObjectState.Disabled;
            }
        }

        void _garvanexTreeListView_AfterCheckNode(object sender, NodeEventArgs e)
        {
        }

        void _treeList_BeforeCheckNode(object sender, CheckNodeEventArgs e)
        {
            ITreeListItem dataRow = (ITreeListItem)GarvanexTreeList.GetDataRecordByNode(e.Node);
            // Vetoes every check-state change of a disabled item that raises this event, including
            // those from UpdateNode.
            if (!dataRow.IsEnabled)
            {
                e.CanCheck = false;
            }
        }
    }
}
