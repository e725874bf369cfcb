/*
 * Describes the shape of a DataNode tree. Each definition holds a getter for the child items of a
 * parent's data, a factory that turns each item into a DataNode, and its child definitions.
 * Definitions are chained from CreateConfiguration's root with AddCollection, and each call
 * returns the new child typed on its item type so further levels can be added. AutoRank numbers
 * the definitions depth-first, each before its children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Ralsavel.Collections;

namespace CSM.Common {
	public abstract class NodeDefinition {
		protected List<NodeDefinition> _nodes = new List<NodeDefinition>();

		public NodeDefinition(Func<object, IEnumerable> sourceCollectionGetter) {
			SourceCollectionGetter = sourceCollectionGetter;
			IsShownInSearchMode = true;
		}

		public Func<object, IEnumerable> SourceCollectionGetter { get; private set; }
		public IList<NodeDefinition> Nodes => _nodes;

		public abstract DataNode CreateDataNode(object data, DataNode parent );

		public bool IsShownInSearchMode { get; set; }

		public int Rank { get; set; }

		/// <summary>
		/// For a root with children A (which has child A1) and B, AutoRank(0) gives A=0, A1=1, B=2
		/// and returns 3; the root itself gets no rank.
		/// </summary>
		protected void RankChildren(ref int rank) {
			foreach (var item in Nodes) {
				item.Rank = rank++;
				item.RankChildren(ref rank);
			}
		}

		public int AutoRank(int rank = 0) {
			RankChildren(ref rank);
			return rank;
		}
	}

	public class MultiSourceNodeDefinition<TData, T> : NodeDefinition {
		private readonly Func<NodeDefinition, T, DataNode, DataNode> _nodeFactoryMethod;

		public MultiSourceNodeDefinition(Func<object, IEnumerable> sourceCollectionGetter,
			Func<NodeDefinition, T, DataNode, DataNode> nodeFactoryMethod)
			: base(sourceCollectionGetter) {
			_nodeFactoryMethod = nodeFactoryMethod;
		}

		/// <summary>
		/// Each item must implement IDataNodeItem, or the cast in the factory throws. It is wrapped
		/// in a MultiSourceDataNode that can change visibility and shares the parent's host.
		/// </summary>
		public MultiSourceNodeDefinition<T, object> AddCollection(Func<T, IEnumerable> sourceCollectionGetter) {
			return AddCollection( sourceCollectionGetter,
				(nodeDefinition, data, parent) =>
					new MultiSourceDataNode(parent.Host, nodeDefinition, (IDataNodeItem)data, parent, DataNode.VisibilityType.CanChange) );
		}

		public MultiSourceNodeDefinition<T, TChildren> AddCollection<TChildren>(
			Func<T, IEnumerable<TChildren>> sourceCollectionGetter,
			DataNode.VisibilityType visibilityType = DataNode.VisibilityType.CanChange) {
			return AddCollection( sourceCollectionGetter,
				(nodeDefinition, data, parent) =>
					new MultiSourceDataNode(parent.Host, nodeDefinition, (IDataNodeItem)(object)data, parent, visibilityType) );
		}

		protected MultiSourceNodeDefinition<T, TChildren> AddCollection<TChildren>(
			Func<T, IEnumerable<TChildren>> collectionGetter,
			Func<NodeDefinition, TChildren, DataNode, DataNode> nodeFactoryMethod) {
			// The child's getter receives the parent's data as object and casts it to T, so the
			// data held by parent nodes must be of this definition's item type.
			var result = new MultiSourceNodeDefinition<T, TChildren>(x => collectionGetter((T)x),
				nodeFactoryMethod);
			Nodes.Add(result);
			return result;
		}

		protected MultiSourceNodeDefinition<T, object> AddCollection(Func<T, IEnumerable> collectionGetter,
			Func<NodeDefinition, object, DataNode, DataNode> nodeFactoryMethod) {
			var result = new MultiSourceNodeDefinition<T, object>(x => collectionGetter((T)x),
				nodeFactoryMethod);
			Nodes.Add(result);
			return result;
		}

		public override DataNode CreateDataNode(object source, DataNode parent) {
			// The source is cast to T before reaching the factory, and an incompatible type throws
			// InvalidCastException.
			return _nodeFactoryMethod( this, (T) source, parent );
		}

		public override string ToString() {
			return $"MultiSourceNodeDefinition<{typeof(TData).Name},{typeof(T).Name}>";
		}
	}
}
