/*
 * Shows OPC item nodes in a tree inside a dialog and lets the user pick one. Children are loaded
 * lazily from the view model. On binding, the tree is filled from the view model's OpcItemTable,
 * and the footer OK and Cancel buttons are bound to the view model's commands. Unbinding clears
 * both data sources. The tree builds an OpcTreeListNode for each row. That node carries its
 * OpcTableItem, reports whether it has children from the server flags, and records whether its
 * children were already requested. Expanding a node triggers the request, and double-clicking runs
 * OK.
 */
using System;
using System.Windows.Forms;
using Garvanex.Controls.Controls;
using Garvanex.Controls.Grids.Heplers;
using Garvanex.Infrastructure.Bindings;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;


namespace Garvanex.Shell.Views.DetailViews.Shared.Opc
{
    public partial class OpcClientEventVariableSelectorView 
        : GarvanexXtraView, IDialogView
    {
        private readonly TreeListHandler _treeListhandler;

        

        public OpcClientEventVariableSelectorView()
        {
            InitializeComponent();

            _treeListhandler = new TreeListHandler(_tree);
            ViewModelBinding += OpcClientEventVariableSelectorView_ViewModelBinding;
            ViewModelUnbinding += OpcClientEventVariableSelectorView_ViewModelUnbinding;
            _tree.BeforeExpand += _tree_BeforeExpand;
            // Every node must be an OpcTreeListNode, because BeforeExpand casts e.Node to that
            // type.
            _tree.CreateCustomNode += _tree_CreateCustomNode;
            _tree.DoubleClick += _tree_DoubleClick;
        }

        public IDialogViewModel DialogViewModel
        {
            get { return ViewModel as IDialogViewModel; }
        }

        public IButtonControl AcceptButton
        {
            get { return _footer.OkButton; }
        }

        public IButtonControl CancelButton
        {
            get { return _footer.CancelButton; }
        }
        /// <summary>
        /// Calls GetChildNodes only on a node's first expansion: expand, collapse, expand again
        /// gives one call, because DataRequested is set before the request.
        /// </summary>
        private void _tree_BeforeExpand(object sender, BeforeExpandEventArgs e)
        {
            var treeListNode = (OpcTreeListNode) e.Node;

            if (treeListNode.DataRequested)
                return;

            treeListNode.DataRequested = true;

            var viewModel = (OpcClientVariableSelectorViewModel) ViewModel;
            viewModel.GetChildNodes(treeListNode.OpcTableItem);
        }

        private void _tree_CreateCustomNode(object sender, CreateCustomNodeEventArgs e)
        {
            var node = new OpcTreeListNode(e.NodeID, e.Owner);
            e.Node = node;
        }

        private void _tree_DoubleClick(object sender, EventArgs e)
        {
            // Skips the call when no view model is bound, since OkCommand is read from it.
            if (! IsBound)
                return;

            var viewModel = (OpcClientVariableSelectorViewModel)ViewModel;
            viewModel.OkCommand.Execute(null);
        }

        private void OpcClientEventVariableSelectorView_ViewModelBinding(object sender, EventArgs e)
        {
            var viewModel = (OpcClientVariableSelectorViewModel) ViewModel;
            // The tree receives the table's ItemsSource, while the handler receives the table
            // object itself.
            _tree.DataSource = viewModel.OpcItemTable.ItemsSource;
            _treeListhandler.DataSource = viewModel.OpcItemTable;


            ControlBindings.AddCommandBinding(_footer.OkButton, viewModel.OkCommand);
            ControlBindings.AddCommandBinding(_footer.CancelButton, viewModel.CancelCommand);
        }


        private void OpcClientEventVariableSelectorView_ViewModelUnbinding(object sender, EventArgs e)
        {
            _tree.DataSource = null;
            _treeListhandler.DataSource = null;
        }

    }

    /// <summary>
    /// Tree node type that ties each row to its OpcTableItem so expansion can ask for that item's
    /// children.
    /// </summary>
    public sealed class OpcTreeListNode : TreeListNode
    {
        public OpcTreeListNode(int id, TreeListNodes owner) : base(id, owner)
        {
            // The data record is read once at construction and is fixed afterward, since the
            // setter is private.
            OpcTableItem = (OpcTableItem)owner.TreeList.GetDataRecordByNode(this);
        }


        public bool DataRequested { get; set; }

        /// <summary>
        /// Reads the server's HasChildren flag rather than the loaded rows, so a node can report
        /// children before any have been loaded.
        /// </summary>
        public override bool HasChildren
        {
            get { return OpcTableItem.OpcItemNode.Flags.HasFlag(CentralServer.OpcItemNodeFlags.HasChildren); }
        }

        public OpcTableItem OpcTableItem { get; private set; }

    }

}
