/*
 * Loads a report definition from a character stream into a report engine, and also offers static
 * entry points that open a report from a file or reader. Load resets the engine's error list, then
 * runs ParseDocument, then ValidateEngine, then DetachSubreportFields, in that order.
 * ParseDocument scans for '<' and hands each tag to ParseTag, which sorts out comments, the XML
 * declaration and element tags; element tags are split into a name and a Properties map of
 * attributes before HandleTag receives them. The many current* fields and stacks hold parse state
 * shared by these steps, so one parser instance is meant for one document.
 */
namespace cytanor.report {
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    internal sealed partial class ReportParser : global::java.lang.Object {
        /// <summary>
        /// Source of all characters; set by Load before ParseDocument and read one character at a
        /// time.
        /// </summary>
        private global::java.io.BufferedReader reader;
        internal global::cytanor.report.Fields FieldCollection;
        internal global::cytanor.report.ReportParser.ReportContext Context;
        private global::cytanor.report.ReportParser.ReportContext rootContext;
        private global::cytanor.report.Group currentGroup;
        private global::cytanor.report.Area currentArea;
        private global::cytanor.report.Section currentSection;
        private global::cytanor.report.Element currentElement;
        private global::cytanor.report.Field currentField;
        private global::cytanor.report.Join CurrentJoin;
        private string elementName;
        private string attributeName;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Final)]
        private global::cytanor.lib.list.IntStack nestingLevels;
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Ljava/lang/String;>;")]
        private global::java.util.Stack tagStack;
        /// <summary>
        /// True while the tag being handled ends with "/&gt;", meaning it opens and closes at once;
        /// ReadTagContent sets it for each element tag.
        /// </summary>
        private bool suppressStack;
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/Stack<Ljava/lang/Object;>;")]
        private global::java.util.Stack componentStack;
        private global::cytanor.report.SummaryField[] summaryFields;
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/ArrayList<Ljava/lang/Object;>;")]
        private global::java.util.ArrayList crossTabRowLines;
        private global::cytanor.lib.list.IntList crossTabColumnLines;
        private string[] joinLeftKeys;
        private string[] joinRightKeys;
        private string currentTableName;
        private global::cytanor.report.TableSource tableSource;
        private global::cytanor.report.Datasource datasource;
        private global::cytanor.report.config.datasource.DataSourceConfiguration datasourceConfiguration;
        private string connectionString;
        private int columnCount;
        private string pendingName;
        private string password;
        private global::cytanor.report.DatabaseField dataField;
        private global::cytanor.report.DatabaseField databaseFieldAlias;
        private global::cytanor.report.PromptField promptField;
        private global::java.util.Properties connectionProperties;
        internal int MajorXmlVersion;
        internal int MinorXmlVersion;
        private int elementCount;
        private int areaCount;
        private int fieldCount;
        private int joinCount;
        private int fieldCount2;
        private int formulaCount;
        private int groupLevel;
        private int rowLevel;
        private int subLevel;
        private int graphCount;
        private int crossTabCount;
        private int linkIndex;
        private int lineCount;
        private int boxCount;
        private int groupCount;
        private int groupIndex;
        internal int lineNumber;
        private int charPosition;
        private string currentText;
        private string[] namespaceStack;
        private int[] depthCounts;
        private int openTagDepth;
        /// <summary>
        /// Must already be true when the first element tag is reached, or ReadTagContent throws; it
        /// also makes ParseDocument reject a document that ends with tags still open.
        /// </summary>
        private bool hasXmlHeader;
        private int skipDepth;
        private bool hasSkippedTag;
        private bool isStrict;
        private global::java.io.File reportFile;
        private byte[] embeddedData;
        private string embeddedName;
        private bool inCdata;
        internal bool isLoaded;
        internal bool isGlobalFormula;
        [global::IKVM.Attributes.SignatureAttribute("Ljava/util/List<Lcom/solrivik/report/Element;>;")]
        internal global::java.util.List elements;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt0;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer ColonToken;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt3;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt4;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt5;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt6;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer April;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt8;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt9;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt10;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer August;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt12;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt13;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt14;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt15;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer SlashToken;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer DashToken;
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        internal static global::java.lang.Integer BoxedInt18;

        public static void Initialize() {
        }

        /// <summary>
        /// Returns defaultValue when the attribute is absent, otherwise the parsed integer. For
        /// example "12" gives 12, while "12.5" or "abc" fail parseInt and lead to ThrowReportError,
        /// with defaultValue returned if that call comes back.
        /// </summary>
        internal int ReadIntProperty(global::java.util.Properties properties, string name, int defaultValue) {
            string value = properties.getProperty(name);
            if (value == null) {
                return defaultValue;
            }
            try {
                return global::java.lang.Integer.parseInt(value);
            } catch (global::System.Exception) {
                ThrowReportError("Value of property " + name + " in " + (string)tagStack.peek() + " does not have the type integer");
                return defaultValue;
            }
        }

        /// <summary>
        /// Same lookup without conversion: any present value, even an empty one, is returned as is,
        /// and only a missing key yields defaultValue.
        /// </summary>
        internal static string ReadStringProperty(global::java.util.Properties properties, string name, string defaultValue) {
            string value = properties.getProperty(name);
            if (value == null) {
                return defaultValue;
            }
            return value;
        }

        /// <summary>
        /// Creates the stacks up front so tag handling can push and peek at once; elements stays
        /// null here and is filled in only by other code.
        /// </summary>
        internal ReportParser() {
            nestingLevels = new global::cytanor.lib.list.IntStack();
            tagStack = new global::java.util.Stack();
            suppressStack = false;
            componentStack = new global::java.util.Stack();
            currentText = "";
            isLoaded = false;
            isGlobalFormula = false;
            elements = null;
        }

        /// <summary>
        /// Order matters: the engine's Errors list is replaced before parsing so that errors
        /// gathered while parsing are the ones ValidateEngine reports, and Context and
        /// FieldCollection are cleared so nothing from an earlier load survives into this one.
        /// </summary>
        internal void Load(global::java.io.BufferedReader bufferedReader, global::cytanor.report.ReportRendererBase renderer) {
            renderer.getEngine().Errors = new global::java.util.ArrayList();
            rootContext = new global::cytanor.report.ReportParser.ReportContext(this, renderer);
            Context = null;
            FieldCollection = null;
            reader = bufferedReader;
            renderer.getEngine().SetReportFlag(true);
            ParseDocument(renderer);
            ValidateEngine(renderer);
            DetachSubreportFields();
        }

        internal void AddError(global::java.lang.Exception exception) {
            GetRootContext().GetErrors().add(exception);
        }

        /// <summary>
        /// Reports every collected error through BaseUtils.error first, then requires groups to
        /// exist. Because &amp;&amp; binds tighter than ||, fewer than 2 groups always fails, and a
        /// report with subreportId 0 needs at least 3: with 2 groups, subreportId 0 throws while
        /// subreportId 5 passes.
        /// </summary>
        internal void ValidateEngine(global::cytanor.report.ReportRendererBase renderer) {
            if (renderer == null) {
                throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fna, new object[] { "" });
            }
            if (renderer.getEngine().Errors != null && renderer.getEngine().Errors.size() > 0) {
                for (int i = 0; i < renderer.getEngine().Errors.size(); i++) {
                    global::cytanor.report.BaseUtils.error(renderer.getEngine().Errors.get(i));
                }
            }
            if (renderer.GetGroups() == null) {
                throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fna, new object[] { renderer.reportUrl });
            }
            if (renderer.GetGroups().Length < 2 || renderer.subreportId == 0 && renderer.GetGroups().Length < 3) {
                throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.fna, new object[] { renderer.reportUrl });
            }
            // Reached only when all group checks have passed.
            renderer.ReplaceCharts();
        }

        /// <summary>
        /// Reads until end of stream: read() returns -1 there, and the cast to char turns it into
        /// 0xFFFF, which ends the loop.
        /// </summary>
        private void ParseDocument(global::cytanor.report.ReportRendererBase renderer) {
            try {
                int c = (char)reader.read();
                while (c != 0xFFFF) {
                    // Any character that is not '<' is dropped by this loop; only tag starts lead
                    // anywhere.
                    if (c == '<') {
                        ParseTag(renderer);
                    }
                    c = (char)reader.read();
                }
                // Open tags left on the stack at end of input count as truncation, but only once
                // an XML header was seen.
                if (tagStack.size() > 0 && hasXmlHeader) {
                    throw new global::java.io.IOException("Unexpected end of file");
                }
            } catch (global::java.io.IOException e) {
                // The exception is logged and then rethrown unchanged, so callers still see the
                // IOException.
                global::cytanor.report.BaseUtils.printStackTrace(e);
                throw;
            }
        }

        /// <summary>
        /// The '&lt;' has already been consumed, so the next character decides the kind of tag.
        /// </summary>
        private void ParseTag(global::cytanor.report.ReportRendererBase renderer) {
            int c = (char)reader.read();
            if (c == '!') {
                // Reads two more characters so a comment can be told apart by its full "<!--"
                // opening; C# string == compares by value here.
                string start = "<!" + (char)reader.read() + (char)reader.read();
                if (start == "<!--") {
                    SkipComment();
                } else if (!hasSkippedTag) {
                    ApplyTagValue();
                }
            } else if (c == '?') {
                ReadXmlDeclaration();
            } else {
                ReadTagContent(renderer, (char)c);
            }
        }

        /// <summary>
        /// Position and size each default to 0 when absent; line elements also read a second end
        /// point from x2_position and y2_position, likewise defaulting to 0.
        /// </summary>
        private void ReadComponentBounds(global::cytanor.report.ReportComponent component, global::java.util.Properties properties) {
            component.XPosition = ReadIntProperty(properties, "x_position", 0);
            component.YPosition = ReadIntProperty(properties, "y_position", 0);
            component.width = ReadIntProperty(properties, "width", 0);
            component.Height = ReadIntProperty(properties, "height", 0);
            if (component is global::cytanor.report.AbstractLineElement) {
                ((global::cytanor.report.AbstractLineElement)component).setX2(ReadIntProperty(properties, "x2_position", 0));
                ((global::cytanor.report.AbstractLineElement)component).setY2(ReadIntProperty(properties, "y2_position", 0));
            }
        }

        /// <summary>
        /// Collects everything up to and including the first '&gt;'. The first character is already
        /// known and is passed in, so the buffer starts with the name. End of input before '&gt;'
        /// throws an IOException with the same message key as a missing header.
        /// </summary>
        private void ReadTagContent(global::cytanor.report.ReportRendererBase renderer, char first) {
            if (!hasXmlHeader) {
                throw new global::java.io.IOException(global::cytanor.report.i18n.Msg.getMsg("MissingXmlHeader", new object[0]));
            }
            global::java.lang.StringBuilder tag = new global::java.lang.StringBuilder().append(first);
            int c;
            do {
                c = reader.read();
                if (c == -1) {
                    throw new global::java.io.IOException(global::cytanor.report.i18n.Msg.getMsg("MissingXmlHeader", new object[0]));
                }
                tag.append((char)c);
            } while (c != '>');
            // The character before '>' is '/' only for a self-closing tag. For "<box/>" the buffer
            // holds "box/>" (length 5), charAt(3) is '/', so suppressStack is true.
            suppressStack = tag.charAt(tag.length() - 2) == '/';
            // The name ends at the first space or tab, whichever comes first; when neither is
            // present the name runs up to but not including the closing '>' or "/>".
            int nameEnd = MinNonNegative(tag.indexOf(" "), tag.indexOf("\t"));
            // With no space or tab, the name stops before "/>" or ">": for "box/>" nameEnd is 5 -
            // 2 = 3, giving "box"; for "box>" it is 4 - 1 = 3.
            if (nameEnd < 0) {
                nameEnd = tag.length() - (suppressStack ? 2 : 1);
            }
            string tagName = StripPrefix(tag.substring(0, nameEnd));
            global::java.util.Properties attributes = new global::java.util.Properties();
            // The rest of the buffer, closing '>' or "/>" included, becomes the attribute text;
            // for "box x='1'>" that is " x='1'>".
            ParseAttributes(tag.substring(nameEnd), attributes, suppressStack);
            HandleTag(tagName, attributes);
        }

        /// <summary>
        /// Shorthand for OpenReportWithProperties with no properties.
        /// </summary>
        public static global::cytanor.report.Engine OpenReport(global::java.io.File file, global::java.io.BufferedReader bufferedReader, string name) {
            return OpenReportWithProperties(file, bufferedReader, null, name);
        }

        /// <summary>
        /// Chooses the source by what is given: a reader is parsed by a new ReportParser whether or
        /// not a file is also given; a file alone is opened by OpenFile; with neither, an empty
        /// Engine is built from name. fromFile is true only when file is non-null. IOExceptions
        /// from parsing are wrapped in ReportIoException with the original as cause.
        /// </summary>
        internal static global::cytanor.report.Engine OpenReportWithProperties(global::java.io.File file, global::java.io.BufferedReader bufferedReader, global::java.util.Properties properties, string name) {
            bool fromFile = false;
            global::cytanor.report.Engine engine;
            if (file != null) {
                if (bufferedReader != null) {
                    try {
                        engine = new ReportParser().CreateEngine(file, bufferedReader, name);
                    } catch (global::java.io.IOException e) {
                        throw new global::cytanor.report.ReportIoException(e.getMessage(), 0, e);
                    }
                } else {
                    engine = new ReportParser().OpenFile(file, name);
                }
                fromFile = true;
            } else {
                if (bufferedReader != null) {
                    try {
                        engine = new ReportParser().CreateEngine(file, bufferedReader, name);
                    } catch (global::java.io.IOException e) {
                        throw new global::cytanor.report.ReportIoException(e.getMessage(), 0, e);
                    }
                } else {
                    engine = new global::cytanor.report.Engine(name);
                }
            }
            // Given properties go to ApplyReportProperties; otherwise InitializeReferences runs
            // only while GetReferenceState() is 0, so an engine already in another state is not
            // set up again.
            if (properties != null) {
                global::cytanor.report.ReportRuntimeSupport.ApplyReportProperties(null, engine, properties, null, null, fromFile);
            } else if (engine != null && engine.GetReferenceState() == 0) {
                engine.InitializeReferences();
            }
            return engine;
        }

        /// <summary>
        /// Opens the file as UTF-8 and goes back through OpenReport with both file and reader, so
        /// parsing takes the reader branch; the finally block closes the reader once that call
        /// returns or fails.
        /// </summary>
        private global::cytanor.report.Engine OpenFile(global::java.io.File file, string name) {
            global::java.io.BufferedReader fileReader = null;
            try {
                reportFile = file;
                fileReader = new global::java.io.BufferedReader(new global::java.io.InputStreamReader(new global::java.io.FileInputStream(file), "UTF8"));
                return OpenReport(file, fileReader, name);
            } catch (global::System.Exception e) {
                global::cytanor.report.BaseUtils.printStackTrace(e);
                throw global::cytanor.report.ReportExceptionFactory.createReportExceptionWithCause(e);
            } finally {
                if (fileReader != null) {
                    try {
                        fileReader.close();
                    } catch (global::java.io.IOException e) {
                        global::cytanor.report.BaseUtils.printStackTrace(e);
                    }
                }
            }
        }

        /// <summary>
        /// Maps a token's int value to its separator text: 0 gives ".", 1 gives ":", 2 gives ",",
        /// 16 gives "/", and every other value, for example 3, gives a single space.
        /// </summary>
        internal static string GetSeparator(global::java.lang.Integer token) {
            switch (token.intValue()) {
                case 0:
                    return ".";
                case 1:
                    return ":";
                case 2:
                    return ",";
                case 16:
                    return "/";
                default:
                    return " ";
            }
        }
    }
}
