/*
 * Combines the data of several table sources by following a tree of TableNode objects under a
 * FetchTreeRoot. The constructor files each node under its TableSource. Each addJoinedData or
 * addUnjoinedData call then uses up some of those sources: it loads their rows into a
 * TempTableFetch on the first listed node, moves the other listed nodes' children under that node,
 * and runs CheckFeasibleJoins. That check walks the tree and merges a child's temp table into its
 * parent's when both have one, and the parent takes over the child's children. CreateRowSource and
 * GetJoinedFields refuse to run until the root has no children left.
 */
using IKVM.Attributes;
using cytanor.report.list;
using cytanor.report.rowsource;
using java.lang;
using java.util;

namespace cytanor.report.database.fetch {
    [SourceFile("SourceFile")]
    public class TableJoiner : Object, DataCollector {
        private ReportRowProcessor rowProcessor;
        private FetchTreeRoot root;

        /// <summary>
        /// Table sources not yet supplied, mapped to their nodes. The constructor fills the map and
        /// addJoinedData shrinks it, so an unknown source and a repeated source produce the same
        /// error.
        /// </summary>
        [Signature("Ljava/util/Map<Lcom/solrivik/report/TableSource;Lcom/solrivik/report/database/fetch/e;>;")]
        private Map tableSourceNodes;

        /// <summary>
        /// When set, forces filtering off for every later addJoinedData call, whatever the caller
        /// asks.
        /// </summary>
        private bool suppressFilter;

        /// <summary>
        /// Takes data that is already joined across tablesSources. The first source's node receives
        /// the temp table. Every other source must be a child of one of the listed nodes, or the
        /// call throws before anything is changed. tablesSources must not be empty, because the
        /// first node is read at index 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [Signature("(Ljava/util/List<Lcom/solrivik/report/TableSource;>;Lcom/solrivik/report/database/TableData;Ljava/util/List<Lcom/solrivik/report/Field;>;ZZZLcom/solrivik/report/list/a;)V")]
        [LineNumberTable(new byte[] { 159, 125, 161, 74, 114, 104, 127, 4, 117, 101, 159, 8, 106, 112, 134, 175, 110, 112, 108, 255, 13, 61, 233, 70, 105, 131, 127, 7, 188, 138, 127, 4, 103, 131, 107, 127, 7, 107, 139, 99, 102, 103, 127, 1, 111, 99 })]
        public virtual void addJoinedData(List tablesSources, TableData data, List selectedColumns, bool filterRequired, bool sortRequired, bool distinctRequired, DatabaseFieldList requiredColumns) {
            bool filter = filterRequired;
            ArrayList nodes = new ArrayList(tablesSources.size());
            HashSet connectedNodes = new HashSet();
            Iterator sources = tablesSources.iterator();
            TableSource source;
            TableNode node;
            while (true) {
                if (!sources.hasNext())
                    break;

                source = (TableSource)sources.next();
                // Null means the source was never in the tree or was used up by an earlier call.
                node = (TableNode)tableSourceNodes.get(source);
                if (node == null) {
                    string message = new StringBuilder().append("Table source unknown or already supplied: ").append(source).toString();
                    throw new IllegalArgumentException(message);
                }
                nodes.add(node);
                // Children of all listed nodes are pooled, so a source counts as connected when
                // any listed node is its parent, not only the first.
                connectedNodes.addAll(node.GetChildren());
            }
            TableNode first = (TableNode)nodes.get(0);
            int index = 1;
            TableNode other;
            while (true) {
                if (index >= nodes.size())
                    break;

                other = (TableNode)nodes.get(index);
                // Index 0 is skipped: the first node is the anchor and need not be anyone's child.
                if (!connectedNodes.contains(other)) {
                    string message = new StringBuilder().append("Table source not connected in tree: ").append(other.getTableSource()).toString();
                    throw new IllegalArgumentException(message);
                }
                index++;
            }

            if (suppressFilter)
                filter = false;

            // Rows are buffered only when the root has no children and the row processor's column
            // metadata calls for a buffer row source.
            bool bufferRows = !root.HasChildren() && BufferRowSources.UsesBufferRowSource(rowProcessor.GetColumnMetadata());

            // This single temp table holds the rows of all listed sources.
            first.tempTable = TempTableFetch.Create(rowProcessor, selectedColumns, filter, sortRequired, distinctRequired, requiredColumns, data, bufferRows);
            List children = first.GetChildren();

            Iterator joined = nodes.iterator();
            TableNode joinedNode;
            Iterator grandChildren;
            TableNode grandChild;
            while (true) {
                if (!joined.hasNext())
                    break;
                joinedNode = (TableNode)joined.next();
                // Each other listed node leaves first's children, and its own children that are
                // not in this call move under first, because their join partner's rows now live in
                // first's table. Example: listing A and B, where A has child B and B has children
                // C and D, gives A the children C and D.
                if (joinedNode != first) {
                    children.remove(joinedNode);
                    grandChildren = joinedNode.GetChildren().iterator();
                    while (true) {
                        if (!grandChildren.hasNext())
                            break;

                        grandChild = (TableNode)grandChildren.next();
                        if (!nodes.contains(grandChild))
                            children.add(grandChild);
                    }
                }
            }

            // Merges any parent and child that now both have temp tables.
            CheckFeasibleJoins();
            Iterator supplied = tablesSources.iterator();
            while (true) {
                if (!supplied.hasNext())
                    break;
                TableSource suppliedSource = (TableSource)supplied.next();
                // Sources are removed only after everything above has succeeded; naming them again
                // later fails at the lookup.
                this.tableSourceNodes.remove(suppliedSource);
            }
        }


        /// <summary>
        /// Static access to the map for TableSourceRegistrar.
        /// </summary>
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(30)]
        internal static Map GetTableSourceNodes(TableJoiner joiner) {
            return joiner.tableSourceNodes;
        }

        /// <summary>
        /// Merges child's temp table into parent's using child's join, then takes child out of the
        /// tree and gives its children to parent, so each merge removes one node.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 102, 65, 67, 104, 168, 181, 110, 115 })]
        private void Merge(TableNode parent, TableNode child, bool mergeRequired) {
            TempTableFetch parentTable = parent.tempTable;
            TempTableFetch childTable = child.tempTable;
            parentTable.Merge(childTable, child.GetJoin(), rowProcessor, mergeRequired);
            parent.GetChildren().remove(child);
            parent.GetChildren().addAll(child.GetChildren());
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 111, 66, 104, 191, 11, 159, 23, 255, 6, 83, 3, 98, 141 })]
        internal virtual void CheckFeasibleJoins() {
            if (BaseUtils.isDebug())
                BaseUtils.debug(new StringBuilder().append("Check for feasible joins\n").append(root.ToTreeString()).toString());

            try {
                // True only when the root's single remaining child has no children, meaning this
                // pass handles the last pending join; every merge in this pass receives the same
                // flag.
                bool mergeRequired = root.GetChildren().size() == 1 && !((TableNode)root.GetChildren().get(0)).HasChildren();
                root.Traverse(new TableJoiner.JoinVisitor(this, mergeRequired));
            } catch (FetchException ex) {
                // JoinVisitor hands each ReportException to FetchException.Throw; a FetchException
                // that leaves the traversal is turned back into its ReportException here.
                throw ex.GetReportException();
            }
        }

        /// <summary>
        /// Every node that root.Traverse reaches is filed under its table source; if two nodes
        /// share a source, the one visited later replaces the earlier entry.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 132, 98, 105, 104, 136, 108, 239, 70 })]
        internal TableJoiner(ReportRowProcessor rowProcessor, FetchTreeRoot root) {
            this.root = root;
            this.rowProcessor = rowProcessor;
            tableSourceNodes = new HashMap();
            root.Traverse(new TableJoiner.TableSourceRegistrar(this));
        }

        /// <summary>
        /// Supplies one source's rows with filtering (unless suppressed), sorting and distinct all
        /// requested and no required column list. The columns are read from the data itself, and an
        /// SQLException while reading them is rethrown as a ReportException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 128, 130, 223, 17, 3, 98, 152 })]
        public virtual void addUnjoinedData(TableSource tableSource, TableData data) {
            try {
                this.addJoinedData(Collections.singletonList(tableSource), data, ReportHelpers.ReadFields(tableSource, data.getData()), true, true, true, null);
            } catch (java.sql.SQLException ex) {
                throw ReportExceptionFactory.createReportExceptionWithCause(ex, cytanor.report.i18n.ReportErrorCode.fln, new object[0]);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 159, 98, 98, 110, 127, 6, 151 })]
        internal virtual IRowSource CreateRowSource() {
            // Children under the root mean joins are still pending, so its temp table is not yet
            // the full result.
            if (root.HasChildren()) {
                BaseUtils.error(new StringBuilder().append("Joining incomplete\n").append(root).toString());
                throw ReportExceptionFactory.createReportException(i18n.ReportErrorCode.fre, new object[0]);
            }
            return root.tempTable.GetRowSource();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [Signature("()Ljava/util/List<Lcom/solrivik/report/Field;>;")]
        [LineNumberTable(new byte[] { 159, 95, 130, 110, 127, 6, 151 })]
        internal virtual List GetJoinedFields() {
            // Same completeness check as CreateRowSource.
            if (root.HasChildren()) {
                BaseUtils.error(new StringBuilder().append("Joining incomplete\n").append(root).toString());
                throw ReportExceptionFactory.createReportException(i18n.ReportErrorCode.fre, new object[0]);
            }
            return root.tempTable.GetSelectedColumns();
        }

        [LineNumberTable(new byte[] { 159, 92, 129, 67, 104 })]
        internal virtual void SetSuppressFilter(bool suppress) {
            suppressFilter = suppress;
        }

        /// <summary>
        /// Static entry to Merge, used by JoinVisitor.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
        [LineNumberTable(new byte[] { 159, 135, 129, 67 })]
        internal static void MergeNodes(TableJoiner joiner, TableNode parent, TableNode child, bool mergeRequired) {
            joiner.Merge(parent, child, mergeRequired);
        }

        /// <summary>
        /// Fills the owner's tableSourceNodes map while the constructor walks the tree.
        /// </summary>
        [SourceFile("SourceFile")]
        [InnerClass(null, 0)]
        [EnclosingMethod(null, "<init>", "(Lcytanor.report.bk;Lcytanor.report.database.fetch.f;)V")]
        internal class TableSourceRegistrar : Object, TableNode.INodeVisitor {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal TableJoiner owner;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(46)]
            internal TableSourceRegistrar(TableJoiner owner) {
                this.owner = owner;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 130, 98, 121 })]
            public virtual void Visit(TableNode node) {
                TableJoiner.GetTableSourceNodes(owner).put(node.getTableSource(), node);
            }
        }

        /// <summary>
        /// Makes at most one merge per visited node: the first child that has a temp table is
        /// merged into a node that also has one.
        /// </summary>
        [SourceFile("SourceFile")]
        [InnerClass(null, 0)]
        [EnclosingMethod(null, "ty", "()V")]
        internal class JoinVisitor : Object, TableNode.INodeVisitor {
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal bool mergeRequired;
            [Modifiers(Modifiers.Final | Modifiers.Synthetic)]
            internal TableJoiner owner;

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 110, 129, 67 })]
            internal JoinVisitor(TableJoiner owner, bool mergeRequired) {
                this.owner = owner;
                this.mergeRequired = mergeRequired;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [LineNumberTable(new byte[] { 159, 109, 98, 108, 127, 2, 137, 127, 7, 99, 98, 167, 134 })]
            public virtual void Visit(TableNode node) {
                // A node without its own temp table cannot receive a merge yet.
                if (node.tempTable != null) {
                    Iterator children = node.GetChildren().iterator();
                    while (true) {
                        if (!children.hasNext())
                            break;
                        TableNode child = (TableNode)children.next();
                        if (child.tempTable != null) {
                            try {
                                TableJoiner.MergeNodes(owner, node, child, mergeRequired);
                                // Stops after one merge, because Merge has just changed the
                                // children list this loop iterates over.
                                break;
                            } catch (ReportException ex) {
                                FetchException.Throw(ex);
                            }
                        }
                    }
                }
            }
        }
    }
}
