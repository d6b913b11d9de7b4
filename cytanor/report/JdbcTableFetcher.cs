using cytanor.report.database;
using cytanor.report.database.fetch;

namespace cytanor.report
{
	/// <summary>
	/// Fetches the tables of one JDBC data source for a report (Database.fetchData): one SELECT per
	/// fetch tree of the source's forest, with the tree's joins and, where the SQL allows, the
	/// record selection and the sort done by the database. When the database rejects the
	/// statement, it is built again without the WHERE clause, then also without the ORDER BY, as
	/// DataFetcher does for the statements it shows. Each result goes to the collector with the
	/// fields it holds and what is still to be done locally (filter, sort).
	/// </summary>
	internal sealed class JdbcTableFetcher : java.lang.Object
	{
		private readonly ReportRendererBase renderer;

		/// <summary>Class initialisation hook its users call before creating instances (as Text.InitializeStatics6).</summary>
		internal static void InitializeStatics()
		{
		}

		internal JdbcTableFetcher(ReportRendererBase renderer)
		{
			this.renderer = renderer;
		}

		/// <summary>Fetches every tree of the forest and hands its rows to the collector.</summary>
		internal void FetchForest(TableForest forest, DataCollector collector)
		{
			java.util.Iterator trees = forest.GetTrees().iterator();
			while (trees.hasNext())
			{
				Fetch((FetchTreeRoot)trees.next(), forest.GetOwner(), collector);
			}
		}

		private void Fetch(FetchTreeRoot tree, FormulaTreeCache cache, DataCollector collector)
		{
			java.util.List tableSources = tree.GetTableSources();
			Datasource datasource = ((TableSource)tableSources.get(0)).getDatasource();
			JdbcData jdbc = (JdbcData)datasource.getDataFactory();
			bool whereOnDb = true;
			bool sortOnDb = true;
			while (true)
			{
				SqlSelectBuilder.ResetStatics();
				SqlSelectBuilder builder = new SqlSelectBuilder(jdbc.getConfiguration(), jdbc.getSqlSyntax(), cache);
				builder.SetWhereOnDb(whereOnDb);
				builder.SetSortOnDb(sortOnDb);
				builder.SetDefaultSql(true);
				builder.WithReportDefinition(renderer);
				builder.SetJoins(tree.CollectJoins());
				builder.SetTableSources(tableSources);
				builder.SetJoinSet(tree.GetCycleJoins());
				try
				{
					string sql = builder.BuildSelectStatement();
					sql = new cytanor.report.database.sql.PromptPlaceholderReplacer(jdbc.getSqlSyntax()).replace(sql, renderer.getFields());
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("SQL: " + sql);
					}
					java.sql.Statement statement = datasource.getConnection().createStatement();
					java.sql.ResultSet resultSet = statement.executeQuery(sql);
					// A distinct report gets its DISTINCT in the statement, so nothing is left to do
					// for it locally.
					collector.addJoinedData(tableSources, new TableData(resultSet), builder.GetSelectedFields(), !builder.CanPushWhere(), !builder.IsSortExecutedOnDb(), false, null);
					return;
				}
				catch (System.Exception ex) when (ex is ReportException || ex is java.sql.SQLException)
				{
					// First the selection moves to the report, then also the sort; with both
					// local the error stands.
					if (whereOnDb)
					{
						whereOnDb = false;
					}
					else if (sortOnDb)
					{
						sortOnDb = false;
						whereOnDb = true;
					}
					else
					{
						throw;
					}
					BaseUtils.warning("SQL statement failed, fetching again with more done in the report: " + ex.Message);
				}
			}
		}
	}
}
