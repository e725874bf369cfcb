/*
 * Keeps one node of a data tree tied to a host binding source. Each node wraps a data item, holds
 * its children in Nodes, and decides whether it appears visually. Visual nodes own a sorted
 * VisualNodes collection, while non-visual nodes take on their parent's ActualVisualNodes, so
 * their descendants land in the nearest visual ancestor's list. Changes in the data item's
 * visibility or text arrive through events and are passed to the host, which can then re-sort or
 * rebuild its visual collection. Subclasses fill in children through CreateChildren, which AddNode
 * calls before a node joins the tree, and they release their own resources through OnDisposing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CSM.Common
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
    public abstract class DataNode : IDisposable, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged { add {} remove {} }

        #region properties

        /// <summary>
        /// Shared host that receives added, removed and updated nodes and supplies the comparer
        /// used for VisualNodes.
        /// </summary>
        public MultiSourceBindingSource Host { get; private set; }

        public BindingCollection<DataNode> Nodes { get; private set; }

        public SortedBindingCollection<DataNode> VisualNodes { get; set; }

        /// <summary>
        /// In normal cases, this is the same as VisualNodes, however if user chooses to strike down
        /// this item, this collection will be emptied while VisualNodes still has the nodes.
        /// </summary>
        public SortedBindingCollection<DataNode> ActualVisualNodes { get; set; }

        public SortedBindingCollection<DataNode> VisualOwnerCollection { get; set; }

        /// <summary>
        /// A flag set when a filter is being used. If this flag is set, it indicates
        /// that node is visual (so don't take it too lightly if you are setting this 
        /// property. Only use combination with the filter when you need something weird)
        /// </summary>
        public bool IsFiltered { get; set; }

        public NodeDefinition NodeDefinition { get; private set; }

        public DataNode Parent { get; private set; }

        public IDataNodeItem Data { get; private set; }

        public bool IsVisual { get { return _isVisual; } }
        private bool _isVisual;

        public string Text { get { return _text; } }
        private string _text;

        public string Name { get { return _name; } }
        private string _name;

        public bool IsNodeExpanded { get; set; }

        #endregion

        // ReSharper disable ExceptionNotDocumented
        protected DataNode(MultiSourceBindingSource multiBindingSource, NodeDefinition nodeDefinition, IDataNodeItem data, DataNode parent, VisibilityType visibilityType)
        // ReSharper restore ExceptionNotDocumented
        {
            Host = multiBindingSource;

            Nodes = new BindingCollection<DataNode>();
            // Ordered by the host's comparer rather than by insertion order.
            VisualNodes = new SortedBindingCollection<DataNode>(multiBindingSource.Comparer);

            NodeDefinition = nodeDefinition;

            Data = data;
            Parent = parent;

            // Every node starts filtered in, which by the IsFiltered summary marks it as visual.
            IsFiltered = true;

            // A null data item marks the root, which is always visual and reads no text, name or
            // expansion state.
            if(data == null) // Root
            {
                _isVisual = true;
            }
            else
            {
                IsNodeExpanded = data.IsNodeExpanded;

                _text = Data.GetNodeText();
                // ReSharper disable ExceptionNotDocumented
                _name = Data.GetNodeName();
                // ReSharper restore ExceptionNotDocumented

                switch(visibilityType)
                {
                    // Visibility follows the data item, and the item's visibility and text are
                    // watched only when the item says they can change.
                    case VisibilityType.CanChange:
                        _isVisual = data.IsNodeVisual;
                        if(data.CanChangeIsNodeVisual)
                        {
                            // The delegate is kept in a field so Dispose can remove the same
                            // instance it added.
                            _dynamicNodeIsNodeVisibleChangedHandler = Data_NodeIsVisibleChanged;
                            data.IsNodeVisualChanged += _dynamicNodeIsNodeVisibleChangedHandler;
                        }
                        if (data.CanChangeNodeText)
                        {
                            _sortAffectedHandler = Data_SortAffected;
                            data.NodeTextChanged += _sortAffectedHandler;
                        }
                        break;
                    // Always visual, so only text changes are watched.
                    case VisibilityType.AlwaysOn:
                        _isVisual = true;
                        if (data.CanChangeNodeText)
                        {
                            _sortAffectedHandler = Data_SortAffected;
                            data.NodeTextChanged += _sortAffectedHandler;
                        }
                        break;
                    // Never visual and subscribes to nothing, so later changes in the item's text
                    // are not seen.
                    case VisibilityType.AlwaysOff:
                        _isVisual = false;
                        break;
                }
            }

            // A visual node collects into its own VisualNodes, and a non-visual one shares its
            // parent's collection. The root is always visual, so Parent is not dereferenced for
            // it.
            ActualVisualNodes = IsVisual ? VisualNodes : Parent.ActualVisualNodes;
        }

        /// <summary>
        /// Setting the same value does nothing. A real change makes the host rebuild its whole
        /// visual collection rather than patch this node in place.
        /// </summary>
        public void SetIsVisual(bool value)
        {
            if(_isVisual == value)
            {
                return;
            }

            _isVisual = value;
            
            Host.RefreshVisualCollection();
        }

        private void SetText(string value)
        {
            if(_text == value)
            {
                return;
            }

            // The node leaves AllNodes while it still has its old text and returns with the new
            // text, so any ordering AllNodes keeps by text is worked out again for this node.
            // UpdateItem then tells the host the item changed.
            Host.AllNodes.Remove(this);
            _text = value;
            Host.AllNodes.Add(this);

            Host.UpdateItem(this);
        }

        /// <summary>
        /// Children are built first, so the whole subtree exists before this node is added to Nodes
        /// and handed to the host. Subclasses that call AddNode from CreateChildren therefore build
        /// the tree depth first.
        /// </summary>
        protected void AddNode(DataNode node)
        {
            node.CreateChildren();

            Nodes.Add(node);
            Host.AddNode(node);
        }

        /// <summary>
        /// The node is taken out of Nodes and passed to Host.RemoveNode before it is disposed, so
        /// it is out of the tree before its event subscriptions are dropped.
        /// </summary>
        protected void RemoveNode(DataNode node)
        {
            Nodes.Remove(node);
            Host.RemoveNode(node);

            node.Dispose();
        }

        public virtual void Refresh() { }

        protected virtual void CreateChildren() { }

        /// <summary>
        /// Empties this node's own visual list and recomputes ActualVisualNodes, which picks up any
        /// change in IsVisual made since construction.
        /// </summary>
        public void ResetVisuals()
        {
            VisualNodes.Clear();

            VisualOwnerCollection = null;

            ActualVisualNodes = IsVisual ? VisualNodes : Parent.ActualVisualNodes;
        }

        #region cleanup

        private bool _isDisposed;
        private EventHandler _sortAffectedHandler;
        private EventHandler _dynamicNodeIsNodeVisibleChangedHandler;

        /// <summary>
        /// Runs at most once. OnDisposing goes first, so subclass cleanup still sees the data item
        /// subscribed; after that, the stored handlers are detached from Data and cleared.
        /// </summary>
        public void Dispose()
        {
            if(_isDisposed)
            {
                return;
            }

            OnDisposing();

            if(_dynamicNodeIsNodeVisibleChangedHandler != null)
            {
                Data.IsNodeVisualChanged -= _dynamicNodeIsNodeVisibleChangedHandler;
                _dynamicNodeIsNodeVisibleChangedHandler = null;
            }

            if(_sortAffectedHandler != null)
            {
                Data.NodeTextChanged -= _sortAffectedHandler;
                _sortAffectedHandler = null;
            }

            _isDisposed = true;
        }

        /// <summary>
        /// This method is automatically triggered when Dispose is called by user.
        /// Use this method to handle node's specific cleanup. 
        /// It happens before <see cref="DataNode"/> disposes all the default bindings.
        /// It gets called automatically only once (see source)
        /// </summary>
        public virtual void OnDisposing()
        {
        }

        #endregion

        #region private

        /// <summary>
        /// Re-reads IsNodeVisual from the item instead of using the event arguments.
        /// </summary>
        private void Data_NodeIsVisibleChanged(object sender, EventArgs e)
        {
            SetIsVisual(Data.IsNodeVisual);
        }

        /// <summary>
        /// A text change can move the node in sorted order, so it goes through SetText, which
        /// re-adds the node to AllNodes.
        /// </summary>
        private void Data_SortAffected(object sender, EventArgs e)
        {
            SetText(Data.GetNodeText());
        }

        #endregion

        #region types

        /// <summary>
        /// Chosen per node at construction. It decides the initial visibility and which data item
        /// events are subscribed.
        /// </summary>
        public enum VisibilityType
        {
            CanChange,
            AlwaysOn,
            AlwaysOff,
        }

        #endregion
    }
}
