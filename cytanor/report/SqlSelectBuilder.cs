/*
 * Builds SQL SELECT text for a report from its table sources, joins, selected database and
 * SQL-expression fields, primary selection formula, and group and sort settings. Setup comes
 * first: WithReportDefinition supplies the renderer, and the setters supply table sources, joins
 * and flags. BuildSelectStatement then runs BuildWhere, AppendJoinsToWhere, the column loop with
 * AppendSqlFields, AppendFrom and, when database sorting is on, AppendOrderBy, in that order.
 * BuildWhere records through SetAvailability how much of the selection formula became SQL, and
 * CanPushWhere, CanPushJoin and CanPushSort read that state back. The fields placed in the select
 * list are kept in selectedFields, in select-list order, for GetSelectedFields. BuildSelect is a
 * lighter path that wraps caller-supplied clause texts around the same FROM builder.
 */
using cytanor.config;
using cytanor.error;
using cytanor.lib.list;
using cytanor.report.database.fetch;
using cytanor.report.database.sql;
using cytanor.report.formula;
using cytanor.report.formula.debug;
using cytanor.report.i18n;
using cytanor.report.list;
using cytanor.report.rowsource;
using IKVM.Attributes;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.report
{
    [SourceFile("SourceFile")]
    public class SqlSelectBuilder : java.lang.Object
    {
        /// <summary>
        /// Supplies the dialect switches read throughout: SQL-92 join syntax, join parenthesising,
        /// whether WHERE and ORDER BY may be pushed down, and the alias token for expression
        /// fields.
        /// </summary>
        private DatabaseConfiguration config;

        /// <summary>
        /// Holds parsed formula trees. BuildWhere restores the selection formula from it before
        /// evaluating and stores it back afterwards. It also restores the formula when the WHERE
        /// clause is not pushed down.
        /// </summary>
        private FormulaTreeCache formulaTreeCache;

        /// <summary>
        /// Dialect helper used to convert identifiers, render date-part functions and integer
        /// conversions, and passed to the placeholder replacer and to the formula-to-SQL
        /// conversion.
        /// </summary>
        private SqlSyntax sqlSyntax;

        /// <summary>
        /// Created once from the same syntax object; substitutes prompt placeholders in the
        /// finished statement unless skipPlaceholders is set.
        /// </summary>
        private PromptPlaceholderReplacer placeholderReplacer;

        /// <summary>
        /// Read only on failure paths. When true, BuildWhere marks a failed formula conversion as
        /// Cannot and logs it instead of throwing, and BuildSelectStatement rewraps a WHERE
        /// ReportException with code -153.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        [Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/Boolean;>;")]
        private static ConfigValue executeSqlWithoutFormulaOnError;

        /// <summary>
        /// Fields written into the select list, in select-list order. The list is cleared at the
        /// start of every BuildSelectStatement call, then filled by the column loop and by
        /// AppendSqlFields.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/report/Field;>;")]
        private java.util.List selectedFields;

        /// <summary>
        /// Whether ORDER BY is generated. It is set only through SetSortOnDb, which also requires
        /// the config switch, and is cleared by BuildSelectStatement or AppendOrderBy when a sort
        /// cannot be expressed in SQL.
        /// </summary>
        private bool sortOnDb;

        /// <summary>
        /// Whether the selection formula is turned into a WHERE clause. It also decides whether
        /// old-style join conditions can be emitted and which columns may be left out of the select
        /// list.
        /// </summary>
        private bool whereOnDb;

        /// <summary>
        /// Outcome of the last BuildWhere run: Full or Partial when SQL was produced, Empty when
        /// there was no formula text, Cannot when conversion was refused or failed. It starts as
        /// Full and keeps its previous value on BuildWhere paths that set nothing.
        /// </summary>
        private DatabaseTables.DataAvailability availability;

        /// <summary>
        /// Cleared by AppendJoinsToWhere when old-style joins would be needed but WHERE is not
        /// pushed to the database; nothing in this class sets it back to true.
        /// </summary>
        private bool enabled;

        /// <summary>
        /// When true, BuildWhere tells the engine to skip evaluation (unless placeholders are
        /// skipped) and removes the formula tree from the selection formula when it finishes.
        /// </summary>
        private bool defaultSql;

        /// <summary>
        /// Report being built; every build path reads it, so WithReportDefinition must be called
        /// before any build method.
        /// </summary>
        [Signature("Lcom/solrivik/report/ReportRendererBase<*>;")]
        private ReportRendererBase renderer;

        /// <summary>
        /// Joins in rendering order. AppendFrom reads them under SQL-92 syntax and
        /// AppendJoinsToWhere reads them otherwise; both index into the list, so it must be set
        /// before building.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/report/Join;>;")]
        private java.util.List joins;

        /// <summary>
        /// Tables that contribute columns and FROM entries. Under SQL-92 syntax, AppendFrom
        /// replaces this field with a copy that lacks the tables already covered by joins.
        /// </summary>
        [Signature("Ljava/util/List<Lcom/solrivik/report/TableSource;>;")]
        private java.util.List tableSources;

        /// <summary>
        /// Extra joins whose conditions are folded into a SQL-92 ON clause once both their aliases
        /// are in scope. Entries are removed from this set as they are used.
        /// </summary>
        [Signature("Ljava/util/Set<Lcom/solrivik/report/Join;>;")]
        private java.util.Set joinSet;

        /// <summary>
        /// When true, prompt placeholders stay in the returned text and the formula engine is
        /// marked optimizable. When false, the placeholders are replaced at the end of
        /// BuildSelectStatement.
        /// </summary>
        private bool skipPlaceholders;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [SpecialName]
        public static void ResetStatics()
        {
        }

        /// <summary>
        /// Starts with an empty field list, Full availability and enabled set. The renderer, joins
        /// and table sources stay null until the setters run, so they must be supplied before a
        /// build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 125, 130, 233, 46, 172, 108, 232, 79, 104,
            104, 104, 109
        })]
        public SqlSelectBuilder(DatabaseConfiguration dc, SqlSyntax ss, FormulaTreeCache cache)
        {
            selectedFields = new java.util.ArrayList();
            availability = DatabaseTables.DataAvailability.Full;
            enabled = true;
            config = dc;
            sqlSyntax = ss;
            formulaTreeCache = cache;
            placeholderReplacer = new PromptPlaceholderReplacer(ss);
        }

        /// <summary>
        /// Stores the renderer and returns this so setup calls can be chained.
        /// </summary>
        [Signature("(Lcom/solrivik/report/ReportRendererBase<*>;)Lcom/solrivik/report/SqlSelectBuilder;")]
        [LineNumberTable(new byte[] { 159, 108, 98, 104 })]
        public virtual SqlSelectBuilder WithReportDefinition(ReportRendererBase u)
        {
            renderer = u;
            return this;
        }

        /// <summary>
        /// Concatenates SELECT, the given column list, the FROM clause from AppendFrom, and the
        /// optional WHERE, GROUP BY and ORDER BY texts. A null text drops its clause, while an
        /// empty string still emits the keyword. Example: ("a.x", null, null, "a.x") gives "SELECT
        /// a.x FROM ... ORDER BY a.x". Clause texts are copied verbatim, with no join conditions or
        /// placeholder replacement added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            159, 52, 98, 103, 109, 105, 115, 100, 109, 137,
            100, 109, 137, 101, 109, 138
        })]
        public virtual string BuildSelect(string str1, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string str2, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string str3, [DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] string str4)
        {
            DatabaseTables databaseTables = renderer.GetDatabaseTables();
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            stringBuilder.append("SELECT ");
            stringBuilder.append(str1);

            // Runs right after the column list so FROM precedes the optional clauses; under SQL-92
            // syntax this call also narrows tableSources.
            AppendFrom(databaseTables, stringBuilder);

            if (str2 != null)
            {
                stringBuilder.append(" WHERE ");
                stringBuilder.append(str2);
            }

            if (str3 != null)
            {
                stringBuilder.append(" GROUP BY ");
                stringBuilder.append(str3);
            }

            if (str4 != null)
            {
                stringBuilder.append(" ORDER BY ");
                stringBuilder.append(str4);
            }

            return stringBuilder.toString();
        }

        /// <summary>
        /// Set used by AppendJoin; its matched entries are removed while building, so the caller's
        /// set shrinks.
        /// </summary>
        [Signature("(Ljava/util/Set<Lcom/solrivik/report/Join;>;)V")]
        [LineNumberTable(new byte[] { 159, 110, 66, 104 })]
        public virtual void SetJoinSet(java.util.Set s)
        {
            joinSet = s;
        }

        /// <summary>
        /// Stored as given; must not be null when AppendFrom or AppendJoinsToWhere run, since both
        /// call size() on it.
        /// </summary>
        [Signature("(Ljava/util/List<Lcom/solrivik/report/Join;>;)V")]
        [LineNumberTable(new byte[] { 159, 114, 66, 104 })]
        public virtual void SetJoins(java.util.List l)
        {
            joins = l;
        }

        /// <summary>
        /// Stored as given; iterated for columns and FROM entries and passed to the field filter.
        /// </summary>
        [Signature("(Ljava/util/List<Lcom/solrivik/report/TableSource;>;)V")]
        [LineNumberTable(new byte[] { 159, 112, 66, 104 })]
        public virtual void SetTableSources(java.util.List l)
        {
            tableSources = l;
        }

        /// <summary>
        /// Stored as a plain flag; read by BuildWhere and at the end of BuildSelectStatement.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 106, 161, 67, 104 })]
        public virtual void SetSkipPlaceholders(bool b)
        {
            int num = b ? 1 : 0;
            skipPlaceholders = num != 0;
        }

        /// <summary>
        /// Push-down is enabled only when the configuration also allows a WHERE clause, so
        /// SetWhereOnDb(true) can still leave the flag false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 122, 161, 67, 123 })]
        public virtual void SetWhereOnDb(bool b)
        {
            int num = b ? 1 : 0;
            whereOnDb = ((num != 0 && config.isUseWhereClause()) ? true : false);
        }

        /// <summary>
        /// Returns the field itself, so callers see the fields from the last BuildSelectStatement
        /// call and any later clear.
        /// </summary>
        [Signature("()Ljava/util/List<Lcom/solrivik/report/Field;>;")]
        [LineNumberTable(155)]
        public virtual java.util.List GetSelectedFields()
        {
            return selectedFields;
        }

        /// <summary>
        /// Builds the WHERE text first, because the join conditions, the column choices and
        /// AppendSqlFields depend on the availability it records. The join conditions are then put
        /// in front of that text, followed by the select list, FROM, WHERE and ORDER BY. ORDER BY
        /// errors, including AppendOrderBy's own -100, surface as code -154 with the original cause
        /// kept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException", "java.sql.SQLException" })]
        [LineNumberTable(new byte[] {
            159, 85, 130, 109, 104, 127, 48, 177, 109, 185,
            126, 118, 104, 227, 61, 233, 72, 140, 110, 106,
            137, 136, 233, 69, 200, 254, 72, 227, 57, 99,
            119, 116, 112, 137, 201, 138, 104, 142, 115, 101,
            174, 100, 127, 9, 113, 114, 140, 118, 198, 127,
            4, 141, 227, 69, 127, 2, 101, 139, 100, 111,
            107, 234, 41, 236, 89, 230, 69, 110, 101, 206,
            170, 107, 110, 221, 137, 254, 69, 227, 60, 99,
            116, 112, 169, 138, 105, 137
        })]
        public virtual string BuildSelectStatement()
        {
            DatabaseTables datasourceTables = renderer.GetDatabaseTables();
            // Debug output only: logs the three flags and dumps the record list before anything is
            // changed.
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug(new java.lang.StringBuilder().append("SQLSelectBuilder defaultSQL=").append(defaultSql).append(" whereExecutedOnDB=").append(
                    whereOnDb).append(" sortExecutedOnDB=").append(sortOnDb).toString());
                renderer.GetRecordList().DebugDump();
            }
            // Filter over the table sources that decides which fields SQL may reference; it vets
            // sort fields here and is passed into the formula conversion in BuildWhere.
            formula.FieldFilter fieldFilter = new formula.FieldFilter(tableSources);
            // Pre-check: a single sort field that the filter rejects, or whose getSort() is 16 or
            // more, turns database sorting off for the whole statement.
            if (sortOnDb && renderer.sortFields != null)
            {
                SortField[] wd = renderer.sortFields;
                int num = wd.Length;
                int num2 = 0;
                while (true)
                {
                    if (num2 >= num)
                    {
                        break;
                    }
                    SortField sortField = wd[num2];
                    if (!fieldFilter.accepts(sortField) || sortField.getSort() >= 16)
                    {
                        sortOnDb = false;
                        break;
                    }
                    num2++;
                }
            }
            // Reset so repeated calls on the same builder do not accumulate fields.
            selectedFields.clear();
            ReportRendererBase reportRenderer = this.renderer;
            ReportRowProcessor fields = reportRenderer.GetDataSource();
            // Group-summary state captured before selection is deactivated; it is passed to
            // SetSelectionActive once the statement is built.
            bool cachingRetrievedValues = fields.HasGroupSummary();
            fields.SetSelectionActive(false);
            StringList tableColumnNames = new StringList();
            fields.SetRowSource(null);
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            // If the on-error config value is set, a ReportException from BuildWhere is rethrown
            // as code -153 with the same message and cause; otherwise it is rethrown unchanged.
            try
            {
                BuildWhere(stringBuilder, fieldFilter);
            }
            catch (ReportException ex)
            {
                if (((java.lang.Boolean)executeSqlWithoutFormulaOnError.get()).booleanValue())
                {
                    ReportException e = new ReportException(ex.getMessage(), -153);
                    java.lang.Throwable.instancehelper_initCause(e, java.lang.Throwable.instancehelper_getCause(ex));
                    throw e;
                }

                throw;
            }

            // Puts old-style join conditions in front of the WHERE text just built, or disables
            // the builder. It does nothing under SQL-92 syntax, where joins go into FROM instead.
            AppendJoinsToWhere(datasourceTables, stringBuilder);
            java.lang.StringBuilder sql = new java.lang.StringBuilder();
            sql.append("SELECT ");
            // With DISTINCT, the unused-column skip below does not apply, so every column of each
            // table source is a candidate.
            int num3 = renderer.getReportProperties().isDistinct() ? 1 : 0;
            if (num3 != 0)
            {
                sql.append("DISTINCT ");
            }

            // Set once any column is written; it places commas and tells AppendSqlFields whether a
            // comma is needed before its first entry.
            int num4 = 0;
            java.util.Iterator tableIterator = tableSources.iterator();
            while (tableIterator.hasNext())
            {
                TableSource item = (TableSource)tableIterator.next();
                DatabaseFieldList fieldList = item.GetSelectedFields(joins, false);
                for (int i = 0; i < fieldList.Size(); i++)
                {
                    DatabaseField databaseField = fieldList.GetField(i);
                    // With database sorting and no DISTINCT, columns the report does not use are
                    // left out of the select list.
                    if (sortOnDb && num3 == 0 && !databaseField.isUsed())
                    {
                        continue;
                    }

                    // A column referenced only by the primary formula is dropped when WHERE is
                    // pushed down and the primary formula's isEmpty() returns true.
                    if (whereOnDb && Database.IsOnlyReferencedBy(databaseField, renderer.GetPrimaryFormula()) && renderer.GetPrimaryFormula().isEmpty())
                    {
                        continue;
                    }

                    // Each column name is converted for its own table source's datasource before
                    // it is written and recorded in selectedFields.
                    string text = sqlSyntax.convertIdentifier(databaseField.getTableSource().getDatasource(), databaseField.name);
                    if (num4 != 0)
                    {
                        sql.append(',');
                    }

                    num4 = 1;
                    selectedFields.add(databaseField);
                    sql.append(text);
                    tableColumnNames.addElement(text);
                }
            }

            // SQL-expression fields follow the plain columns; the third argument tells
            // AppendSqlFields whether a comma is needed before its first entry.
            int num5 = AppendSqlFields(false, sql, num4 != 0) ? 1 : 0;
            // When neither columns nor expressions were written, a constant keeps the select list
            // non-empty, e.g. "SELECT  1  FROM ...".
            if (num5 == 0)
            {
                sql.append(" 1 ");
            }

            // Must come after the column loop: under SQL-92 syntax this call removes joined tables
            // from tableSources, and the loop above needs the full list.
            AppendFrom(datasourceTables, sql);
            // The WHERE buffer now holds the join conditions and the converted formula; when it is
            // empty, no WHERE keyword is written.
            if (stringBuilder.length() > 0)
            {
                sql.append(" WHERE ");
                sql.append((object)stringBuilder);
            }

            // sortOnDb may already have been cleared by the pre-check. AppendOrderBy can clear it
            // again, and any ReportException it throws is rethrown as code -154 with the same
            // message and cause.
            if (sortOnDb)
            {
                try
                {
                    AppendOrderBy(sql, datasourceTables);
                }
                catch (ReportException ex2)
                {
                    ReportException e2 = new ReportException(ex2.getMessage(), -154);
                    java.lang.Throwable.instancehelper_initCause(e2, java.lang.Throwable.instancehelper_getCause(ex2));
                    throw e2;
                }
            }

            // Restores the selection state captured before building.
            fields.SetSelectionActive(cachingRetrievedValues);
            // Returns the raw text with placeholders intact when requested; otherwise the replacer
            // fills them from the report's fields.
            if (skipPlaceholders)
            {
                return sql.toString();
            }

            return placeholderReplacer.replace(sql.toString(), renderer.getFields());
        }

        /// <summary>
        /// As with SetWhereOnDb, true only takes effect when the configuration allows ORDER BY.
        /// AppendOrderBy calls this with false to back out of database sorting.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 119, 129, 67, 123 })]
        public virtual void SetSortOnDb(bool b)
        {
            int num = b ? 1 : 0;
            sortOnDb = ((num != 0 && config.isUseOrderBy()) ? true : false);
        }

        /// <summary>
        /// Stored as a plain flag; BuildWhere reads it to skip evaluation and to remove the formula
        /// tree afterwards.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 87, 65, 67, 104 })]
        public virtual void SetDefaultSql(bool b)
        {
            int num = b ? 1 : 0;
            defaultSql = num != 0;
        }

        /// <summary>
        /// Reflects the final state after building, since the pre-check and AppendOrderBy can both
        /// switch sorting off.
        /// </summary>
        [LineNumberTable(104)]
        public virtual bool IsSortExecutedOnDb()
        {
            return this.sortOnDb;
        }

        /// <summary>
        /// True only when WHERE is pushed and availability is Full or Empty. With whereOnDb true:
        /// Full gives true, Empty gives true, Partial gives false, Cannot gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(172)]
        internal virtual bool CanPushWhere()
        {
            return whereOnDb && (availability == DatabaseTables.DataAvailability.Empty || availability == DatabaseTables.DataAvailability.Full);
        }

        /// <summary>
        /// When whereOnDb is true, this is the opposite of CanPushWhere: Partial or Cannot gives
        /// true. When whereOnDb is false it is always true, whatever the availability.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(180)]
        internal virtual bool CanPushJoin()
        {
            return !whereOnDb || availability == DatabaseTables.DataAvailability.Partial || availability == DatabaseTables.DataAvailability.Cannot;
        }

        /// <summary>
        /// False once AppendJoinsToWhere found non-SQL-92 syntax without WHERE push-down; it stays
        /// false for this builder.
        /// </summary>
        [LineNumberTable(212)]
        public virtual bool IsEnabled()
        {
            return this.enabled;
        }

        /// <summary>
        /// Called only by BuildWhere; the value feeds the CanPush queries.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 91, 66, 104 })]
        private void SetAvailability(DatabaseTables.DataAvailability dt)
        {
            availability = dt;
        }

        /// <summary>
        /// Looks up the table source by the given name and returns its FROM text without alias;
        /// AppendJoin passes the join's source alias as the name.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] { 158, 147, 66, 105 })]
        private string GetTableSourceSql(DatabaseTables dt, string str)
        {
            TableSource tablesource = dt.getTablesource(str);
            return tablesource.GetFromClauseSource();
        }

        /// <summary>
        /// Under SQL-92 syntax, the joins are rendered as one nested JOIN ... ON chain, and the
        /// tables of every join are removed from a copy of tableSources that then replaces the
        /// field. The remaining tables are listed after the chain, comma-separated, as "source
        /// alias". Example: a join a to b plus table c gives " FROM A a INNER JOIN B b ON a.x=b.y,C
        /// c". Without SQL-92 syntax every table is listed and join conditions go into WHERE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            159, 10, 66, 103, 135, 113, 119, 113, 115, 107,
            115, 243, 60, 231, 72, 127, 6, 106, 138, 127,
            3, 99, 109, 123
        })]
        private void AppendFrom(DatabaseTables dt, java.lang.StringBuilder sb)
        {
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            // Aliases already in the join chain; AppendJoin checks it before attaching joinSet
            // conditions.
            java.util.Set s = new java.util.HashSet();
            if (config.isUseSQL92syntax())
            {
                // Copies the list first, so removing joined tables does not alter the list object
                // passed to SetTableSources.
                this.tableSources = new java.util.ArrayList(tableSources);
                for (int i = 0; i < joins.size(); i++)
                {
                    Join join = (Join)joins.get(i);
                    AppendJoin(join, stringBuilder, dt, s);
                    tableSources.remove(join.getSourceTableSource());
                    tableSources.remove(join.getTargetTableSource());
                }
            }
            java.util.Iterator iterator = tableSources.iterator();
            while (iterator.hasNext())
            {
                TableSource tableSource = (TableSource)iterator.next();
                // A comma goes before each entry once anything, whether join chain or table, is
                // already written.
                if (stringBuilder.length() > 0)
                {
                    stringBuilder.append(',');
                }

                stringBuilder.append(tableSource.GetFromClauseSource()).append(' ').append(tableSource.getAlias());
            }

            sb.append(" FROM ");
            sb.append((object)stringBuilder);
        }

        /// <summary>
        /// Writes one condition, "sourceAlias.column OP targetAlias.column", for condition index i.
        /// Link types map as 1 '=', 2 '&gt;', 3 '&gt;=', 4 '&lt;', 5 '&lt;=', 6 '&lt;&gt;'. Any
        /// other type throws ReportErrorCode.fep with the join type and both aliases.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            158, 158, 66, 110, 138, 117, 38, 140, 159, 10,
            106, 134, 106, 134, 106, 131, 109, 131, 109, 131,
            109, 131, 106, 127, 0, 146, 110, 106, 117, 38,
            140
        })]
        private void AppendJoinCondition(Join j, int i, java.lang.StringBuilder sb, DatabaseTables dt)
        {
            sb.append(j.getSourceAlias());
            sb.append('.');
            // Each side's column is converted for its own table source's datasource.
            sb.append(sqlSyntax.convertIdentifier(j.getSourceTableSource().getDatasource(), j.getConditionSourceColumn(i)));
            switch (j.getConditionLinkType(i))
            {
                case 1:
                    sb.append('=');
                    break;
                case 2:
                    sb.append('>');
                    break;
                case 4:
                    sb.append('<');
                    break;
                case 3:
                    sb.append(">=");
                    break;
                case 5:
                    sb.append("<=");
                    break;
                case 6:
                    sb.append("<>");
                    break;
                default:
                    object[] args = new object[3]
                    {
                        java.lang.String.valueOf(j.getJoinType()),
                        j.getSourceAlias(),
                        j.getTargetAlias()
                    };
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.fep, args);
            }

            sb.append(j.getTargetAlias());
            sb.append('.');
            sb.append(sqlSyntax.convertIdentifier(j.getTargetTableSource().getDatasource(), j.getConditionTargetColumn(i)));
        }

        /// <summary>
        /// Adds one join to the chain in sb. The first join writes its source table and alias; each
        /// later join wraps the existing chain before appending, so the chain nests from the left.
        /// The join keyword, target table and alias, and ON conditions joined by AND follow. After
        /// each condition, any joinSet entry whose two aliases are now in scope adds its own
        /// conditions and is removed.
        /// </summary>
        [Signature("(Lcom/solrivik/report/Join;Ljava/lang/StringBuilder;Lcom/solrivik/report/DatabaseTables;Ljava/util/Set<Ljava/lang/String;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            158, 176, 98, 108, 127, 22, 191, 25, 117, 109,
            110, 143, 159, 2, 109, 131, 109, 131, 109, 131,
            109, 131, 106, 127, 0, 146, 115, 117, 175, 176,
            100, 143, 173, 203, 108, 109, 108, 109, 127, 0,
            111, 109, 12, 201, 135, 230, 40, 234, 91
        })]
        private void AppendJoin(Join j, java.lang.StringBuilder sb, DatabaseTables dt, java.util.Set s)
        {
            // For a later join, a closer is appended and an opener inserted at the start: ( )
            // under SQL-92 syntax, { } otherwise, or plain spaces when parenthesising is off.
            // Example: "A a INNER JOIN B b ON ..." becomes " ( A a INNER JOIN B b ON ... ) "
            // before the next join keyword is added.
            if (sb.length() != 0)
            {
                sb.append(config.isUseParenthesiseForJoin() ? (config.isUseSQL92syntax() ? " ) " : " } ") : " ");
                sb.insert(0, (object)(config.isUseParenthesiseForJoin() ? (config.isUseSQL92syntax() ? " ( " : " { ") : " "));
            }
            else
            {
                // First join only: its source table opens the chain and its alias is recorded as
                // in scope; later joins record only their target alias.
                sb.append(GetTableSourceSql(dt, j.getSourceAlias()));
                sb.append(" ");
                sb.append(j.getSourceAlias());
                s.add(j.getSourceAlias());
            }

            // Join types 21, 23, 22 and 24 map to INNER, LEFT OUTER, RIGHT OUTER and FULL OUTER;
            // any other type throws fep with the type and both aliases.
            switch (j.getJoinType())
            {
                case 21:
                    sb.append(" INNER JOIN ");
                    break;
                case 23:
                    sb.append(" LEFT OUTER JOIN ");
                    break;
                case 22:
                    sb.append(" RIGHT OUTER JOIN ");
                    break;
                case 24:
                    sb.append(" FULL OUTER JOIN ");
                    break;
                default:
                    object[] args = new object[3]
                    {
                        java.lang.String.valueOf(j.getJoinType()),
                        j.getSourceAlias(),
                        j.getTargetAlias()
                    };
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.fep, args);
            }

            sb.append(j.getTargetTableSource().GetFromClauseSource());
            sb.append(' ').append(j.getTargetAlias());
            s.add(j.getTargetAlias());
            // One ON or AND term per target column; a join with no target columns gets no ON
            // clause.
            for (int i = 0; i < j.getConditionTargetColumns().Length; i++)
            {
                if (i == 0)
                {
                    sb.append(" ON ");
                }
                else
                {
                    sb.append(" AND ");
                }

                AppendJoinCondition(j, i, sb, dt);
                // joinSet is scanned after each of this join's conditions. iterator.remove takes a
                // matched join out of the caller's set, so its conditions are written only once,
                // even across later joins.
                if (joinSet != null)
                {
                    java.util.Iterator iterator = joinSet.iterator();
                    while (iterator.hasNext())
                    {
                        Join join = (Join)iterator.next();
                        if (s.contains(join.getSourceAlias()) && s.contains(join.getTargetAlias()))
                        {
                            for (int j2 = 0; j2 < join.getConditionTargetColumns().Length; j2++)
                            {
                                sb.append(" AND ");
                                AppendJoinCondition(join, j2, sb, dt);
                            }

                            iterator.remove();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds ORDER BY from the report's groups first and then its sort fields, collecting
        /// parallel lists of names, SQL expressions and directions. Rows are locked while field
        /// values are evaluated and unlocked in the finally block. A formula field of value type 8
        /// returns early with sorting off and nothing appended. A group direction of 2 or 5, or any
        /// direction above 15, turns sorting off with only an info message; other failures end in
        /// ReportException -100.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            159, 2, 66, 99, 99, 99, 103, 104, 136, 100,
            142, 232, 160, 121, 114, 247, 159, 135, 113, 106,
            104, 146, 132, 116, 106, 108, 113, 106, 113, 100,
            227, 59, 255, 1, 74, 166, 99, 100, 122, 104,
            122, 134, 106, 112, 127, 8, 134, 191, 9, 107,
            114, 113, 104, 110, 104, 133, 111, 116, 3, 233,
            70, 107, 142, 107, 234, 50, 236, 80, 106, 100,
            163, 106, 136, 119, 114, 127, 0, 102, 138, 191,
            4, 223, 6, 106, 114, 106, 148, 202, 107, 99,
            122, 134, 103, 99, 122, 163, 110, 101, 140, 137,
            253, 75, 231, 69, 114, 255, 25, 48, 99, 104,
            141, 163, 103, 104, 236, 70, 114, 228, 159, 134,
            235, 160, 121, 114, 39, 114, 131, 110, 110, 189,
            127, 13, 134, 104, 171, 138, 146, 133, 180, 221,
            114, 63, 1, 116, 154, 106, 140, 138, 127, 2,
            134, 103, 99, 123, 134, 106, 110, 106, 254, 76,
            227, 53, 99, 104, 136, 163, 103, 104, 104, 227,
            11, 236, 122, 100, 104, 100, 109, 100, 141, 179,
            104, 114, 108, 106, 131, 108, 101, 142, 107, 103,
            101, 238, 52, 236, 80, 107, 109, 156
        })]
        private void AppendOrderBy(java.lang.StringBuilder sb, DatabaseTables dt)
        {
            // Int flags: canSort 0 means ORDER BY could not be fully built, and the other two
            // decide which info message explains it instead of an exception.
            int canSort = 1;
            int originalOrderUsed = 0;
            int alphaNumericUsed = 0;
            // Entry k of names, expressions and directions describes the same term; names also
            // stops a field from being listed twice.
            StringList names = new StringList();
            StringList expressions = new StringList();
            IntList directions = new IntList();
            int count = 0;
            ReportRowProcessor fields = renderer.GetDataSource();
            try
            {
                for (int i = 0; i < renderer.GetGroups().Length; i++)
                {
                    Group group = renderer.GetGroups()[i];
                    Field field = group.getField();
                    if (field == null)
                    {
                        continue;
                    }

                    renderer.GetDataSource().SetRowsLocked(true);
                    try
                    {
                        int dateAlreadyGrouped = 0;
                        // A field already listed is skipped for a non-date group. For a date group
                        // it is kept, and if any earlier group with a field uses a different
                        // getSectionWillBePrinted code, dateAlreadyGrouped filters out date parts
                        // already present.
                        if (names.indexOf(field.name) >= 0)
                        {
                            if (!group.isDate())
                            {
                                continue;
                            }

                            for (int j = i - 1; j >= 0; j--)
                            {
                                Group previousGroup = renderer.GetGroups()[j];
                                if (previousGroup.getField() != null && previousGroup.getSectionWillBePrinted() != group.getSectionWillBePrinted())
                                {
                                    dateAlreadyGrouped = 1;
                                    break;
                                }
                            }
                        }

                        int useDirection = 1;
                        // A field of value type 8 whose name matches a formula field is treated as
                        // unsortable in SQL. Sorting is turned off and the method returns at once;
                        // the finally block still unlocks rows, and nothing is appended to sb.
                        if (field.getValueType() == 8 && IsFormulaFieldName(field.name))
                        {
                            SetSortOnDb(false);
                            canSort = 0;
                            return;
                        }

                        string expression;
                        if (group.isDate())
                        {
                            // When HasNoFieldsFrom(i) is false, the date is ordered by its SQL
                            // date parts, each followed by the group's sort suffix. useDirection
                            // is then cleared, so no DESC is added later.
                            if (!renderer.HasNoFieldsFrom(i))
                            {
                                string[] dateExpressions = GetDateGroupExpressions(group);
                                renderer.GetDataSource().SetRowsLocked(false);
                                if (dateExpressions != null && dateExpressions.Length > 0)
                                {
                                    java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
                                    for (int k = 0; k < dateExpressions.Length; k++)
                                    {
                                        string text = dateExpressions[k];
                                        bool alreadyListed = false;
                                        // Substring test: a part is skipped if any earlier
                                        // expression contains it. For example, a later group
                                        // adding YEAR, MONTH, DAYOFMONTH after one that ordered by
                                        // YEAR and MONTH contributes only DAYOFMONTH.
                                        if (dateAlreadyGrouped != 0)
                                        {
                                            for (int n = 0; n < expressions.size(); n++)
                                            {
                                                if (java.lang.String.instancehelper_indexOf(expressions.elementAt(n), text) >= 0)
                                                {
                                                    alreadyListed = true;
                                                    break;
                                                }
                                            }
                                        }

                                        if (alreadyListed)
                                        {
                                            continue;
                                        }

                                        if (stringBuilder.length() > 0)
                                        {
                                            stringBuilder.append(", ");
                                        }

                                        stringBuilder.append(text);
                                        group.appendSortSuffix(stringBuilder);
                                    }

                                    expression = stringBuilder.toString();
                                    useDirection = 0;
                                }
                                else
                                {
                                    // No date parts (null or empty): the field name is used, but
                                    // database sorting is turned off.
                                    expression = field.name;
                                    SetSortOnDb(false);
                                }
                            }
                            else if (dateAlreadyGrouped == 0)
                            {
                                // When HasNoFieldsFrom(i) is true, the string form of the field's
                                // value is the expression, unless the date was already grouped, in
                                // which case this group adds nothing.
                                expression = java.lang.String.valueOf(fields.GetFieldValue(true, field));
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            // Formula fields whose ResolveEvaluateTimeQuietly(true) is 0 are
                            // skipped. SQL-expression fields are ordered by their converted name;
                            // other fields by the string form of GetFieldValue.
                            if (field is FormulaField && ((FormulaField)field).ResolveEvaluateTimeQuietly(true) == 0)
                            {
                                continue;
                            }

                            if (field is SQLField)
                            {
                                expression = sqlSyntax.convertIdentifier(((SQLField)field).getDatasource(), field.getName());
                            }
                            else
                            {
                                expression = java.lang.String.valueOf(fields.GetFieldValue(true, field));
                            }
                        }

                        int direction;
                        // A direction formula is evaluated with rows unlocked, and the lock is
                        // restored afterwards.
                        if (group.getGroupDirectionFormula() != null)
                        {
                            renderer.GetDataSource().SetRowsLocked(false);
                            direction = group.evaluateSortFormula();
                            renderer.GetDataSource().SetRowsLocked(true);
                        }
                        else
                        {
                            direction = group.getSort();
                        }

                        // Direction 2 or 5 stops group processing; with originalOrderUsed set, the
                        // end of the method logs an info message instead of throwing.
                        if (direction == 2 || direction == 5)
                        {
                            canSort = 0;
                            originalOrderUsed = 1;
                            break;
                        }

                        // Directions above 15, the same range the pre-check in
                        // BuildSelectStatement tests with >= 16, also stop group processing.
                        if (direction > 15)
                        {
                            canSort = 0;
                            alphaNumericUsed = 1;
                            break;
                        }

                        names.addElement(field.name);
                        // Date parts already carry their suffix, so 0 is stored for them and no
                        // DESC is added.
                        if (useDirection != 0)
                        {
                            directions.addElement(direction);
                        }
                        else
                        {
                            directions.addElement(0);
                        }

                        expressions.addElement(expression);
                    }
                    catch (Exception ex)
                    {
                        if (BaseUtils.isWarning())
                        {
                            BaseUtils.warning(java.lang.Throwable.instancehelper_getMessage(ex));
                        }

                        canSort = 0;
                        names.clear();
                        expressions.clear();
                        directions.clear();
                    }
                }
            }
            finally
            {
                // Unlocks rows on every exit from the group loop, including the early return.
                renderer.GetDataSource().SetRowsLocked(false);
            }

            // Sort fields are added only while canSort holds; fields already named by a group are
            // skipped.
            SortField[] wd = renderer.sortFields;
            if (canSort != 0 && wd != null)
            {
                for (int m = 0; m < wd.Length; m++)
                {
                    SortField sortField = wd[m];
                    try
                    {
                        if (-1 != names.indexOf(sortField.name))
                        {
                            continue;
                        }

                        if (BaseUtils.isInfo())
                        {
                            BaseUtils.info("Evaluate sort formula.");
                        }

                        Field sortedField = sortField.getField();
                        // The value is fetched with rows locked. The lock is released on the
                        // failure path before rethrowing to the outer catch, and on the success
                        // path just after.
                        renderer.GetDataSource().SetRowsLocked(true);
                        object value;
                        try
                        {
                            if (sortedField == null)
                            {
                                value = fields.ResolveFieldReference(true, sortField.name);
                            }
                            else
                            {
                                value = fields.GetFieldValue(true, sortedField);
                            }
                        }
                        catch (Exception)
                        {
                            renderer.GetDataSource().SetRowsLocked(false);
                            throw;
                        }

                        renderer.GetDataSource().SetRowsLocked(false);
                        int direction;
                        if (sortField.getSortDirectionFormula() != null)
                        {
                            direction = sortField.ResolveSortDirection();
                        }
                        else
                        {
                            direction = sortField.SortOrder;
                        }

                        // Direction 2 skips only this sort field, whereas in a group it stops
                        // database sorting.
                        if (direction == 2)
                        {
                            continue;
                        }

                        if (direction > 15)
                        {
                            canSort = 0;
                            alphaNumericUsed = 1;
                            break;
                        }

                        string text2 = java.lang.String.valueOf(value);
                        names.addElement(sortField.name);
                        expressions.addElement(text2);
                        directions.addElement(direction);
                    }
                    catch (Exception ex)
                    {
                        if (BaseUtils.isWarning())
                        {
                            BaseUtils.warning(ex);
                        }

                        canSort = 0;
                        names.clear();
                        expressions.clear();
                        directions.clear();
                        break;
                    }
                }
            }

            // Only the case with neither flag set throws; the original-order and alphanumeric
            // cases turn database sorting off and log an info message.
            if (canSort == 0)
            {
                SetSortOnDb(false);
                if (originalOrderUsed != 0)
                {
                    BaseUtils.info("Creating ORDER BY was brocken because original sort order is used.");
                }
                else if (alphaNumericUsed != 0)
                {
                    BaseUtils.info("Creating ORDER BY was brocken because alpha-numeric sort order is used.");
                }
                else
                {
                    throw new ReportException("Creating ORDER BY clause failed.", -100);
                }
            }

            // Terms are joined with ", ", skipping empty expressions and adding " DESC" where the
            // direction is non-zero; count prevents a leading comma. Example: expressions
            // ["t.name", "", "t.id"] with directions [0, 0, 1] give " ORDER BY t.name, t.id DESC".
            java.lang.StringBuilder orderBy = new java.lang.StringBuilder();
            for (int l = 0; l < expressions.size(); l++)
            {
                string text3 = expressions.elementAt(l);
                if (java.lang.String.instancehelper_length(text3) == 0)
                {
                    continue;
                }

                int direction = directions.elementAt(l);
                if (count != 0)
                {
                    orderBy.append(", ");
                }

                orderBy.append(text3);
                count++;
                if (direction != 0)
                {
                    orderBy.append(" DESC");
                }
            }

            // With no terms written, no ORDER BY keyword is added.
            if (orderBy.length() > 0)
            {
                sb.append(" ORDER BY ");
                sb.append((object)orderBy);
            }
        }

        /// <summary>
        /// Converts the primary selection formula into WHERE text in sb when whereOnDb is set, and
        /// records the outcome in availability. Without push-down it only restores the formula tree
        /// from the cache.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            159, 45, 130, 108, 114, 109, 126, 108, 98, 141,
            108, 103, 103, 162, 104, 120, 109, 117, 177, 168,
            109, 109, 167, 105, 255, 1, 109, 201, 136, 242,
            58, 201, 232, 16, 194, 151, 105, 103, 105, 108,
            106, 111, 138, 142, 174, 138, 185, 239, 84, 201,
            136, 235, 41, 250, 81, 201, 136, 232, 58, 201,
            232, 44, 226, 80, 204, 241, 46, 99, 108, 119,
            153, 104, 159, 12, 104, 104, 214, 201, 136, 228,
            58, 3, 226, 74, 163, 151
        })]
        private void BuildWhere(java.lang.StringBuilder sb, formula.FieldFilter ff)
        {
            if (whereOnDb)
            {
                DefaultDebugger debugger = renderer.GetFormulaContext().CreateDebugger();
                FormulaField selection = renderer.GetPrimaryFormula();
                // A missing or blank formula gives Empty availability and nothing is appended.
                if (selection == null || selection.getFormula() == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(selection.getFormula())) == 0)
                {
                    SetAvailability(DatabaseTables.DataAvailability.Empty);
                    return;
                }

                // A debugger that forbids optimizing this formula gives Cannot; the formula's
                // references are reset and set again, and nothing is appended.
                if (debugger != null && !debugger.isOptimizeAllowed(selection))
                {
                    SetAvailability(DatabaseTables.DataAvailability.Cannot);
                    selection.resetReferences();
                    selection.setReferences();
                    return;
                }

                try
                {
                    // A formula made only of comments counts as blank too.
                    string formulaText = FormulaField.StripComments(selection);
                    if (formulaText == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(formulaText)) == 0)
                    {
                        SetAvailability(DatabaseTables.DataAvailability.Empty);
                        return;
                    }

                    // The tree is restored from the cache before evaluation and cached again after
                    // the engine is configured. With defaultSql, the finally block then removes
                    // the tree from the formula.
                    formulaTreeCache.RestoreFormula(selection);
                    FormulaEngine engine = renderer.GetFormulaContext().EvaluateFormula(selection, null, null);
                    // With defaultSql and placeholders not skipped, the engine is told to skip
                    // evaluation; optimizability follows skipPlaceholders.
                    if (defaultSql && !skipPlaceholders)
                    {
                        ((IFormulaExpression)engine).SetSkipEvaluation(true);
                    }

                    ((IFormulaExpression)engine).SetOptimizable(skipPlaceholders);
                    formulaTreeCache.CacheFormula(selection);
                    ((IFormulaExpression)engine).Finish();
                    // When the engine has errors but its value is TRUE, nothing is appended and
                    // availability is left as it was.
                    if (((IFormulaExpression)engine).HasErrors() && ((IFormulaExpression)engine).GetValue() == java.lang.Boolean.TRUE)
                    {
                        return;
                    }

                    // ToSql splits the formula into a database part and a remaining part. The
                    // formula tree is kept across resetReferences and put back, then the engine
                    // updates its references.
                    ToSQLResult toSQLResult = ((IFormulaExpression)engine).ToSql(sqlSyntax, skipPlaceholders, true, ff);
                    Evaluable formulaTree = selection.getFormulaTree();
                    selection.resetReferences();
                    selection.setFormulaTree(formulaTree);
                    engine.UpdateReferences();
                    // A database part alone gives Full; database and non-database parts give
                    // Partial, with the SQL appended in both cases. A non-database part alone
                    // throws its first part exception into the catch below, giving Cannot. With
                    // neither part, nothing is appended.
                    if (toSQLResult.hasDBpart())
                    {
                        sb.append(toSQLResult.getSqlResult());
                        if (toSQLResult.hasNonDBPart())
                        {
                            SetAvailability(DatabaseTables.DataAvailability.Partial);
                        }
                        else
                        {
                            SetAvailability(DatabaseTables.DataAvailability.Full);
                        }
                    }
                    else if (toSQLResult.hasNonDBPart())
                    {
                        throw (ReportException)toSQLResult.getPartExceptions().get(0);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure marks Cannot. If the on-error config value is false, the error
                    // is wrapped as fhr and thrown. Otherwise it is logged as a warning and, in
                    // debug mode, the data source is told a formula error was reported.
                    SetAvailability(DatabaseTables.DataAvailability.Cannot);
                    if (!((java.lang.Boolean)executeSqlWithoutFormulaOnError.get()).booleanValue())
                    {
                        throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.fhr, new object[0]);
                    }

                    if (BaseUtils.isWarning())
                    {
                        BaseUtils.warning(new java.lang.StringBuilder().append("Could not optimize SF to run in the database.  Reason: ").append(java.lang.String.valueOf(java.lang.Throwable.instancehelper_getMessage(ex))).toString());
                    }

                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(ex);
                        renderer.GetDataSource().SetFormulaErrorReported(true);
                    }
                }
                finally
                {
                    if (defaultSql)
                    {
                        selection.setFormulaTree(null);
                    }
                }
            }
            else
            {
                // Without push-down, the cached tree is still restored into the primary formula.
                formulaTreeCache.RestoreFormula(renderer.GetPrimaryFormula());
            }
        }

        /// <summary>
        /// Appends SQL-expression fields as "(expr) aliasToken name" and returns whether the select
        /// list now has an entry. b1 includes unused fields; b2 means entries already precede, so a
        /// comma is needed. Only fields whose datasource is the same object as the first table
        /// source's are written. Fields used only by the primary formula are dropped when
        /// CanPushWhere holds. Example: "(price*qty) AS total" with alias token AS.
        /// </summary>
        [LineNumberTable(new byte[] {
            159, 21, 161, 69, 109, 117, 131, 120, 109, 135,
            122, 166, 149, 105, 166, 100, 138, 99, 111, 106,
            111, 106, 106, 115, 106, 255, 2, 40, 236, 90
        })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AppendSqlFields(bool b1, java.lang.StringBuilder sb, bool b2)
        {
            int num = b2 ? 1 : 0;
            int num2 = b1 ? 1 : 0;
            SQLField[] wc = renderer.sqlFields;
            // With no SQL fields or no table sources, nothing is appended and the incoming b2 is
            // returned unchanged.
            if (wc == null || wc.Length == 0 || tableSources.isEmpty())
            {
                return num != 0;
            }
            // The first table source's datasource is the reference; fields tied to any other
            // datasource object are skipped.
            Datasource datasource = ((TableSource)tableSources.get(0)).getDatasource();
            for (int i = 0; i < wc.Length; i++)
            {
                SQLField sQLField = wc[i];
                if (!sQLField.isUsed() && num2 == 0)
                {
                    continue;
                }

                if (!object.ReferenceEquals(sQLField.getDatasource(), datasource))
                {
                    continue;
                }

                // When CanPushWhere holds, a field referenced only by the primary formula is left
                // out of the select list.
                if (Database.IsOnlyReferencedBy(sQLField, renderer.GetPrimaryFormula()) && CanPushWhere())
                {
                    continue;
                }

                if (num != 0)
                {
                    sb.append(',');
                }

                num = 1;
                selectedFields.add(sQLField);
                sb.append('(');
                sb.append(sQLField.SqlExpression);
                sb.append(')');
                sb.append(' ');
                sb.append(config.getAliasToken());
                sb.append(' ');
                sb.append(sqlSyntax.convertIdentifier(sQLField.getDatasource(), sQLField.name));
            }

            return num != 0;
        }

        /// <summary>
        /// Linear, exact, case-sensitive name match against the renderer's formula fields; a null
        /// name or a missing formula field array gives false.
        /// </summary>
        [LineNumberTable(new byte[] { 158, 182, 162, 113, 131, 114, 123, 3, 231, 69 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool IsFormulaFieldName(string str)
        {
            if (str == null || renderer.formulaFields == null)
            {
                return false;
            }

            for (int i = 0; i < renderer.formulaFields.Length; i++)
            {
                if (java.lang.String.instancehelper_equals(str, renderer.formulaFields[i].name))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// For non-SQL-92 syntax, turns every join into WHERE conditions placed in front of the
        /// existing WHERE text in sb. Conditions within a join and between joins are all linked
        /// with " and ". Outer joins use the *= and =* notation, and a join of type 24 throws feu.
        /// Under SQL-92 syntax nothing happens; without WHERE push-down the builder is disabled
        /// instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] {
            158, 142, 98, 110, 130, 105, 104, 130, 156, 116,
            147, 107, 183, 105, 141, 104, 105, 142, 109, 101,
            141, 110, 106, 121, 159, 14, 107, 138, 106, 110,
            207, 106, 134, 106, 134, 109, 131, 109, 131, 109,
            131, 106, 127, 1, 147, 110, 106, 250, 25, 236,
            50, 234, 121, 115, 173, 123, 104, 123
        })]
        protected internal virtual void AppendJoinsToWhere(DatabaseTables dt, java.lang.StringBuilder sb)
        {
            if (config.isUseSQL92syntax())
            {
                return;
            }

            if (!whereOnDb)
            {
                enabled = false;
                return;
            }

            // Initial capacity only: the existing text plus about 40 characters per join.
            java.lang.StringBuilder conditions = new java.lang.StringBuilder(sb.length() + joins.size() * 40);
            for (int i = 0; i < joins.size(); i++)
            {
                Join join = (Join)joins.get(i);
                if (join.getJoinType() == 24)
                {
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.feu, new object[0]);
                }

                if (conditions.length() != 0)
                {
                    conditions.append(" and ");
                }

                string[] sourceColumns = join.getConditionSourceColumns();
                string[] targetColumns = join.getConditionTargetColumns();
                // Both column names of each condition are converted for the source table's
                // datasource.
                Datasource datasource = join.getSourceTableSource().getDatasource();
                for (int k = 0; k < sourceColumns.Length; k++)
                {
                    if (k != 0)
                    {
                        conditions.append(" and ");
                    }

                    conditions.append(join.getSourceAlias());
                    conditions.append('.');
                    conditions.append(sqlSyntax.convertIdentifier(datasource, sourceColumns[k]));
                    switch (join.getConditionLinkType(k))
                    {
                        // For link type 1, a join of type 23 gets '*' before '=' and type 22 gets
                        // it after. Example: a type 23 join on a.id and b.id becomes "a.id*=b.id".
                        case 1:
                            if (join.getJoinType() == 23)
                            {
                                conditions.append('*');
                            }

                            conditions.append('=');
                            if (join.getJoinType() == 22)
                            {
                                conditions.append('*');
                            }
                            break;
                        case 2:
                            conditions.append('>');
                            break;
                        case 4:
                            conditions.append('<');
                            break;
                        case 3:
                            conditions.append(">=");
                            break;
                        case 5:
                            conditions.append("<=");
                            break;
                        case 6:
                            conditions.append("<>");
                            break;
                        default:
                            object[] args = new object[3]
                            {
                                java.lang.String.valueOf(join.getJoinType()),
                                join.getSourceAlias(),
                                join.getTargetAlias()
                            };
                            throw ReportExceptionFactory.createReportException(ReportErrorCode.fep, args);
                    }

                    conditions.append(join.getTargetAlias());
                    conditions.append('.');
                    conditions.append(sqlSyntax.convertIdentifier(datasource, targetColumns[k]));
                }
            }

            // The existing WHERE text follows the join conditions after " and ". Example:
            // conditions "a.id=b.id" and sb "a.x>5" become "a.id=b.id and a.x>5".
            if (sb.length() > 0 && conditions.length() > 0)
            {
                conditions.append(" and ");
            }

            conditions.append((object)sb);
            // sb is emptied and refilled, so the caller's builder ends up holding the combined
            // text.
            sb.setLength(0);
            sb.append((object)conditions);
        }

        /// <summary>
        /// Maps a date group's getSectionWillBePrinted code to SQL date-part expressions from the
        /// dialect, coarsest first. Codes 8, 9, 10, 0, 4 and 7 list YEAR down to SECOND, MINUTE,
        /// HOUR, DAYOFMONTH, MONTH and YEAR respectively. Non-date groups give an empty array; an
        /// unknown code or a dialect ReportException gives null, which AppendOrderBy treats like no
        /// parts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            158, 200, 98, 104, 105, 136, 136, 159, 34, 120,
            120, 120, 120, 120, 120, 134, 120, 120, 120, 120,
            120, 134, 120, 120, 120, 120, 134, 120, 120, 120,
            134, 120, 120, 134, 120, 134, 120, 127, 29, 134,
            120, 127, 39, 134, 120, 120, 127, 39, 134, 120,
            120, 120, 127, 29, 131, 220, 3, 98, 131
        })]
        private string[] GetDateGroupExpressions(Group g)
        {
            // Capacity 6 matches the largest list, the one code 8 builds.
            StringList stringList = new StringList(6);
            if (!g.isDate())
            {
                return new string[0];
            }

            Field field = g.getField();
            try
            {
                switch (g.getSectionWillBePrinted())
                {
                    case 8:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("DAYOFMONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("HOUR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MINUTE", field));
                        stringList.addElement(sqlSyntax.toSQL92("SECOND", field));
                        break;
                    case 9:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("DAYOFMONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("HOUR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MINUTE", field));
                        break;
                    case 10:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("DAYOFMONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("HOUR", field));
                        break;
                    case 0:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("DAYOFMONTH", field));
                        break;
                    case 4:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        break;
                    case 7:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        break;
                    case 6:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        // YEAR plus the dialect's integer conversion of MONTH / 7.0; before
                        // conversion, month 6 gives 0.86, month 7 gives 1.0 and month 12 gives
                        // 1.71.
                        stringList.addElement(sqlSyntax.convertToInt(new java.lang.StringBuilder().append(sqlSyntax.toSQL92("MONTH", field)).append(" / 7.0").toString()));
                        break;
                    case 5:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        // YEAR plus the integer conversion of (MONTH - 1) / 3.0; before
                        // conversion, month 1 gives 0, month 3 gives 0.67, month 4 gives 1.0 and
                        // month 12 gives 3.67.
                        stringList.addElement(sqlSyntax.convertToInt(new java.lang.StringBuilder().append("(").append(sqlSyntax.toSQL92("MONTH", field)).append(" - 1) / 3.0").toString()));
                        break;
                    case 3:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        // YEAR and MONTH plus the integer conversion of (DAYOFMONTH * 4) / 63.0;
                        // before conversion, day 15 gives 0.95, day 16 gives 1.02 and day 31 gives
                        // 1.97.
                        stringList.addElement(sqlSyntax.convertToInt(new java.lang.StringBuilder().append("(").append(sqlSyntax.toSQL92("DAYOFMONTH", field)).append(" * 4) / 63.0").toString()));
                        break;
                    case 11:
                        stringList.addElement(sqlSyntax.toSQL92("YEAR", field));
                        stringList.addElement(sqlSyntax.toSQL92("MONTH", field));
                        stringList.addElement(sqlSyntax.toSQL92("DAYOFMONTH", field));
                        // YEAR, MONTH and DAYOFMONTH plus the integer conversion of HOUR / 12.0;
                        // before conversion, hour 11 gives 0.92, hour 12 gives 1.0 and hour 23
                        // gives 1.92.
                        stringList.addElement(sqlSyntax.convertToInt(new java.lang.StringBuilder().append(sqlSyntax.toSQL92("HOUR", field)).append(" / 12.0").toString()));
                        break;
                    default:
                        return null;
                }
            }
            catch (ReportException)
            {
                return null;
            }
            return stringList.toArray();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(188)]
        internal virtual bool CanPushSort()
        {
            // True when WHERE is pushed and BuildWhere produced SQL (Partial or Full); Empty and
            // Cannot give false, as does whereOnDb being false.
            return whereOnDb && (availability == DatabaseTables.DataAvailability.Partial || availability == DatabaseTables.DataAvailability.Full);
        }

        [LineNumberTable(44)]
        static SqlSelectBuilder()
        {
            // Bound once for the type; read when BuildWhere or BuildSelectStatement handles a
            // failure.
            executeSqlWithoutFormulaOnError = new ConfigValue(ConfigKey.ONERROR_EXECUTESQL_WITHOUTSF);
        }
    }
}
