/*
 * Holds the shared state of a report or one of its subreports: engine, properties, database tables
 * and fields, formula evaluator and scopes, prompt, group and sort fields, the group array and
 * layout areas, locale and currency, and the list of child subreports. The constructor builds the
 * per-report objects in a fixed order. For a subreport, it nests the formula scopes under the
 * parent's and borrows the parent's method provider. Group lookups read the group array through an
 * offset that depends on whether the report is a continuous main report. Locale changes and prompt
 * lookups reach down into subreports, while the report URL is taken from the parent. After Java
 * deserialization, a registered validator builds fresh formula evaluators, and a static WrapText
 * helper breaks text into lines by font width.
 */
namespace cytanor {
        namespace report {

            /// <summary>
            /// Abstract base whose subclasses supply GetParentReport; the constructor and the
            /// validator cast this instance to ReportRendererBase, so every concrete report is
            /// expected to derive from that type. Both Java and .NET serialization go through the
            /// ikvm internal serialization helpers.
            /// </summary>
            [global::System.Serializable]
            [global::IKVM.Attributes.SourceFile("SourceFile")]
            [global::IKVM.Attributes.Implements(new string[] {
                "java.io.Serializable"
            })]
            public abstract class ReportBase : global::java.lang.Object, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable {

                // Lets a ReportBase be passed wherever the Java Serializable interface type is
                // expected, converting through Serializable.Cast.
                [global::IKVM.Attributes.HideFromJava]
                static public implicit operator global::java.io.Serializable(ReportBase o) {
                    return global::java.io.Serializable.Cast(o);
                }

                [global::System.Runtime.CompilerServices.SpecialName]
                protected internal static void InitializeStatics() {
                }

                // Hands .NET serialization to ikvm.internal.Serialization.writeObject, so the
                // object is written with Java serialization semantics rather than by a .NET
                // formatter walking the fields.
                [global::System.Security.SecurityCritical]
                [global::IKVM.Attributes.HideFromJava]
                protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
                    global::ikvm.@internal.Serialization.writeObject(this, info);
                }

                // Explicit interface implementation that forwards to the protected virtual
                // overload, so subclasses can override serialization while callers going through
                // ISerializable still reach it.
                void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
                    GetObjectData(info, context);
                }

                // Deserialization constructor: state is filled in by
                // ikvm.internal.Serialization.readObject, and the body of the public constructor
                // does not run, so none of the defaults it sets apply on this path.
                [global::IKVM.Attributes.HideFromJava]
                protected ReportBase(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) {
                    global::ikvm.@internal.Serialization.readObject(this, info);
                }


                // Created once in the constructor from the database tables; SetEngine later writes
                // the engine into it as well.
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
                private ReportProperties reportProperties;
                // Not assigned by the constructor, so it stays null until SetEngine; AddError and
                // CollectSections dereference it and need it set first.
                private	global::cytanor.report.Engine engine;
                // The ReportValidator registered in readObject creates a fresh evaluator after
                // deserialization instead of relying on a stored one.
                [global::System.NonSerialized]
                private	global::cytanor.report.formula.FormulaEngine2 formulaEvaluator;
                // Formula scopes of this report; for a subreport they are built from the parent's
                // scopes passed to the constructor, and the validator reuses them when rebuilding
                // the evaluator.
                internal global::cytanor.report.formula.FormulaScopes formulaContext;
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
                private global::cytanor.report.DatabaseTables databaseTables;
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
                private global::cytanor.report.SummaryInfo summaryInfo;
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
                private global::cytanor.report.Fields fields;
                // Starts as an empty DatabaseFieldList and can be replaced through SetRecordList.
                private global::cytanor.report.list.DatabaseFieldList recordList;
            
                internal global::cytanor.report.FormulaField[] formulaFields;
            
                internal global::cytanor.report.SpecialField[] specialFields;
            
                // Starts as an empty array rather than null, so FindPromptField finds nothing
                // until SetPromptFields supplies the real fields.
                private global::cytanor.report.PromptField[] promptFields;
                // Must exist before SetFormulaEvaluator runs, because that method registers the
                // new evaluator with this registry; the constructor therefore creates it early.
                internal global::cytanor.report.formula.userfunctions.UserFunctionRegistry userFunctions;
                internal global::cytanor.report.GroupField[] groupFields;
                internal global::cytanor.report.SummaryField[] summaryFields;
                internal global::cytanor.report.SQLField[] sqlFields;
                internal global::cytanor.report.SortField[] sortFields;

                // Set through SetPrimaryFormula and SetSecondaryFormula; both may stay null.
                private global::cytanor.report.FormulaField primaryFormula;
                private global::cytanor.report.FormulaField secondaryFormula;
            
            
                // Cache filled by GetSections through CollectSections; null means not built yet,
                // and ClearSectionCache resets it.
                [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/report/Section;>;")]
                private global::java.util.ArrayList sections;
            
                // Group entries framed by extra slots: one or two leading entries (two for a
                // continuous main report, see IsGroupIndexShifted) and one more entry at the end
                // that getGroupCount leaves out, which is why getGroup and getGroupCount adjust
                // indexes and length.
                private global::cytanor.report.Group[] groups;
                        
                // Fixed areas returned by getArea for the names RH, PH, D, RF and PF; any of them
                // may be null if never assigned.
                internal global::cytanor.report.Area pageHeaderArea;
                internal global::cytanor.report.Area pageFooterArea;
                internal global::cytanor.report.Area reportHeaderArea;
                internal global::cytanor.report.Area reportFooterArea;
                internal global::cytanor.report.Area detailArea;
            
                // Direct child reports; elements are cast to ReportRendererBase and ReportBase, so
                // only such instances belong here. Null means no subreports, which
                // getSubReportCount reports as zero.
                [global::IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/report/bc;>;")]
                internal global::java.util.ArrayList subReports;
            
                // Zero identifies the main report in IsMainReport; any other value marks a
                // subreport and appears in toString.
                internal int subreportId;
                internal int reportIndex;
            
                internal string reportName;
                internal string reportComment;
                internal int reportFlags;
                internal global::java.net.URL reportUrl;
            
                // Built once by the static constructor from a fixed label followed by
                // Engine.getVersion().
                internal static string versionText;
            
                internal global::cytanor.lib.list.IntList pageBreaks;
                internal int pageNumber;
            
                private global::java.util.Date reportDate;
            
                internal int recordCount;
            
                public int printWidth;
                public int printHeight;
                // String-keyed map created lazily by GetEncoders.
                [global::IKVM.Attributes.Signature("Ljava/util/HashMap<Ljava/lang/String;Lcom/solrivik/report/encode/c;>;")]
                private global::java.util.HashMap encoders;
            
                private global::cytanor.report.translation.Translations translations;
            
                // Together with IsMainReport, this decides whether group indexes are shifted, so
                // changing it through setOnDemand changes the offset used by getGroup,
                // getGroupCount and getArea.
                private bool onDemand;
            
                // Stored through SetMethodProvider; GetMethodProvider exposes it so a child report
                // or the validator can pass it to a formula evaluator.
                private global::cytanor.report.formula.javafunctions.MethodProvider methodProvider;
                // Captured from Locale.getDefault() at construction; SetLocale uses it for the
                // currency when called with true and falls back to it when the requested locale
                // yields no currency.
                public global::java.util.Locale defaultLocale;
            
                // Changed by SetLocale, which also copies it into direct subreports.
                public global::java.util.Locale currentLocale;
            
                // Null until SetLocale runs; GetCurrency fills it lazily, and after SetLocale it
                // is never null.
                private global::java.util.Currency currency;
            
                // Holds -1 after construction until setNumeralLanguage stores a value.
                private	int numeralLanguage;
                // A boxed Java Boolean, so besides true and false it can also be null.
                [global::System.NonSerialized]
                internal	global::java.lang.Boolean hasDebugInfo;
                /// <summary>
                /// Returns the <code>Engine</code> for this report context.
                /// </summary>
                /// <returns>A <code>Engine</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(638)]
                public virtual Engine getEngine() {
                    return engine;
                }
                
                /// <summary>
                /// Returns the <code>Fields</code> for this report context.
                /// </summary>
                /// <returns>A <code>Fields</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(821)]
                public virtual Fields getFields() {
                    return fields;
                }
                
                /// <summary>
                /// Returns the <code>DatabaseTables</code> for this report context.
                /// </summary>
                /// <returns>A <code>DatabaseTables</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(797)]
                public virtual DatabaseTables GetDatabaseTables() {
                    return databaseTables;
                }
                
                /// <summary>
                /// Returns the list of database fields of this report context.
                /// </summary>
                /// <returns>A <code>DatabaseFieldList</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(813)]
                public virtual global::cytanor.report.list.DatabaseFieldList GetRecordList() {
                    return recordList;
                }
                
                /// <summary>
                /// Returns the <code>Group</code> at the specified index.
                /// </summary>
                /// <param name="grNum">A value in the range <code>0</code> to 
                /// <code>getGroupCount() - 1</code>.</param>
                /// <returns>A <code>Group</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 141, 66, 112, 113, 138, 124, 103
                })]
                [global::IKVM.Attributes.Throws("java.lang.IndexOutOfBoundsException")]
                public virtual Group getGroup(int grNum) {
                    // Skips the leading slots: a continuous main report has two, any other report
                    // one. Example: shifted with grNum 0 gives index 2; not shifted with grNum 0
                    // gives index 1.
                    int index = grNum + (!IsGroupIndexShifted() ? 1 : 2);
                    // Example: a shifted report with 5 entries has getGroupCount 2; grNum 0 and 1
                    // pass (index 2 and 3, both with 5 > index + 1), while grNum 2 gives index 4
                    // and fails, so the trailing entry is never returned. Expects groups to have
                    // been set through SetGroups.
                    if (grNum >= 0 && groups.Length > index + 1) {
                        return groups[index];
                    }
                    // Logged through BaseUtils.error before the throw, so the message is recorded
                    // even if the caller catches the exception.
                    string message = new global::java.lang.StringBuilder().append("Group index out of range: ").append(grNum).toString();
                    BaseUtils.error(message);
                    throw new global::java.lang.IndexOutOfBoundsException(message);
                }

                /// <summary>
                /// Returns this report's formula evaluator object; use this to access and
                /// set formula fields.
                /// </summary>
                /// <returns>A <code>FormulaEngine2</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(888)]
                public virtual global::cytanor.report.formula.FormulaEngine2 GetFormulaContext() {
                    return formulaEvaluator;
                }
                
                /// <summary>
                /// Adds an exception to the exception list of the engine of this report or subreport.
                /// </summary>
                /// <param name="e">A <code>java.lang.Exception</code> or <code>ReportException</code>.</param>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 112, 130, 110, 145, 115, 105
                })]
                public virtual void AddError([global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })] global::java.lang.Exception e) {
                    // Requires the engine to be set through SetEngine; its error list is created
                    // on the first recorded error.
                    if (engine.Errors == null) {
                        engine.Errors = new global::java.util.ArrayList();
                    }
                    // Errors accumulate in call order without any duplicate check, and each one
                    // also has its stack trace printed through BaseUtils.
                    engine.Errors.add(e);
                    BaseUtils.printStackTrace(e);
                }
                
                /// <summary>
                /// Retrieves the report's current record selection formula.
                /// </summary>
                /// <returns>A <code>FormulaField</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(853)]
                public virtual FormulaField GetPrimaryFormula() {
                    return primaryFormula;
                }

                /// <summary>
                /// Retrieves the report's current select <i>distinct</i> record selection formula.
                /// </summary>
                /// <returns>A <code>FormulaField</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(871)]
                public virtual FormulaField GetSecondaryFormula() {
                    return secondaryFormula;
                }
                
                /// <summary>
                /// Checks whether this report context is the main report or not.
                /// </summary>
                /// <returns><code>true</code> when this report context belongs to the main report, 
                /// <code>false</code> otherwise.</returns>
                [global::IKVM.Attributes.LineNumberTable(203)]
                public virtual bool IsMainReport() {
                    // A subreport is recognized only by a nonzero subreportId, independent of what
                    // GetParentReport returns.
                    return subreportId == 0;
                }
                
                // Stores the translations that getTranslations later returns; the reference is
                // kept as given.
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 191, 98, 104
                })]
                internal virtual void SetTranslations(global::cytanor.report.translation.Translations t) {
                    translations = t;
                }
                
                // Replaces the date returned by GetReportDate; null is stored as is.
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 243, 98, 104
                })]
                public virtual void SetReportDate(global::java.util.Date d) {
                    reportDate = d;
                }
                
                /// <summary>
                /// Sets the locale used by this report and its subreports for output and determines the currency.
                /// <para>
                /// If no currency is found for the locale, the currency of the default locale is used,
                /// and if that fails too, the currency code "XXX".
                /// </para>
                /// </summary>
                /// <param name="l">The <code>Locale</code> for this report.</param>
                /// <param name="b">If <code>true</code>, the currency is taken from the default locale.</param>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 86, 65, 67, 136, 191, 16, 3, 98, 136, 140, 191, 
                    10, 3, 195, 105, 177, 135, 105, 127, 6, 105, 110, 131
                })]
                public virtual void SetLocale(global::java.util.Locale l, bool b) {
                    // The locale is stored before any currency lookup, so it changes even if every
                    // lookup below fails.
                    currentLocale = l;
                    try {
                        // With b true the currency comes from defaultLocale and l only affects
                        // output. Any Java exception from Currency.getInstance, such as for a
                        // locale without a supported country, leaves currency null so the
                        // fallbacks below apply.
                        currency = global::java.util.Currency.getInstance((!b ? l : defaultLocale));
                    } catch (global::System.Exception ex) when (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null) {
                        currency = null;
                    }
                    // Second try with the default locale, made only when the first try used l.
                    // Example: a locale l without a country and b false falls back to the currency
                    // of defaultLocale.
                    if (currency == null && !b) {
                        try {
                            currency = global::java.util.Currency.getInstance(defaultLocale);
                        } catch (global::System.Exception ex) when (global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None) != null) {
                        }
                    }
                    // Last resort, so currency is never null once this method returns; GetCurrency
                    // relies on that.
                    if (currency == null) {
                        currency = global::java.util.Currency.getInstance("XXX");
                    }
                    // Receives the locale on every SetLocale call, including the lazy call made
                    // from GetCurrency.
                    global::cytanor.report.statistic.Accumulator.countClientLanguages(l);
                    // Direct subreports get the new locale and the already resolved currency
                    // assigned directly instead of repeating the lookup; their defaultLocale is
                    // left unchanged.
                    if (subReports != null) {
                        for (global::java.util.Iterator i = subReports.iterator(); i.hasNext(); ) {
                            global::cytanor.report.ReportBase subReport = (global::cytanor.report.ReportBase)i.next();
                            subReport.currentLocale = l;
                            subReport.currency = currency;
                        }
                    }
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 174, 130, 104
                })]
                public virtual void SetGroups([global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })] global::cytanor.report.Group[] garr) {
                    groups = garr;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 214, 162, 104
                })]
                internal virtual void SetPromptFields(global::cytanor.report.PromptField[] pfarr) {
                    promptFields = pfarr;
                }
                
                /// <summary>
                /// Retrieves the <code>PromptField</code> of a certain name (case-insensitive).
                /// </summary>
                /// <param name="str">A case-insensitive name pointing to a <code>PromptField</code>.
                /// To access a <code>PromptField</code> in a subreport you should preceed 
                /// it by '#' and the subreport number followed by '#', e.g.
                /// <code>#1#somePromptField</code></param>
                /// <returns>A <code>PromptField</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 209, 66, 140, 108, 121, 140, 116, 112, 223, 33, 3, 
                    227, 70, 105, 104, 131, 107, 115, 7, 233, 69
                })]
                internal virtual global::cytanor.report.PromptField FindPromptField(string str) {
                    // Subreport prefixes are parsed only when this report has subreports; without
                    // them a name like #1#x is compared literally against this report's prompt
                    // names.
                    if (subReports != null) {
                        // Group 1 is the one-based subreport number and group 2 the rest of the
                        // name, passed on unchanged, so #1##2#x reaches subreport 2 of subreport
                        // 1.
                        global::java.util.regex.Pattern pattern = global::java.util.regex.Pattern.compile("^#(\\d+)#(.*)");
                        global::java.util.regex.Matcher matcher = pattern.matcher(global::java.lang.CharSequence.Cast(str));
                        if (matcher.find()) {
                            try {
                                // A digit run too long for an int throws NumberFormatException,
                                // which is swallowed so the full name is then searched in this
                                // report.
                                int index = global::java.lang.Integer.valueOf(matcher.group(1)).intValue();
                                // Accepted numbers run from 1 to the subreport count; 0 or a
                                // larger number falls through to the local search with the prefix
                                // still part of the name.
                                if (index > 0 && subReports.size() >= index) {
                                    return ((global::cytanor.report.ReportRendererBase)subReports.get(index - 1)).FindPromptField(matcher.group(2));
                                }
                            } catch (global::java.lang.NumberFormatException ) {
                            }
                        }
                    }
                    // Read through GetPromptFields, so a subclass overriding that method changes
                    // what is searched; a null name or null array gives null.
                    global::cytanor.report.PromptField[] prompts = GetPromptFields();
                    if (prompts == null || str == null) {
                        return null;
                    }
                    // Linear scan that returns the first case-insensitive match, so with duplicate
                    // names the earlier entry wins.
                    for (int j = 0; j < prompts.Length; ++ j) {
                        if (global::java.lang.String.instancehelper_equalsIgnoreCase(str, prompts[j].name)) {
                            return prompts[j];
                        }
                    }
                    return null;
                }
            
                /// <summary>
                /// Returns the subreport at the specified index.
                /// </summary>
                /// <param name="i">An integer between <code>0</code> and <code>getSubReportCount() - 1</code>.</param>
                /// <returns>A <code>ReportRendererBase</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 104, 98, 136, 101, 105, 151, 215, 105, 191, 9, 159, 
                    9, 98
                })]
                [global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
                public virtual global::cytanor.report.ReportRendererBase GetSubReport(int i) {
                    try {
                        // The count comes from getSubReportCount, which is zero when the subreport
                        // list is null.
                        int count = getSubReportCount();
                        // Without subreports the error code depends on whether this report has a
                        // parent or not.
                        if (count <= 0) {
                            if (GetParentReport() == null)
                                throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fli);
                            throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.flj);
                        }
                        // Example: with 3 subreports, indexes 0 to 2 are accepted and 3 raises the
                        // out-of-range code with the method name and the index as text.
                        if (i < 0 || i >= count) {
                            throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.flh, "getSubReport" , global::java.lang.String.valueOf(i));
                        }
                        return (global::cytanor.report.ReportRendererBase)subReports.get(i);
                    }
                    catch (global::System.Exception ex)
                    {
                        // Every exception from the try block, including the report exceptions
                        // created above, ends here and is rethrown as the cause of a new report
                        // exception.
                        throw ReportExceptionFactory.createReportExceptionWithCause(global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None));
                    }
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 241, 162, 104, 109
                })]
                public virtual void SetEngine(global::cytanor.report.Engine e) {
                    // Sets both this report's engine and the one held by its ReportProperties,
                    // which the constructor created before any engine was assigned.
                    engine = e;
                    getReportProperties().engine = e;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 187, 98, 104
                })]
                public virtual void SetPrimaryFormula(global::cytanor.report.FormulaField ff) {
                    primaryFormula = ff;
                }
                
                // Returns its argument so a caller can assign and use the formula in one
                // expression.
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 183, 130, 104
                })]
                public virtual global::cytanor.report.FormulaField SetSecondaryFormula(global::cytanor.report.FormulaField ff) {
                    secondaryFormula = ff;
                    return ff;
                }
                
                /// <summary>
                /// Returns an <code>Area</code> for its name.
                /// </summary>
                /// <param name="item">The name of the desired <code>Area</code>.</param>
                /// <returns>An <code>Area</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 166, 130, 110, 136, 110, 136, 110, 136, 110, 136, 110, 
                    168, 140, 131, 137, 131, 112, 127, 16, 143, 127, 16, 239, 
                    59, 234, 73
                })]
                [global::IKVM.Attributes.Throws("java.lang.IllegalArgumentException")]
                public virtual global::cytanor.report.Area getArea(string item) {
                    // Fixed names are compared case-sensitively and before any group name; a null
                    // item matches none of them and ends in the exception below.
                    if (global::java.lang.String.instancehelper_equals("RH", item)) {
                        return reportHeaderArea;
                    }
                    if (global::java.lang.String.instancehelper_equals("PH", item)) {
                        return pageHeaderArea;
                    }
                    if (global::java.lang.String.instancehelper_equals("D", item)) {
                        return detailArea;
                    }
                    if (global::java.lang.String.instancehelper_equals("RF", item)) {
                        return reportFooterArea;
                    }
                    if (global::java.lang.String.instancehelper_equals("PF", item)) {
                        return pageFooterArea;
                    }
                    // Group areas are named GH or GF followed by the group's own indexOf() value,
                    // not by its position in the array.
                    if (groups != null) {
                        // The loop starts after the leading slots but, unlike getGroupCount, runs
                        // up to the last array entry.
                        int start = 2;
                        if (!IsGroupIndexShifted()) {
                            start = 1;
                        }
                        for (int j = start; j < groups.Length; ++ j) {
                            // Header is tested before footer for each group, and the first group
                            // in array order whose name matches wins.
                            if (global::java.lang.String.instancehelper_equals(new global::java.lang.StringBuilder().append("GH").append(groups[j].indexOf()).toString(), 
                                    item)) {
                                return groups[j].Header;
                            }
                            if (global::java.lang.String.instancehelper_equals(new global::java.lang.StringBuilder().append("GF").append(groups[j].indexOf()).toString(), 
                                    item)) {
                                return groups[j].Footer;
                            }
                        }
                    }
                    // An unknown name, including one for a group that does not exist, raises
                    // IllegalArgumentException rather than returning null.
                    string message = new global::java.lang.StringBuilder().append("No Area with specified name was found: ").append(item).toString();
                    throw new global::java.lang.IllegalArgumentException(message);
                }
            
                /// <summary>
                /// Returns the number of groups.
                /// </summary>
                /// <returns>An integer that represents the number of groups.</returns>
                [global::IKVM.Attributes.LineNumberTable(1010)]
                public virtual int getGroupCount() {
                    // Subtracts the leading slots plus the one entry at the end: a continuous main
                    // report with 5 entries has 5 - 3 = 2 groups, any other report with 5 entries
                    // has 3. A null array counts as zero groups.
                    return groups != null ? groups.Length - (!IsGroupIndexShifted() ? 2 : 3) : 0;
                }

                /// <summary>
                /// Returns the cached numeral language.
                /// </summary>
                /// <returns>The numeral language.</returns>
                [global::IKVM.Attributes.LineNumberTable(1120)]
                public virtual int getNumeralLanguage() {
                    return numeralLanguage;
                }
                
                /// <summary>
                /// Returns the <code>ReportProperties</code> for this report context.
                /// </summary>
                /// <returns>A <code>ReportProperties</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(789)]
                public virtual ReportProperties getReportProperties() {
                    return reportProperties;
                }
                
                /// <summary>
                /// Returns the total number of subreports this report has.
                /// </summary>
                /// <returns>An integer.</returns>
                [global::IKVM.Attributes.LineNumberTable(1161)]
                public virtual int getSubReportCount() {
                    // A null list and an empty list both count as zero.
                    return subReports == null ? 0 : subReports.size();
                }
            
                /// <summary>
                /// Returns the <code>SummaryInfo</code> for this report context.
                /// </summary>
                /// <returns>A <code>SummaryInfo</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(971)]
                public virtual global::cytanor.report.SummaryInfo getSummaryInfo() {
                    return summaryInfo;
                }
                
                [global::IKVM.Attributes.LineNumberTable(837)]
                internal virtual global::cytanor.report.translation.Translations getTranslations() {
                    return translations;
                }
                
                /// <summary>
                /// Returns the initial report date.
                /// </summary>
                /// <returns>A <code>Date</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(625)]
                public virtual global::java.util.Date GetReportDate() {
                    return reportDate;
                }
                
                /// <summary>
                /// Returns an <code>ArrayList</code> of <code>Section</code> instances for this report.
                /// </summary>
                /// <returns>An <code>ArrayList</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 235, 66, 105, 141
                })]
                [global::IKVM.Attributes.Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/Section;>;")]
                [global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })]
                public virtual global::java.util.ArrayList GetSections() {
                    // Built once by CollectSections and then returned as the same list instance;
                    // later changes to areas or groups are not reflected until ClearSectionCache
                    // resets the cache.
                    if (sections == null) {
                        sections = CollectSections();
                    }
                    return sections;
                }
                
                [global::IKVM.Attributes.LineNumberTable(747)]
                internal virtual global::cytanor.report.PromptField[] GetPromptFields() {
                    return promptFields;
                }

                /// <summary>
                /// Returns an array of groups for this report or its subreport.
                /// </summary>
                /// <returns>An array of <code>Group</code> instances.</returns>
                [global::IKVM.Attributes.LineNumberTable(908)]
                [global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })]
                public virtual global::cytanor.report.Group[] GetGroups() {
                    return groups;
                }

                /// <summary>
                /// Returns <code>true</code> if the group indexes are shifted by one, which is the case
                /// for a main report that is not on-demand.
                /// </summary>
                /// <returns><code>true</code>, if the group indexes are shifted.</returns>
                [global::IKVM.Attributes.LineNumberTable(995)]
                internal virtual bool IsGroupIndexShifted() {
                    // Example: a main report (subreportId 0) that is not on-demand is shifted and
                    // has two leading group slots; an on-demand main report or any subreport has
                    // one.
                    return !isOnDemand() && IsMainReport();
                }
                /// <summary>
                /// Returns the current base URL for this report. A subreport returns the URL of its parent report.
                /// </summary>
                /// <returns>The {@link java.net.URL}.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 97, 98, 113, 143
                })]
                [global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })]
                public virtual global::java.net.URL GetReportUrl() {
                    // Walks up the parents while the report is a subreport with a parent, so the
                    // URL comes from the first ancestor that is a main report or has no parent.
                    if (!IsMainReport() && GetParentReport() != null) {
                        return GetParentReport().GetReportUrl();
                    }
                    return reportUrl;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 121, 162, 104
                })]
                internal virtual void setNumeralLanguage(int numeralLanguage) {
                    this.numeralLanguage = numeralLanguage;
                }

                /// <summary>
                /// Indicates whether the report is on-demand or continuous.
                /// </summary>
                /// <param name="onDemand"><code>true</code> indicates an on-demand report; 
                /// <code>false</code> indicates a continuous report.</param>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 154, 161, 67, 104
                })]
                internal virtual void setOnDemand(bool onDemand) {
                    this.onDemand = onDemand;
                }
                
                // Replaces the evaluator and registers it with userFunctions, which must already
                // exist; the constructor and the ReportValidator both call this after creating a
                // new evaluator.
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 179, 162, 104, 111
                })]
                internal virtual void SetFormulaEvaluator(global::cytanor.report.formula.FormulaEngine2 evaluator) {
                    formulaEvaluator = evaluator;
                    userFunctions.SetReferenceTracker(evaluator);
                }
                
                /// <summary>
                /// Wraps the given string into lines that fit the given width.
                /// </summary>
                /// <param name="str">The string to change.</param>
                /// <param name="fm">The font metricks used to determine the size of a string.</param>
                /// <param name="i">The maximum width of a line.</param>
                /// <param name="b">If <code>true</code> only the first line of the string is returned.</param>
                /// <returns>The modified string.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 78, 161, 67, 103, 99, 195, 173, 136, 100, 112, 100, 
                    132, 105, 237, 69, 119, 103, 101, 116, 135, 140, 143, 102, 
                    133, 108, 103, 103, 102, 108, 108, 227, 61, 233, 70, 196, 
                    112, 133, 195, 102, 140, 204, 108, 101, 165, 102, 227, 70, 
                    172, 232, 69, 100, 132, 132, 107, 113, 105, 131, 104, 169, 
                    100, 141, 106, 138, 134, 131, 113, 100, 131, 100, 132, 106, 
                    138, 138, 228, 71, 121, 167, 102, 138
                })]
                public static string WrapText(string str, global::java.awt.FontMetrics fm, int i, bool b) {
                    // Null text is returned as is. Each pass of the outer loop emits one output
                    // line from start and then sets start to where the next line begins, or to -1
                    // after the last piece.
                    if (str != null) {
                        int start = 0;
                        // Output lines are joined with a single \n, so original line endings are
                        // not kept.
                        global::java.lang.StringBuilder result = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length(str));
                        while (start != -1) {
                            int spacePos = start;
                            // Position of the next hard line break at or after the current line
                            // start; -1 when there is none.
                            int newlinePos = global::java.lang.String.instancehelper_indexOf(str, "\n", spacePos);
                            int breakPos = -1;
                            string line = null;
                            // Greedy scan over spaces: each candidate that still fits extends line
                            // and records breakPos at the space that ended it.
                            while (spacePos >= start) {
                                // 32 is the space character code, so only plain spaces serve as
                                // soft break points.
                                spacePos = global::java.lang.String.instancehelper_indexOf(str, 32, spacePos);
                                // A newline comes before the next space, or no spaces remain, so
                                // the current line may end at that newline.
                                if (newlinePos != -1 && (newlinePos < spacePos || spacePos == -1)) {
                                    int afterNewline = newlinePos + 1;
                                    int lineEnd = newlinePos;
                                    // A \r directly before the \n is left out of the measured
                                    // text, so CRLF endings add no width.
                                    if (newlinePos > 0 && global::java.lang.String.instancehelper_charAt(str, newlinePos - 1) == '\r') {
                                        lineEnd--;
                                    }
                                    line = global::java.lang.String.instancehelper_substring(str, start, lineEnd);
                                    // If the whole segment up to the newline is too wide, the line
                                    // ends at the last fitting space instead, or at the character
                                    // after the newline when no space fit in this line.
                                    if (fm.stringWidth(line) > i) {
                                        if (breakPos < start) {
                                            breakPos = afterNewline;
                                        }
                                        // When breakPos is the position after the newline, this
                                        // piece runs through the newline character itself.
                                        line = global::java.lang.String.instancehelper_substring(str, start, breakPos);
                                        // In first-line mode the piece is shrunk one character at
                                        // a time until its width is strictly below i; if none
                                        // qualifies, the last one tried, a single character, is
                                        // returned.
                                        int end = global::System.Math.Min(breakPos + 1, global::java.lang.String.instancehelper_length(str));
                                        if (b) {
                                            while (end > start) {
                                                line = global::java.lang.String.instancehelper_substring(str, start, end);
                                                if (fm.stringWidth(line) < i) {
                                                    break;
                                                }
                                                end--;
                                            }
                                            return line;
                                        }
                                        // Outside first-line mode the over-wide line is emitted as
                                        // cut at breakPos.
                                        break;
                                    }
                                    // The whole segment fits, so the next line begins after the
                                    // newline.
                                    breakPos = afterNewline;
                                    break;
                                }
                                string candidate;
                                // With no further space the candidate is the rest of the text.
                                if (spacePos == -1) {
                                    candidate = global::java.lang.String.instancehelper_substring(str, start);
                                }else {
                                    candidate = global::java.lang.String.instancehelper_substring(str, start, spacePos);
                                }
                                // Width comes from FontMetrics.stringWidth and fits when it is at
                                // most i; the first candidate that is too wide stops the scan,
                                // keeping the previous fitting line.
                                if (fm.stringWidth(candidate) > i) {
                                    break;
                                }
                                line = candidate;
                                // breakPos is -1 when the rest of the text fit, which later sets
                                // start to -1 and ends the outer loop.
                                breakPos = spacePos;
                                if (spacePos == -1) {
                                    break;
                                }
                                // Continue the space search just after this space.
                                spacePos++;
                            }
                            // No word fit, so the line is cut by characters, adding character
                            // widths until the next one would exceed i.
                            if (line == null) {
                                int width = 0;
                                int pos = start;
                                while (pos < global::java.lang.String.instancehelper_length(str)) {
                                    int charWidth = fm.charWidth(global::java.lang.String.instancehelper_charAt(str, pos));
                                    // Example: one unit per character and i = 3 on "abcdef" takes
                                    // "abc", and the next pass starts at "d".
                                    if (width + charWidth > i) {
                                        break;
                                    }
                                    width += charWidth;
                                    pos++;
                                }
                                // First-line mode returns this character-cut piece directly.
                                if (b) {
                                    return global::java.lang.String.instancehelper_substring(str, start, pos);
                                }
                                if (result.length() > 0) {
                                    result.append('\n');
                                }
                                // If not even one character fits, for example i of 0 with positive
                                // character widths, start could not advance, so the original text
                                // is returned unwrapped instead of the partial result.
                                if (start == pos) {
                                    return str;
                                }
                                result.append(global::java.lang.String.instancehelper_substring(str, start, pos));
                                start = pos;
                            }else {
                                // First-line mode returns the word-wrapped first line.
                                if (b) {
                                    return line;
                                }
                                if (result.length() > 0) {
                                    result.append('\n');
                                }
                                result.append(line);
                                // The next line starts at the break space or after the newline; -1
                                // when the last piece held the rest.
                                start = breakPos;
                            }
                            // Spaces at the start of the next line are skipped, so the space at a
                            // soft break is dropped, as are leading spaces after a hard newline.
                            while (start >= 0 && start < global::java.lang.String.instancehelper_length(str) && global::java.lang.String.instancehelper_charAt(str, start) == ' ') {
                                start++;
                            }
                        }
                        // Example: "aa bb cc" with one unit per character and i = 5 gives "aa bb"
                        // (width 5 fits), then "cc", joined as "aa bb\ncc"; with b true only "aa
                        // bb" is returned.
                        return result.toString();
                    }
                    return str;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 220, 162, 100, 108, 47, 199
                })]
                [global::IKVM.Attributes.Signature("(Ljava/util/ArrayList<Lcom/solrivik/report/Section;>;Lcom/solrivik/report/Area;)V")]
                private static void AddSections(global::java.util.ArrayList al, global::cytanor.report.Area a) {
                    // A null area adds nothing; otherwise its sections are appended in index
                    // order.
                    if (a != null) {
                        for (int index = 0; index < a.getSectionCount(); ++ index) {
                            al.add(a.getSection(index));
                        }
                    }
                }
                
                [global::IKVM.Attributes.LineNumberTable(987)]
                internal virtual bool isOnDemand() {
                    return onDemand;
                }
                
                /// <summary>
                /// Returns the parent report context or <code>null</code>
                /// when there's none available.
                /// </summary>
                /// <returns>A <code>ReportBase</code> instance, or <code>null</code>.</returns>
                [global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nullable;"
                })]
                internal abstract ReportBase GetParentReport();
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 230, 130, 231, 72, 115, 115, 115, 179, 108, 55, 199, 
                    108, 55, 199, 255, 6, 72, 227, 60, 99, 104, 168
                })]
                [global::IKVM.Attributes.Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/Section;>;")]
                private global::java.util.ArrayList CollectSections() {
                    // Sections are gathered in a fixed order of engine area indices: 1, 4, 0, 3,
                    // then 5 + 2j for each group j, then 6 + 2j for each group, then 2. Example:
                    // with 2 groups the order is 1, 4, 0, 3, 5, 7, 6, 8, 2.
                    global::java.util.ArrayList list = new global::java.util.ArrayList();
                    try {
                        AddSections(list, engine.getArea(1));
                        AddSections(list, engine.getArea(4));
                        AddSections(list, engine.getArea(0));
                        AddSections(list, engine.getArea(3));
                        // The number of group-derived areas follows getGroupCount, so it depends
                        // on the group offset rules of this report.
                        for (int j = 0; j < getGroupCount(); ++ j) {
                            AddSections(list, engine.getArea(5 + 2 * j));
                        }
                        for (int j = 0; j < getGroupCount(); ++ j) {
                            AddSections(list, engine.getArea(6 + 2 * j));
                        }
                        AddSections(list, engine.getArea(2));
                    }catch (global::cytanor.report.ReportException ex) {
                        if (BaseUtils.isDebug()) {
                            BaseUtils.debug(ex);
                        }
                    }
                    return list;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 101, 130, 233, 159, 131, 204, 114, 172, 109, 236, 111, 
                    108, 236, 115, 140, 205, 232, 77, 100, 223, 9, 3, 162, 114, 
                    125, 164, 238, 69, 141, 125, 100, 146
                })]
                [global::IKVM.Attributes.Signature("(Lcom/solrivik/report/bc<*>;Lcom/solrivik/report/formula/o;)V")]
                public ReportBase(global::cytanor.report.ReportRendererBase parent, global::cytanor.report.formula.FormulaScopes parentScopes) {
                    // Order matters here: Fields and DatabaseTables receive this instance, and the
                    // formula evaluator is created only after userFunctions and formulaContext
                    // exist, because SetFormulaEvaluator uses the registry.
                    this.summaryInfo = new global::cytanor.report.SummaryInfo();
                    // Cast through object to ReportRendererBase, so constructing any other
                    // subclass fails with an InvalidCastException.
                    this.fields = new global::cytanor.report.Fields((global::cytanor.report.ReportRendererBase) (object) this);
                    this.recordList = new global::cytanor.report.list.DatabaseFieldList();
                    this.promptFields = (new global::cytanor.report.PromptField[0]);
                    this.userFunctions = new global::cytanor.report.formula.userfunctions.UserFunctionRegistry();
                    this.reportName = "";
                    this.reportComment = "";
                    // defaultLocale is read once here; later changes to Locale.getDefault() do not
                    // affect this report.
                    this.defaultLocale = global::java.util.Locale.getDefault();
                    this.currentLocale = defaultLocale;
                    this.numeralLanguage = -1;
                    try {
                        if (parent != null) {
                            this.reportUrl = new global::java.net.URL("file://");
                        }
                    }catch (global::java.lang.Exception ) {
                    }
                    this.databaseTables = new global::cytanor.report.DatabaseTables((global::cytanor.report.ReportRendererBase) (object) this);
                    // ReportProperties statics are initialized before the properties object below
                    // is built.
                    ReportProperties.InitializeReportPropertiesStatics();
                    // The engine field is still unassigned at this point, so getEngine() supplies
                    // whatever that gives; SetEngine later updates the properties' engine.
                    this.reportProperties = new ReportProperties(GetDatabaseTables(), getEngine());
                    // A top-level report starts with fresh scopes, while a subreport's scopes are
                    // built from the parent's.
                    if (parentScopes == null) {
                        this.formulaContext = new global::cytanor.report.formula.FormulaScopes();
                    } else {
                        this.formulaContext = new global::cytanor.report.formula.FormulaScopes(parentScopes);
                    }
                    global::cytanor.report.formula.FormulaEngine2.InitializeClass();
                    // The evaluator is bound to this report and its scopes and then registered
                    // with userFunctions through SetFormulaEvaluator.
                    this.SetFormulaEvaluator(new global::cytanor.report.formula.FormulaEngine2((global::cytanor.report.ReportRendererBase) (object) this, formulaContext));
                    // Subreports give their evaluator the parent's method provider, read from the
                    // parent's private field through GetMethodProvider.
                    if (parent != null) {
                        GetFormulaContext().SetMethodProvider(global::cytanor.report.ReportBase.GetMethodProvider(parent));
                    }
                }
                /// <summary>
                /// Returns the <code>Currency</code> for the current locale.
                /// If none was determined yet, it is determined from the current locale.
                /// </summary>
                /// <returns>The {@link Currency} to be used for the currency symbol.</returns>
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    159, 89, 66, 105, 142
                })]
                [global::IKVM.Attributes.DynamicAnnotation(new object[] {
                    (byte)64, 
                    "Ljavax/annotation/Nonnull;"
                })]
                public virtual global::java.util.Currency GetCurrency() {
                    // A missing currency triggers SetLocale with the current locale and b true,
                    // which takes the currency from defaultLocale rather than currentLocale and
                    // also pushes locale and currency to the subreports.
                    if (currency == null) {
                        SetLocale(currentLocale, true);
                    }
                    return currency;
                }
                
                /// <summary>
                /// Constructs a string that fits into the specified space.
                /// </summary>
                /// <param name="str">The string to modificate.</param>
                /// <param name="fm">The <code>FontMetrics</code> for the string.</param>
                /// <param name="i">The width (and only the width) available for the text.</param>
                /// <returns>A new <code>String</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(255)]
                public static string WrapText(string str, global::java.awt.FontMetrics fm, int i) {
                    // Always builds the full multi-line result rather than only the first line.
                    return WrapText(str, fm, i, false);
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 254, 130, 105, 135
                })]
                public override string toString() {
                    // Gives "mainreport" for subreportId 0, otherwise for example "subreport
                    // id=3".
                    if (IsMainReport()) {
                        return "mainreport";
                    }
                    return new global::java.lang.StringBuilder().append("subreport id=").append(subreportId).toString();
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 249, 162, 103, 240, 82
                })]
                [global::IKVM.Attributes.Throws("java.io.IOException", "java.lang.ClassNotFoundException")]
                private void readObject(global::java.io.ObjectInputStream @in) {
                    // Reads the serialized fields first, then registers a validator with priority
                    // 0 that Java runs once the whole object graph has been read, when subreports
                    // are available as well.
                    @in.defaultReadObject();
                    @in.registerValidation(new global::cytanor.report.ReportBase.ReportValidator(this), 0);
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 232, 66, 104
                })]
                internal virtual void ClearSectionCache() {
                    // GetSections rebuilds the list on its next call.
                    sections = null;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 216, 66, 105, 140
                })]
                [global::IKVM.Attributes.Signature("()Ljava/util/Map<Ljava/lang/String;Lcom/solrivik/report/encode/c;>;")]
                internal virtual global::java.util.Map GetEncoders() {
                    // Created on first request, so a report that never uses encoders keeps this
                    // null.
                    if (encoders == null) {
                        encoders = new global::java.util.HashMap();
                    }
                    return encoders;
                }
                
                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 197, 98, 104
                })]
                protected internal virtual void SetRecordList(global::cytanor.report.list.DatabaseFieldList list) {
                    recordList = list;
                }
                
                /// <summary>
                /// Returns the formula evaluator of the report model of the given engine.
                /// </summary>
                /// <param name="e">The engine.</param>
                /// <returns>A <code>FormulaEngine2</code> instance.</returns>
                [global::IKVM.Attributes.LineNumberTable(1129)]
                public static global::cytanor.report.formula.FormulaEngine2 GetFormulaEvaluatorFor(global::cytanor.report.Engine e) {
                    // Goes through the engine's ReportModel, so that model must be set on the
                    // engine.
                    return e.ReportModel.GetFormulaContext();
                }

                [global::IKVM.Attributes.LineNumberTable(new byte[] {
                    158, 114, 98, 104
                })]
                public virtual void SetMethodProvider(global::cytanor.report.formula.javafunctions.MethodProvider mp) {
                    methodProvider = mp;
                }
                
                [global::IKVM.Attributes.LineNumberTable(33)]
                [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
                internal static global::cytanor.report.formula.javafunctions.MethodProvider GetMethodProvider(global::cytanor.report.ReportBase report) {
                    // Static accessor to the private methodProvider field, used by the constructor
                    // for a parent report and by the validator for its owner.
                    return report.methodProvider;
                }

                [global::IKVM.Attributes.LineNumberTable(112)]
                static ReportBase() {
                    // Runs once when the type is initialized; the text is a fixed label followed
                    // by Engine.getVersion().
                    global::cytanor.report.ReportBase.versionText = new global::java.lang.StringBuilder().append("solrivik Clear Reports ").append(global::cytanor.report.Engine.getVersion()).toString();
                }
                
                // Deserialization callback registered by readObject that builds fresh formula
                // evaluators for a report and its direct subreports.
                [global::IKVM.Attributes.InnerClass(null, 0)]
                [global::IKVM.Attributes.EnclosingMethod(null, "readObject", "(Ljava.io.ObjectInputStream;)V")]
                [global::System.Runtime.CompilerServices.SpecialName]
                internal class ReportValidator : global::java.lang.Object, global::java.io.ObjectInputValidation {

                    [global::IKVM.Attributes.LineNumberTable(600)]
                    internal ReportValidator(global::cytanor.report.ReportBase report) {
                        owner = report;
                    }

                    [global::IKVM.Attributes.LineNumberTable(new byte[] {
                        158, 247, 130, 141, 125, 113, 150, 31, 56, 234, 69, 126
                    })]
                    [global::IKVM.Attributes.Throws("java.io.InvalidObjectException")]
                    public virtual void validateObject() {
                        // The owner must be a ReportRendererBase; its formulaContext supplies the
                        // scopes for the new evaluator.
                        global::cytanor.report.ReportRendererBase renderer = (global::cytanor.report.ReportRendererBase) (object) owner;
                        global::cytanor.report.formula.FormulaEngine2.InitializeClass();
                        owner.SetFormulaEvaluator(new global::cytanor.report.formula.FormulaEngine2(renderer, renderer.formulaContext));
                        // Each direct subreport gets a new evaluator bound to its own
                        // formulaContext; deeper levels are reports too and register validators of
                        // their own in readObject.
                        if (owner.subReports != null) {
                            for (int index = 0; index < owner.subReports.size(); ++ index) {
                                global::cytanor.report.ReportRendererBase subReport = (global::cytanor.report.ReportRendererBase) owner.subReports.get(index);
                                global::cytanor.report.formula.FormulaEngine2.InitializeClass();
                                subReport.SetFormulaEvaluator(new global::cytanor.report.formula.FormulaEngine2((global::cytanor.report.ReportRendererBase) owner.subReports.get(index), ((global::cytanor.report.ReportRendererBase) owner.subReports.get(index)).formulaContext));
                            }
                        }
                        // Attaches the owner's stored methodProvider to its newly created
                        // evaluator.
                        owner.GetFormulaContext().SetMethodProvider(global::cytanor.report.ReportBase.GetMethodProvider(owner));
                    }

                    /// <summary>
                    /// The report whose evaluators this validator rebuilds, fixed at construction.
                    /// </summary>
                    [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
                    internal global::cytanor.report.ReportBase owner;
                }
            }

        }
    }
