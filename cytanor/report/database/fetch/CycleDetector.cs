/*
 * Answers two questions about a graph seen only through the Graph interface: whether some cycle
 * contains at least one unidirectional edge, and whether all edges are linked to one another when
 * direction is ignored. Both public methods work on a copy of getAllEdges() and remove edges from
 * that copy as they visit them. containsUnidirectionalCycle runs repeated depth-first FindCycle
 * searches over the shrinking copy. FindCycle records its current route in a list of alternating
 * nodes and edge flags. Edge endpoints are matched by reference, so the Graph must return the same
 * node instances for the same node.
 */
using IKVM.Attributes;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.database.fetch {
    [SourceFile("SourceFile")]
    public class CycleDetector : Object {
        /// <summary>
        /// Returns true when some cycle contains a unidirectional edge, and false for a graph with
        /// no edges. Each search starts at the source of the first remaining edge. That edge
        /// touches the start node, so FindCycle removes it, the list shrinks on every pass, and the
        /// loop ends. Removed edges are never put back, so a later search never revisits an edge
        /// that an earlier search took.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<V:Ljava/lang/Object;E:Ljava/lang/Object;>(Lcom/solrivik/report/database/fetch/CycleDetector$Graph<TV;TE;>;)Z")]
        [LineNumberTable(new byte[] { 159, 133, 162, 109, 105, 123, 163 })]
        public static bool containsUnidirectionalCycle(CycleDetector.Graph graph) {
            // Working copy that FindCycle empties as it walks.
            LinkedList linkedList = new LinkedList(graph.getAllEdges());
            while (true) {
                if (!linkedList.isEmpty()) {
                    // False only means the edges reached from this start close no qualifying
                    // cycle; the loop goes on with whatever edges remain.
                    if (!CycleDetector.FindCycle(graph, graph.getSourceNode(linkedList.peek()), linkedList, new ArrayList()))
                        continue;
                    return true;
                }
                break;
            }
            return false;
        }

        /// <summary>
        /// Depth-first step from node over the edges still in edges. path holds node, flag, node,
        /// flag, and so on, where each flag is isUnidirectional of the edge leading onward, so
        /// nodes sit at even indices and flags at odd ones. Returns false without touching path
        /// when node has no remaining edges.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<V:Ljava/lang/Object;E:Ljava/lang/Object;>(Lcom/solrivik/report/database/fetch/CycleDetector$Graph<TV;TE;>;TV;Ljava/util/List<TE;>;Ljava/util/ArrayList<Ljava/lang/Object;>;)Z")]
        [LineNumberTable(new byte[] { 159, 120, 98, 135, 119, 117, 137, 99, 105, 163, 137, 236, 88, 112, 247, 40, 106, 159, 1, 149, 107, 134, 249, 79, 112, 255, 0, 49, 112, 248, 72, 244, 69, 112, 50, 240, 51, 4, 245, 79, 112, 238, 53, 109, 244, 73, 112, 234, 58, 244, 69, 112, 36, 240, 55, 196, 112, 197, 112, 232, 58, 114, 201, 112, 226, 60, 166, 112, 99 })]
        private static bool FindCycle(CycleDetector.Graph graph, object node, List edges, ArrayList path) {
            // Snapshot of node's remaining edges in either direction, taken before any recursion
            // so later removals from edges cannot disturb this loop.
            ArrayList adjacentEdges = new ArrayList();
            Iterator iterator = edges.iterator();
            object edge;
            while (true) {
                if (!iterator.hasNext()) {
                    break;
                }
                edge = iterator.next();
                // Identity comparison: endpoints must be the very same objects.
                if (graph.getSourceNode(edge) == node || graph.getTargetNode(edge) == node) {
                    adjacentEdges.add(edge);
                }
            }
            if (adjacentEdges.isEmpty())
                return false;

            path.add(node);
            try {
                Iterator adjacent = adjacentEdges.iterator();
                while (adjacent.hasNext()) {
                    object current = adjacent.next();
                    // Removing the edge first keeps the recursion from walking straight back along
                    // it.
                    edges.remove(current);
                    // Picks the endpoint that is not node; for a self-loop both ends are node, so
                    // other is node itself.
                    object other = graph.getSourceNode(current) != node ? graph.getSourceNode(current) : graph.getTargetNode(current);
                    // Pushed before the lookup so the scan below includes this edge's own flag.
                    path.add(Boolean.valueOf(graph.isUnidirectional(current)));
                    try {
                        // indexOf uses equals; a hit means other is already on the path and this
                        // edge closes a cycle back to it.
                        int index = path.indexOf(other);
                        if (index != -1) {
                            // Scans only the flags after other's position. Example: path [A,
                            // false, B, true, C, false] with other A gives index 0, so indices 1,
                            // 3 and 5 are checked, and index 3 is TRUE, so a cycle is found. If
                            // every flag is false the cycle is ignored and the next edge is tried.
                            index++;
                            while (index < path.size()) {
                                // Reference test against Boolean.TRUE works because
                                // Boolean.valueOf returns the shared TRUE and FALSE instances.
                                if (path.get(index) == Boolean.TRUE)
                                    return true;
                                index += 2;
                            }
                        } else if (CycleDetector.FindCycle(graph, other, edges, path)) {
                            return true;
                        }
                    } finally {
                        // Pops this edge's flag on every exit, including a true return, so path
                        // stays balanced for the caller.
                        path.remove(path.size() - 1);
                    }
                }
            } finally {
                // Pops node; the two finally blocks undo the two kinds of push in reverse order.
                path.remove(path.size() - 1);
            }
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(18)]
        public CycleDetector() {
            return;
        }

        /// <summary>
        /// Returns true when every edge can be reached from the first edge's source through shared
        /// endpoints, ignoring direction; a graph with no edges counts as connected. Nodes that
        /// have no edges are never seen, because only edges are examined.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("<V:Ljava/lang/Object;E:Ljava/lang/Object;>(Lcom/solrivik/report/database/fetch/CycleDetector$Graph<TV;TE;>;)Z")]
        [LineNumberTable(new byte[] { 159, 129, 130, 109, 105, 131, 103, 116, 108, 104, 104, 108, 105, 108, 112, 105, 108, 112, 135, 102, 102 })]
        public static bool isConnected(CycleDetector.Graph graph) {
            LinkedList linkedList = new LinkedList(graph.getAllEdges());
            if (linkedList.isEmpty())
                return true;

            ArrayDeque arrayDeque = new ArrayDeque();
            // Breadth-first search seeded with the first edge's source.
            arrayDeque.add(graph.getSourceNode(linkedList.peek()));
            while (true) {
                if (arrayDeque.isEmpty())
                    break;
                object obj = arrayDeque.poll();
                // Each polled node takes every remaining edge that touches it, enqueues the far
                // end and deletes the edge. Each edge is therefore taken only once; a node may be
                // queued several times, but later visits find no edges left for it.
                Iterator iterator = linkedList.iterator();
                while (true) {
                    if (!iterator.hasNext())
                        break;
                    object obj2 = iterator.next();
                    if (graph.getSourceNode(obj2) == obj) {
                        arrayDeque.add(graph.getTargetNode(obj2));
                        iterator.remove();
                        continue;
                    }
                    if (graph.getTargetNode(obj2) != obj) continue;
                    arrayDeque.add(graph.getSourceNode(obj2));
                    iterator.remove();
                }
            }
            // Any edge still left was never reached from the start.
            return linkedList.isEmpty();
        }

        [Signature("<V:Ljava/lang/Object;E:Ljava/lang/Object;>Ljava/lang/Object;")]
        public interface Graph {
            [Signature("()Ljava/util/List<TE;>;")]
            List getAllEdges();

            [Signature("(TE;)TV;")]
            object getSourceNode(object obj);

            [Signature("(TE;)TV;")]
            object getTargetNode(object obj);

            [Signature("(TE;)Z")]
            bool isUnidirectional(object obj);
        }
    }
}
