/*
 * Builds the report model while a report definition is read. HandleReportTag opens a ReportContext
 * for the main report or for each subreport. The text and java bean handlers create elements,
 * attach them to the current section or to a cross-tab parent, and keep them on componentStack
 * until their end tag. Field lists gather in the ReportContext and are copied into the report when
 * it is finished. Context and FieldCollection are the shared state: a subreport swaps in a new
 * Context, its end restores rootContext, and the main report's end clears both.
 */
using cytanor.report.beans;
using java.text;
using java.util;

namespace cytanor.report
{
    /// <summary>
    /// Reads report definitions and builds the report model from their tags.
    /// </summary>
    internal sealed partial class ReportParser
    {
        /// <summary>
        /// Runs once, before the type is first used, and creates the shared boxed integers 0, 1 and
        /// 3 through 18; the value 2 is not among them.
        /// </summary>
        static ReportParser()
        {
            BoxedInt0 = new java.lang.Integer(0);
            ColonToken = new java.lang.Integer(1);
            BoxedInt3 = new java.lang.Integer(3);
            BoxedInt4 = new java.lang.Integer(4);
            BoxedInt5 = new java.lang.Integer(5);
            BoxedInt6 = new java.lang.Integer(6);
            April = new java.lang.Integer(7);
            BoxedInt8 = new java.lang.Integer(8);
            BoxedInt9 = new java.lang.Integer(9);
            BoxedInt10 = new java.lang.Integer(10);
            August = new java.lang.Integer(11);
            BoxedInt12 = new java.lang.Integer(12);
            BoxedInt13 = new java.lang.Integer(13);
            BoxedInt14 = new java.lang.Integer(14);
            BoxedInt15 = new java.lang.Integer(15);
            SlashToken = new java.lang.Integer(16);
            DashToken = new java.lang.Integer(17);
            BoxedInt18 = new java.lang.Integer(18);
        }

        /// <summary>
        /// Handles the start or end of a text element.
        /// </summary>
        private void HandleTextTag(Properties p, bool isEnd)
        {
            // On a start tag the parent is the component on top of componentStack, which is the
            // element whose tag encloses this one.
            if (!isEnd)
            {
                ReportComponent parent = (ReportComponent)componentStack.peek();
                Text text = new Text(ReportContext.GetReport(Context), currentSection);
                currentElement = text;
                ReadComponentBounds(currentElement, p);
                // The paragraph array is sized from the "count" attribute, so a text without that
                // attribute gets an empty array; fieldCount restarts at zero for each new text.
                text.paragraphs = new Paragraph[ReadIntProperty(p, "count", 0)];
                fieldCount = 0;
                if (parent is Section)
                {
                    AddToSection();
                }
                else
                {
                    // A text outside a section is only attached when the parent type is 51, 52 or
                    // 69, each with its own parent class; for any other parent type the text is
                    // created but added nowhere.
                    int type = parent.type;
                    if (type == 51)
                    {
                        currentElement.InCrossTab = true;
                        ((CrossTabHeaderElement2)parent).AddText((Text)currentElement);
                    }
                    else if (type == 52)
                    {
                        currentElement.InCrossTab = true;
                        ((CrossTabHeaderElement)parent).AddText((Text)currentElement);
                    }
                    else if (type == 69)
                    {
                        currentElement.InCrossTab = true;
                        ((CrossTabDescriptionSection)parent).AddElement(currentElement);
                    }
                }
                // When suppressStack is set the new element is not pushed, so the enclosing
                // component stays on top of the stack.
                if (!suppressStack)
                {
                    componentStack.push(currentElement);
                }
            }
            else
            {
                // After popping this text, the top of the stack is its parent again, which decides
                // which counter the end tag advances.
                componentStack.pop();
                ReportComponent parent = (ReportComponent)componentStack.peek();
                if (!(parent is Section))
                {
                    // A parent of type 50 advances graphCount and any other non-section parent
                    // advances crossTabCount; a text inside a section changes neither.
                    if (parent.type == 50)
                    {
                        graphCount++;
                    }
                    else
                    {
                        crossTabCount++;
                    }
                }
                // Clearing currentElement marks that no element is open for the attribute and
                // child handlers.
                currentElement = null;
            }
        }

        /// <summary>
        /// Handles the start or end of a java bean element. A bean whose class cannot be set
        /// is replaced by the error bean that keeps the original class name.
        /// </summary>
        private void HandleJavaBeanTag(Properties p, bool isEnd)
        {
            if (!isEnd)
            {
                ReportComponent parent = (ReportComponent)componentStack.peek();
                JavaBean bean = new JavaBean(ReportContext.GetReport(Context), currentSection);
                currentElement = bean;
                try
                {
                    // If the class named by "classname" cannot be set, the error is recorded and
                    // the bean falls back to ErrorJavaBean, whose properties keep the requested
                    // name under "ErrorJavaBean.originalClassName".
                    bean.setBeanClassName(p.getProperty("classname"));
                }
                catch (ReportException ex)
                {
                    AddError(ex);
                    try
                    {
                        bean.setBeanClassName(ErrorJavaBean.className);
                        Properties properties = new Properties();
                        properties.put("ErrorJavaBean.originalClassName", p.getProperty("classname"));
                        bean.setBeanProperty("properties", properties);
                    }
                    catch (ReportException)
                    {
                    }
                }
                // Boolean.valueOf on a string is true only for "true" in any letter case, so a
                // missing attribute gives false, as do "yes" and "1".
                bean.setPaintToImage(java.lang.Boolean.valueOf(p.getProperty("paintToImage")).booleanValue());
                ReadComponentBounds(currentElement, p);
                if (parent is Section)
                {
                    AddToSection();
                }
                else
                {
                    // Unlike a text, a bean whose parent is not a section is always cast to
                    // CrossTabDescriptionSection.
                    currentElement.InCrossTab = true;
                    ((CrossTabDescriptionSection)parent).AddElement(currentElement);
                }
                if (!suppressStack)
                {
                    componentStack.push(currentElement);
                }
            }
            else
            {
                // The bean end tag only clears the open element and pops; no graph or cross-tab
                // counter changes.
                currentElement = null;
                componentStack.pop();
            }
        }

        /// <summary>
        /// Handles the start or end of a main report or subreport.
        /// </summary>
        private void HandleReportTag(Properties p, bool isEnd)
        {
            if (!isEnd)
            {
                // A non-null Context means a report is already open, so this tag starts a
                // subreport; with a null Context this is the first report and it uses rootContext.
                if (Context != null)
                {
                    ReportRendererBase previous = ReportContext.GetReport(Context);
                    // When the open report is the main report (id 0), its field arrays and areas
                    // are finished here, before Context is replaced. Group 0 gives the page header
                    // and footer, group 1 the report header and footer, and the last group's
                    // header the detail area. For example, with four groups the detail area is
                    // groups[3].Header.
                    if (previous.subreportId == 0)
                    {
                        Context.SaveFieldArrays();
                        FieldCollection.LinkGroupsAndSections();
                        previous.pageHeaderArea = previous.GetGroups()[0].Header;
                        previous.pageFooterArea = previous.GetGroups()[0].Footer;
                        previous.reportHeaderArea = previous.GetGroups()[1].Header;
                        previous.reportFooterArea = previous.GetGroups()[1].Footer;
                        previous.detailArea = previous.GetGroups()[previous.GetGroups().Length - 1].Header;
                    }
                    // Position 2 of tagStack being "Report" means a report tag is already open
                    // below this one, which marks a subreport nested in a subreport.
                    if (tagStack.size() > 2 && ((string)tagStack.elementAt(2)).Equals("Report"))
                    {
                        ThrowReportError("Subreports may not contain subreports too.");
                        hasXmlHeader = false;
                        return;
                    }
                    // Each subreport works on a clone of the root report's renderer in a new
                    // context, so its fields and groups are collected apart from the main report.
                    Context = new ReportContext(this, ReportContext.GetReport(rootContext).CloneRenderer());
                }
                else
                {
                    Context = rootContext;
                }
                ReportRendererBase report = ReportContext.GetReport(Context);
                FieldCollection = report.getFields();
                // The XML version attributes fall back to the engine's own version numbers when
                // they are absent; both are also stored in the report properties.
                MajorXmlVersion = ReadIntProperty(p, "major_xml_version", Engine.getMajorVersion());
                MinorXmlVersion = ReadIntProperty(p, "minor_xml_version", Engine.getMinorVersion());
                report.getReportProperties().SetXmlMajorVersion(MajorXmlVersion);
                report.getReportProperties().SetXmlMinorVersion(MinorXmlVersion);
                // The element count and the field lists restart for each report, so one report's
                // elements do not carry over into the next.
                elementCount = 0;
                FieldCollection.elements = new ArrayList();
                FieldCollection.groupFields = new ArrayList();
                int count = ReadIntProperty(p, "count", 0);
                Group[] groups = new Group[count];
                report.SetGroups(groups);
                // An id of 0 marks the main report; any other id marks a subreport and sets the
                // subreport flag in its properties.
                report.subreportId = ReadIntProperty(p, "id", 0);
                report.getReportProperties().SetSubreport(report.subreportId != 0);
                report.getReportProperties().SetMajorVersion(ReadIntProperty(p, "major_version", 0));
                report.getReportProperties().SetMinorVersion(ReadIntProperty(p, "minor_version", 0));
                report.getEngine().setErrorMsg(null);
                if (report.subreportId == 0)
                {
                    // Only the main report records a URL, taken from reportFile; a failure to
                    // build it is recorded as an error and reading goes on.
                    if (reportFile != null)
                    {
                        try
                        {
                            report.reportUrl = reportFile.toURI().toURL();
                        }
                        catch (java.lang.Exception ex)
                        {
                            AddError(ex);
                        }
                    }
                }
                else
                {
                    // Subreports are listed on the root report, created on the first one, and take
                    // their title from the "name" attribute.
                    ReportRendererBase root = ReportContext.GetReport(rootContext);
                    if (root.subReports == null)
                    {
                        root.subReports = new ArrayList();
                    }
                    report.getSummaryInfo().setReportTitle(p.getProperty("name"));
                    root.subReports.add(report);
                }
            }
            else
            {
                ReportRendererBase report = ReportContext.GetReport(Context);
                // The end tag needs the group array and its last slot filled, because the detail
                // area comes from that slot; otherwise it throws IllegalStateException.
                if (report.GetGroups() == null)
                {
                    throw new java.lang.IllegalStateException("currentReport.renderer.areaPairs==null");
                }
                if (report.GetGroups()[report.GetGroups().Length - 1] == null)
                {
                    throw new java.lang.IllegalStateException("currentReport.renderer.areaPairs[currentReport.renderer.areaPairs.length - 1]==null");
                }
                // A subreport has no page areas: group 0 gives its report header and footer. With
                // a single group, groups[0].Header serves both as report header and as detail
                // area.
                if (report.subreportId != 0)
                {
                    report.reportHeaderArea = report.GetGroups()[0].Header;
                    report.reportFooterArea = report.GetGroups()[0].Footer;
                    report.detailArea = report.GetGroups()[report.GetGroups().Length - 1].Header;
                    Context.SaveFieldArrays();
                    report.getFields().LinkGroupsAndSections();
                    ReportBlockReader.BuildFieldList(report);
                    // Control returns to the root context so that the rest of the main report is
                    // read into it.
                    Context = rootContext;
                }
                else
                {
                    report.pageHeaderArea = report.GetGroups()[0].Header;
                    report.pageFooterArea = report.GetGroups()[0].Footer;
                    report.reportHeaderArea = report.GetGroups()[1].Header;
                    report.reportFooterArea = report.GetGroups()[1].Footer;
                    report.detailArea = report.GetGroups()[report.GetGroups().Length - 1].Header;
                    Context.SaveFieldArrays();
                    report.getFields().LinkGroupsAndSections();
                    ReportBlockReader.BuildFieldList(report);
                    // After the main report ends, Context and FieldCollection are cleared, so a
                    // later report tag is handled again as a first report using rootContext.
                    Context = null;
                    FieldCollection = null;
                }
            }
        }

        /// <summary>
        /// Parses a date value, trying the known formats one after another.
        /// </summary>
        internal Date ParseDate(string str)
        {
            // The formats are tried in a fixed order and the first that succeeds wins; each
            // attempt tokenizes the string into its own Vector.
            try
            {
                Vector tokens = new Vector();
                ParseTokens(tokens, str);
                return ParseDate(tokens, str);
            }
            catch (java.lang.Exception)
            {
            }
            // SimpleDateFormat with a ParsePosition returns null instead of throwing when it
            // cannot parse, so a null result passes on to the next format.
            SimpleDateFormat format = new SimpleDateFormat();
            format.setLenient(true);
            Date date = format.parse(str, new ParsePosition(0));
            if (date != null)
            {
                return date;
            }
            try
            {
                return new Date(Date.parse(str));
            }
            catch (java.lang.Exception)
            {
            }
            // Only the error from the slash format is kept, and it alone is reported if every
            // format fails.
            java.lang.Exception slashError;
            try
            {
                Vector tokens = new Vector();
                ParseTokens(tokens, str);
                return ParseDateWithSlashes(tokens, str);
            }
            catch (java.lang.Exception ex)
            {
                slashError = ex;
            }
            try
            {
                Vector tokens = new Vector();
                ParseTokens(tokens, str);
                return ParseDate2(tokens, str);
            }
            catch (java.lang.Exception)
            {
            }
            try
            {
                Vector tokens = new Vector();
                ParseTokens(tokens, str);
                return ParseDateWithDashes(tokens, str);
            }
            catch (java.lang.Exception)
            {
            }
            // When no format matches, the input text and the slash format's message are passed to
            // ThrowReportError.
            ThrowReportError("Error: while reading " + str + "\n" + slashError.getMessage());
            return null;
        }

        /// <summary>
        /// Holds the report that is currently read and the fields collected for it.
        /// </summary>
        internal class ReportContext : java.lang.Object
        {
            /// <summary>
            /// The report is reached through the static GetReport or through CurrentReport.
            /// </summary>
            private ReportRendererBase report;
            internal readonly List AllFields;
            internal readonly List FormulaFields;
            internal readonly List GroupFields;
            internal readonly List SummaryFields;
            internal readonly List SqlFields;
            internal readonly List SortFields;
            internal readonly List ExtraFields;
            internal readonly ReportParser Owner;

            /// <summary>
            /// Creating a context makes sure the engine's special fields exist and copies the
            /// report's special fields into ExtraFields; if the report has none, ExtraFields stays
            /// empty.
            /// </summary>
            internal ReportContext(ReportParser owner, ReportRendererBase report)
            {
                Owner = owner;
                this.report = null;
                AllFields = new ArrayList();
                FormulaFields = new ArrayList();
                GroupFields = new ArrayList();
                SummaryFields = new ArrayList();
                SqlFields = new ArrayList();
                SortFields = new ArrayList();
                ExtraFields = new ArrayList();
                this.report = report;
                RenderDataCache.EnsureSpecialFields(report.getEngine());
                if (report.specialFields != null)
                {
                    Collections.addAll(ExtraFields, report.specialFields);
                }
            }

            /// <summary>
            /// The context must not be null, since its report field is read directly.
            /// </summary>
            internal static ReportRendererBase GetReport(ReportContext context)
            {
                return context.report;
            }

            /// <summary>
            /// Copies the collected field lists into the arrays of the report.
            /// </summary>
            internal virtual void SaveFieldArrays()
            {
                // Only the group, summary, SQL and sort lists are copied; AllFields, FormulaFields
                // and ExtraFields stay in the context. Each array is sized to its list, so toArray
                // fills that array itself.
                report.groupFields = new GroupField[GroupFields.size()];
                GroupFields.toArray(report.groupFields);
                report.summaryFields = new SummaryField[SummaryFields.size()];
                SummaryFields.toArray(report.summaryFields);
                report.sqlFields = new SQLField[SqlFields.size()];
                SqlFields.toArray(report.sqlFields);
                report.sortFields = new SortField[SortFields.size()];
                SortFields.toArray(report.sortFields);
            }

            internal virtual ArrayList GetErrors()
            {
                return getEngine().Errors;
            }

            internal virtual ReportRendererBase CurrentReport()
            {
                return report;
            }

            internal virtual Engine getEngine()
            {
                // Returns null when the context has no report; GetErrors uses this engine, so it
                // needs a report to be set.
                Engine engine = null;
                if (report != null)
                {
                    engine = report.getEngine();
                }
                return engine;
            }
        }
    }
}
