/*
 * Holds the engine's state: the loaded report model, its rendered output, the disposal flag and
 * lock, the listeners, and the helpers that the public API calls. ApplyPromptValue turns a
 * prompt's text into a typed value, either by using it as is, by Base64-decoding it, or by
 * evaluating it as a formula, and then validates the result. LinkSubreportFormula uses
 * AppendSubreportLink to add a subreport's link conditions to its record-selection formula.
 * FireEngineStarted and FireEngineFinished notify the plugin listeners, and FireEngineFinished
 * also notifies the registered listeners, logging each listener's exception so the remaining
 * listeners still run. FindDatasetForTable switches a datasource to a DatabaseSetData factory so
 * that rows can be pushed in directly.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using cytanor.plugin;
using cytanor.report;
using cytanor.report.@event;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.output;
using cytanor.report.parser;
using cytanor.report.renderer.@base;
using ikvm.@internal;
using java.net;
using java.util;

namespace cytanor.report
{
    [Implements(new string[] {"cytanor.report.ReportGenerator", "cytanor.report.parser.NodeParser", "java.io.Serializable"})]
    [Serializable]
    public partial class Engine : java.lang.Object, ReportGenerator, NodeParser, java.io.Serializable.__Interface, ISerializable
    {
        // Short codes for the area kinds; the group header and footer codes are prefixes.
        public const string AREA_TYPE_REPORT_HEADER = "RH";
        public const string AREA_TYPE_PAGE_HEADER = "PH";
        public const string AREA_TYPE_GROUP_HEADER_PREFIX = "GH";
        public const string AREA_TYPE_DETAIL = "D";
        public const string AREA_TYPE_GROUP_FOOTER_PREFIX = "GF";
        public const string AREA_TYPE_REPORT_FOOTER = "RF";
        public const string AREA_TYPE_PAGE_FOOTER = "PF";

        [NonSerialized]
        private EngineCache engineCache;
        internal int CurrentPage;
        protected internal int Depth;
        [NonSerialized]
        internal Exception LastException;
        private string ErrorMessage;
        internal ReportRendererBase ReportModel;
        internal DocumentOutput Output;
        // getGroupTree waits on LockObject until this turns true.
        internal bool IsDisposed;
        private bool IsSubReport;
        internal bool AllowWait;
        private Properties userProperties;
        private bool IsLoadedAsSub;
        internal object LockObject;
        [NonSerialized]
        internal ArrayList Errors;
        [NonSerialized]
        internal RenderDataCache.MsgListener MessageListener;
        internal string ExportFormat;

        // Fixed area numbers that getArea maps to the model's areas; groups start at 5.
        public const int REPORT_HEADER = 0;
        public const int PAGE_HEADER = 1;
        public const int DETAILS = 2;
        public const int REPORT_FOOTER = 3;
        public const int PAGE_FOOTER = 4;

        // Export format identifiers, given as file-extension-like strings.
        public const string NO_EXPORT = "java";
        public const string EXPORT_PDF = "pdf";
        public const string EXPORT_RTF = "rtf";
        public const string EXPORT_HTML = "htm";
        public const string EXPORT_HTML_ZIP = "htm.zip";
        public const string EXPORT_XLS = "xls";
        public const string EXPORT_XLSX = "xlsx";
        public const string EXPORT_XML = "xml";
        public const string EXPORT_TXT = "txt";
        public const string EXPORT_CSV = "csv";
        public const string EXPORT_PS = "ps";
        public const string EXPORT_PS2 = "ps2";
        public const string EXPORT_PS3 = "ps3";
        public const string EXPORT_DATA = "data";
        public const string EXPORT_SVG = "svg";
        public const string EXPORT_JRA = "jra";
        public const string EXPORT_JAR = "jar";
        public const string EXPORT_PNG = "png";
        public const string EXPORT_GIF = "gif";
        public const string EXPORT_JPG = "jpg";
        public const string EXPORT_JPEG = "jpeg";
        public const string EXPORT_BMP = "bmp";
        public const string EXPORT_ODS = "ods";

        private Hashtable UserData;
        // stopAll iterates the keys of this map as Engine objects, removing each key before it
        // stops that engine.
        private static Map instances;
        private static List EmbeddableFontNames;
        [NonSerialized]
        private ArrayList FinishListeners;
        private Properties MetaProperties;
        private Trigger pendingTrigger;
        private EngineTimer EventHub;
        internal bool CloseConnectionOnFinishing;

        public const int LOG_STATUS = 0;
        public const int LOG_ERROR = 1;
        public const int LOG_WARN = 3;
        public const int LOG_INFO = 3;
        public const int LOG_DEBUG = 4;

        internal int PageWidth;
        internal int PageHeight;
        // Read and written only through setTime and getTime.
        internal long ElapsedTicks;
        private EngineStatus Status;
        private int ReferenceState;
        [NonSerialized]
        private ArrayList ClippingListeners;

        internal virtual ReportRendererBase GetReportDocument()
        {
            return ReportModel;
        }

        public virtual bool isDrillDownEngine()
        {
            return IsLoadedAsSub;
        }

        public virtual DatabaseTables getDatabaseTables()
        {
            EnsureLoaded();
            return ReportModel.GetDatabaseTables();
        }

        private DatabaseSetData FindDatasetForTable(string tableName)
        {
            // The first datasource that contains the table wins; later datasources are not
            // checked.
            DatabaseTables databaseTables = ReportModel.GetDatabaseTables();
            int datasourceCount = databaseTables.getDatasourceCount();
            for (int i = 0; i < datasourceCount; i++)
            {
                Datasource datasource = databaseTables.getDatasource(i);
                if (datasource.getTableSourceIfExist(tableName) != null)
                {
                    Database database = (Database) datasource.getDataFactory();
                    // Any other factory on that datasource is replaced, so from then on the
                    // datasource gets its rows from setData.
                    if (!(database is DatabaseSetData))
                    {
                        database = new DatabaseSetData();
                        datasource.setDataFactory((DatabaseSetData) database);
                    }
                    return (DatabaseSetData) database;
                }
            }
            // When no datasource has the table, getTableSource is called on datasource 0 and its
            // result is unused; the method then returns null.
            databaseTables.getDatasource(0).getTableSource(tableName);
            return null;
        }

        private void EnsureDatasourceConnections(Engine engine)
        {
            ReportRowProcessor reportDocument = engine.ReportModel.GetDataSource();
            // If a secondary row source is already set, no connections are configured at all.
            if (reportDocument.GetRowSource2() != null)
            {
                return;
            }
            DatabaseTables databaseTables = engine.ReportModel.GetDatabaseTables();
            int datasourceCount = databaseTables.getDatasourceCount();
            for (int i = 0; i < datasourceCount; i++)
            {
                Datasource datasource = databaseTables.getDatasource(i);
                if (datasource.hasValidConnection())
                {
                    continue;
                }
                // Only datasources without a valid connection are configured; those that have one
                // are left as they are.
                ConnectionHelper.ConfigureDatabase(datasource, engine.ReportModel);
            }
        }

        internal virtual void ApplyPromptValue(PromptField pf, string value)
        {
            if (value == null)
            {
                // A null value is treated like an empty entry.
                value = "";
            }
            var isString = 0;
            string text = value.Trim();
            // Multi-valued prompts get list brackets unless the text starts with FORMULA:, is
            // empty, or is already bracketed. For example, text abc on a multi-valued prompt of
            // value type 11 becomes ["abc"].
            if (!text.ToUpper().StartsWith("FORMULA:", StringComparison.Ordinal) && pf.allowMultipleValues && text.Length > 0)
            {
                if (text[0] != '[' || text[text.Length - 1] != ']')
                {
                    if (pf.valueType == 11 && text[0] != '"' && text[0] != '\'')
                    {
                        text = "\"" + text + "\"";
                    }
                    value = "[" + text + "]";
                }
            }
            else
            {
                // isString is set only on this branch, when the trimmed text has at least two
                // characters and starts and ends with the same quote, as in 'x' or "x".
                if (text.Length > 1)
                    if (text[0] == '"' && text[text.Length - 1] == '"' || text[0] == '\'' && text[text.Length - 1] == '\'')
                    {
                        isString = 1;
                    }
            }
            try
            {
                int num = pf.valueType;
                object obj;
                var flag = false;
                // The prefix test runs on value, which is untrimmed here unless the bracket branch
                // rewrote it. A quoted single value keeps a literal FORMULA: text.
                if (isString == 0 && value.ToUpper().StartsWith("FORMULA:", StringComparison.Ordinal))
                {
                    flag = true;
                    // Drops the 8 characters of FORMULA: and keeps the rest as formula source.
                    value = value.Substring(8);
                }
                if (num == 14)
                {
                    // For value type 14, the text is Base64-decoded into a byte array.
                    obj = Base64.getDecoder().decode(value);
                }
                else if (num == 11 && !pf.allowMultipleValues && !flag && isString == 0 && pf.getDiscreteOrRangeType() == 0)
                {
                    obj = value;
                }
                else
                {
                    // The text is compiled as a formula named ProfilePrompt and evaluated. Its
                    // failure is rethrown as a ReportException that carries the text and the
                    // prompt name.
                    var formula = ReportModel.GetFormulaContext().CreateFormula(value, false, 0, 0, null, null);
                    formula.SetFormulaName("ProfilePrompt");
                    try
                    {
                        formula.Prepare();
                        obj = formula.GetValue();
                    }
                    catch (FormulaException formulaException)
                    {
                        BaseUtils.printStackTrace(formulaException);
                        throw ReportExceptionFactory.createReportExceptionWithCause(formulaException, ReportErrorCode.flu, new object[] { value, pf.getName() });
                    }
                }
                // The AST is set to obj when obj is Evaluable, and to null otherwise.
                pf.setFormulaAst(obj as Evaluable);
                pf.value = obj;
                if (pf.getValue() != null)
                {
                    if (pf.allowMultipleValues)
                    {
                        // A multi-valued prompt always ends up holding an array, so a single
                        // result becomes a one-element array.
                        if (!(pf.getValue() is object[]))
                        {
                            object[] values = new object[1];
                            values[0] = pf.getValue();
                            pf.value = values;
                        }
                        for (int i = 0; i < ((object[]) pf.getValue()).Length; i++)
                        {
                            var valase = ((object[]) pf.getValue())[i];
                            // For value type 15, each java.sql.Date element is replaced in the
                            // array by a Timestamp with the same milliseconds.
                            if (num == 15 && valase is java.sql.Date)
                            {
                                valase = new java.sql.Timestamp(((java.sql.Date) valase).getTime());
                                ((object[]) pf.getValue())[i] = valase;
                            }
                            if (num == 11)
                            {
                                // This string form is used only for validation; the array element
                                // itself is left unchanged.
                                valase = java.lang.String.valueOf(valase);
                            }
                            PromptField.ValidateValue(valase, num, pf.name, pf.getValueTypeString());
                        }
                    }
                    else
                    {
                        if (num == 15 && pf.getValue() is java.sql.Date)
                        {
                            obj = new java.sql.Timestamp(((java.sql.Date) pf.getValue()).getTime());
                            pf.value = obj;
                        }
                        // A single type 11 value is stored as its string form, except for a
                        // FormulaRange under a non-zero discrete-or-range type.
                        if (num == 11)
                            if (pf.getDiscreteOrRangeType() == 0 || !(obj is FormulaRange))
                            {
                                pf.value = java.lang.String.valueOf(pf.getValue());
                            }
                        PromptField.ValidateValue(pf.getValue(), num, pf.name, pf.getValueTypeString());
                    }
                }
                // valueSet turns true only after every validation has passed; a null result also
                // counts as set.
                pf.valueSet = true;
            }
            catch (Exception e)
            {
                // On any failure, the prompt is cleared and marked unset before the wrapped
                // exception is thrown, so no half-applied value remains.
                if (pf != null)
                {
                    pf.value = null;
                    pf.valueSet = false;
                }
                throw ReportExceptionFactory.createReportExceptionWithCause(e);
            }
        }

        internal static void LinkSubreportFormula(Subreport subreport)
        {
            // PendingCopy makes this run once per subreport; it is set before the work, so a
            // failed attempt is not retried.
            if (subreport.PendingCopy)
            {
                return;
            }
            if (BaseUtils.isDebug())
            {
                BaseUtils.debug("setSubreportLinksToSF(" + subreport + ")");
            }
            subreport.PendingCopy = true;
            ReportRendererBase reportController = subreport.getEngine().ReportModel;
            java.lang.StringBuilder tmpSFAdd = null;
            // A link whose condition throws is logged and skipped; the other links are still
            // joined.
            for (int i = 0; i < subreport.SubreportLinks.Length; i++)
            {
                SubreportLink subreportLink = subreport.SubreportLinks[i];
                try
                {
                    tmpSFAdd = AppendSubreportLink(tmpSFAdd, subreportLink);
                }
                catch (Exception v)
                {
                    BaseUtils.printStackTrace(v);
                }
            }
            if (tmpSFAdd != null)
            {
                // Created the same way as in setSF, with type 1 and the name Record_Selection.
                if (reportController.GetPrimaryFormula() == null)
                {
                    reportController.SetPrimaryFormula(new FormulaField(reportController));
                    reportController.GetPrimaryFormula().valueType = 8;
                    reportController.GetPrimaryFormula().setFormulaType(1);
                    reportController.GetPrimaryFormula().name = "Record_Selection";
                }
                string formula = reportController.GetPrimaryFormula() != null ? reportController.GetPrimaryFormula().getFormula() : "";
                try
                {
                    // The isEmpty flag is 1 when the formula's syntax is 1002, and 0 otherwise.
                    int v = reportController.GetPrimaryFormula().getSyntax() != 1002 ? 0 : 1;
                    bool v2 = FormulaField.isEmpty(formula, v != 0, reportController.getEngine());
                    if (v2)
                    {
                        reportController.GetPrimaryFormula().setFormula(tmpSFAdd.toString());
                    }
                    else
                    {
                        // Existing conditions are kept and combined with the links. For example,
                        // {a}=1 with links {x}={p} becomes ({a}=1\n) AND ({x}={p}\n).
                        reportController.GetPrimaryFormula().setFormula("(" + formula + "\n) AND (" + tmpSFAdd + "\n)");
                    }
                }
                catch (Exception ex)
                {
                    // Errors while the formula is being set are reported only in debug mode, and
                    // the formula is left as it was.
                    if (BaseUtils.isDebug())
                    {
                        BaseUtils.debug(ex);
                    }
                }
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("PATCH SF: " + formula + " with " + tmpSFAdd);
                }
            }
        }

        private static java.lang.StringBuilder AppendSubreportLink(java.lang.StringBuilder sb, SubreportLink sl)
        {
            // Links without a SubField add nothing, so the result stays null if no link has one.
            if (sl.SubField != null)
            {
                if (sb == null)
                {
                    sb = new java.lang.StringBuilder(100);
                }
                else
                {
                    // For two links f1/p1 and f2/p2, the result is {f1}={p1} AND {f2}={p2}, using
                    // each field's ref name.
                    sb.append(" AND ");
                }
                sb.append("{" + sl.SubField.getRefName() + "}={" + sl.SubreportPrompt.getRefName() + "}");
                if (BaseUtils.isDebug())
                {
                    BaseUtils.debug("SF=" + sb);
                }
            }
            return sb;
        }

        private void FireEngineStarted(URL url)
        {
            // Plugin listeners come from ServerPluginManager; each call is isolated so that one
            // failure doesn't stop the rest.
            Iterator iterator = ServerPluginManager.getInstance().get(ClassLiteral<EngineStartedListener>.Value).iterator();
            while (iterator.hasNext())
            {
                EngineStartedListener startedListener = (EngineStartedListener) iterator.next();
                try
                {
                    startedListener.engineStarted(this, url);
                }
                catch (Exception v)
                {
                    BaseUtils.error(v);
                }
            }
        }

        private void FireEngineFinished(URL url, long num)
        {
            // One event object is shared by the plugin listeners and the registered listeners.
            EngineFinishEvent engineFinishEvent = new EngineFinishEvent(this, url, num);
            Iterator iterator = ServerPluginManager.getInstance().get(ClassLiteral<EngineFinishListener>.Value).iterator();
            while (iterator.hasNext())
            {
                EngineFinishListener engineFinishListener = (EngineFinishListener) iterator.next();
                try
                {
                    engineFinishListener.engineFinish(engineFinishEvent);
                }
                catch (Exception v)
                {
                    BaseUtils.error(v);
                }
            }
            if (FinishListeners == null)
            {
                return;
            }
            // Registered listeners run after the plugin listeners, in reverse order of
            // registration.
            for (int i = FinishListeners.size() - 1; i >= 0; i--)
            {
                try
                {
                    ((EngineFinishListener) FinishListeners.get(i)).engineFinish(engineFinishEvent);
                }
                catch (Exception e)
                {
                    BaseUtils.printStackTrace(e);
                }
            }
        }

        private static ikvm.@internal.CallerID callerId;

        /// <summary>
        /// The area with this number: 0 report header, 1 page header, 2 detail, 3 report footer,
        /// 4 page footer, then 5 + 2 * n the header and 6 + 2 * n the footer of group n.
        /// </summary>
        [IKVM.Attributes.Throws("cytanor.report.ReportException")]
        public virtual Area getArea(int i)
        {
            switch (i)
            {
                case REPORT_HEADER:
                    return ReportModel.reportHeaderArea;
                case PAGE_HEADER:
                    return ReportModel.pageHeaderArea;
                case DETAILS:
                    return ReportModel.detailArea;
                case REPORT_FOOTER:
                    return ReportModel.reportFooterArea;
                case PAGE_FOOTER:
                    return ReportModel.pageFooterArea;
            }
            // For example, i = 7 gives group 1 and (7 - 5) % 2 = 0, so the header; i = 8 gives the
            // footer of group 1.
            int group = (i - 5) / 2;
            // Negative numbers also reach here; integer division truncates toward zero, so i = -1
            // gives group -3, which the i < 5 test rejects.
            if (i < 5 || group >= ReportModel.getGroupCount())
            {
                throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.flh, "getArea", java.lang.String.valueOf(i));
            }
            Group g = ReportModel.getGroup(group);
            return (i - 5) % 2 == 0 ? g.Header : g.Footer;
        }

        /// <summary>The number of areas: the five fixed ones and a header and footer per group.</summary>
        public virtual int getAreaCount()
        {
            // For example, 2 groups give 9 areas, numbered 0 to 8 for getArea.
            return 5 + 2 * ReportModel.getGroupCount();
        }

        public virtual int getGroupCount()
        {
            return ReportModel.getGroupCount();
        }

        /// <summary>All sections of the report, area by area.</summary>
        public virtual ArrayList getSections()
        {
            return ReportModel.GetSections();
        }

        /// <summary>True for the engine of a subreport.</summary>
        public virtual bool isSubEngine()
        {
            return IsSubReport;
        }

        public virtual EngineStatus getStatus()
        {
            return Status;
        }

        /// <summary>Registers a listener that is told when this engine has finished.</summary>
        public virtual void addFinishListener(EngineFinishListener listener)
        {
            if (FinishListeners == null)
            {
                // The list is created on first use; the same listener added twice is called twice.
                FinishListeners = new ArrayList();
            }
            FinishListeners.add(listener);
        }
    }
}
