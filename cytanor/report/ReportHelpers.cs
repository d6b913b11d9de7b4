/*
 * Static helpers that reach into report-engine objects: they fetch a table source's renderer, its
 * prompt fields, joins and engine, move and resize report components, switch cross-tab layout
 * handling on, derive table aliases and field lists from a JDBC result set, and build prompts from
 * a generator. Nearly every method delegates in one line to the object it is given, so all state
 * lives in the passed objects and no call order is imposed between helpers.
 */
namespace cytanor.report
{
    using global::cytanor.report.prompt;
    using global::IKVM.Attributes;
    using global::java.lang;
    using global::java.sql;
    using global::java.util;
    using global::System.Runtime.CompilerServices;

    /// <summary>
    /// Internal tool class.
    /// </summary>
    [SourceFile("SourceFile")]
    public class ReportHelpers : Object
    {
        /// <summary>
        /// The constructor is internal and every member is static, so there is no reason to create
        /// an instance.
        /// </summary>
        internal ReportHelpers()
        {
        }

        /// <summary>
        /// Goes through the table source's engine to return that engine's ReportModel.
        /// </summary>
        [Signature("(Lcom/solrivik/report/TableSource;)Lcom/solrivik/report/bc<*>;")]
        [LineNumberTable(165)]
        public static ReportRendererBase GetTableData(TableSource tableSource) => tableSource.engine.ReportModel;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/report/bc<*>;)[Lcom/solrivik/report/PromptField;")]
        [LineNumberTable(174)]
        public static PromptField[] GetPromptFields(ReportRendererBase renderer) => renderer.GetPromptFields();

        /// <summary>
        /// Retrieves the Engine of a datasource
        /// </summary>
        /// <param name="ds">the datasource</param>
        /// <returns>the engine of the datasource</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(128)]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        public static Engine getEngine([DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })] Datasource ds) => ds.getEngine();

        /// <summary>
        /// Sets the X position absolutely, unlike MoveHorizontal, which adds an offset and also
        /// shifts a line's end point.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 122, 130, 104 })]
        public static void SetPositionX(ReportComponent reportComponent, int x) => reportComponent.XPosition = x;

        [LineNumberTable(new byte[] { 159, 120, 162, 104 })]
        public static void SetPositionY(ReportComponent reportComponent, int y) => reportComponent.YPosition = y;

        /// <summary>
        /// Adds to the width field, so a negative value shrinks it: a width of 100 grown by -30
        /// becomes 70.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 117, 66, 111 })]
        public static void GrowWidth(ReportComponent reportComponent, int width) => reportComponent.width += width;

        /// <summary>
        /// Unlike GrowWidth, this goes through the Height property rather than a field.
        /// </summary>
        [LineNumberTable(new byte[] { 159, 115, 98, 111 })]
        public static void AddHeight(ReportComponent reportComponent, int height) => reportComponent.Height += height;

        /// <summary>
        /// Only toggles the change handler's flag; EnableCrossTab also reapplies both layouts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 97, 67, 111 })]
        public static void SetCrossTabEnabled(CrossTab crossTab, bool newEnabled) => crossTab.GetChangeHandler().setEnabled(newEnabled);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 133, 98, 104, 104, 103, 105 })]
        public static void EnableCrossTab(CrossTab ct)
        {
            CrossTabResizer collapseHandler = ct.GetChangeHandler();
            // The handler is switched on before the horizontal and vertical layout passes run.
            collapseHandler.setEnabled(true);
            collapseHandler.ApplyHorizontalLayout();
            collapseHandler.ApplyVerticalLayout();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/report/bc<*>;)Z")]
        [LineNumberTable(231)]
        public static bool IsOnDemand(ReportRendererBase renderer) => renderer.isOnDemand();

        /// <summary>
        /// Shifts the start X and, for line elements, the end X as well, so the line keeps its
        /// length and direction: X 10 and X2 50 with dx 5 become 15 and 55.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 128, 130, 111, 105, 155 })]
        public static void MoveHorizontal(ReportComponent reportComponent, int dx)
        {
            reportComponent.XPosition += dx;
            if (reportComponent is AbstractLineElement abstractLineElement)
                abstractLineElement.setX2(abstractLineElement.getX2() + dx);
        }

        /// <summary>
        /// Same as MoveHorizontal on the Y axis, moving a line element's Y2 along with its Y
        /// position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 125, 130, 111, 105, 155 })]
        public static void MoveVertical(ReportComponent reportComponent, int dy)
        {
            reportComponent.YPosition += dy;
            if (reportComponent is AbstractLineElement abstractLineElement)
                abstractLineElement.setY2(abstractLineElement.getY2() + dy);
        }

        /// <summary>
        /// Reads the width field directly, the same field GrowWidth adds to.
        /// </summary>
        [LineNumberTable(49)]
        public static int GetWidth(ReportComponent reportComponent) => reportComponent.width;

        /// <summary>
        /// The flag is handed unchanged to SetInternal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 113, 129, 67, 106 })]
        public static void SetSummaryVisible(SummaryField summaryField, bool isInternal) => summaryField.SetInternal(isInternal);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(new byte[] 
        { 
            159, 107, 66, 100, 145, 100, 145, 109
        })]
        public static string getTableAlias(Datasource datasource, string tableName)
        {
            // Both arguments are checked before any engine lookup, and a null argument throws
            // IllegalArgumentException, not the declared ReportException.
            if (datasource == null)
            {
                throw new IllegalArgumentException("Parameter 'datasource' is null.");
            }
            if (tableName == null)
            {
                throw new IllegalArgumentException("Parameter 'tableName' is null.");
            }
            DatabaseTables databaseTables = datasource.getEngine().getDatabaseTables();
            // The alias is made unique within the engine's DatabaseTables, using the datasource's
            // data factory.
            return databaseTables.MakeUniqueAlias(tableName, datasource.getDataFactory());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(156)]
        public static int getTypeIntern(TableSource ts) => ts.GetKnownType();

        /// <summary>
        /// The fields of the columns of a result set, in column order: for each column the table
        /// source's field of that column name (label, else name), null for a column it has none for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] 
        { 
            "cytanor.report.ReportException",
            "java.sql.SQLException"
        })]
        [Signature("(Lcom/solrivik/report/TableSource;Ljava/sql/ResultSet;)Ljava/util/List<Lcom/solrivik/report/Field;>;")]
        [LineNumberTable(214)]
        public static List ReadFields(TableSource tableSource, ResultSet resultSet)
        {
            java.sql.ResultSetMetaData metaData = resultSet.getMetaData();
            List fields = new java.util.ArrayList();
            // JDBC columns are numbered from 1, so the loop runs from 1 through the column count
            // inclusive.
            for (int column = 1; column <= metaData.getColumnCount(); column++)
            {
                // The label is preferred so aliased columns resolve by alias: for "SELECT name AS
                // customer" the lookup uses "customer"; an empty or null label falls back to the
                // column name.
                string name = metaData.getColumnLabel(column);
                if (name == null || name.Length == 0)
                {
                    name = metaData.getColumnName(column);
                }
                // A null lookup result is still added, keeping list index i aligned with column i
                // + 1.
                fields.add(tableSource.getDatabaseField(name));
            }
            return fields;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 87, 130, 106 })]
        public static void ResetIndex(Field field) => field.SetSortIndex(-1);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("(Lcom/solrivik/report/DatabaseTables;)Ljava/util/List<Lcom/solrivik/report/Join;>;")]
        [LineNumberTable(192)]
        public static List GetJoins(DatabaseTables databaseTables) => databaseTables.GetJoins();

        [MethodImpl(MethodImplOptions.NoInlining)]
        [ThrowsAttribute(new string[] { "cytanor.report.ReportException" })]
        [LineNumberTable(202)]
        public static bool CanReadRows(TableSource tableSource) => tableSource.CanReadRows();

        /// <summary>
        /// Returns false both when sqlFields is null and when it is empty; any element at all makes
        /// it true.
        /// </summary>
        [LineNumberTable(183)]
        public static bool HasSortCriteria(ReportBase report) => report.sqlFields != null && report.sqlFields.Length > 0;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 82, 98, 105, 148 })]
        [DynamicAnnotation(new object[] { (byte) 64, "Ljavax/annotation/Nonnull;" })]
        public static Prompt[] createSerializablePrompts(ReportGenerator reportGenerator)
        {
            // An Engine builds prompts from its ReportModel; any other generator is cast to
            // EngineBundle, and the cast throws if it is neither type.
            return !(reportGenerator is Engine engine) ? ((EngineBundle)reportGenerator).GetPrompts() : Engine.BuildPrompts(engine.ReportModel);
        }
    }
}
