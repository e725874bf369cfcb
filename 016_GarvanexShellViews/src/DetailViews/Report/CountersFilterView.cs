/*
 * Shows the report's counters as a checkable tree and keeps each node's check mark in step with
 * the matching Counter's IsSelected value. Binding a view model sets the tree's data source to the
 * parent report view model's Counters, and each new node takes its check state from IsSelected.
 * Later check changes write back to IsSelected and then call the report's UpdateState. Unbinding
 * clears the data source.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.CustomTreeList;

namespace Garvanex.Shell.Views.DetailViews.Report
{
    public partial class CountersFilterView : GarvanexXtraView
    {
        public CountersFilterView()
        {
            InitializeComponent();

            _tree.NodeChanged += GarvanexTreeList_NodeChanged;
            _tree.ShowCheckboxInHeader = true;
            _tree.NodeCreated += _tree_NodeCreated;

            ViewModelBinding += FilterEventsPageView_ViewModelBinding;
            ViewModelUnbinding += FilterEventsPageView_ViewModelUnbinding;

            // Makes the Name column the first sort key, so counters are listed by name.
            _text.SortIndex = 0;
        }


        /// <summary>
        /// Copies the stored selection onto each new node, so a rebound tree shows the earlier
        /// choices; every data record is cast to Counter.
        /// </summary>
        private void _tree_NodeCreated(object sender, GarvanexTreeList2.NodeCreatedEventArgs e)
        {
            Counter counter = (Counter)e.Node.TreeList.GetDataRecordByNode(e.Node); 
            e.Node.Checked = counter.IsSelected;
        }


        private void _clear_Click(object sender, EventArgs e)
        {
            // GetNodeList walks nested nodes as well as root nodes, so children are reset too.
            var nodes = _tree.GetNodeList();
            foreach (TreeListNode i_node in nodes)
            {
                i_node.CheckState = CheckState.Unchecked;
            }
        }


        private void _selectAll_Click(object sender, EventArgs e)
        {
            var nodes = _tree.GetNodeList();
            foreach (TreeListNode i_node in nodes)
            {
                i_node.CheckState = CheckState.Checked;
            }
        }


        private void GarvanexTreeList_NodeChanged(object sender, NodeChangedEventArgs e)
        {
            // Ignores changes while unbound, because the report view model is reached through
            // ViewModel below.
            if (!IsBound) return;

            if (!e.ChangeType.HasFlag(NodeChangeTypeEnum.Checked)) return;

            Counter counter = (Counter)e.Node.TreeList.GetDataRecordByNode(e.Node); 
            counter.IsSelected = e.Node.Checked;

            ReportViewModel reportVm = (ReportViewModel)((GarvanexPageViewModel)ViewModel).ParentViewModel;
            reportVm.UpdateState();
        }

        private void FilterEventsPageView_ViewModelBinding(object sender, EventArgs e)
        {
            ReportViewModel pageVm = (ReportViewModel)((GarvanexPageViewModel)ViewModel).ParentViewModel;

            _tree.DataSource = pageVm.Counters;
        }

        private void FilterEventsPageView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _tree.DataSource = null;
        }
    }
}
