/*
 * TreeList subclass that makes the base's node-check raise methods public, so outside code can
 * fire the before-check and after-check events itself and read the returned event arguments.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Garvanex.Controls.Grids.CustomTreeList
{
    [ToolboxItem(true)]
    public class GarvanexTreeList : TreeList
    {
        public void RaiseAfterCheckNode(TreeListNode node)
        {
            base.RaiseAfterCheckNode(node);
        }

        public new CheckNodeEventArgs RaiseBeforeCheckNode(TreeListNode node, CheckState prevState, CheckState state)
        {
            return base.RaiseBeforeCheckNode(node, prevState, state);
        }
    }
}
