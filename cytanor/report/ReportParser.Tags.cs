/*
 * Applies one opening or closing tag of a report XML definition to the report being built. A
 * leading slash marks a closing tag. The tag name is checked against a tag stack for nesting and
 * turned into an integer symbol through XmlHelper.symbols. Some generic symbols are resolved again
 * from their "type" attribute, and unresolved names switch the parser into a skip mode that only
 * counts nesting. Every other symbol either calls a dedicated handler or updates shared parser
 * state (nestingLevels, componentStack, currentField, currentElement, currentGroup, datasource,
 * tableSource, CurrentJoin and various counters), which later tags read, so the order of tags in
 * the document matters.
 */
using System;
using java.util;
using cytanor.lib.list;
using cytanor.lib.util;
using cytanor.report.config.datasource;
namespace cytanor.report
{
    internal sealed partial class ReportParser : java.lang.Object
    {
        /// <summary>
        /// str is the raw tag name, with a leading "/" for a closing tag, and p holds the tag's
        /// attributes. Handlers that take a bool receive true for the closing tag and false for the
        /// opening one, so most of them are called twice per element.
        /// </summary>
        private void HandleTag(string str, Properties p)
        {
            // 0 for an opening tag, 1 for a closing tag; every later branch tests this value to
            // choose between its open and close behaviour.
            int valueRecord = 0;
            if (str.StartsWith("/", StringComparison.Ordinal))
            {
                valueRecord = 1;
                // The slash is stripped so that opening and closing tags share one symbol lookup
                // and one stack comparison: "/Section" becomes "Section".
                str = str.Substring(1);
            }
            // With suppressStack set, tags are neither pushed nor popped, so mismatched closing
            // tags go unnoticed.
            if (valueRecord == 0 && !this.suppressStack)
            {
                this.tagStack.push(str);
            }
            else
            {
                if (valueRecord != 0 && !this.suppressStack)
                {
                    // A closing tag must match the name on top of the stack. For example, opening
                    // "A" then "B" and closing "A" pops "B" and reports a parse error naming both
                    // tags.
                    string b = (string)this.tagStack.pop();
                    if (!b.Equals(str))
                    {
                        this.ThrowReportError("parseError: Tag " + b + " has no/wrong closing tag:" + str);
                    }
                }
            }
            // This lookup happens even in skip mode, but its result is only used in the dispatch
            // branch below. A value of -1 is treated there as an unknown tag.
            int type = XmlHelper.symbols.get(str);
            // In skip mode no handler runs. Nested tags only move skipDepth, up by one on each
            // opening tag and down by one on each closing tag, and skipping ends when it reaches
            // zero. For example, from a depth of 1, an inner open and close go 2 then 1, and the
            // skipped tag's own close gives 0.
            if (this.hasSkippedTag)
            {
                // Depth is tracked only when stack tracking is on, so with suppressStack set
                // skipDepth never changes here.
                if (!this.suppressStack)
                {
                    if (valueRecord != 0)
                    {
                        this.skipDepth--;
                        if (this.skipDepth == 0)
                        {
                            this.hasSkippedTag = false;
                            if (!this.isStrict)
                            {
                                // Logs the name of the tag at which skipping stopped.
                                BaseUtils.info("Skipped until " + str);
                                this.isStrict = false;
                            }
                        }
                    }
                    else
                    {
                        this.skipDepth++;
                    }
                }
            }
            else
            {
                // Generic tag symbols are replaced by the symbol named in their "type" attribute.
                // The default name applies when the attribute is absent, so a tag of one of these
                // kinds with no "type" is handled as "Area", "AreaPair", "Section" or "Field".
                switch (type)
                {
                    case 23:
                        type = XmlHelper.symbols.get(ReadStringProperty(p, "type", "Area"));
                        break;
                    case 117:
                        type = XmlHelper.symbols.get(ReadStringProperty(p, "type", "AreaPair"));
                        break;
                    case 119:
                        type = XmlHelper.symbols.get(ReadStringProperty(p, "type", "Section"));
                        break;
                    case 120:
                        {
                            // The default "unknown" is expected to miss the symbol table. The tag
                            // then inherits the type of the element on top of componentStack,
                            // which lets a nested generic tag take its parent's kind.
                            type = XmlHelper.symbols.get(ReadStringProperty(p, "type", "unknown"));
                            if (type == -1)
                            {
                                type = ((Element)this.componentStack.peek()).type;
                            }
                            break;
                        }
                    case 121:
                        type = XmlHelper.symbols.get(ReadStringProperty(p, "type", "Field"));
                        break;
                }
                // A tag whose type could not be resolved, either directly or through its "type"
                // attribute, enters skip mode instead of being dispatched.
                if (type == -1)
                {
                    this.SkipUnknownTag(str, false);
                }
                else
                {
                    // Dispatch on the resolved symbol. The bool passed along is true for closing
                    // tags, so each handler sees both ends of its element.
                    switch (type)
                    {
                        case 1:
                            this.HandleReportTag(p, valueRecord != 0);
                            break;
                        case 11:
                            this.BeginSummaryField(p, valueRecord != 0);
                            break;
                        case 12:
                            this.BeginGroupField(p, valueRecord != 0);
                            break;
                        case 13:
                            this.CreateFormulaField(p, valueRecord != 0);
                            break;
                        case 14:
                            this.ProcessDatabaseField(p, valueRecord != 0);
                            break;
                        case 15:
                            this.BeginSortField(p, valueRecord != 0);
                            break;
                        case 16:
                            this.BeginPromptField(p, valueRecord != 0);
                            break;
                        case 17:
                            this.CreateSqlField(p, valueRecord != 0);
                            break;
                        case 23:
                        case 25:
                        case 26:
                        case 28:
                        case 29:
                        case 31:
                        case 32:
                        case 34:
                        case 119:
                            // ProcessElement gets both the symbol of the tag name itself and the
                            // resolved type. A generic tag whose "type" attribute named a concrete
                            // kind can therefore still be told apart from a tag written with that
                            // kind directly.
                            this.ProcessElement(p, XmlHelper.symbols.get(str), valueRecord != 0, type);
                            break;
                        case 24:
                        case 27:
                        case 30:
                        case 33:
                        case 117:
                            // Group-like symbols, including the resolved AreaPair default, go to
                            // ProcessGroup with the resolved type.
                            this.ProcessGroup(p, valueRecord != 0, type);
                            break;
                        case 35:
                            this.HandleTextTag(p, valueRecord != 0);
                            break;
                        case 36:
                            this.HandleFieldElement(p, valueRecord != 0);
                            break;
                        case 37:
                            this.HandleLine(p, valueRecord != 0);
                            break;
                        case 38:
                            HandleBox(p, valueRecord != 0);
                            break;
                        case 39:
                            this.HandleSubreport(p, valueRecord != 0);
                            break;
                        case 42:
                            this.HandleChart(p, valueRecord != 0);
                            break;
                        case 46:
                            this.HandlePicture(p, valueRecord != 0);
                            break;
                        case 48:
                            this.HandleDatabasePicture(p, valueRecord != 0);
                            break;
                        case 49:
                            this.HandleCrossTab(p, valueRecord != 0);
                            break;
                        case 50:
                            this.HandleCrossTabBody(p, valueRecord != 0);
                            break;
                        case 51:
                            this.HandleCrossTabRow(p, valueRecord != 0);
                            break;
                        case 52:
                            this.HandleCrossTabColumn(p, valueRecord != 0);
                            break;
                        case 58:
                            this.HandleParagraph(p, valueRecord != 0);
                            break;
                        case 59:
                            this.BeginTextPart(p, valueRecord != 0);
                            break;
                        case 60:
                            this.BeginFieldPart(p, valueRecord != 0);
                            break;
                        case 68:
                            this.HandleJavaBeanTag(p, valueRecord != 0);
                            break;
                        case 518:
                            this.HandleCrossTabDescription(p, valueRecord != 0);
                            break;
                        case 100271:
                            {
                                // Starts a run of chart groups. groupCount comes from the "count"
                                // attribute (0 if absent) and groupIndex restarts at 0. The later
                                // formula, specified-order and by-summary tags target the chart
                                // group at groupIndex only while groupIndex < groupCount.
                                this.groupCount = this.ReadIntProperty(p, "count", 0);
                                this.groupIndex = 0;
                                break;
                            }
                        case 116:
                            // Acts only on the opening tag, because all the data is in its
                            // attributes; the closing tag is ignored.
                            if (valueRecord == 0)
                            {
                                this.ApplyElementProperty(p);
                            }
                            break;
                        case 154:
                            // Like the symbol above, this one reads its attributes on the opening
                            // tag and does nothing on the closing tag.
                            if (valueRecord == 0)
                            {
                                this.LoadFieldProperties(p);
                            }
                            break;
                        case 159:
                            this.ProcessEmbedding(p, valueRecord != 0);
                            break;
                        case 124:
                        case 125:
                        case 126:
                        case 127:
                        case 133:
                        case 134:
                        case 139:
                        case 500:
                        case 501:
                        case 502:
                        case 503:
                        case 504:
                        case 505:
                        case 506:
                        case 507:
                        case 508:
                        case 509:
                        case 510:
                        case 511:
                        case 512:
                        case 513:
                        case 514:
                        case 515:
                        case 519:
                        case 520:
                            // These symbols carry no data of their own. Opening pushes the symbol
                            // onto nestingLevels and closing pops it, so the top of nestingLevels
                            // tells other handlers which block encloses them. Pushes and pops stay
                            // paired only if every such tag is closed.
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(type);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 121:
                            {
                                // Only the closing tag does work here; the opening tag of a
                                // resolved field is handled without any action in this branch.
                                if (valueRecord != 0)
                                {
                                    // When the enclosing component is a sort field, the sort-field
                                    // handler also gets this field's closing tag.
                                    if (!this.componentStack.isEmpty() && this.componentStack.peek() is SortField)
                                    {
                                        this.BeginSortField(p, valueRecord != 0);
                                    }
                                    // A finished summary field is checked against the summary
                                    // fields already collected under the same name. An equal one
                                    // makes this field a duplicate, and it is removed. A different
                                    // one with the same name makes this field take a generated
                                    // default name. For example, two fields called "Total" that
                                    // compare equal leave one entry, while two that differ leave
                                    // "Total" plus a renamed field.
                                    if (this.currentField is SummaryField)
                                    {
                                        for (int i = 0; i < this.Context.SummaryFields.size(); i++)
                                        {
                                            Field otherField = (Field)this.Context.SummaryFields.get(i);
                                            if (otherField != this.currentField && otherField.getName().Equals(this.currentField.getName()))
                                            {
                                                if (otherField.Equals(this.currentField))
                                                {
                                                    this.Context.SummaryFields.remove(this.currentField);
                                                }
                                                else
                                                {
                                                    ((SummaryField)this.currentField).setName(((SummaryField)this.currentField).GenerateDefaultName());
                                                }
                                            }
                                        }
                                    }
                                    // Clearing currentField ends the field's scope, so later
                                    // property tags cannot attach to it.
                                    this.currentField = null;
                                }
                                break;
                            }
                        case 122:
                            {
                                // A message tag. With no "level" attribute it is treated as fatal.
                                string message = ReadStringProperty(p, "message", "");
                                string level = ReadStringProperty(p, "level", "fatal");
                                // The levels "fatal" and "error", and any level not listed, go to
                                // ThrowReportError. "warn" and "info" only log. "debug" logs only
                                // in debug mode; outside it, it falls through to the final
                                // ThrowReportError branch as well.
                                if ("fatal".Equals(level))
                                {
                                    this.ThrowReportError(level + ": " + message);
                                }
                                else
                                {
                                    if ("error".Equals(level))
                                    {
                                        this.ThrowReportError(level + ": " + message);
                                    }
                                    else
                                    {
                                        if ("warn".Equals(level))
                                        {
                                            BaseUtils.warning(level + ": " + message);
                                        }
                                        else
                                        {
                                            if ("info".Equals(level))
                                            {
                                                BaseUtils.info(level + ": " + message);
                                            }
                                            else
                                            {
                                                if ("debug".Equals(level) && BaseUtils.isDebug())
                                                {
                                                    BaseUtils.debug(level + ": " + message);
                                                }
                                                else
                                                {
                                                    this.ThrowReportError(level + ": " + message);
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                            }
                        case 123:
                            {
                                if (valueRecord == 0)
                                {
                                    // Opening a formula field: the shared FormulaField statics are
                                    // set up before the first instance is built, and the field
                                    // reads its settings from the attributes. It becomes
                                    // currentField, and -1 on nestingLevels marks the block for
                                    // nested tags.
                                    FormulaField.InitializeFormulaFieldStatics();
                                    FormulaField field = new FormulaField(ReportContext.GetReport(this.Context));
                                    field.LoadFromProperties(p, this);
                                    if (!this.suppressStack)
                                    {
                                        this.componentStack.push(field);
                                    }
                                    this.nestingLevels.push(-1);
                                    this.currentField = field;
                                }
                                else
                                {
                                    // On close, formulaType is set to 3 and the component stack is
                                    // popped into currentField. With stack tracking on, the popped
                                    // item is the field pushed at the opening tag, so currentField
                                    // returns to it before the owner is chosen.
                                    FormulaField formulaField = (FormulaField)this.currentField;
                                    formulaField.formulaType = 3;
                                    this.nestingLevels.pop();
                                    this.currentField = (Field)this.componentStack.pop();
                                    // Owner choice: inside a chart that still has unprocessed
                                    // groups, the chart group at groupIndex owns the formula and
                                    // the chart is its property element. Otherwise the component
                                    // now on top of the stack owns it, and becomes its property
                                    // element only if it is a ReportComponent. With an empty
                                    // stack, only the property element is set, to currentElement.
                                    if (this.currentElement is ChartElement && this.groupIndex < this.groupCount)
                                    {
                                        formulaField.AttachToOwner(((ChartElement)this.currentElement).getGroup(this.groupIndex));
                                        formulaField.propertyElement = this.currentElement;
                                    }
                                    else
                                    {
                                        if (this.componentStack.size() > 0)
                                        {
                                            formulaField.AttachToOwner(this.componentStack.peek());
                                            if (this.componentStack.peek() is ReportComponent)
                                            {
                                                formulaField.propertyElement = (ReportComponent)this.componentStack.peek();
                                            }
                                        }
                                        else
                                        {
                                            formulaField.propertyElement = this.currentElement;
                                        }
                                    }
                                }
                                break;
                            }
                        case 128:
                            {
                                if (valueRecord == 0)
                                {
                                    this.nestingLevels.push(type);
                                }
                                else
                                {
                                    this.nestingLevels.pop();
                                    // Builds crosstab grid lines on close. crossTabRowLines holds
                                    // triplets of (visible Boolean, width Integer, style index)
                                    // and crossTabColumnLines holds (style, color) pairs. For
                                    // example, a triplet (true, 4, 1) gives width max(4, 10) = 10,
                                    // style = column entry 2 and color = column entry 3. With
                                    // visible false, the style becomes 0 but the color is still
                                    // read. Both lists are dropped afterwards, even when no grid
                                    // lines were built.
                                    if (this.currentElement is CrossTab && this.crossTabRowLines != null && this.crossTabColumnLines != null)
                                    {
                                        CrossTab crossTab = (CrossTab)this.currentElement;
                                        int index = 0;
                                        while (index < this.crossTabRowLines.size())
                                        {
                                            CrossTabGridLineFormat lineFormat = new CrossTabGridLineFormat();
                                            bool visible = ((java.lang.Boolean)this.crossTabRowLines.get(index++)).booleanValue();
                                            // Widths below 10 are raised to 10.
                                            lineFormat.width = Math.Max(((java.lang.Integer)this.crossTabRowLines.get(index++)).intValue(), 10);
                                            int styleIndex = ((java.lang.Integer)this.crossTabRowLines.get(index++)).intValue();
                                            lineFormat.style = visible ? this.crossTabColumnLines.elementAt(styleIndex * 2) : 0;
                                            lineFormat.color = this.crossTabColumnLines.elementAt(styleIndex * 2 + 1);
                                            crossTab.AddGridLine(lineFormat);
                                        }
                                    }
                                    this.crossTabRowLines = null;
                                    this.crossTabColumnLines = null;
                                }
                                break;
                            }
                        case 129:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(129);
                                // A fresh list for style and color values is started each time
                                // this block opens; it is read when the enclosing grid-line block
                                // closes.
                                this.crossTabColumnLines = new IntList();
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 130:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(130);
                                // A fresh list for the row-line triplets is started each time this
                                // block opens; the enclosing grid-line block consumes it on close.
                                this.crossTabRowLines = new ArrayList();
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 140:
                            if (valueRecord == 0)
                            {
                                // Resets the field counter and gives the current chart an empty
                                // summary-field array with "count" slots (0 if absent). The
                                // current element must be a ChartElement here, because of the
                                // cast.
                                this.fieldCount2 = 0;
                                this.nestingLevels.push(-1);
                                ((ChartElement)this.currentElement).SetSummaryFields(new SummaryField[this.ReadIntProperty(p, "count", 0)]);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 141:
                            if (valueRecord == 0)
                            {
                                // This symbol, and the two that follow it, only restart the shared
                                // field counter fieldCount2 on the opening tag.
                                this.fieldCount2 = 0;
                            }
                            break;
                        case 142:
                            if (valueRecord == 0)
                            {
                                this.fieldCount2 = 0;
                            }
                            break;
                        case 143:
                            if (valueRecord == 0)
                            {
                                this.fieldCount2 = 0;
                            }
                            else
                            {
                                // On close, every field gathered in Context.AllFields is copied
                                // into a new array of the same size, which replaces the report's
                                // formulaFields.
                                ReportContext.GetReport(this.Context).formulaFields = new FormulaField[this.Context.AllFields.size()];
                                this.Context.AllFields.toArray(ReportContext.GetReport(this.Context).formulaFields);
                            }
                            break;
                        case 144:
                            {
                                if (valueRecord == 0)
                                {
                                    // On open, any SQL fields the report already holds are copied
                                    // into Context.SqlFields, so fields parsed next are added
                                    // after them rather than replacing them. A null or empty array
                                    // adds nothing.
                                    this.fieldCount2 = 0;
                                    int num = 0;
                                    if (ReportContext.GetReport(this.Context).sqlFields != null)
                                    {
                                        num = ReportContext.GetReport(this.Context).sqlFields.Length;
                                    }
                                    if (ReportContext.GetReport(this.Context).sqlFields != null)
                                    {
                                        num = ReportContext.GetReport(this.Context).sqlFields.Length;
                                    }
                                    if (num > 0)
                                    {
                                        Collections.addAll(this.Context.SqlFields, ReportContext.GetReport(this.Context).sqlFields);
                                    }
                                }
                                break;
                            }
                        case 145:
                            {
                                if (valueRecord == 0)
                                {
                                    this.fieldCount2 = 0;
                                }
                                else
                                {
                                    // On close, the list in Context.FormulaFields is copied into a
                                    // PromptField array, which the report stores as its prompt
                                    // fields.
                                    PromptField[] arr = (PromptField[])this.Context.FormulaFields.toArray(new PromptField[this.Context.FormulaFields.size()]);
                                    ReportContext.GetReport(this.Context).SetPromptFields(arr);
                                }
                                break;
                            }
                        case 146:
                            if (valueRecord == 0)
                            {
                                this.fieldCount2 = 0;
                            }
                            break;
                        case 147:
                            {
                                if (valueRecord == 0)
                                {
                                    this.fieldCount2 = 0;
                                    // Inside a component, a local summary-field array of "count"
                                    // slots is allocated. At report level, the report's existing
                                    // summary fields instead seed Context.SummaryFields, the list
                                    // that the duplicate check on field close searches.
                                    if (this.componentStack.size() > 0)
                                    {
                                        this.summaryFields = new SummaryField[this.ReadIntProperty(p, "count", 0)];
                                    }
                                    else
                                    {
                                        int num = 0;
                                        if (ReportContext.GetReport(this.Context).summaryFields != null)
                                        {
                                            num = ReportContext.GetReport(this.Context).summaryFields.Length;
                                        }
                                        if (num > 0)
                                        {
                                            Collections.addAll(this.Context.SummaryFields, ReportContext.GetReport(this.Context).summaryFields);
                                        }
                                    }
                                }
                                break;
                            }
                        case 148:
                            {
                                if (valueRecord == 0)
                                {
                                    this.fieldCount2 = 0;
                                    // Same seeding as for SQL fields: existing report sort fields
                                    // are copied into Context.SortFields before new ones are
                                    // parsed; null or empty adds nothing.
                                    int num = 0;
                                    if (ReportContext.GetReport(this.Context).sortFields != null)
                                    {
                                        num = ReportContext.GetReport(this.Context).sortFields.Length;
                                    }
                                    if (ReportContext.GetReport(this.Context).sortFields != null)
                                    {
                                        num = ReportContext.GetReport(this.Context).sortFields.Length;
                                    }
                                    if (num > 0)
                                    {
                                        Collections.addAll(this.Context.SortFields, ReportContext.GetReport(this.Context).sortFields);
                                    }
                                }
                                break;
                            }
                        case 150:
                            if (valueRecord == 0)
                            {
                                // The report's database tables read their own attributes. The
                                // file's major and minor XML version numbers are passed so that
                                // the reading can depend on the format version.
                                ReportContext.GetReport(this.Context).GetDatabaseTables().LoadFromProperties(p, this, this.MajorXmlVersion, this.MinorXmlVersion);
                            }
                            break;
                        case 151:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(-1);
                                // Remembers the "name" attribute of the table block ("" if absent)
                                // for tags nested inside it.
                                this.currentTableName = ReadStringProperty(p, "name", "");
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 152:
                            // Once join parsing has switched inCdata on, this tag and the next
                            // kind are skipped with SkipUnknownTag(str, true) instead of being
                            // processed.
                            if (this.inCdata)
                            {
                                this.SkipUnknownTag(str, true);
                            }
                            else if (valueRecord == 0)
                            {
                                this.nestingLevels.push(131);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                                // Closing the join block clears CurrentJoin, so condition tags
                                // outside any join are ignored.
                                this.CurrentJoin = null;
                            }
                            break;
                        case 153:
                            if (this.inCdata)
                            {
                                this.SkipUnknownTag(str, true);
                            }
                            else if (valueRecord == 0)
                            {
                                this.nestingLevels.push(132);
                                // The "type" attribute is matched case-insensitively. "to" sizes
                                // joinRightKeys and "from" sizes joinLeftKeys, each from "count";
                                // any other type allocates neither array.
                                if (string.Equals(ReadStringProperty(p, "type", ""), "to", StringComparison.OrdinalIgnoreCase))
                                {
                                    this.joinRightKeys = new string[this.ReadIntProperty(p, "count", 0)];
                                }
                                else
                                {
                                    if (string.Equals(ReadStringProperty(p, "type", ""), "from", StringComparison.OrdinalIgnoreCase))
                                    {
                                        this.joinLeftKeys = new string[this.ReadIntProperty(p, "count", 0)];
                                    }
                                }
                            }
                            else
                            {
                                this.nestingLevels.pop();
                                // formulaCount is reset when the key block closes, so the next key
                                // block starts counting from 0.
                                this.formulaCount = 0;
                            }
                            break;
                        case 157:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(135);
                                // Sizes the current subreport's link array from "count" and resets
                                // linkIndex. The current element must be a Subreport. Each link
                                // tag that follows fills the next slot.
                                this.linkIndex = 0;
                                ((Subreport)this.currentElement).SubreportLinks = new SubreportLink[this.ReadIntProperty(p, "count", 0)];
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 158:
                            if (valueRecord == 0)
                            {
                                ((Subreport)this.currentElement).SubreportLinks[this.linkIndex] = new SubreportLink((Subreport)this.currentElement);
                                ((Subreport)this.currentElement).SubreportLinks[this.linkIndex].SetPendingFieldIndex(null);
                            }
                            else
                            {
                                this.linkIndex++;
                            }
                            break;
                        case 160:
                            {
                                if (valueRecord == 0)
                                {
                                    if (((PromptField)this.currentField).allowMultipleValues)
                                    {
                                        this.ReadIntProperty(p, "count", 0);
                                    }
                                }
                                break;
                            }
                        case 161:
                            {
                                if (valueRecord == 0)
                                {
                                    // Prompt value descriptions must match the prompt's default
                                    // values one to one. For example, 3 descriptions for 2 values
                                    // logs a warning and allocates only 2 slots. A count of 0 or
                                    // less leaves the descriptions untouched. lineNumber restarts
                                    // at 0 in every case.
                                    int descriptionCount = this.ReadIntProperty(p, "count", 0);
                                    if (descriptionCount > 0)
                                    {
                                        int valueCount = ((PromptField)this.currentField).getDefaultValueCount();
                                        if (descriptionCount != valueCount)
                                        {
                                            BaseUtils.warning("number of prompt descriptions (" + descriptionCount + ") did not fit the number of prompt values (" + valueCount + ") for prompt " + this.currentField.getName() + "!");
                                            descriptionCount = valueCount;
                                        }
                                        ((PromptField)this.currentField).setPromptValueDescriptions(new string[descriptionCount]);
                                    }
                                    this.lineNumber = 0;
                                }
                                break;
                            }
                        case 163:
                            {
                                if (valueRecord == 0)
                                {
                                    // Opening a column-list block: currentText keeps the table
                                    // name, and namespaceStack and depthCounts are sized from
                                    // "count" to hold column names and type codes in parallel,
                                    // indexed alike.
                                    this.openTagDepth = 0;
                                    this.currentText = ReadStringProperty(p, "name", "");
                                    this.namespaceStack = new string[this.ReadIntProperty(p, "count", 0)];
                                    this.depthCounts = new int[this.namespaceStack.Length];
                                }
                                else if (this.namespaceStack != null)
                                {
                                    // The table source is looked up by the remembered name, and
                                    // each column is added with its type code passed through
                                    // NormalizeCode. The normalized code is also written back into
                                    // depthCounts.
                                    this.tableSource = ReportContext.GetReport(this.Context).GetDatabaseTables().getTablesource(this.currentText);
                                    for (int i = 0; i < this.namespaceStack.Length; i++)
                                    {
                                        this.depthCounts[i] = cytanor.report.util.ReportLoaderHelper.NormalizeCode(this.depthCounts[i]);
                                        this.tableSource.addColumn(this.namespaceStack[i], this.depthCounts[i]);
                                    }
                                    this.namespaceStack = null;
                                    this.depthCounts = null;
                                }
                                break;
                            }
                        case 164:
                        case 516:
                            if (valueRecord == 0)
                            {
                                // These two symbols only mark a block with -1 on nestingLevels.
                                this.nestingLevels.push(-1);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                            }
                            break;
                        case 165:
                            {
                                if (valueRecord == 0)
                                {
                                    // A specified order is attached to the chart group at
                                    // groupIndex when inside a chart with groups left; otherwise
                                    // it goes to currentGroup. charPosition restarts at 0 and
                                    // counts the entries that follow.
                                    if (this.currentElement is ChartElement && this.groupIndex < this.groupCount)
                                    {
                                        ((ChartElement)this.currentElement).getGroup(this.groupIndex).specifiedOrder = new SpecifiedOrder();
                                        ((ChartElement)this.currentElement).getGroup(this.groupIndex).specifiedOrder.SetFieldSource(ReportContext.GetReport(this.Context));
                                    }
                                    else
                                    {
                                        this.currentGroup.specifiedOrder = new SpecifiedOrder();
                                        this.currentGroup.specifiedOrder.SetFieldSource(ReportContext.GetReport(this.Context));
                                    }
                                    this.charPosition = 0;
                                    this.nestingLevels.push(136);
                                }
                                else
                                {
                                    this.nestingLevels.pop();
                                }
                                break;
                            }
                        case 166:
                            {
                                if (valueRecord == 0)
                                {
                                    string name = ReadStringProperty(p, "name", "");
                                    string formula = ReadStringProperty(p, "formula", "");
                                    if (this.currentElement is ChartElement && this.groupIndex < this.groupCount)
                                    {
                                        ((ChartElement)this.currentElement).getGroup(this.groupIndex).specifiedOrder.add(name, formula);
                                    }
                                    else
                                    {
                                        // Each entry tag adds a name and formula pair to the order
                                        // created by the enclosing specified-order tag, which must
                                        // already have run for the same target group.
                                        this.currentGroup.specifiedOrder.add(name, formula);
                                    }
                                    this.charPosition++;
                                }
                                break;
                            }
                        case 167:
                            {
                                if (valueRecord == 0)
                                {
                                    // Value lines are allocated on the current table source only
                                    // when "count" is positive and a table source is set.
                                    int count = this.ReadIntProperty(p, "count", 0);
                                    if (count > 0 && this.tableSource != null)
                                    {
                                        this.tableSource.SetValueLines(new string[count]);
                                    }
                                    if (!this.suppressStack)
                                    {
                                        this.nestingLevels.push(137);
                                    }
                                }
                                else
                                {
                                    this.nestingLevels.pop();
                                    // lineCount restarts when the value block closes.
                                    this.lineCount = 0;
                                }
                                break;
                            }
                        case 168:
                            // Closing a row advances lineCount to the next line and restarts
                            // boxCount for it.
                            if (valueRecord != 0)
                            {
                                this.boxCount = 0;
                                this.lineCount++;
                            }
                            break;
                        case 169:
                            if (valueRecord != 0)
                            {
                                this.nestingLevels.pop();
                            }
                            else
                            {
                                this.nestingLevels.push(138);
                            }
                            break;
                        case 300:
                            {
                                // The first join tag switches inCdata on and clears every join the
                                // report already had. Later join tags keep the joins added since
                                // then, and from this point the two join-related tags above are
                                // skipped.
                                if (!this.inCdata)
                                {
                                    this.inCdata = true;
                                    ReportContext.GetReport(this.Context).GetDatabaseTables().GetJoins().clear();
                                }
                                if (valueRecord == 0)
                                {
                                    string toTable = ReadStringProperty(p, "to", "");
                                    string fromTable = ReadStringProperty(p, "from", "");
                                    string[] aliasNames = ReportContext.GetReport(this.Context).GetDatabaseTables().getSqlAliasNames();
                                    bool toFound = false;
                                    bool fromFound = false;
                                    // Both table names must appear among the SQL alias names. For
                                    // example, if "from" is missing and "to" is present, the
                                    // message reads: table "A"  not found. removing join between
                                    // "A" and "B".
                                    for (int i = 0; i < aliasNames.Length; i++)
                                    {
                                        if (aliasNames[i].Equals(toTable))
                                        {
                                            toFound = true;
                                        }
                                        if (aliasNames[i].Equals(fromTable))
                                        {
                                            fromFound = true;
                                        }
                                    }
                                    if (!fromFound || !toFound)
                                    {
                                        string missing = "";
                                        if (!fromFound)
                                        {
                                            missing = missing + "table \"" + fromTable + "\" ";
                                        }
                                        if (!fromFound && !toFound)
                                        {
                                            missing = missing + " and ";
                                        }
                                        if (!toFound)
                                        {
                                            missing = missing + "table \"" + toTable + "\" ";
                                        }
                                        string errorMessage = missing + " not found. removing join between \"" + fromTable + "\" and \"" + toTable + "\"";
                                        this.ThrowReportError(errorMessage);
                                    }
                                    else
                                    {
                                        string joinType = ReadStringProperty(p, "type", "");
                                        // The join type text is parsed and the new join becomes
                                        // CurrentJoin, so that the condition tags inside it attach
                                        // to this join.
                                        this.CurrentJoin = new Join(ReportContext.GetReport(this.Context), DatabaseTables.ParseJoinType(joinType), fromTable, toTable);
                                        ReportContext.GetReport(this.Context).GetDatabaseTables().GetJoins().add(this.CurrentJoin);
                                    }
                                }
                                else
                                {
                                    this.CurrentJoin = null;
                                }
                                break;
                            }
                        case 301:
                            {
                                if (valueRecord == 0)
                                {
                                    string toColumn = ReadStringProperty(p, "to", "");
                                    string fromColumn = ReadStringProperty(p, "from", "");
                                    string linkType = ReadStringProperty(p, "type", "");
                                    // Conditions are added only while a join is open; a condition
                                    // under a rejected join is ignored.
                                    if (this.CurrentJoin != null)
                                    {
                                        this.CurrentJoin.addCondition(fromColumn, toColumn, DatabaseTables.ParseLinkType(linkType));
                                    }
                                }
                                break;
                            }
                        case 302:
                            {
                                if (valueRecord == 0)
                                {
                                    // For charts, a by-summary order is set only when the group at
                                    // groupIndex exists, uses sort code 4 and lies within
                                    // groupCount. Outside charts it always goes to currentGroup,
                                    // reading rows from the report's data source.
                                    if (this.currentElement is ChartElement)
                                    {
                                        Group group = ((ChartElement)this.currentElement).getGroup(this.groupIndex);
                                        if (group != null && group.getSort() == 4 && this.groupIndex < this.groupCount)
                                        {
                                            group.setBySummaryOrder(new BySummaryOrder());
                                            group.bySummaryOrder.SetRowSource(ReportContext.GetReport(this.Context).GetDataSource());
                                        }
                                    }
                                    else
                                    {
                                        this.currentGroup.setBySummaryOrder(new BySummaryOrder());
                                        this.currentGroup.bySummaryOrder.SetRowSource(ReportContext.GetReport(this.Context).GetDataSource());
                                    }
                                    this.nestingLevels.push(302);
                                }
                                else
                                {
                                    this.nestingLevels.pop();
                                    // Closing this tag is what moves a chart on to its next group,
                                    // so chart groups are filled in document order.
                                    if (this.currentElement is ChartElement)
                                    {
                                        this.groupIndex++;
                                    }
                                }
                                break;
                            }
                        case 1000:
                            {
                                // With no "level" attribute the level is "Error", which matches
                                // neither "fatal" nor "error" and so takes the ThrowReportError
                                // path.
                                string level = ReadStringProperty(p, "level", "Error");
                                string message = ReadStringProperty(p, "message", "Unknown error while executing report reader.");
                                string text = level + ": " + message;
                                // "fatal" always aborts, and "error" aborts outside the designer.
                                // The text is wrapped in a ReportException with code fsl, its
                                // stack trace is printed, and an exception carrying it as the
                                // cause is thrown.
                                if (level.Equals("fatal") || (!cytanor.report.util.EngineUtils.isDesigner() && level.Equals("error")))
                                {
                                    object[] args = new object[] { text };
                                    ReportException reportException = ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fsl, args);
                                    BaseUtils.printStackTrace(reportException);
                                    throw ReportExceptionFactory.createReportExceptionWithCause(reportException);
                                }
                                this.ThrowReportError(text);
                                break;
                            }
                        case 5000:
                            {
                                if (valueRecord == 0)
                                {
                                    // Declares a data source connection. Missing attributes stay
                                    // null.
                                    this.nestingLevels.push(type);
                                    string dll = ReadStringProperty(p, "dll", null);
                                    string host = ReadStringProperty(p, "host", null);
                                    string schema = ReadStringProperty(p, "schema", null);
                                    string catalog = ReadStringProperty(p, "catalog", null);
                                    string user = ReadStringProperty(p, "user", null);
                                    string enc = ReadStringProperty(p, "password", null);
                                    string url = ReadStringProperty(p, "url", null);
                                    // The stored password is decrypted. A non-empty result marks
                                    // the database tables as saving passwords; an empty or null
                                    // result is passed on as null.
                                    string decryptedPassword = Encryption.decrypt(enc);
                                    if (decryptedPassword != null && decryptedPassword.Length > 0)
                                    {
                                        ReportContext.GetReport(this.Context).GetDatabaseTables().SetSavePasswordInternal(true);
                                    }
                                    else
                                    {
                                        decryptedPassword = null;
                                    }
                                    // The new data source becomes this.datasource, which later
                                    // configuration, table-source and value-provider tags use.
                                    this.datasource = ReportContext.GetReport(this.Context).GetDatabaseTables().AddDatasourceWithConnection(dll, host, schema, catalog, user, decryptedPassword);
                                    if (url != null && url.Length > 0)
                                    {
                                        this.datasource.setUrl(url);
                                    }
                                }
                                else
                                {
                                    this.nestingLevels.pop();
                                }
                                break;
                            }
                        case 5001:
                            {
                                if (valueRecord == 0)
                                {
                                    string name = ReadStringProperty(p, "name", "");
                                    // The configuration name is XML-encoded before lookup. An
                                    // unknown name starts a new configuration, filled by property
                                    // tags and attached on close. A known name only links the
                                    // current data source to it by name.
                                    string encodedName = DataSourceConfigurationXMLFileStore.xmlEncode(name);
                                    if (!DataSourceConfigurationManager.exists(encodedName))
                                    {
                                        this.datasourceConfiguration = new cytanor.report.config.datasource.DataSourceConfiguration(encodedName);
                                    }
                                    else
                                    {
                                        this.datasource.setDataSourceConfigurationName(encodedName);
                                    }
                                }
                                else
                                {
                                    if (this.datasourceConfiguration != null)
                                    {
                                        this.datasource.setDataSourceConfiguration(this.datasourceConfiguration);
                                        this.datasourceConfiguration = null;
                                    }
                                }
                                break;
                            }
                        case 5003:
                            {
                                // Property tags count only while a new configuration is being
                                // collected.
                                if (this.datasourceConfiguration != null)
                                {
                                    string name = ReadStringProperty(p, "name", "");
                                    string propValue = ReadStringProperty(p, "value", "");
                                    string propertyName = DataSourceConfigurationXMLFileStore.xmlDecode(name);
                                    string propertyValue = DataSourceConfigurationXMLFileStore.xmlDecode(propValue);
                                    // Name and value are XML-decoded, and the value of the
                                    // "password" property is also decrypted.
                                    if (propertyName.Equals("password"))
                                    {
                                        propertyValue = Encryption.decrypt(propertyValue);
                                    }
                                    this.datasourceConfiguration.addProperty(propertyName, propertyValue);
                                }
                                break;
                            }
                        case 5100:
                            {
                                if (valueRecord == 0)
                                {
                                    string alias = ReadStringProperty(p, "alias", "");
                                    string databaseIdentifier = ReadStringProperty(p, "databaseIdentifier", "");
                                    // Selects or creates the table source of the current data
                                    // source by database identifier and alias; column tags that
                                    // follow add to it.
                                    this.tableSource = this.datasource.GetOrCreateTableSource(databaseIdentifier, alias);
                                }
                                break;
                            }
                        case 5110:
                            {
                                if (valueRecord == 0)
                                {
                                    string name = ReadStringProperty(p, "name", "");
                                    int columnType = this.ReadIntProperty(p, "type", 0);
                                    string description = ReadStringProperty(p, "description", "");
                                    // Adds a column with its type code passed through
                                    // NormalizeCode (the type defaults to 0 if absent) and its
                                    // description.
                                    this.tableSource.addColumn(name, cytanor.report.util.ReportLoaderHelper.NormalizeCode(columnType), description);
                                }
                                break;
                            }
                        case 5601:
                            if (this.currentElement is Chart2)
                            {
                                ((Chart2)this.currentElement).ReadChartXml(this.reader, this);
                                this.tagStack.pop();
                            }
                            break;
                        case 7702:
                            {
                                if (valueRecord == 0)
                                {
                                    string value = ReadStringProperty(p, "value", "");
                                    string description = ReadStringProperty(p, "description", "");
                                    try
                                    {
                                        DefaultValue defaultValue;
                                        // Value type 14 makes a binary default value. Any other
                                        // type is built from the value text by the report's
                                        // engine. A failure is recorded with AddError, and parsing
                                        // goes on.
                                        if (this.currentField.getValueType() == 14)
                                        {
                                            defaultValue = DefaultValue.createBinaryDefaultValue(value, description);
                                        }
                                        else
                                        {
                                            defaultValue = DefaultValue.createDefaultValueFromFormula(value, description, this.currentField.getValueType(), ReportContext.GetReport(this.Context).getEngine());
                                        }
                                        ((PromptField)this.currentField).addDefaultValue(defaultValue);
                                    }
                                    catch (java.lang.Exception exception)
                                    {
                                        this.AddError(exception);
                                    }
                                }
                                break;
                            }
                        case 23047:
                            {
                                if (valueRecord == 0)
                                {
                                    this.nestingLevels.push(23047);
                                }
                                else
                                {
                                    // On close, the connection properties gathered for this block
                                    // are compared with every registered data source. Absent
                                    // values become "", so they only match a data source whose
                                    // value is also "". The "dll" value is compared with the
                                    // configuration name.
                                    string dll = ReadStringProperty(this.connectionProperties, "dll", "");
                                    string host = ReadStringProperty(this.connectionProperties, "host", "");
                                    string schema = ReadStringProperty(this.connectionProperties, "schema", "");
                                    string catalog = ReadStringProperty(this.connectionProperties, "catalog", "");
                                    string user = ReadStringProperty(this.connectionProperties, "user", "");
                                    string storedPassword = ReadStringProperty(this.connectionProperties, "password", "");
                                    string url = ReadStringProperty(this.connectionProperties, "url", "");
                                    DatabaseTables databaseTables = ReportContext.GetReport(this.Context).GetDatabaseTables();
                                    for (int j = 0; j < databaseTables.getDatasourceCount(); j++)
                                    {
                                        Datasource candidate = databaseTables.getDatasource(j);
                                        bool matches = dll.Equals(candidate.getDataSourceConfigurationName()) && host.Equals(candidate.getHost()) && schema.Equals(candidate.getSchema()) && catalog.Equals(candidate.getCatalog()) && user.Equals(candidate.getUsername()) && storedPassword.Equals(candidate.getPassword()) && url.Equals(candidate.getUrl());
                                        // When several data sources match, the last one wins; when
                                        // none match, this.datasource keeps its previous value.
                                        if (matches)
                                        {
                                            this.datasource = candidate;
                                        }
                                    }
                                    this.connectionProperties = null;
                                    this.nestingLevels.pop();
                                }
                                break;
                            }
                        case 23048:
                            {
                                if (valueRecord == 0)
                                {
                                    string providerType = ReadStringProperty(p, "type", "");
                                    this.nestingLevels.push(23048);
                                    // The provider kind from "type" is kept until the close, when
                                    // the pending values gathered in between are available.
                                    this.connectionString = providerType;
                                }
                                else
                                {
                                    try
                                    {
                                        // "field", "sql" and "cascading" each build a value
                                        // provider for the current prompt field from pending
                                        // parser fields. Any other kind sets no provider.
                                        if (this.connectionString.Equals("field"))
                                        {
                                            FieldValueProvider fieldValueProvider = new FieldValueProvider(this.dataField, this.databaseFieldAlias, this.columnCount);
                                            ((PromptField)this.currentField).setDefaultValueProvider(fieldValueProvider);
                                        }
                                        else
                                        {
                                            if (this.connectionString.Equals("sql"))
                                            {
                                                QueryValueProvider queryValueProvider = new QueryValueProvider(this.pendingName, this.datasource);
                                                queryValueProvider.setFieldRefName(this.password);
                                                ((PromptField)this.currentField).setDefaultValueProvider(queryValueProvider);
                                            }
                                            else
                                            {
                                                if (this.connectionString.Equals("cascading"))
                                                {
                                                    CascadingValueProvider cascadingValueProvider = new CascadingValueProvider(this.promptField, (CascadingSource)this.promptField.getDefaultValueProvider(), this.dataField, this.databaseFieldAlias, this.columnCount);
                                                    ((PromptField)this.currentField).setDefaultValueProvider(cascadingValueProvider);
                                                }
                                            }
                                        }
                                    }
                                    catch (java.lang.Exception exception)
                                    {
                                        // A failure while building the provider is recorded, not
                                        // thrown. ResetPendingState runs whether or not it
                                        // succeeded, so the next provider starts clean.
                                        this.AddError(exception);
                                    }
                                    this.ResetPendingState();
                                    this.nestingLevels.pop();
                                }
                                break;
                            }
                        case 100292:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(-1);
                                // The chart's data-text format is pushed onto componentStack so
                                // that nested property tags apply to it; the close pops it
                                // together with the -1 nesting marker.
                                var formatSpec = ((ChartElement)this.currentElement).GetOrCreateDataTextFormat();
                                this.componentStack.push(formatSpec);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                                this.componentStack.pop();
                            }
                            break;
                        case 100293:
                            if (valueRecord == 0)
                            {
                                this.nestingLevels.push(-1);
                                // Same as the data-text format, but for the chart's label format,
                                // which is fetched or created on the current chart element.
                                var legacyFormatSpec = ((ChartElement)this.currentElement).GetOrCreateLabelFormat();
                                this.componentStack.push(legacyFormatSpec);
                            }
                            else
                            {
                                this.nestingLevels.pop();
                                this.componentStack.pop();
                            }
                            break;
                    }
                }
            }
        }
    }
}
