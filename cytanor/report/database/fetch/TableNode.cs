using java.lang;
using java.util;

namespace cytanor.report.database.fetch
{
    /// <summary>
    /// One table source in a fetch tree, with the join that ties it to its parent (null at a root).
    /// The child list is live: the joiner rewires it while merging, and <see cref="tempTable"/> holds
    /// the rows once the source's data factory delivered them.
    /// </summary>
    public class TableNode : java.lang.Object
    {
        private readonly global::cytanor.report.TableSource tableSource;

        private readonly global::cytanor.report.Join join;

        private readonly ArrayList children;

        internal TempTableFetch tempTable;

        public TableNode(global::cytanor.report.TableSource ts, global::cytanor.report.Join join)
        {
            tableSource = ts;
            this.join = join;
            children = new ArrayList();
        }

        public virtual global::cytanor.report.TableSource getTableSource()
        {
            return tableSource;
        }

        public virtual global::cytanor.report.Join GetJoin()
        {
            return join;
        }

        public virtual List GetChildren()
        {
            return children;
        }

        public virtual void AddChild(TableNode node)
        {
            children.add(node);
        }

        public virtual bool HasChildren()
        {
            return !children.isEmpty();
        }

        /// <summary>
        /// Visits this node, then each subtree in child order (pre-order).
        /// </summary>
        public virtual void Traverse(INodeVisitor visitor)
        {
            visitor.Visit(this);
            Iterator iterator = children.iterator();
            while (iterator.hasNext())
            {
                ((TableNode)iterator.next()).Traverse(visitor);
            }
        }

        /// <summary>
        /// The joins of this subtree: each child's join to its parent, parents first.
        /// </summary>
        public virtual List CollectJoins()
        {
            ArrayList joins = new ArrayList();
            Traverse(new JoinCollector(joins));
            return joins;
        }

        /// <summary>
        /// Writes the children as an indented tree, one line each, below a line already written for
        /// this node.
        /// </summary>
        internal virtual void AppendTree(StringBuilder sb, string indent, bool last, bool withSelf)
        {
            string childIndent = indent;
            if (withSelf)
            {
                sb.append(indent).append(last ? "`-- " : "|-- ").append(toString()).append("\n");
                childIndent = indent + (last ? "    " : "|   ");
            }
            for (int i = 0; i < children.size(); i++)
            {
                ((TableNode)children.get(i)).AppendTree(sb, childIndent, i == children.size() - 1, true);
            }
        }

        public override string toString()
        {
            StringBuilder sb = new StringBuilder().append(tableSource);
            if (join != null)
            {
                sb.append(" <- ").append(join);
            }
            if (tempTable != null)
            {
                sb.append(" [fetched]");
            }
            return sb.toString();
        }

        public interface INodeVisitor
        {
            void Visit(TableNode node);
        }

        private sealed class JoinCollector : java.lang.Object, INodeVisitor
        {
            private readonly List joins;

            internal JoinCollector(List joins)
            {
                this.joins = joins;
            }

            public void Visit(TableNode node)
            {
                if (node.GetJoin() != null)
                {
                    joins.add(node.GetJoin());
                }
            }
        }
    }
}
