/*
 * Builds the join tree that drives data fetching: CreateRoot turns the report's joins into
 * spanning trees of table sources, adds unjoined tables as single-node trees, and hangs every tree
 * under the first one, so one root stands for the whole report. Joins that would close a cycle
 * stay out of the tree and are gathered in a cycle-join set. GetDatasources and BuildPartialForest
 * then cut this tree per datasource, copying one datasource's nodes into new roots that share the
 * original's cycle-join set. GetTableSources and the nested visitors walk the tree through
 * Traverse.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using cytanor.report;

namespace cytanor.report.database.fetch
{
	public class FetchTreeRoot : TableNode
	{
		/// <summary>
		/// Joins left out of the tree because both ends were already in it; partial roots made by
		/// BuildPartialTree are given this same set instance.
		/// </summary>
		private global::java.util.Set cycleJoins;
		
		/// <summary>
		/// Table sources of every node, in the order Traverse visits them.
		/// </summary>
		public virtual global::java.util.List GetTableSources()
		{
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			Traverse(new global::cytanor.report.database.fetch.FetchTreeRoot.TableSourceCollector(this, arrayList));
			return arrayList;
		}
		
		public virtual global::java.util.Set GetCycleJoins()
		{
			return cycleJoins;
		}
		
		internal virtual string ToTreeString()
		{
			// A header line with toString comes first, then the indented tree from AppendTree.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(new global::java.lang.StringBuilder().append("Tree: ").append(toString()).append("\n").toString());
			AppendTree(stringBuilder, "", true, false);
			return stringBuilder.toString();
		}
		
		/// <summary>
		/// A root carries no join of its own, hence the null join.
		/// </summary>
		internal FetchTreeRoot(global::cytanor.report.TableSource ts)
			: base(ts, null)
		{
			cycleJoins = new global::java.util.HashSet();
		}
		
		/// <summary>
		/// Copies the nodes of datasource into forest. A matching node becomes a child of parent,
		/// or a new root when parent is null; a non-matching node marks the forest finalized and
		/// passes null down, so its matching descendants start new trees. Example: A(ds1) -&gt;
		/// B(ds2) -&gt; C(ds1) gives ds1 the trees A and C in a finalized forest.
		/// </summary>
		private void BuildPartialTree(TableNode node, global::cytanor.report.Datasource datasource, TableNode parent, TableForest forest)
		{
			TableNode current = null;
			if (node.getTableSource().getDatasource() == datasource)
			{
				if (parent == null)
				{
					global::cytanor.report.database.fetch.FetchTreeRoot root = new global::cytanor.report.database.fetch.FetchTreeRoot(node.getTableSource());
					root.SetCycleJoins(GetCycleJoins());
					forest.AddTree(root);
					current = root;
				}
				else
				{
					current = new TableNode(node.getTableSource(), node.GetJoin());
					parent.AddChild(current);
				}
			}
			else
			{
				forest.SetFinalized(true);
			}
			global::java.util.Iterator iterator = node.GetChildren().iterator();
			while (iterator.hasNext())
			{
				TableNode child = (TableNode)iterator.next();
				BuildPartialTree(child, datasource, current, forest);
			}
		}
		
		/// <summary>
		/// Grows node's subtree from joins, consuming each join that touches node's table source:
		/// if the other end is already in visitedSources the join closes a cycle and goes to
		/// cycleJoinSet, otherwise the other end becomes a child. Children are descended into only
		/// after node's own joins are consumed, so tables joined directly to node attach at the
		/// shallowest level.
		/// </summary>
		private static void AttachJoinedTables(TableNode node, global::java.util.List joins, global::java.util.Set visitedSources, global::java.util.Set cycleJoinSet)
		{
			global::cytanor.report.TableSource ts = node.getTableSource();
			global::java.util.Iterator iterator = joins.iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.Join join = (global::cytanor.report.Join)iterator.next();
				if (join.getTargetTableSource() == ts || join.getSourceTableSource() == ts)
				{
					// Removed whether it becomes a tree edge or a cycle join, so no join is
					// handled twice.
					iterator.remove();
					global::cytanor.report.TableSource otherSource = ((join.getSourceTableSource() != ts) ? join.getSourceTableSource() : join.getTargetTableSource());
					if (visitedSources.contains(otherSource))
					{
						cycleJoinSet.add(join);
					}
					else
					{
						visitedSources.add(otherSource);
						// The join is turned so its target is the new child, keeping each child's
						// join pointing from parent to child.
						if (join.getSourceTableSource() == otherSource)
						{
							join.swapJoin();
						}
						TableNode childNode = new TableNode(join.getTargetTableSource(), join);
						node.AddChild(childNode);
					}
				}
			}
			global::java.util.Iterator iterator2 = node.GetChildren().iterator();
			while (iterator2.hasNext())
			{
				TableNode child = (TableNode)iterator2.next();
				global::cytanor.report.database.fetch.FetchTreeRoot.AttachJoinedTables(child, joins, visitedSources, cycleJoinSet);
			}
		}
		
		internal virtual void SetCycleJoins(global::java.util.Set s)
		{
			cycleJoins = s;
		}
		
		/// <summary>
		/// Core is recognised only by the exact configuration name "Core".
		/// </summary>
		private bool IsCoreDatasource(global::cytanor.report.Datasource d)
		{
			return global::java.lang.String.instancehelper_equals("Core", d.getDataSourceConfigurationName());
		}
		
		public override string toString()
		{
			return new global::java.lang.StringBuilder().append(base.toString()).append(" [Root] CycleJoins:").append(cycleJoins).toString();
		}
		
		/// <summary>
		/// Returns null when there are neither joins nor eligible unjoined tables; b true admits
		/// unjoined tables that fail CanReadRows.
		/// </summary>
		internal static global::cytanor.report.database.fetch.FetchTreeRoot CreateRoot(global::cytanor.report.DatabaseTables dt, bool b)
		{
			int i = (b ? 1 : 0);
			global::java.util.List joins = global::cytanor.report.ReportHelpers.GetJoins(dt);
			global::java.util.HashSet ts = new global::java.util.HashSet();
			// Working copy that AttachJoinedTables consumes; the loop ends once every join has
			// become a tree edge or a cycle join.
			global::java.util.LinkedList pendingJoins = new global::java.util.LinkedList();
			int joinIndex;
			for (joinIndex = 0; joinIndex < joins.size(); joinIndex++)
			{
				pendingJoins.add(joins.get(joinIndex));
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			while (!pendingJoins.isEmpty())
			{
				// Each pass starts a new tree for joins not reached from earlier trees.
				global::cytanor.report.TableSource rootSource = global::cytanor.report.database.fetch.TableForest.FindRootSource(pendingJoins);
				global::cytanor.report.database.fetch.FetchTreeRoot tree = new global::cytanor.report.database.fetch.FetchTreeRoot(rootSource);
				// ts gathers every table already placed in a tree, so the unjoined-table pass
				// below skips them.
				ts.add(rootSource);
				global::java.util.Set treeCycleJoins = tree.GetCycleJoins();
				global::cytanor.report.database.fetch.FetchTreeRoot.AttachJoinedTables(tree, pendingJoins, ts, treeCycleJoins);
				arrayList.add(tree);
				if (!treeCycleJoins.isEmpty() && global::cytanor.report.BaseUtils.isWarning())
				{
					global::java.util.Iterator cycleIterator = treeCycleJoins.iterator();
					while (cycleIterator.hasNext())
					{
						global::cytanor.report.Join cycleJoin = (global::cytanor.report.Join)cycleIterator.next();
						global::cytanor.report.BaseUtils.warning(new global::java.lang.StringBuilder().append("A cycle in join definition was detected. The join between ").append(cycleJoin.getSourceAlias()).append(" and ").append(cycleJoin.getTargetAlias()).append(" will appended to the first possible join condition.").toString());
					}
				}
			}
			for (int datasourceIndex = 0; datasourceIndex < dt.getDatasourceCount(); datasourceIndex++)
			{
				global::cytanor.report.Datasource datasource = dt.getDatasource(datasourceIndex);
				for (int sourceIndex = 0; sourceIndex < datasource.getTableSourceCount(); sourceIndex++)
				{
					global::cytanor.report.TableSource tableSource = datasource.getTableSource(sourceIndex);
					// An unjoined table becomes a single-node tree unless its alias starts with %
					// or #.
					if (!global::java.lang.String.instancehelper_startsWith(tableSource.getAlias(), "%") && !global::java.lang.String.instancehelper_startsWith(tableSource.getAlias(), "#") && !ts.contains(tableSource) && (i != 0 || global::cytanor.report.ReportHelpers.CanReadRows(tableSource)))
					{
						arrayList.add(new global::cytanor.report.database.fetch.FetchTreeRoot(tableSource));
					}
				}
			}
			if (arrayList.isEmpty())
			{
				return null;
			}
			global::cytanor.report.database.fetch.FetchTreeRoot firstTree = (global::cytanor.report.database.fetch.FetchTreeRoot)arrayList.get(0);
			// Every other tree becomes a child of the first, and its cycle joins merge into the
			// first's set; trees T1, T2, T3 give T1 with T2 and T3 added as children.
			for (int treeIndex = 1; treeIndex < arrayList.size(); treeIndex++)
			{
				global::cytanor.report.database.fetch.FetchTreeRoot otherTree = (global::cytanor.report.database.fetch.FetchTreeRoot)arrayList.get(treeIndex);
				firstTree.AddChild(otherTree);
				firstTree.GetCycleJoins().addAll(otherTree.GetCycleJoins());
			}
			arrayList.clear();
			arrayList.add(firstTree);
			return firstTree;
		}
		
		/// <summary>
		/// Returns datasources in dt order, limited to those with at least one node in this tree.
		/// With two or more and Core first, only Core is kept: [Core, X, Y] becomes [Core].
		/// </summary>
		internal virtual global::java.util.List GetDatasources(global::cytanor.report.DatabaseTables dt)
		{
			global::java.util.HashSet hs = new global::java.util.HashSet();
			Traverse(new global::cytanor.report.database.fetch.FetchTreeRoot.CycleJoinCollector(this, hs));
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList(hs.size());
			for (int i = 0; i < dt.getDatasourceCount(); i++)
			{
				global::cytanor.report.Datasource ds = dt.getDatasource(i);
				if (hs.contains(ds))
				{
					arrayList.add(ds);
				}
			}
			if (arrayList.size() >= 2 && IsCoreDatasource((global::cytanor.report.Datasource)arrayList.get(0)))
			{
				for (int i = arrayList.size() - 1; i > 0; i--)
				{
					arrayList.remove(i);
				}
			}
			return arrayList;
		}
		
		/// <summary>
		/// For Core the forest holds this whole tree unchanged; otherwise it holds copies of d's
		/// nodes only.
		/// </summary>
		public virtual global::cytanor.report.database.fetch.TableForest BuildPartialForest(global::cytanor.report.Datasource d, global::cytanor.report.database.fetch.FormulaTreeCache cache)
		{
			global::cytanor.report.database.fetch.TableForest forest = new global::cytanor.report.database.fetch.TableForest(cache);
			if (IsCoreDatasource(d))
			{
				forest.AddTree(this);
			}
			else
			{
				BuildPartialTree(this, d, null, forest);
			}
			return forest;
		}
		
		/// <summary>
		/// Visitor that adds each visited node's datasource to the set, so each datasource appears
		/// once.
		/// </summary>
		internal class CycleJoinCollector : global::java.lang.Object, TableNode.INodeVisitor
		{
			internal global::java.util.Set datasources;
			
			internal global::cytanor.report.database.fetch.FetchTreeRoot owner;
			
			internal CycleJoinCollector(global::cytanor.report.database.fetch.FetchTreeRoot root, global::java.util.Set set)
			{
				owner = root;
				datasources = set;
			}
			
			public virtual void Visit(global::cytanor.report.database.fetch.TableNode node)
			{
				datasources.add(node.getTableSource().getDatasource());
			}
		}
		
		/// <summary>
		/// Visitor that appends each visited node's table source in visit order.
		/// </summary>
		internal class TableSourceCollector : global::java.lang.Object, TableNode.INodeVisitor
		{
			internal global::java.util.List tableSources;
			
			internal global::cytanor.report.database.fetch.FetchTreeRoot owner;
			
			internal TableSourceCollector(global::cytanor.report.database.fetch.FetchTreeRoot root, global::java.util.List list)
			{
				owner = root;
				tableSources = list;
			}
			
			public virtual void Visit(global::cytanor.report.database.fetch.TableNode node)
			{
				tableSources.add(node.getTableSource());
			}
		}
	}
}
