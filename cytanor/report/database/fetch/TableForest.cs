using java.lang;
using java.util;

namespace cytanor.report.database.fetch
{
    /// <summary>
    /// The fetch trees of one data source, handed to its data factory. The factory sees only the
    /// table sources; the formula tree cache it was built with is its owner.
    /// </summary>
    public class TableForest : java.lang.Object, FetchTables
    {
        private readonly FormulaTreeCache owner;

        private readonly ArrayList trees;

        /// <summary>
        /// Set when the source's tables were cut out of a larger tree that also holds other sources.
        /// </summary>
        private bool finalized;

        public TableForest(FormulaTreeCache owner)
        {
            this.owner = owner;
            trees = new ArrayList();
        }

        public virtual FormulaTreeCache GetOwner()
        {
            return owner;
        }

        public virtual void AddTree(FetchTreeRoot tree)
        {
            trees.add(tree);
        }

        public virtual List GetTrees()
        {
            return trees;
        }

        public virtual void SetFinalized(bool b)
        {
            finalized = b;
        }

        /// <summary>
        /// Every table source of every tree, trees in order, each tree parents first.
        /// </summary>
        public virtual List getTableSources()
        {
            ArrayList list = new ArrayList();
            Iterator iterator = trees.iterator();
            while (iterator.hasNext())
            {
                list.addAll(((FetchTreeRoot)iterator.next()).GetTableSources());
            }
            return list;
        }

        /// <summary>
        /// The table source a new join tree starts from: the source side of the first pending join
        /// whose source is no join's target, else the source of the first pending join.
        /// </summary>
        internal static global::cytanor.report.TableSource FindRootSource(List pendingJoins)
        {
            HashSet targets = new HashSet();
            Iterator iterator = pendingJoins.iterator();
            while (iterator.hasNext())
            {
                targets.add(((global::cytanor.report.Join)iterator.next()).getTargetTableSource());
            }
            iterator = pendingJoins.iterator();
            while (iterator.hasNext())
            {
                global::cytanor.report.TableSource source = ((global::cytanor.report.Join)iterator.next()).getSourceTableSource();
                if (!targets.contains(source))
                {
                    return source;
                }
            }
            return ((global::cytanor.report.Join)pendingJoins.get(0)).getSourceTableSource();
        }

        internal virtual string Describe()
        {
            StringBuilder sb = new StringBuilder();
            if (finalized)
            {
                sb.append("(part of a tree with other data sources)\n");
            }
            Iterator iterator = trees.iterator();
            while (iterator.hasNext())
            {
                FetchTreeRoot tree = (FetchTreeRoot)iterator.next();
                sb.append(tree.toString()).append("\n");
                tree.AppendTree(sb, "", true, false);
            }
            return sb.toString();
        }
    }
}
