/*
 * Declares the contracts a report engine is built on: fetching table data into a collector,
 * producing SQL text per database dialect, typing, compiling, evaluating and debugging formulas,
 * and exchanging pictures, layout calls and finished document pages. Apart from one empty static
 * helper, everything here is an interface or a constant, so all behaviour comes from implementing
 * classes. Data moves from a DataFactory or ITableReader fetchData call into a DataCollector,
 * either per table or as one joined result. Formula contexts are layered: ILocaleContext under
 * IFieldContext under IFormulaRuntimeContext.
 */
namespace cytanor.report.database
{
    /// <summary>
    /// Implementations must be serializable because the interface extends the Serializable marker.
    /// Its fetchData has exactly the signature of ITableReader.fetchData, so a factory can hand its
    /// tables and collector straight on to a reader.
    /// </summary>
    public interface DataFactory : java.io.Serializable.__Interface
    {
        bool getReportDataPerInstance();

        TableData getTableSourceData(TableSource tableSource);

        java.util.Map getTableSourceInfos(Datasource datasource, string name);

        java.util.List getColumns(TableSource tableSource);

        void setConfiguration(DatabaseConfiguration configuration);

        DatabaseConfiguration getConfiguration();

        /// <summary>
        /// The void return means fetched rows reach the caller through side effects, which the
        /// collector argument is there to receive.
        /// </summary>
        void fetchData(Engine engine, cytanor.report.database.fetch.FetchTables tables, cytanor.report.database.fetch.DataCollector collector);
    }

    /// <summary>
    /// Takes the Datasource as an argument, so one factory instance can open connections for
    /// several different sources.
    /// </summary>
    public interface JdbcConnectionFactory
    {
        java.sql.Connection getConnection(Datasource datasource);
    }
}

namespace cytanor.report.database.beans
{
    public interface BeanDataSourceManager
    {
        /// <summary>
        /// The key strings equal the servletPath and databaseClassName parameter names used below,
        /// plus one key for the manager class, so a property map can be read with the same names
        /// the calls take.
        /// </summary>
        public const string PROPERTY_DATABASECLASS = "databaseClassName";
        public const string PROPERTY_SERVLETPATH = "servletPath";
        public const string PROPERTY_MANAGERCLASS = "beanDataSourceManager";

        string[] getAllBeanClassNames(string servletPath, string databaseClassName);

        java.util.List getBeanData(string servletPath, string databaseClassName, string beanClassName);

        /// <summary>
        /// Same lookup as the three-argument overload, with one extra string handed through to the
        /// bean source.
        /// </summary>
        java.util.List getBeanData(string servletPath, string databaseClassName, string beanClassName, string parameter);

        void destroy();
    }
}

namespace cytanor.report.database.coredata
{
    /// <summary>
    /// ReadColumns is keyed by a plain table name, whereas DataFactory.getColumns takes a
    /// TableSource; fetchData matches the factory's signature.
    /// </summary>
    public interface ITableReader
    {
        void fetchData(Engine engine, cytanor.report.database.fetch.FetchTables tables, cytanor.report.database.fetch.DataCollector collector);

        void close();

        java.util.List ReadColumns(string tableName);
    }
}

namespace cytanor.report.database.csvdata
{
    public interface ValueConverter
    {
        /// <summary>
        /// Turns one raw text value into an object; the object return type leaves the concrete
        /// result type to each implementation.
        /// </summary>
        object convert(string value);
    }
}

namespace cytanor.report.database.fetch
{
    /// <summary>
    /// Offers two delivery routes: one table's data on its own, or a single TableData built from
    /// several table sources together with its field list.
    /// </summary>
    public interface DataCollector
    {
        void addUnjoinedData(TableSource tableSource, TableData data);

        void addJoinedData(java.util.List tableSources, TableData data, java.util.List fields, bool first, bool second, bool third, cytanor.report.list.DatabaseFieldList fieldList);
    }

    public interface FetchTables
    {
        /// <summary>
        /// Returns a raw java.util.List, so the element type is not checked by the compiler and
        /// callers must know what it holds.
        /// </summary>
        java.util.List getTableSources();
    }
}

namespace cytanor.report.database.sql
{
    /// <summary>
    /// Every method returns a string, so each call yields a piece of SQL text in one dialect rather
    /// than a converted value; Evaluable.toSql takes an instance of this to build its output.
    /// </summary>
    public interface SqlSyntax
    {
        string convertToString(string value);

        string convertToInt(string value);

        string convertToDouble(string value);

        string convertToTime(string value);

        string convertToDate(string value);

        /// <summary>
        /// The overload taking year, month and day as separate strings lets a dialect place or wrap
        /// each part itself instead of parsing one combined literal; the time and timestamp
        /// overloads below follow the same pattern.
        /// </summary>
        string convertToDate(string year, string month, string day);

        string convertToTime(string hour, string minute, string second);

        string convertToTimeStamp(string year, string month, string day, string hour, string minute, string second);

        string convertModOperation(string dividend, string divisor);

        string convertStringToSQLSyntax(string value, bool flag);

        string convertToBoolean(bool value);

        string convertToBoolean(string value, bool flag);

        /// <summary>
        /// Takes objects rather than strings, so operands of any kind can be passed to the
        /// concatenation.
        /// </summary>
        string sqlConcat(object first, object second);

        string convertIdentifier(Datasource datasource, string identifier);

        string toSQL92(string expression, Field field);
    }
}

namespace cytanor.report.database.xml
{
    internal interface IXmlReader
    {
        int ReadInt();

        string ReadName();

        string getText();

        bool IsEndOfElement();

        void close();

        string LookupAttribute(string name);

        string ReadLocalName();
    }
}

namespace cytanor.report.encode
{
    public interface PictureMetaData
    {
        int getHeight();

        int getWidth();

        bool isMultiPage();

        bool isAutoScaledAndAligned();

        java.awt.Image createThumbnail(int width, int height);
    }

    public interface IPictureData : PictureMetaData, java.io.Externalizable, java.io.Serializable.__Interface
    {
        java.awt.Image getImage(int width, int height);

        byte[] getBuffer();

        double getResolutionScaleX();

        double getResolutionScaleY();
    }
}

namespace cytanor.report.@event
{
    public interface ClippingListener : java.util.EventListener
    {
        void clippingOnElement(ClippingEvent clippingEvent);
    }

    public interface EngineFinishListener
    {
        void engineFinish(EngineFinishEvent finishEvent);

        void updateProgress(int totalPercentageProgress);

        /// <summary>
        /// The default body of updateProgress, for listeners that follow only the finish: the
        /// progress is ignored.
        /// </summary>
        public static void DefaultUpdateProgress(EngineFinishListener listener, int totalPercentageProgress)
        {
        }
    }

    public interface EngineStartedListener
    {
        void engineStarted(Engine engine, java.net.URL url);
    }
}

namespace cytanor.report.formula
{
    /// <summary>
    /// Value-type codes returned by getValueType; codes for ranges and arrays are built from the
    /// scalar codes.
    /// </summary>
    public interface Evaluable
    {
        public const int NO_RETURN_VALUE = 0;
        public const int FIELD = 20;
        /// <summary>
        /// OBJECT, CONSTANT_NULL and UNDEFINED_TYPE are single bits (1024, 2048, 16384) above the
        /// range and array bits, and ILLEGAL_VALUE_TYPE is -1, which matches no valid code.
        /// </summary>
        public const int OBJECT = 1024;
        public const int CONSTANT_NULL = 2048;
        public const int UNDEFINED_TYPE = 16384;
        public const int ILLEGAL_VALUE_TYPE = -1;
        public const int NUMBER = 6;
        public const int CURRENCY = 7;
        public const int BOOLEAN = 8;
        public const int DATE = 9;
        public const int TIME = 10;
        public const int STRING = 11;
        public const int DATETIME = 15;
        public const int BINARY = 14;
        /// <summary>
        /// RANGE and ARRAY act as bits added to a scalar code: NUMBER 6 + RANGE 128 = NUMBER_RANGE
        /// 134, NUMBER 6 + ARRAY 256 = NUMBER_ARRAY 262, and RANGE_ARRAY 384 = 128 + 256, so
        /// NUMBER_RANGE_ARRAY = 6 + 384 = 390.
        /// </summary>
        public const int RANGE = 128;
        public const int NUMBER_RANGE = 134;
        public const int CURRENCY_RANGE = 135;
        public const int DATE_RANGE = 137;
        public const int TIME_RANGE = 138;
        public const int STRING_RANGE = 139;
        public const int DATETIME_RANGE = 143;
        /// <summary>
        /// BOOLEAN 8 has an array code, 264, but no range code, and BINARY 14 has neither.
        /// </summary>
        public const int ARRAY = 256;
        public const int NUMBER_ARRAY = 262;
        public const int CURRENCY_ARRAY = 263;
        public const int BOOLEAN_ARRAY = 264;
        public const int DATE_ARRAY = 265;
        public const int TIME_ARRAY = 266;
        public const int STRING_ARRAY = 267;
        public const int DATETIME_ARRAY = 271;
        public const int RANGE_ARRAY = 384;
        public const int NUMBER_RANGE_ARRAY = 390;
        public const int CURRENCY_RANGE_ARRAY = 391;
        public const int DATE_RANGE_ARRAY = 393;
        public const int TIME_RANGE_ARRAY = 394;
        public const int STRING_RANGE_ARRAY = 395;
        public const int DATETIME_RANGE_ARRAY = 399;

        object Evaluate(IFormulaRuntimeContext context);

        /// <summary>
        /// The type is asked for with a context, so the same node may report a different code under
        /// a different context.
        /// </summary>
        int getValueType(IFormulaRuntimeContext context);

        void checkContext(IFormulaRuntimeContext context, int evaluateTime);

        int getEvaluateTime(IFormulaRuntimeContext context);

        /// <summary>
        /// Returns an Evaluable, which a caller can put in place of this node.
        /// </summary>
        Evaluable optimize(IFormulaRuntimeContext context);

        /// <summary>
        /// Returns plain SQL text, unlike IFormulaExpression.ToSql, which wraps its output in a
        /// ToSQLResult and also takes a FieldFilter.
        /// </summary>
        string toSql(IFormulaRuntimeContext context, cytanor.report.database.sql.SqlSyntax syntax, bool first, bool second);

        void setReferencing(IFormulaRuntimeContext context);
    }

    public interface IFormulaData : java.io.Serializable.__Interface
    {
        void setFormulaTree(Evaluable tree);

        Evaluable getFormulaTree();

        int getSyntax();

        void setSyntax(int syntax);

        /// <summary>
        /// setOptimized takes no argument, so this contract can set the optimized flag but offers
        /// no way to clear it.
        /// </summary>
        bool isOptimized();

        void setOptimized();

        void setFormula(string formula);

        string getName();

        string getFormula();

        VariableMap getLocalVariables();

        void clearLocalVariables();
    }

    /// <summary>
    /// GetRuntimeContext lets compile and field contexts reach the runtime context;
    /// IFormulaRuntimeContext inherits this method as well.
    /// </summary>
    public interface ILocaleContext
    {
        java.util.Locale GetLocale();

        java.util.Currency GetCurrency();

        java.util.Locale GetFallbackLocale();

        IFormulaRuntimeContext GetRuntimeContext();
    }

    public interface IFormulaExpression
    {
        ToSQLResult ToSql(cytanor.report.database.sql.SqlSyntax syntax, bool first, bool second, FieldFilter filter);

        void SetSkipEvaluation(bool skip);

        int CountReferences(bool flag);

        void SetOptimizable(bool optimizable);

        void checkContext();

        int getEvaluateTime();

        bool isEmpty();

        bool IsConstant();

        object GetValue();

        void Prepare();

        void Finish();

        void SetFormulaName(string name);

        bool HasErrors();

        void AttachDebugger(cytanor.report.formula.debug.IFormulaDebugger debugger);
    }

    public interface IFormulaCompileContext : ILocaleContext
    {
        void RegisterReference(string first, string second, ReferencedObject referencedObject);

        IFormulaExpression CreateFormula(IFormulaData formulaData, object owner, Field field);

        void SetLocaleName(string name);

        /// <summary>
        /// Same signature as IFormulaRuntimeContext.CreateSummaryField, so a class implementing
        /// both interfaces can satisfy both with one public method.
        /// </summary>
        SummaryField CreateSummaryField(cytanor.report.formula.ast.FieldNode fieldNode, SourceSpan span);

        cytanor.report.formula.parser.FormulaParserBase GetParser(bool flag);

        void SetFormulaField(FormulaField formulaField);

        cytanor.report.formula.debug.IFormulaDebugger GetDebugger();

        IVariableScopes GetLocalVariableStore();

        void SetFormulaTree(Evaluable tree);

        cytanor.report.formula.userfunctions.FormulaUserFunction GetUserFunction(string name);

        cytanor.report.formula.javafunctions.MethodProvider GetMethodProvider();
    }

    public interface IFieldContext : ILocaleContext
    {
        Field GetField(bool first, string name, bool second);

        java.util.Set GetFieldIndexes();

        IGroupedRows GetFieldKind();

        object GetFieldValue(bool flag, Field field);

        void SetFieldName(string name);

        java.util.ResourceBundle GetResourceBundle(java.util.Locale locale);

        string GetSpecialFieldName(int type);

        java.net.URL getReportFile();

        SpecialField getSpecialField(int type);

        SummaryInfo getSummaryInfo();

        bool isAfterLast();

        bool IsGrouped();

        int GetRecordNumber();

        string GetGroupName();

        string GetCurrentValue();

        double GetNumericValue();

        java.util.Date GetDateValue();

        int GetCurrentIndex();

        string GetSourceName();

        int GetRowCount();

        string GetTableName();

        string GetAliasName();

        Field CreateField(bool flag, int kind, string name, string source, string alias, int first, int second);

        bool IsDeterminate();
    }

    /// <summary>
    /// Implementations must be serializable. Field access and locale access come from the inherited
    /// interfaces; this layer adds the state of a single evaluation run.
    /// </summary>
    public interface IFormulaRuntimeContext : IFieldContext, ILocaleContext, java.io.Serializable.__Interface
    {
        cytanor.report.formula.userfunctions.UserFunction GetUserFunction();

        bool IsCached();

        Field getCurrentField();

        object getDefaultAttribute();

        int getNullBehavior();

        bool isBasicSyntax();

        FormulaField GetFormulaField();

        VariableMap getLocalVariables();

        bool IsCompiled();

        cytanor.report.formula.ast.FormulaBuiltins GetAstRoot();

        bool IsOptimized();

        bool IsConstant();

        void SetAst(cytanor.report.formula.ast.LoopExpression ast);

        void SetFormulaBody(SourceSpan span);

        void SetRootEvaluable(Evaluable root);

        void SetSyntaxMode(int mode);

        void SetNullMode(int mode);

        Evaluable GetFormulaTree();

        cytanor.report.formula.ast.LoopExpression GetCompiledAst();

        object GetEvaluated(bool flag);

        void SetCurrentValue(object value);

        void SetDebugMode(bool debug);

        /// <summary>
        /// handleCall and handleException both receive the evaluable, its SourceSpan, a type code
        /// and a context, so the same position data is available whether a call completes or
        /// throws.
        /// </summary>
        object handleCall(Evaluable evaluable, SourceSpan span, int type, IFormulaRuntimeContext context);

        void handleException(Evaluable evaluable, SourceSpan span, int type, IFormulaRuntimeContext context, System.Exception exception);

        bool isDebug();

        bool IsErrorHandled();

        java.util.Map GetCache();

        SummaryField CreateSummaryField(cytanor.report.formula.ast.FieldNode fieldNode, SourceSpan span);

        IVariableScopes GetSettings();

        bool isOptimizeAllowed(IFormulaData formulaData);

        Evaluable CreateFieldReference(FormulaField formulaField);

        FieldFilter GetFieldFilter();

        bool IsSummaryContext();

        void InitializeFormula(bool flag, SourceSpan span);

        ReferenceHolder GetReferenceHolder();

        int GetDepth();

        void clearLocalVariables();

        string GetFormulaText();
    }

    /// <summary>
    /// Returned by IFormulaCompileContext.GetLocalVariableStore and
    /// IFormulaRuntimeContext.GetSettings, bundling the global, local and shared variable maps.
    /// </summary>
    public interface IVariableScopes
    {
        VariableMap GetGlobalVariables();

        VariableMap GetLocalScope();

        VariableMap GetSharedVariables();
    }
}

namespace cytanor.report.formula.ast
{
    public interface IAstNode2 : IAstNode, Evaluable
    {
        void Evaluate2(cytanor.report.formula.IFormulaRuntimeContext context);

        string getName();

        object GetNodeValue(cytanor.report.formula.IFormulaRuntimeContext context);

        void SetNodeValue(object value, cytanor.report.formula.IFormulaRuntimeContext context);

        /// <summary>
        /// Declared with new, so it hides Evaluable.getValueType; one public method satisfies both,
        /// while explicit implementations could differ depending on which interface a caller uses.
        /// </summary>
        new int getValueType(cytanor.report.formula.IFormulaRuntimeContext context);

        void SetNodeType(int type, cytanor.report.formula.IFormulaRuntimeContext context);

        void SetNodeEvaluable(Evaluable evaluable, cytanor.report.formula.IFormulaRuntimeContext context);

        Evaluable GetChildNode(cytanor.report.formula.IFormulaRuntimeContext context);

        void Reset(cytanor.report.formula.IFormulaRuntimeContext context);
    }
}

namespace cytanor.report.formula.debug
{
    public interface BreakPointProvider : java.io.Serializable.__Interface
    {
        /// <summary>
        /// Constant key string, usable to store and look up a provider by a fixed name.
        /// </summary>
        public const string ENGINE_META_KEY = "BreakPointProvider";

        void toggleBreakPoint(IFormulaData formulaData, int line, bool enabled);

        bool isBreakPoint(IFormulaData formulaData, int line);

        bool isBreakOnException();

        bool isActive();

        void setBreakOnException(bool breakOnException);

        bool hasBreakPoint(IFormulaData formulaData);

        java.util.List getBreakPoints(IFormulaData formulaData);

        java.util.List getFormulasWithBreakPoints();

        java.util.List getFunctionsWithBreakPoints();

        void addChangeListener(BreakPointProvider.ChangeListener listener);

        void removeChangeListener(BreakPointProvider.ChangeListener listener);

        /// <summary>
        /// Its two callbacks carry the same arguments as toggleBreakPoint and setBreakOnException,
        /// so a listener receives each change exactly as it was requested.
        /// </summary>
        public interface ChangeListener
        {
            void breakPointChanged(IFormulaData formulaData, int line, bool enabled);

            void exceptionBreakChanged(bool breakOnException);
        }
    }
}

namespace cytanor.report.formula.javafunctions
{
    public interface MethodProvider : java.io.Serializable.__Interface
    {
        java.util.List getFields(string name);

        java.util.List getMethods(string name);

        java.util.Map getMethodNames();
    }

    public interface Signature
    {
        string getName();

        /// <summary>
        /// Parameters are exposed both as Java Class objects and as int codes, and the return type
        /// likewise through getReturnClass and getReturnType; invoke takes its arguments as a
        /// params array.
        /// </summary>
        java.lang.Class[] getParameterClasses();

        int[] getParameterTypes();

        int getReturnType();

        object invoke(params object[] args);

        string getSourceClassName();

        java.lang.Class getReturnClass();

        java.net.URL getHelpUrl();

        bool isDeprecated();
    }
}

namespace cytanor.report.formula.userfunctions
{
    public interface UserFunction : Validatable, IFormulaData, java.io.Serializable.__Interface
    {
        /// <summary>
        /// These members are redeclared with new, hiding the IFormulaData members of the same
        /// signature; a single public method in an implementing class satisfies both declarations.
        /// </summary>
        new string getFormula();

        new string getName();

        void verify();

        int getValueType();

        string getDescription();

        void setDescription(string description);

        java.util.List getParameterDescriptions();

        UserFunction duplicate(string name);

        void remove();

        void rename(string name);

        new void setFormula(string formula);

        new int getSyntax();

        new void setSyntax(int syntax);

        public interface ParameterDescription
        {
            string getName();

            int getValueType();

            bool isOptional();
        }
    }
}

namespace cytanor.report.layout
{
    /// <summary>
    /// GetGraphics takes an element and an index and returns a Graphics2D for drawing; DrawText
    /// takes its bounds as four ints together with a text and a style string.
    /// </summary>
    public interface ILayoutRenderer
    {
        java.awt.Graphics2D GetGraphics(Element element, int index);

        void DrawText(int x, int y, int width, int height, string text, string style);
    }
}

namespace cytanor.report.layout.richhtml
{
    public interface IRichHtmlRenderer
    {
        void Render(Element element, ILayoutRenderer renderer);

        int RenderField(FieldElement fieldElement, string text, int width, cytanor.report.ReportRendererBase reportRenderer);
    }
}

namespace cytanor.report.output
{
    /// <summary>
    /// Pages, fonts, the group tree and error data are all passed as raw byte arrays. Pages are
    /// appended with addPage and are read or replaced by an int page argument; fonts are handled
    /// the same way through addFontData and an index.
    /// </summary>
    public interface DocumentOutput
    {
        int getFontCount();

        byte[] getFontData(int index);

        byte[] getGroupTree();

        int getPageCount();

        byte[] getPageData(int page);

        bool isPageLimitExceeded();

        void stop(string reason);

        void addPage(byte[] data);

        void clear();

        void setErrorData(byte[] data);

        void setGroupTree(byte[] data);

        void setPageData(byte[] data, int page);

        /// <summary>
        /// Takes no argument, so through this method the flag can be raised but not lowered;
        /// isPageLimitExceeded reads it.
        /// </summary>
        void setPageLimitExceeded();

        void setUsingTotalPage();

        void addFontData(byte[] data);

        void setFontData(byte[] data, int index);
    }
}
