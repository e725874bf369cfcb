/*
 * Builds a tree of DataNodes from a NodeDefinition and keeps it current, exposing per-level visual
 * collections for binding. Every node is registered in AllNodes, a set sorted by the comparer.
 * Without a filter, each visual node is listed in its nearest visual ancestor's list, and
 * non-visual nodes pass their children up. With a search filter, matching visual nodes are listed
 * directly under the root. Add, remove and update calls change the lists one node at a time unless
 * a suppression scope is open; closing the last scope rebuilds everything through
 * RefreshVisualCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CSM.Common.Extensions;
using CSM.Model;
using Ralsavel.Core.Interface;
using Ralsavel.HASP.Interface;
using Ralsavel.Visuals.ModelView;

namespace CSM.Common {
	public class MultiSourceBindingSource {
		private readonly NodeDefinition _config;
		private readonly MultiSourceDataNode _root;
		private readonly ISet<DataNode> _allNodes;
		public string[] _words;
		private bool _isFiltered;

		/// <summary>
		/// The root definition has no source getter or factory and only holds child definitions,
		/// because the constructor builds the root node directly.
		/// </summary>
		public static MultiSourceNodeDefinition<object, object> CreateConfiguration() {
			return new MultiSourceNodeDefinition<object, object>(null, null);
		}

		public ObservableCollection<DataNode> Collection => _root.VisualNodes;

		public ObservableCollection<DataNode> Collection2 => _root.Nodes;

		public ISet<DataNode> AllNodes => _allNodes;

		public MultiSourceBindingSource(NodeDefinition configuration, IComparer<DataNode> comparer = null) {
			if (comparer == null)
				comparer = DefaultComparer;

			Comparer = comparer;
			// Because this is a SortedSet, adding a node that compares equal to one already
			// present is ignored, so the comparer must tell distinct nodes apart.
			_allNodes = new SortedSet<DataNode>(Comparer);
			_config = configuration;
			// The root is AlwaysOn and has no data or parent. Refresh fills the tree inside a
			// suppression scope, and closing that scope builds the visual collections.
			_root = new MultiSourceDataNode(this, _config, null, null, DataNode.VisibilityType.AlwaysOn);
			Refresh();
		}

		public MultiSourceDataNode Data => _root;
		public IComparer<DataNode> Comparer { get; private set; }
		private static readonly IComparer<DataNode> DefaultComparer = new MultiSourceDataNodeDefaultComparer();

        public void AddNode(DataNode node) {
			_allNodes.Add(node);
			// While a refresh is pending, only the registry changes, because the closing refresh
			// rebuilds all visuals.
			if (!IsRefreshPending) {
				if (_isFiltered) {
					// In search mode a new node is listed only if its definition allows search, it
					// is visual, and every search word appears in its text.
					node.IsFiltered = node.NodeDefinition.IsShownInSearchMode && node.IsVisual && TryFilter(node);
					UpdateVisualNodeFiltered(node);
				} else {
					UpdateVisualNode(node);
				}
				node.VisualOwnerCollection?.Add(node);
			}
		}

		public void RemoveNode(DataNode node) {
			_allNodes.Remove(node);

			// Descendants are removed first, depth-first, and each leaves its own visual
			// collection before this node leaves its own.
			foreach(var item in node.Nodes) {
				RemoveNode(item);
			}

			if( !IsRefreshPending ) {
				RemoveFromVisualCollection( node, node.VisualOwnerCollection );	
			}
		}

		private void RemoveFromVisualCollection( DataNode node, BindingCollection<DataNode> collection ) {
			if( collection == null ) {
				return;
			}

			// Gathers the node and any descendants listed in the same collection, passing through
			// descendants that are unlisted or in that collection. This way, matches below a
			// removed node also leave the root list in search mode. Their owner is cleared so
			// later updates treat them as unlisted.
			var list = new List<DataNode>();
			if( node.VisualOwnerCollection == collection ) {
				list.Add(node);
			}
			CollectConnectedVisualNodes(node.Nodes, collection, ref list );

			foreach( var nodeToRemove in list) {
				collection.Remove( nodeToRemove );
				nodeToRemove.VisualOwnerCollection = null;
			}
		}

		private void CollectConnectedVisualNodes(IEnumerable<DataNode> nodes, BindingCollection<DataNode> bindingCollection, ref List<DataNode> collectedNodes ) {
			foreach( var node in nodes ) {
				if( node.VisualOwnerCollection == bindingCollection ) {
					collectedNodes.Add(node);
				}
				CollectConnectedVisualNodes( node.Nodes.Where(x => x.VisualOwnerCollection == null || x.VisualOwnerCollection == bindingCollection ), bindingCollection, ref collectedNodes );
			}
		}

		public void UpdateItem(DataNode node) {
			if( IsRefreshPending ) {
				return;
			}
			if( !node.IsVisual ) {
				return;
			}
			if( _isFiltered ) {
				UpdateItemFiltered( node );
			} else {
				node.VisualOwnerCollection.UpdateItem( node );
			}
		}

		private void UpdateItemFiltered(DataNode node ) {
			// Only a listed node counts as matched before. A node entering the matches rebuilds the
			// lists, one leaving them is removed, and one that stays matched is updated in place.
			var wasFiltered = node.IsFiltered && node.VisualOwnerCollection != null;
			// IsVisual is left out of this test, unlike in AddNode, because non-visual nodes have
			// already returned above.
			node.IsFiltered = node.NodeDefinition.IsShownInSearchMode && TryFilter( node );

			if( node.IsFiltered != wasFiltered ) {
				if( node.IsFiltered ) {
					RefreshVisualCollection();
				} else {
					RemoveFromVisualCollection( node, node.VisualOwnerCollection );
				}
			} else {
				if( node.IsFiltered ) {
					node.VisualOwnerCollection.UpdateItem( node );
				}
			}
		}


		public void SetFilter(string searchString) {
			// A blank search leaves search mode and rebuilds only if a filter was active.
			// Otherwise the trimmed text is split on spaces into words that must all appear, so
			// "pump 3" matches "Pump 12-3".
			if (string.IsNullOrWhiteSpace(searchString)) {
				var needUpdate = _isFiltered;
				_isFiltered = false;
				_words = null;
				if( needUpdate ) {
					RefreshVisualCollection();
				}
				return;
			}
			_isFiltered = true;
			_words = searchString.Trim().Split(' ');
			RefreshVisualCollection();
		}

		public void RefreshVisualCollection() {
			// Skipped while a suppression scope is open; the scope's closing Dispose calls this
			// again.
			if( _supressNotifications > 0 ) {
				return;
			}

			using( _root.VisualNodes.SuppressNotifications() ) {
				// Clears the root list and resets every node's visuals, then recomputes ownership
				// for the whole tree. Finally, each owning collection is reset once with the nodes
				// that now belong to it, grouped in AllNodes order.
				_root.VisualNodes.Clear();
				foreach( var node in _allNodes ) {
					node.ResetVisuals();
				}
				if( _isFiltered ) {
					UpdateVisualNodeFiltered2( _root );
				} else {
					UpdateVisualNodes( _root.Nodes );
				}
				var lookup = _allNodes.ToLookup(x => x.VisualOwnerCollection);
				foreach( var owningCollection in lookup.Where( x => x.Key != null ) ) {
					owningCollection.Key.Reset( owningCollection );
				}
			}
		}

		private bool TryFilter(DataNode node) {
			// Every word must occur in the node text, ignoring case, and a node without text never
			// matches. Only called in search mode, where _words is set.
			var nodeText = node.Text;
			if (nodeText == null)
				return false;

			for (int i = 0; i < _words.Length; i++) {
				if (nodeText.IndexOf(_words[i], StringComparison.OrdinalIgnoreCase) < 0)
					return false;
			}
			return true;
		}

		private void UpdateVisualNodes(IEnumerable<DataNode> nodes) {
			foreach (var node in nodes) {
				UpdateVisualNode(node);
			}
		}

		private void UpdateVisualNode(DataNode node) {
			if (node.IsVisual) {
				// A visual node lists its children in its own VisualNodes and joins its parent's
				// effective list. A non-visual node hands its parent's list down, so for visual A,
				// non-visual child B and B's child C, C is listed in A's VisualNodes.
				node.ActualVisualNodes = node.VisualNodes;
				node.VisualOwnerCollection = node.Parent.ActualVisualNodes;
			} else {
				node.ActualVisualNodes = node.Parent.ActualVisualNodes;
				node.VisualOwnerCollection = null;
			}

			UpdateVisualNodes(node.Nodes);
		}

		private void UpdateVisualNodesFiltered(IEnumerable<DataNode> nodes) {
			foreach (var node in nodes) {
				UpdateVisualNodeFiltered(node);
			}
		}

		private void UpdateVisualNodeFiltered(DataNode node) {
			// Used for a node added in search mode. It clears the node's own list, lists the node
			// at the root only if IsFiltered, and repeats for the subtree using each descendant's
			// current IsFiltered.
			node.VisualNodes.Clear();
			node.ActualVisualNodes = node.VisualNodes;
			node.VisualOwnerCollection = node.IsFiltered ? _root.VisualNodes : null;
			UpdateVisualNodesFiltered(node.Nodes);
		}

		private void UpdateVisualNodeFiltered2(DataNode parent) {
			foreach (var node in parent.Nodes) {
				// A match is listed at the root with its subtree laid out normally beneath it, and
				// its descendants are not searched. A non-match is searched through, so each
				// branch contributes its highest matching nodes.
				var isFound = node.NodeDefinition.IsShownInSearchMode && node.IsVisual && TryFilter(node);
				if (isFound) {
					node.IsFiltered = true;
					UpdateVisualNode(node);
					node.VisualOwnerCollection = _root.VisualNodes;
				} else {
					UpdateVisualNodeFiltered2(node);
				}
			}
		}

		/// <summary>
		/// While the root refreshes, AddNode and RemoveNode calls touch only AllNodes; the scope's
		/// Dispose then rebuilds the visuals once.
		/// </summary>
		public void Refresh() {
			using (SuppressNotifications()) {
				_root.Refresh();
			}
		}

		private int _supressNotifications;
		public sealed class SupressNotifications: IDisposable {
			private readonly MultiSourceBindingSource _host;
			private bool _disposed;

			public SupressNotifications( MultiSourceBindingSource host ) {
				_host = host;
				// Scopes nest by counter, so only the outermost Dispose triggers the rebuild. A
				// second Dispose on the same scope is ignored, which keeps the counter from being
				// decremented twice.
				_host._supressNotifications++;
			}
			public void Dispose() {
				if( _disposed ) {
					return;
				}
				_disposed = true;
				_host._supressNotifications--;
				if( _host._supressNotifications == 0 ) {
					_host.RefreshVisualCollection();
				}
			}
		}
		public bool IsRefreshPending => _supressNotifications > 0;

		public IDisposable SuppressNotifications() {
			return new SupressNotifications(this);
		}
	}
}
