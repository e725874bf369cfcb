/*
 * Counting and tracing helpers that walk a DataNode tree recursively. They follow either every
 * child in Nodes or only the ActualVisualNodes chain that forms the visual tree.
 */
using System.Diagnostics;
using System.Linq;

namespace CSM.Common
{
    public static class DataNodeExtensions
    {
        public static int CountAllNodes(this DataNode node)
        {
            var total = node.Nodes.Count;
            // Adds each child's own total to the direct count. A node with two children that each
            // have three children gives 2 + 3 + 3 = 8; the node itself is not counted.
            total = node.Nodes.Aggregate(total, (current, n) => current + CountAllNodes(n));

            return total;
        }

        public static int CountDirectChildren(this DataNode node)
        {
            return node.Nodes.Count;
        }

        public static int CountAllVisualNodes(this DataNode node)
        {
            var total = node.ActualVisualNodes.Count;
            // The same sum over ActualVisualNodes. For a non-visual node that collection is its
            // parent's, so the count starts from the ancestor's list.
            total = node.ActualVisualNodes.Aggregate(total, (current, n) => current + CountAllVisualNodes(n));

            return total;
        }

        public static int CountDirectChildrenVisual(this DataNode node)
        {
            return node.ActualVisualNodes.Count;
        }

        public static void Trace(this DataNode node, string prefix = "")
        {
            // Writes one line per node, adding one dash of prefix per level, with direct and total
            // child counts.
            System.Diagnostics.Trace.WriteLine(string.Format("{0} Data:{1} Def:{2} Count:{3}/{4}", prefix, node.Data, node.NodeDefinition, CountDirectChildren(node), CountAllNodes(node)));
            foreach (var child in node.Nodes)
            {
                Trace(child, prefix + "-");
            }
        }

        public static void TraceVisual(this DataNode node, string prefix = "")
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0} Data:{1} Def:{2} Count:{3}/{4}", prefix, node.Data, node.NodeDefinition, CountDirectChildrenVisual(node), CountAllVisualNodes(node)));
            foreach (var child in node.ActualVisualNodes)
            {
                TraceVisual(child, prefix + "-");
            }
        }
    }
}
