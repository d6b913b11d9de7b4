namespace cytanor.report.database
{
    /// <summary>
    /// Builds the SQL a JDBC data source runs for its part of the fetch tree: one select statement
    /// per tree of the source's forest, with the record selection and the sort handed to the
    /// database where the SQL allows it.
    /// </summary>
    public class FetchOperation : java.lang.Object
    {
        private readonly global::cytanor.report.ReportRendererBase renderer;

        private bool skipPlaceholders;

        /// <summary>
        /// Loads the class (IKVM's static-initialiser trigger).
        /// </summary>
        public static void ResetStatics()
        {
        }

        public FetchOperation(global::cytanor.report.ReportRendererBase renderer)
        {
            this.renderer = renderer;
        }

        /// <summary>
        /// When set, prompt placeholders in the SQL stay as written instead of being filled in.
        /// </summary>
        public virtual void SetSkipPlaceholders(bool b)
        {
            skipPlaceholders = b;
        }

        /// <summary>
        /// The select statements of the forest's trees, in tree order. If a statement can't be built
        /// with the record selection and sort on the database, it is built without them, as the
        /// fetch itself does.
        /// </summary>
        public virtual java.util.List CreateStatements(global::cytanor.report.database.fetch.TableForest forest)
        {
            java.util.ArrayList statements = new java.util.ArrayList();
            java.util.Iterator iterator = forest.GetTrees().iterator();
            while (iterator.hasNext())
            {
                global::cytanor.report.database.fetch.FetchTreeRoot tree = (global::cytanor.report.database.fetch.FetchTreeRoot)iterator.next();
                JdbcData jd = (JdbcData)tree.getTableSource().getDatasource().getDataFactory();
                statements.add(BuildSelectSql(jd, tree, forest.GetOwner()));
            }
            return statements;
        }

        private string BuildSelectSql(JdbcData jd, global::cytanor.report.database.fetch.FetchTreeRoot tree, global::cytanor.report.database.fetch.FormulaTreeCache cache)
        {
            bool whereOnDb = true;
            bool sortOnDb = true;
            while (true)
            {
                try
                {
                    global::cytanor.report.SqlSelectBuilder.ResetStatics();
                    global::cytanor.report.SqlSelectBuilder builder = new global::cytanor.report.SqlSelectBuilder(jd.getConfiguration(), jd.getSqlSyntax(), cache);
                    builder.SetWhereOnDb(whereOnDb);
                    builder.SetSortOnDb(sortOnDb);
                    builder.SetDefaultSql(true);
                    builder.WithReportDefinition(renderer);
                    builder.SetSkipPlaceholders(skipPlaceholders);
                    builder.SetJoins(tree.CollectJoins());
                    builder.SetTableSources(tree.GetTableSources());
                    builder.SetJoinSet(tree.GetCycleJoins());
                    return builder.BuildSelectStatement();
                }
                catch (System.Exception exception) when (exception is global::cytanor.report.ReportException || exception is java.sql.SQLException)
                {
                    if (whereOnDb)
                    {
                        whereOnDb = false;
                    }
                    else
                    {
                        if (!sortOnDb)
                        {
                            throw;
                        }
                        sortOnDb = false;
                        whereOnDb = true;
                    }
                }
            }
        }
    }
}
