/*
 * Builds report objects from the text of a report definition. ParseAttributes splits one tag's
 * attribute text into a Properties map with entity-decoded values. The Process methods take b
 * false for an opening tag and true for its closing tag, and they share currentArea,
 * currentSection, currentGroup, currentField, the element and section counters and componentStack,
 * so a tag must close in the order it opened. ParseDate, ParseNumber, ParseMonth and ExpectToken
 * each remove tokens from the front of a Vector of strings and boxed Integers, the kind of Vector
 * that ParseTokens fills. Syntax problems are thrown as report exceptions with
 * ReportErrorCode.fsl, while ThrowReportError and CreateEngine pass errors to AddError instead.
 */
using cytanor.report.encode;
using cytanor.report.i18n;
using java.io;
using java.net;
using java.util;
using System;
using System.Text;
namespace cytanor.report
{
    internal sealed partial class ReportParser
    {
        #region method

        /// <summary>
        /// Each pass takes the first two double quotes in the remaining text as the current value's
        /// delimiters, then cuts at the next space or tab after the closing quote, so blanks inside
        /// a quoted value do not split it. The split index comes from MinNonNegative, and -1 ends
        /// the loop after the pass that uses it, so the last attribute is handled through the num
        /// == -1 branches.
        /// </summary>
        private void ParseAttributes(string str, Properties p, bool b)
        {
            bool flag = b;
            int num = 0;
            while (num != -1)
            {
                // Both indexes are relative to the shortened str, which loses the consumed
                // attribute and its separator on every pass.
                int num2 = str.IndexOf('"');
                int num3 = str.IndexOf('"', num2 + 1);
                num = this.MinNonNegative(str.IndexOf(' ', num3 + 1), str.IndexOf('\t', num3 + 1));
                string text;
                if (num >= 0)
                {
                    text = str.Substring(0, num).Trim();
                }
                else
                {
                    text = str.Trim();
                }
                // When num is -1, Substring(0) keeps the whole string, but the loop ends anyway.
                str = str.Substring(num + 1);
                if (text.Length != 0)
                {
                    int num4 = text.IndexOf('=');
                    if (num4 != -1)
                    {
                        string text4 = text.Substring(0, num4).Trim();
                        string text6;
                        // Only the last piece has trailing characters cut away: one when b is
                        // false and two when b is true. With b false, text id="7"> gives
                        // Substring(3, 3), which is "7" with its quotes; with b true, id="7"/>
                        // also gives "7" with its quotes.
                        if (num != -1)
                        {
                            text6 = text.Substring(num4 + 1).Trim();
                        }
                        else if (!flag)
                        {
                            text6 = text.Substring(num4 + 1, text.Length - 1 - (num4 + 1)).Trim();
                        }
                        else
                        {
                            text6 = text.Substring(num4 + 1, text.Length - 2 - (num4 + 1)).Trim();
                        }
                        // The first and last characters, the quotes, are stripped before decoding.
                        // This means text6 must be at least two characters long.
                        string value = ReportParser.DecodeEntities(text6.Substring(1, text6.Length - 2));
                        // Names containing a colon are not stored. Properties.put replaces the
                        // value of a repeated name, so the last occurrence wins.
                        if (text4.IndexOf(":") == -1)
                        {
                            p.put(text4, value);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Element code 23 opens or closes an area and code 119 a section. i2 is passed to the
        /// constructor, and b selects the closing branch.
        /// </summary>
        private void ProcessElement(Properties p, int i1, bool b, int i2)
        {
            bool flag = b;
            if (!flag)
            {
                bool flag2 = i1 == 23;
                if (flag2)
                {
                    Area.InitializeTypes();
                    this.currentArea = new Area(i2, ReportContext.GetReport(this.Context));
                    // The Sections array has a fixed length taken from the count attribute, and
                    // the check before each section is stored keeps sections within it.
                    int num = this.ReadCount(p);
                    this.currentArea.Sections = new Section[num];
                    bool flag3 = !this.suppressStack;
                    if (flag3)
                    {
                        this.componentStack.push(this.currentArea);
                    }
                    // The area is attached to currentGroup as its header or footer, so a group
                    // must already be open when an area opens.
                    bool flag4 = this.currentArea.isHeader();
                    if (flag4)
                    {
                        this.currentGroup.Header = this.currentArea;
                    }
                    else
                    {
                        this.currentGroup.Footer = this.currentArea;
                    }
                }
                else
                {
                    bool flag5 = i1 == 119;
                    if (flag5)
                    {
                        Section.InitializeSectionStatics();
                        this.currentSection = new Section(i2, ReportContext.GetReport(this.Context));
                        bool flag6 = !this.suppressStack;
                        if (flag6)
                        {
                            this.componentStack.push(this.currentSection);
                        }
                        this.ReadComponentBounds(this.currentSection, p);
                        // The id attribute defaults to 0 when absent.
                        this.currentSection.SetSectionId(this.ReadIntProperty(p, "id", 0));
                        // areaCount is the next free slot in the current area. With count 2, the
                        // third section finds areaCount 2 >= 2 and throws.
                        if (this.areaCount >= this.currentArea.Sections.Length)
                        {
                            object[] args = new object[]
                            {
                                "Syntax error: more sections than declared: " + this.currentArea.Sections.Length
                            };
                            throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
                        }
                        this.currentArea.Sections[this.areaCount] = this.currentSection;
                        this.areaCount++;
                    }
                }
            }
            else
            {
                // Clearing the area and resetting areaCount lets the next area fill its Sections
                // from index 0.
                bool flag7 = i1 == 23;
                if (flag7)
                {
                    this.currentArea = null;
                    this.areaCount = 0;
                }
                else
                {
                    bool flag8 = i1 == 119;
                    if (flag8)
                    {
                        this.currentSection = null;
                    }
                }
                // Every closing call pops one entry, whatever i1 is.
                this.componentStack.pop();
            }
        }

        /// <summary>
        /// Opening allocates a buffer sized by the count attribute and keeps it in embeddedData
        /// until the closing call.
        /// </summary>
        private void ProcessEmbedding(Properties p, bool b)
        {
            bool flag = b;
            if (!flag)
            {
                this.embeddedData = new byte[this.ReadCount(p)];
                this.embeddedName = ReadStringProperty(p, "name", "");
                // A name ending in "-1" is replaced by "embedding " followed by the next index
                // from SectionElementBuilder.
                bool flag2 = this.embeddedName.EndsWith("-1", StringComparison.Ordinal);
                if (flag2)
                {
                    this.embeddedName = "embedding " + SectionElementBuilder.NextEmbeddingIndex(ReportContext.GetReport(this.Context));
                }
            }
            else
            {
                // Closing wraps the whole buffer, from offset 0 to its length, in a decoder and
                // registers it in the report's encoders map under embeddedName. A second embedding
                // with the same name replaces the first through put.
                ReportContext.GetReport(this.Context).GetEncoders().put(this.embeddedName, DecoderFactory.getDecoder(this.embeddedData, 0, this.embeddedData.Length));
                // Drops the buffer reference so that the next embedding starts afresh.
                this.embeddedData = null;
            }
        }

        /// <summary>
        /// A missing count reads as 0, which yields empty arrays. Only negative values are
        /// rejected.
        /// </summary>
        private int ReadCount(Properties p)
        {
            int num = this.ReadIntProperty(p, "count", 0);
            if (num < 0)
            {
                object[] args = new object[]
                {
                    "Syntax error: count must not be negative: " + num
                };
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
            }
            return num;
        }

        /// <summary>
        /// An opening call picks one of three sources for currentGroup. Area pair type 30 with no
        /// groups counted yet gives a new group attached to currentField. When the element second
        /// from the top of the stack has type 51 or 52, its own group is reused. Otherwise a new
        /// group goes into the report's groups array at elementCount.
        /// </summary>
        private void ProcessGroup(Properties p, bool b, int i)
        {
            bool flag = b;
            if (!flag)
            {
                // This branch does not increment elementCount, so the next ordinary group still
                // lands at index 0. It needs a currentField set by ProcessDatabaseField.
                bool flag2 = this.elementCount == 0 && i == 30;
                if (flag2)
                {
                    this.currentGroup = new Group(ReportContext.GetReport(this.Context));
                    this.currentField.setGroup(this.currentGroup);
                }
                else
                {
                    // size() > 2 guarantees that the slot second from the top exists. Index size -
                    // 2 is read before this group is pushed.
                    bool flag4 = this.componentStack.size() > 2
                        && (((Element)this.componentStack.elementAt(this.componentStack.size() - 2)).type == 51
                            || ((Element)this.componentStack.elementAt(this.componentStack.size() - 2)).type == 52);
                    if (flag4)
                    {
                        Element element = (Element)this.componentStack.elementAt(this.componentStack.size() - 2);
                        element.setField(new Fields.UnknownField());
                        // Any element that is not a CrossTabHeaderElement2 is cast to
                        // CrossTabHeaderElement, so a type 51 or 52 element of another class would
                        // raise an InvalidCastException.
                        bool flag6 = element is CrossTabHeaderElement2;
                        if (flag6)
                        {
                            this.currentGroup = ((CrossTabHeaderElement2)element).getGroup();
                        }
                        else
                        {
                            this.currentGroup = ((CrossTabHeaderElement)element).getGroup();
                        }
                        // The reused group is given group type 2, and its element's field is
                        // replaced by an UnknownField before the group is linked to currentField.
                        this.currentGroup.setGroupType(2);
                        this.currentField.setGroup(this.currentGroup);
                    }
                    else
                    {
                        this.currentGroup = new Group(ReportContext.GetReport(this.Context));
                        // elementCount must stay below the length of the array returned by
                        // GetGroups.
                        ReportContext.GetReport(this.Context).GetGroups()[this.elementCount] = this.currentGroup;
                        this.elementCount++;
                    }
                }
                bool flag7 = !this.suppressStack;
                if (flag7)
                {
                    this.componentStack.push(this.currentGroup);
                }
                // The area pair type is set in all three cases.
                this.currentGroup.setAreaPairType(i);
            }
            else
            {
                // Re-links the group's field to the group at closing time, in case the field
                // changed while the group was open.
                bool flag8 = this.currentGroup.getField() != null;
                if (flag8)
                {
                    this.currentGroup.getField().setGroup(this.currentGroup);
                }
                // parentField is kept only for hierarchical grouping.
                bool flag9 = !this.currentGroup.hierarchicalGrouping;
                if (flag9)
                {
                    this.currentGroup.parentField = null;
                }
                // With one entry left, the stack holds only this group. Otherwise currentGroup
                // becomes the bottom entry, index 0, which must be a Group or the cast fails.
                bool flag10 = this.componentStack.size() == 1;
                if (flag10)
                {
                    this.currentGroup = null;
                }
                else
                {
                    this.currentGroup = (Group)this.componentStack.elementAt(0);
                }
                this.componentStack.pop();
            }
        }

        /// <summary>
        /// Returns a zero-based month, 0 for Jan through 11 for Dec, as Date.UTC expects. The tests
        /// use ==, which compares references, so only the same boxed instances that GetMonthToken
        /// returns match. An equal-valued Integer made elsewhere falls through to the error.
        /// </summary>
        private int ParseMonth(Vector v)
        {
            // On an empty Vector, remove(0) throws before any check runs.
            object objectValue = v.remove(0);
            if (objectValue is java.lang.Integer)
            {
                if (objectValue == ReportParser.BoxedInt4)
                {
                    return 0;
                }
                if (objectValue == ReportParser.BoxedInt5)
                {
                    return 1;
                }
                if (objectValue == ReportParser.BoxedInt6)
                {
                    return 2;
                }
                if (objectValue == ReportParser.April)
                {
                    return 3;
                }
                if (objectValue == ReportParser.BoxedInt8)
                {
                    return 4;
                }
                if (objectValue == ReportParser.BoxedInt9)
                {
                    return 5;
                }
                if (objectValue == ReportParser.BoxedInt10)
                {
                    return 6;
                }
                if (objectValue == ReportParser.August)
                {
                    return 7;
                }
                if (objectValue == ReportParser.BoxedInt12)
                {
                    return 8;
                }
                if (objectValue == ReportParser.BoxedInt13)
                {
                    return 9;
                }
                if (objectValue == ReportParser.BoxedInt14)
                {
                    return 10;
                }
                if (objectValue == ReportParser.BoxedInt15)
                {
                    return 11;
                }
            }
            object[] args = new object[]
            {
                "Syntax Error: Jan-Dec required: " + objectValue
            };
            throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
        }

        /// <summary>
        /// Unlike ParseMonth, this compares by value with equals. The message names the expected
        /// separator through GetSeparator.
        /// </summary>
        internal void ExpectToken(Vector v, java.lang.Integer i)
        {
            object left = v.remove(0);
            bool flag = !(left is java.lang.Integer) || !((java.lang.Integer)left).equals(i);
            if (flag)
            {
                object[] args = new object[]
                {
                    "Syntax error: \"" + GetSeparator(i) + "\" required"
                };
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
            }
        }

        /// <summary>
        /// Dispatches on the first character. Each helper gets the remaining text and returns what
        /// is left, and the loop stops once nothing remains, so the returned string is empty.
        /// </summary>
        private string ParseTokens(Vector v, string str)
        {
            while (true)
            {
                bool flag = str.Length > 0;
                if (!flag)
                {
                    break;
                }
                switch (str[0])
                {
                case ' ':
                    str = this.SkipSpaces(v, "", str);
                    continue;
                case '/':
                    str = this.ParseSlashSeparator(v, "", str);
                    continue;
                case ':':
                    str = this.ParseColonSeparatedValue(v, "", str);
                    continue;
                case '.':
                    str = this.ParseDotSeparatedValue(v, "", str);
                    continue;
                case '-':
                    str = this.ParseDashSeparator(v, "", str);
                    continue;
                case '0':
                case '1':
                case '2':
                case '3':
                case '4':
                case '5':
                case '6':
                case '7':
                case '8':
                case '9':
                    str = this.ParseDigits(v, "", str);
                    continue;
                case 'G':
                    str = this.ParseGmtOffset(v, "", str);
                    continue;
                // These eight letters are the initials of the twelve names that GetMonthToken
                // accepts.
                case 'A':
                case 'D':
                case 'F':
                case 'J':
                case 'M':
                case 'N':
                case 'O':
                case 'S':
                    str = this.ParseIntegerToken(v, "", str);
                    continue;
                }
                // Any other character, such as a letter outside the list above, is consumed alone
                // by SkipPlaceholder.
                str = this.SkipPlaceholder(v, "", str);
            }
            return str;
        }

        private string SkipPlaceholder(Vector v, string str1, string str2)
        {
            // Adds the BoxedInt18 token and drops exactly one character.
            v.addElement(ReportParser.BoxedInt18);
            return str2.Substring(1);
        }

        /// <summary>
        /// GetFieldKind classifies the name. Kind 14 is looked up by the full string in the record
        /// list; every other kind drops the first character and searches the matching context list,
        /// ignoring case. An unknown kind, a null list or no match gives null, and the first match
        /// wins.
        /// </summary>
        internal Field FindField(string str)
        {
            if (str == null)
            {
                return null;
            }
            int num = ReportRendererBase.GetFieldKind(str);
            string name = (num == 14) ? str : str.Substring(1);
            List list;
            switch (num)
            {
            case 14:
                return ReportContext.GetReport(this.Context).GetRecordList().GetFieldByName(str);
            case 13:
                list = this.Context.AllFields;
                break;
            case 11:
                list = this.Context.SummaryFields;
                break;
            case 12:
                list = this.Context.GroupFields;
                break;
            case 16:
                list = this.Context.FormulaFields;
                break;
            case 15:
                list = this.Context.SortFields;
                break;
            case 17:
                list = this.Context.SqlFields;
                break;
            case 10:
                list = this.Context.ExtraFields;
                break;
            default:
                return null;
            }
            if (list == null)
            {
                return null;
            }
            for (int i = 0; i < list.size(); i++)
            {
                Field field = (Field)list.get(i);
                bool flag4 = name.Equals(field.name, StringComparison.OrdinalIgnoreCase);
                if (flag4)
                {
                    return field;
                }
            }
            return null;
        }

        private Engine CreateEngine(File f, BufferedReader br, string str)
        {
            Engine engine;
            // A null or empty language string falls back to "java".
            bool flag = str != null && str.Length > 0;
            if (flag)
            {
                engine = new Engine(str);
            }
            else
            {
                engine = new Engine("java");
            }
            bool flag2 = f == null;
            if (flag2)
            {
                // A null file is replaced by an empty path so that the URL can still be built.
                f = new File("");
            }
            string text;
            bool flag3 = f.isAbsolute();
            if (flag3)
            {
                text = f.getAbsolutePath();
            }
            else
            {
                text = f.getPath();
            }
            try
            {
                // URLEncoder.encode also escapes '/' and turns spaces into '+', so the path a
                // b/c.rpt becomes file:a+b%2Fc.rpt.
                engine.ReportModel.reportUrl = new URL("file:" + URLEncoder.encode(text, "UTF-8"));
            }
            catch (java.lang.Exception ex)
            {
                // A failure here is recorded through AddError, and loading goes on with reportUrl
                // left unset.
                this.AddError(ex);
            }
            // Load fills the engine's ReportModel from the reader after the URL step, whether or
            // not that step succeeded.
            this.Load(br, engine.ReportModel);
            return engine;
        }

        /// <summary>
        /// The opening call makes a new DatabaseField the currentField, applies its attributes and
        /// counts it in fieldCount2. The closing call clears currentField, so groups that link to
        /// currentField must open between these calls.
        /// </summary>
        private void ProcessDatabaseField(Properties p, bool b)
        {
            bool flag = b;
            if (!flag)
            {
                this.currentField = new DatabaseField(ReportContext.GetReport(this.Context));
                this.ApplyFieldAttributes(p);
                this.fieldCount2++;
            }
            else
            {
                this.currentField = null;
            }
        }

        /// <summary>
        /// Only string tokens are accepted, and boxed Integer tokens such as separators or months
        /// are rejected. A string that java.lang.Integer.parseInt cannot read throws
        /// NumberFormatException.
        /// </summary>
        internal int ParseNumber(Vector v)
        {
            object objectValue = v.remove(0);
            if (objectValue is string)
            {
                return java.lang.Integer.parseInt((string)objectValue);
            }
            object[] args = new object[]
            {
                "A number is required here: " + objectValue
            };
            throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
        }

        /// <summary>
        /// Expects the tokens in this order: day, month as a name token or number, year, hour,
        /// colon, minute, colon, second, then the BoxedInt3 token. Day 15, numeric month 3, year
        /// 1999 and 10:30:00 become Date.UTC(99, 2, 15, 10, 30, 0). Ranges are not checked here.
        /// </summary>
        private Date ParseDate(Vector v, string str)
        {
            try
            {
                int day = this.ParseNumber(v);
                int month;
                // The month may be a boxed name token or a 1-based number, and numbers are shifted
                // to zero-based to match ParseMonth.
                if (v.elementAt(0) is java.lang.Integer)
                {
                    month = this.ParseMonth(v);
                }
                else if (v.elementAt(0) is string)
                {
                    month = this.ParseNumber(v) - 1;
                }
                else
                {
                    object[] args = new object[]
                    {
                        "Syntax error: while parsing " + str + "\nExpecting month between 1-12 or Jan-Dec."
                    };
                    throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
                }
                int year = this.ParseNumber(v);
                int hourOfDay = this.ParseNumber(v);
                this.ExpectToken(v, ReportParser.ColonToken);
                int minute = this.ParseNumber(v);
                this.ExpectToken(v, ReportParser.ColonToken);
                int second = this.ParseNumber(v);
                this.ExpectToken(v, ReportParser.BoxedInt3);
                return new Date(Date.UTC(year - 1900, month, day, hourOfDay, minute, second));
            }
            catch (java.lang.Exception ex)
            {
                object[] args2 = new object[]
                {
                    "Syntax error: while parsing " + str + "\n" + ex.getMessage()
                };
                throw ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args2);
            }
        }

        /// <summary>
        /// Recurses once per leading character that IsSpace accepts and adds no token. ParseTokens
        /// calls it only with non-empty text.
        /// </summary>
        private string SkipSpaces(Vector v, string str1, string str2)
        {
            if (this.IsSpace(str2[0]))
            {
                return this.SkipSpaces(v, str1, str2.Substring(1));
            }
            return str2;
        }

        /// <summary>
        /// Removes everything up to and including the first colon but keeps a leading slash, so
        /// "/ns:name" gives "/name", "ns:name" gives "name", and text without a colon is returned
        /// unchanged.
        /// </summary>
        private string StripPrefix(string str)
        {
            int num = str.IndexOf(':');
            string result;
            if (num == -1)
            {
                result = str;
            }
            else
            {
                bool flag = str[0] == '/';
                if (flag)
                {
                    result = "/" + str.Substring(checked(num + 1));
                }
                else
                {
                    result = str.Substring(checked(num + 1));
                }
            }
            return result;
        }

        /// <summary>
        /// Null or empty input gives "". One left-to-right pass decodes the two-digit numeric forms
        /// &amp;#62; &amp;#60; &amp;#34; &amp;#38; &amp;#39; and the named forms &amp;apos;
        /// &amp;amp; &amp;lt; &amp;gt; &amp;quot;. After a replacement the index moves past the
        /// produced character, so "&amp;amp;lt;x" yields "&amp;lt;x" and not "&lt;x". Other numeric
        /// entities, such as &amp;#65;, stay as written.
        /// </summary>
        internal static string DecodeEntities(string str)
        {
            bool flag = str == null || str.Length < 1;
            string result;
            if (flag)
            {
                result = "";
            }
            else
            {
                StringBuilder stringBuilder = new StringBuilder(str);
                int num = 0;
                // The loop condition requires four more characters after num. An entity that ends
                // exactly at the last character, such as x&lt; at the end of a value, is therefore
                // left undecoded.
                while (num < stringBuilder.Length - 4)
                {
                    // Every entity is matched through its fifth character, so &lt; and &gt; need a
                    // character after the semicolon as well. Each entity checks its semicolon at
                    // the position that its own length gives.
                    bool flag2 = stringBuilder[num] == '&';
                    if (flag2)
                    {
                        // The numeric form is matched only with exactly two digits between "&#"
                        // and ";".
                        bool flag3 = stringBuilder[num + 1] == '#' && stringBuilder[num + 4] == ';';
                        if (flag3)
                        {
                            bool flag4 = stringBuilder[num + 2] == '6';
                            if (flag4)
                            {
                                bool flag5 = stringBuilder[num + 3] == '2';
                                if (flag5)
                                {
                                    stringBuilder[num] = '>';
                                    stringBuilder.Remove(num + 1, 4);
                                }
                                else
                                {
                                    bool flag6 = stringBuilder[num + 3] == '0';
                                    if (flag6)
                                    {
                                        stringBuilder[num] = '<';
                                        stringBuilder.Remove(num + 1, 4);
                                    }
                                }
                            }
                            else
                            {
                                bool flag7 = stringBuilder[num + 2] == '3';
                                if (flag7)
                                {
                                    bool flag8 = stringBuilder[num + 3] == '4';
                                    if (flag8)
                                    {
                                        stringBuilder[num] = '"';
                                        stringBuilder.Remove(num + 1, 4);
                                    }
                                    else
                                    {
                                        bool flag9 = stringBuilder[num + 3] == '8';
                                        if (flag9)
                                        {
                                            stringBuilder[num] = '&';
                                            stringBuilder.Remove(num + 1, 4);
                                        }
                                        else
                                        {
                                            bool flag10 = stringBuilder[num + 3] == '9';
                                            if (flag10)
                                            {
                                                stringBuilder[num] = '\'';
                                                stringBuilder.Remove(num + 1, 4);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            bool flag11 = stringBuilder[num + 1] == 'a';
                            if (flag11)
                            {
                                bool flag12 = stringBuilder[num + 2] == 'p';
                                if (flag12)
                                {
                                    // &apos; reaches num + 5, so its sixth character needs this
                                    // extra bounds check. The same holds for &quot;.
                                    bool flag13 = stringBuilder[num + 3] == 'o' && stringBuilder[num + 4] == 's' && num + 5 < stringBuilder.Length && stringBuilder[num + 5] == ';';
                                    if (flag13)
                                    {
                                        stringBuilder[num] = '\'';
                                        // &apos; is six characters long, so five are removed after
                                        // the &. The same applies to &quot;.
                                        stringBuilder.Remove(num + 1, 5);
                                    }
                                }
                                else
                                {
                                    bool flag14 = stringBuilder[num + 2] == 'm' && stringBuilder[num + 3] == 'p' && stringBuilder[num + 4] == ';';
                                    if (flag14)
                                    {
                                        stringBuilder[num] = '&';
                                        stringBuilder.Remove(num + 1, 4);
                                    }
                                }
                            }
                            else
                            {
                                bool flag15 = stringBuilder[num + 1] == 'l';
                                if (flag15)
                                {
                                    bool flag16 = stringBuilder[num + 2] == 't' && stringBuilder[num + 3] == ';';
                                    if (flag16)
                                    {
                                        stringBuilder[num] = '<';
                                        stringBuilder.Remove(num + 1, 3);
                                    }
                                }
                                else
                                {
                                    bool flag17 = stringBuilder[num + 1] == 'g';
                                    if (flag17)
                                    {
                                        bool flag18 = stringBuilder[num + 2] == 't' && stringBuilder[num + 3] == ';';
                                        if (flag18)
                                        {
                                            stringBuilder[num] = '>';
                                            stringBuilder.Remove(num + 1, 3);
                                        }
                                    }
                                    else
                                    {
                                        bool flag19 = stringBuilder[num + 1] == 'q' && stringBuilder[num + 2] == 'u' && stringBuilder[num + 3] == 'o' && stringBuilder[num + 4] == 't' && num + 5 < stringBuilder.Length && stringBuilder[num + 5] == ';';
                                        if (flag19)
                                        {
                                            stringBuilder[num] = '"';
                                            stringBuilder.Remove(num + 1, 5);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    num++;
                }
                result = stringBuilder.ToString();
            }
            return result;
        }

        /// <summary>
        /// The error is built with ReportErrorCode.fsl and handed to AddError rather than thrown,
        /// so the caller keeps running.
        /// </summary>
        internal void ThrowReportError(string str)
        {
            object[] args = new object[]
            {
                str
            };
            ReportException ex = ReportExceptionFactory.createReportException(ReportErrorCode.fsl, args);
            this.AddError(ex);
        }

        /// <summary>
        /// Matching is exact and case-sensitive on three-letter English abbreviations, and anything
        /// else returns null. It returns the shared boxed constants, which ParseMonth compares by
        /// reference.
        /// </summary>
        private java.lang.Integer GetMonthToken(string str)
        {
            bool flag = str == "Jan";
            java.lang.Integer result;
            if (flag)
            {
                result = ReportParser.BoxedInt4;
            }
            else
            {
                bool flag2 = str == "Feb";
                if (flag2)
                {
                    result = ReportParser.BoxedInt5;
                }
                else
                {
                    bool flag3 = str == "Mar";
                    if (flag3)
                    {
                        result = ReportParser.BoxedInt6;
                    }
                    else
                    {
                        bool flag4 = str == "Apr";
                        if (flag4)
                        {
                            result = ReportParser.April;
                        }
                        else
                        {
                            bool flag5 = str == "May";
                            if (flag5)
                            {
                                result = ReportParser.BoxedInt8;
                            }
                            else
                            {
                                bool flag6 = str == "Jun";
                                if (flag6)
                                {
                                    result = ReportParser.BoxedInt9;
                                }
                                else
                                {
                                    bool flag7 = str == "Jul";
                                    if (flag7)
                                    {
                                        result = ReportParser.BoxedInt10;
                                    }
                                    else
                                    {
                                        bool flag8 = str == "Aug";
                                        if (flag8)
                                        {
                                            result = ReportParser.August;
                                        }
                                        else
                                        {
                                            bool flag9 = str == "Sep";
                                            if (flag9)
                                            {
                                                result = ReportParser.BoxedInt12;
                                            }
                                            else
                                            {
                                                bool flag10 = str == "Oct";
                                                if (flag10)
                                                {
                                                    result = ReportParser.BoxedInt13;
                                                }
                                                else
                                                {
                                                    bool flag11 = str == "Nov";
                                                    if (flag11)
                                                    {
                                                        result = ReportParser.BoxedInt14;
                                                    }
                                                    else
                                                    {
                                                        bool flag12 = str == "Dec";
                                                        result = (flag12 ? ReportParser.BoxedInt15 : null);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        #endregion
    }
}
