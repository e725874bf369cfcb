/*
 * Builds a node's children from collections that the child definitions pull out of the data item,
 * and keeps the children in step with those collections. Definitions that return the same
 * collection object are grouped in one SourceInfo, so each collection is subscribed once and every
 * item yields one child per grouped definition. Add, Remove and Replace notifications add or
 * remove matching children one item at a time, while Reset and Refresh throw away a source's
 * children and recreate them. Disposing the node disposes its children and then unsubscribes every
 * source.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace CSM.Common
{
    public class MultiSourceDataNode : DataNode
    {
        /// <summary>
        /// Keyed by the collection object itself. OnCollectionChanged looks up the event sender in
        /// this dictionary, so the lookup depends on the collection raising events as itself.
        /// </summary>
        private Dictionary<object, SourceInfo> _sources;

        public MultiSourceDataNode(MultiSourceBindingSource multiBindingSource, NodeDefinition nodeDefinition, IDataNodeItem data, DataNode parent, VisibilityType visibilityType)
            : base(multiBindingSource, nodeDefinition, data, parent, visibilityType)
        {
            _sources = new Dictionary<object, SourceInfo>();
            
            // Example: two child definitions whose getters return the same list share one entry
            // holding both definitions, and a third that returns another list gets its own entry.
            // A getter that returns null adds no source, and that definition yields no children.
            foreach (var definition in nodeDefinition.Nodes)
            {
                // ReSharper disable ExceptionNotDocumented
                var source = definition.SourceCollectionGetter(Data);
                // ReSharper restore ExceptionNotDocumented
                if (source != null)
                {
                    SourceInfo sourceInfo;
                    if (!_sources.TryGetValue(source, out sourceInfo))
                    {
                        // The subscription to change notifications is made here, once per distinct
                        // collection.
                        sourceInfo = new SourceInfo(source, OnCollectionChanged);
                        _sources.Add(source, sourceInfo);
                    }
                    sourceInfo.NodeDefinitions.Add(definition);
                }
            }
        }

        // This is the poor man's refresh. This class assumes if you call this method
        // that you know the underlying data has changed. This method synchronously replaces
        // all the children of this node w/ no data preservation
        public override void Refresh()
        {
            // Rebuilds each source in turn. RefreshSource does not change the dictionary, so this
            // enumeration is not disturbed.
            foreach (var source in _sources)
            {
                RefreshSource((IEnumerable)source.Key);
            }
        }

        /// <summary>
        /// Called through AddNode before this node joins its parent. It creates one child per item
        /// and definition, and AddNode in turn creates each child's own children.
        /// </summary>
        protected override void CreateChildren()
        {
            foreach (IEnumerable source in _sources.Keys)
            {
                var sourceInfo = _sources[source];
                // A source of three items grouped with two definitions gives six children, with
                // items in the outer loop and definitions in the inner loop.
                foreach (var item in source)
                {
                    foreach (var definition in sourceInfo.NodeDefinitions)
                    {
                        // ReSharper disable ExceptionNotDocumented
                        var node = definition.CreateDataNode(item, this);
                        // ReSharper restore ExceptionNotDocumented
                        AddNode(node);
                    }
                }
            }
        }

        public override void OnDisposing()
        {
            // Children are disposed but left in Nodes. Each child's own OnDisposing disposes its
            // children in turn.
            foreach (var node in Nodes)
            {
                node.Dispose();
            }

            // Unsubscribing from each collection stops later changes from creating children on the
            // disposed node.
            foreach (var sourceInfo in _sources.Values)
            {
                sourceInfo.Dispose();
            }
        }

        private void AddItem(IEnumerable source, object item)
        {
            // The source must be a key in _sources; a sender that is not a key throws
            // KeyNotFoundException.
            var sourceInfo = _sources[source];
            foreach (var definition in sourceInfo.NodeDefinitions)
            {
                // ReSharper disable ExceptionNotDocumented
                var node = definition.CreateDataNode(item, this);
                // ReSharper restore ExceptionNotDocumented
                AddNode(node);
            }
        }

        private void RemoveItem(IEnumerable source, object item)
        {
            var sourceInfo = _sources[source];
            foreach (var nodeDefinition in sourceInfo.NodeDefinitions)
            {
                var nd = nodeDefinition;
                // ReSharper disable PossibleNullReferenceException
                var matchingNode = Nodes.First(x => x.NodeDefinition == nd && x.Data == item);
                // ReSharper restore PossibleNullReferenceException
                RemoveNode(matchingNode);
            }
        }

        private void RefreshSource(IEnumerable source)
        {
            var sourceInfo = _sources[source];
            // ToList takes a snapshot because RemoveNode changes Nodes, and enumerating Nodes
            // directly would fail. Only children of this source's definitions are selected, so
            // children of other sources stay.
            var oldNodes = Nodes
                .Where(x => sourceInfo.NodeDefinitions.Contains(x.NodeDefinition))
                // ReSharper disable ReturnValueOfPureMethodIsNotUsed
                .ToList();
                // ReSharper restore ReturnValueOfPureMethodIsNotUsed

            foreach (var oldNode in oldNodes)
            {
                RemoveNode(oldNode);
            }

            foreach (var item in source)
            {
                foreach (var definition in sourceInfo.NodeDefinitions)
                {
                    // ReSharper disable ExceptionNotDocumented
                    var node = definition.CreateDataNode(item, this);
                    // ReSharper restore ExceptionNotDocumented
                    AddNode(node);
                }
            }
        }

        /// <summary>
        /// The sender is cast to IEnumerable and used as the dictionary key. Move and any other
        /// action leave the children unchanged.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var source = (IEnumerable)sender;

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var newItem in e.NewItems)
                    {
                        AddItem(source, newItem);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var oldItem in e.OldItems)
                    {
                        RemoveItem(source, oldItem);
                    }
                    break;
                // Old items are removed before new ones are added, so replacing an item with
                // itself drops its node and creates a fresh one.
                case NotifyCollectionChangedAction.Replace:
                    foreach (var oldItem in e.OldItems)
                    {
                        RemoveItem(source, oldItem);
                    }

                    foreach (var newItem in e.NewItems)
                    {
                        AddItem(source, newItem);
                    }
                    break;
                // A reset carries no item lists, so the whole source is rebuilt.
                case NotifyCollectionChangedAction.Reset:
                    RefreshSource(source);
                    break;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", NodeDefinition, Data);
        }

        #region SourceInfo

        /// <summary>
        /// Pairs one source collection with the definitions that read it, and owns the change
        /// subscription for that collection.
        /// </summary>
        private class SourceInfo : IDisposable
        {
            private NotifyCollectionChangedEventHandler _handler;
            private bool _isDisposed;

            public SourceInfo(IEnumerable source, NotifyCollectionChangedEventHandler handler)
            {
                Source = source;
                TrySubscribe(handler);
                NodeDefinitions = new List<NodeDefinition>();
            }

            public List<NodeDefinition> NodeDefinitions { get; private set; }
            public IEnumerable Source { get; private set; }

            /// <summary>
            /// Only a collection that implements INotifyCollectionChanged is subscribed. For any
            /// other collection _handler stays null, and its children change only through Refresh.
            /// </summary>
            private bool TrySubscribe(NotifyCollectionChangedEventHandler handler)
            {
                var eventHost = Source as INotifyCollectionChanged;

                if (eventHost != null)
                {
                    eventHost.CollectionChanged += handler;
                    _handler = handler;
                    return true;
                }

                return false;
            }

            /// <summary>
            /// The cast back to INotifyCollectionChanged holds because _handler is set only after
            /// the as-cast in TrySubscribe succeeded.
            /// </summary>
            private void Unsubscribe()
            {
                // ReSharper disable UseNullPropagation
                if(_handler != null)
                {
                    ((INotifyCollectionChanged)Source).CollectionChanged -= _handler;
                    _handler = null;
                }
                // ReSharper restore UseNullPropagation
            }

            /// <summary>
            /// Unsubscribes at most once, however often Dispose is called.
            /// </summary>
            public void Dispose()
            {
                if (_isDisposed)
                {
                    return;
                }

                Unsubscribe();

                _isDisposed = true;
            }
        }

        #endregion
    }
}
