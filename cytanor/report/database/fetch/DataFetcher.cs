/*
 * Turns the renderer's database tables into one fetch tree and then either fetches and joins rows
 * or produces SQL text from it. Every public method rebuilds the tree with
 * FetchTreeRoot.CreateRoot and treats a null root as "no tables". The tree is then cut per
 * datasource with BuildPartialForest, and one FormulaTreeCache is shared across all calls.
 * FetchData hands each partial forest to that datasource's data factory with one shared
 * TableJoiner and installs the joined rows on the renderer's data source; the other methods feed
 * the trees to SqlSelectBuilder or FetchOperation. The flags set by SetProcessSubqueries and
 * WithSqlJoins only affect calls made after they are set.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using cytanor.report;

namespace cytanor.report.database.fetch
{
	/// <summary>
	/// Keeps only settings and the cache; no tree is stored between calls, so each public method
	/// builds its tree again from the renderer's current tables.
	/// </summary>
	public class DataFetcher : global::java.lang.Object
	{
		/// <summary>
		/// Passed to SetSkipPlaceholders on every SqlSelectBuilder and FetchOperation this class
		/// creates.
		/// </summary>
		private bool useSqlJoins;
		
		/// <summary>
		/// Handed to the joiner as its suppress-filter setting in FetchData.
		/// </summary>
		private bool processSubqueries;
		
		/// <summary>
		/// Created once per fetcher and passed to every partial forest and SQL builder, so all
		/// calls on this fetcher share the same cache.
		/// </summary>
		private global::cytanor.report.database.fetch.FormulaTreeCache formulaTreeCache;
		
		private global::cytanor.report.ReportRendererBase renderer;
		
		public DataFetcher(global::cytanor.report.ReportRendererBase renderer)
		{
			formulaTreeCache = new global::cytanor.report.database.fetch.FormulaTreeCache();
			this.renderer = renderer;
		}
		
		/// <summary>
		/// Returns one SELECT string per tree in the partial forest for datasource d; with no
		/// tables the result is an empty immutable list.
		/// </summary>
		public virtual global::java.util.List BuildSqlStatements(global::cytanor.report.database.JdbcData jd, global::cytanor.report.Datasource d)
		{
			// The second argument admits unjoined tables that fail CanReadRows when the report has
			// sort criteria.
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(renderer.GetDatabaseTables(), global::cytanor.report.ReportHelpers.HasSortCriteria(renderer));
			if (root == null)
			{
				return global::java.util.Collections.emptyList();
			}
			global::cytanor.report.database.fetch.TableForest forest = root.BuildPartialForest(d, formulaTreeCache);
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = forest.GetTrees().iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.database.fetch.FetchTreeRoot tree = (global::cytanor.report.database.fetch.FetchTreeRoot)iterator.next();
				arrayList.add(BuildSelectSql(jd, tree));
			}
			return arrayList;
		}
		
		/// <summary>
		/// Only stores the flag; it is read by the next FetchData call.
		/// </summary>
		public virtual void SetProcessSubqueries(bool b)
		{
			int i = (b ? 1 : 0);
			processSubqueries = (i != 0);
		}
		
		/// <summary>
		/// Returns this so the call can be chained after the constructor.
		/// </summary>
		public virtual global::cytanor.report.database.fetch.DataFetcher WithSqlJoins(bool b)
		{
			int i = (b ? 1 : 0);
			useSqlJoins = (i != 0);
			return this;
		}
		
		/// <summary>
		/// Fetches every datasource in the tree and leaves the renderer's data source holding the
		/// joined rows and fields, or an empty row source when there are no tables; throws
		/// IllegalStateException when the joiner cannot build a row source.
		/// </summary>
		public virtual void FetchData()
		{
			global::cytanor.report.DatabaseTables tables = renderer.GetDatabaseTables();
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(tables, global::cytanor.report.ReportHelpers.HasSortCriteria(renderer));
			if (root == null)
			{
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug("DataFetcher no tables");
				}
				// With no tables the report still gets a row source: both slots share one empty
				// ArrayRowSource.
				global::cytanor.report.ReportRowProcessor processor = renderer.GetDataSource();
				global::cytanor.report.rowsource.ArrayRowSource emptyRows = new global::cytanor.report.rowsource.ArrayRowSource();
				processor.SetRowSource(emptyRows);
				processor.SetRowSource2(emptyRows);
			}
			else
			{
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("DataFetcher Master Tree:\n").append(root.ToTreeString()).toString());
				}
				// One joiner serves all datasources, so rows delivered by each data factory
				// collect in it until CreateRowSource is called.
				global::cytanor.report.database.fetch.TableJoiner joiner = new global::cytanor.report.database.fetch.TableJoiner(renderer.GetDataSource(), root);
				joiner.SetSuppressFilter(processSubqueries);
				// GetDatasources yields the tree's datasources in table order, or only the first
				// when that one is the Core configuration.
				global::java.util.Iterator iterator = root.GetDatasources(tables).iterator();
				while (iterator.hasNext())
				{
					global::cytanor.report.Datasource datasource = (global::cytanor.report.Datasource)iterator.next();
					global::cytanor.report.database.fetch.TableForest forest = root.BuildPartialForest(datasource, formulaTreeCache);
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("DataFetcher Partial Forest for ").append(datasource).append(":\n").append(forest.Describe()).toString());
					}
					// The data factory receives the partial forest and delivers its rows into the
					// shared joiner.
					datasource.getDataFactory().fetchData(renderer.getEngine(), forest, joiner);
				}
				// CheckFeasibleJoins runs once per child of the root; a root with three children
				// gets three calls.
				for (int remaining = root.GetChildren().size(); remaining > 0; remaining--)
				{
					joiner.CheckFeasibleJoins();
				}
				// Marked after every datasource has delivered and before the row source is built.
				renderer.GetRenderState().MarkDataFetchingEnd(renderer.IsMainReport());
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(new global::java.lang.StringBuilder().append("DataFetcher Master Tree after fetching:\n").append(root.ToTreeString()).toString());
				}
				global::cytanor.report.rowsource.IRowSource rowSource = joiner.CreateRowSource();
				// A null row source means the joiner could not combine what was delivered; the
				// message lists the root's children as the tables involved.
				if (rowSource == null)
				{
					string message = new global::java.lang.StringBuilder().append("Joining failure. Data was not fully delivered by data factory: ").append(root.GetChildren()).toString();
					throw new global::java.lang.IllegalStateException(message);
				}
				// Both slots get the same joined row source, followed by the joiner's field list.
				renderer.GetDataSource().SetRowSource(rowSource);
				renderer.GetDataSource().SetRowSource2(rowSource);
				renderer.GetDataSource().SetFields(joiner.GetJoinedFields());
			}
		}
		
		/// <summary>
		/// Returns the JDBC statements for every datasource in the tree, in datasource order; a
		/// datasource whose factory does not use a JDBC driver adds a single empty string instead.
		/// </summary>
		public virtual global::java.util.List GetJdbcStatements()
		{
			global::cytanor.report.DatabaseTables tables = renderer.GetDatabaseTables();
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(tables, global::cytanor.report.ReportHelpers.HasSortCriteria(renderer));
			if (root == null)
			{
				return global::java.util.Collections.emptyList();
			}
			global::java.util.ArrayList arrayList = new global::java.util.ArrayList();
			global::java.util.Iterator iterator = root.GetDatasources(tables).iterator();
			while (iterator.hasNext())
			{
				global::cytanor.report.Datasource datasource = (global::cytanor.report.Datasource)iterator.next();
				global::cytanor.report.database.fetch.TableForest forest = root.BuildPartialForest(datasource, formulaTreeCache);
				if (global::cytanor.report.database.DatabaseUtils.useJdbcDriver(datasource.getDataFactory()))
				{
					// FetchOperation static state is reset before each new operation.
					global::cytanor.report.database.FetchOperation.ResetStatics();
					global::cytanor.report.database.FetchOperation operation = new global::cytanor.report.database.FetchOperation(renderer);
					operation.SetSkipPlaceholders(useSqlJoins);
					arrayList.addAll(operation.CreateStatements(forest));
				}
				else
				{
					arrayList.add("");
				}
			}
			return arrayList;
		}
		
		/// <summary>
		/// Builds the tree without the sort-criteria exemption, so unjoined tables that fail
		/// CanReadRows are left out, and returns the number of table sources in the whole tree,
		/// roots and children alike, or 0 with no tables.
		/// </summary>
		public virtual int CountRootTrees()
		{
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(renderer.GetDatabaseTables(), false);
			if (root == null)
			{
				return 0;
			}
			return root.GetTableSources().size();
		}
		
		/// <summary>
		/// Like one pass of GetJdbcStatements for a given datasource, but the tree always admits
		/// unjoined tables regardless of CanReadRows; a non-JDBC datasource yields an empty list.
		/// </summary>
		public virtual global::java.util.List GetDatasourceSql(global::cytanor.report.Datasource d)
		{
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(renderer.GetDatabaseTables(), true);
			if (root == null)
			{
				return global::java.util.Collections.emptyList();
			}
			global::cytanor.report.database.fetch.TableForest forest = root.BuildPartialForest(d, formulaTreeCache);
			if (global::cytanor.report.database.DatabaseUtils.useJdbcDriver(d.getDataFactory()))
			{
				global::cytanor.report.database.FetchOperation.ResetStatics();
				global::cytanor.report.database.FetchOperation operation = new global::cytanor.report.database.FetchOperation(renderer);
				operation.SetSkipPlaceholders(useSqlJoins);
				return operation.CreateStatements(forest);
			}
			return global::java.util.Collections.emptyList();
		}
		
		/// <summary>
		/// Builds the SELECT for one tree, retrying with less work on the database after a
		/// ReportException or SQLException; any other exception passes straight through.
		/// </summary>
		private string BuildSelectSql(global::cytanor.report.database.JdbcData jd, global::cytanor.report.database.fetch.FetchTreeRoot tree)
		{
			// Attempts run as (where, sort): (true, true), (false, true), (true, false), (false,
			// false); a fourth failure is rethrown.
			bool whereOnDb = true;
			bool sortOnDb = true;
			while (true)
			{
				try
				{
					// Static builder state is reset before every attempt, retries included.
					global::cytanor.report.SqlSelectBuilder.ResetStatics();
					global::cytanor.report.SqlSelectBuilder builder = new global::cytanor.report.SqlSelectBuilder(jd.getConfiguration(), jd.getSqlSyntax(), formulaTreeCache);
					builder.SetWhereOnDb(whereOnDb);
					builder.SetSortOnDb(sortOnDb);
					builder.SetDefaultSql(true);
					builder.WithReportDefinition(renderer);
					builder.SetSkipPlaceholders(useSqlJoins);
					builder.SetJoins(tree.CollectJoins());
					builder.SetTableSources(tree.GetTableSources());
					builder.SetJoinSet(tree.GetCycleJoins());
					return builder.BuildSelectStatement();
				}
				catch (global::System.Exception exception) when (exception is global::cytanor.report.ReportException || exception is global::java.sql.SQLException)
				{
					// First fallback keeps sorting on the database but stops filtering there.
					if (whereOnDb)
					{
						whereOnDb = false;
					}
					else
					{
						// Where and sort are both already off, so no fallback remains and the
						// caught exception is rethrown unchanged.
						if (!sortOnDb)
						{
							throw;
						}
						// Second fallback drops database sorting and tries database filtering
						// again.
						sortOnDb = false;
						whereOnDb = true;
					}
				}
			}
		}
		
		/// <summary>
		/// Prepares, but does not run, a builder for a single query: the tree must have exactly one
		/// datasource and d's partial forest exactly one tree, else ReportException with code 0 is
		/// thrown. Filtering and sorting are kept off the database.
		/// </summary>
		public virtual global::cytanor.report.SqlSelectBuilder BuildSingleQuery(global::cytanor.report.database.JdbcData jd, global::cytanor.report.Datasource d)
		{
			global::cytanor.report.database.fetch.FetchTreeRoot root = global::cytanor.report.database.fetch.FetchTreeRoot.CreateRoot(renderer.GetDatabaseTables(), true);
			if (root == null)
			{
				string noTablesMessage = "No tables in current configuration";
				int noTablesCode = 0;
				throw new global::cytanor.report.ReportException(noTablesMessage, noTablesCode);
			}
			// Counted after GetDatasources trims a leading Core datasource, so a tree with Core
			// plus others passes this check.
			if (root.GetDatasources(renderer.GetDatabaseTables()).size() != 1)
			{
				string datasourcesMessage = "Multiple datasources are not supported";
				int datasourcesCode = 0;
				throw new global::cytanor.report.ReportException(datasourcesMessage, datasourcesCode);
			}
			global::cytanor.report.database.fetch.TableForest forest = root.BuildPartialForest(d, formulaTreeCache);
			global::java.util.List trees = forest.GetTrees();
			// More than one tree arises when d's tables are separated by tables of another
			// datasource.
			if (trees.size() != 1)
			{
				string queriesMessage = "Multiple SQL queries are not supported";
				int queriesCode = 0;
				throw new global::cytanor.report.ReportException(queriesMessage, queriesCode);
			}
			global::cytanor.report.database.fetch.FetchTreeRoot tree = (global::cytanor.report.database.fetch.FetchTreeRoot)trees.get(0);
			global::cytanor.report.SqlSelectBuilder.ResetStatics();
			global::cytanor.report.SqlSelectBuilder builder = new global::cytanor.report.SqlSelectBuilder(jd.getConfiguration(), jd.getSqlSyntax(), formulaTreeCache);
			builder.WithReportDefinition(renderer);
			builder.SetSkipPlaceholders(useSqlJoins);
			builder.SetWhereOnDb(false);
			builder.SetSortOnDb(false);
			builder.SetDefaultSql(true);
			builder.SetJoins(tree.CollectJoins());
			builder.SetTableSources(tree.GetTableSources());
			builder.SetJoinSet(tree.GetCycleJoins());
			// Returned without calling BuildSelectStatement.
			return builder;
		}
	}
}
