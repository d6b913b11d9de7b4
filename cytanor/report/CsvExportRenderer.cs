/*
 * Exports report data rows as delimited text or fixed-width text, building each row in a line
 * buffer and appending finished lines to an output stream. OnInitialize reads user properties,
 * sets up the character encoding and the export sections, and writes an optional watermark line
 * and a header line. BeginSection detects when a new record starts and flushes the previous one.
 * WriteField and FlushRows refresh each CsvField from the data source before it is written.
 * WriteOutputFile flushes the final pending row and passes the result to WritePageStream. Nested
 * subreports (subreportId > 0) skip most of this work, so only the main renderer writes rows.
 */
using System;

using cytanor.lib.list;
using cytanor.shared.utils;

using java.util;

namespace cytanor.report {
    /// <summary>
    /// The renderer ignores graphics and layout and only collects field values, so most drawing and
    /// measuring overrides are empty or return 0.
    /// </summary>
    [Serializable]
    public class CsvExportRenderer : ReportRendererBase {
        /// <summary>
        /// Used only when useQuotes is true and columnWidths is null; it encloses non-empty values
        /// and is doubled inside them.
        /// </summary>
        private char quoteChar;
        private bool useQuotes;
        /// <summary>
        /// A null list means delimited mode; a non-null list means fixed-width mode with no quotes
        /// and no delimiters. Entries of -1 mean no width was given and a default is used.
        /// </summary>
        private List columnWidths;
        private List defaultWidths;
        private List columns;
        /// <summary>
        /// Data-source row position that the current line is being built for. CsvField rows are
        /// compared against it to decide whether a value is stale.
        /// </summary>
        private int currentRow;
        /// <summary>
        /// False while inside a section that is not among the export sections, so WriteField
        /// ignores its fields.
        /// </summary>
        private bool rowActive;
        /// <summary>
        /// Index in sections of the last section begun. It starts at -1 so the first section never
        /// triggers a flush.
        /// </summary>
        private int lastSectionIndex;
        private bool hasWatermark;
        private char delimiter;
        /// <summary>
        /// Holds every completed line, including the optional UTF-8 byte order mark, and is handed
        /// to WritePageStream at the end.
        /// </summary>
        private MemoryStream output;
        /// <summary>
        /// Collects the bytes of the line being built. They are appended to output only by
        /// FlushRows or FlushLine.
        /// </summary>
        private MemoryStream lineBuffer;
        private byte[] lineSeparator;

        /// <summary>
        /// Set once a non-empty value or header name has been written, so FlushLine can skip lines
        /// made only of delimiters.
        /// </summary>
        private bool lineHasContent;
        private bool writeColumnNames;
        /// <summary>
        /// Not serialized, so after deserialization it is null, and InitEncoding builds it again
        /// because that method only acts when it is null.
        /// </summary>
        [NonSerialized]
        private CharEncoding encoding;
        private List sections;
        private cytanor.report.renderer.csv.CsvSectionBuilder sectionBuilder;
        /// <summary>
        /// Index of the last column refreshed by WriteField in the current section. It caps
        /// GetStartColumn.
        /// </summary>
        private int lastColumn;
        private Section currentSection;

        /// <summary>
        /// Public constructor with the defaults: comma delimiter, double-quote quoting, CRLF line
        /// separator, and the header row enabled. OnInitialize may later override these from user
        /// properties.
        /// </summary>
        public CsvExportRenderer(Engine e) {
            this.lineSeparator = System.Text.Encoding.Default.GetBytes("\r\n");
            this.columns = new ArrayList();
            this.lastSectionIndex = -1;
            this.hasWatermark = false;
            this.quoteChar = '\"';
            this.useQuotes = true;
            this.delimiter = ',';
            this.output = new MemoryStream();
            this.lineBuffer = new MemoryStream();
            this.writeColumnNames = true;
            this.SetEngine(e);
        }

        /// <summary>
        /// Fallback width for a fixed-width column when columnWidths has no usable entry. For
        /// example, 6 gives 10, 15 gives 21, and any unlisted value such as 11 gives 8.
        /// </summary>
        public static int GetDefaultColumnWidth(int i) {
            switch (i) {
            case 6: return 10;
            case 7: return 11;
            case 8: return 6;
            case 9: return 11;
            case 10: return 9;
            case 15: return 21;
            default: return 8;
            }
        }

        /// <summary>
        /// Used by CloneRenderer. It copies base state from the given renderer and then resets this
        /// class's fields to the same defaults as the public constructor.
        /// </summary>
        private CsvExportRenderer(ReportRendererBase renderer)
            : base(renderer) {
            this.lineSeparator = System.Text.Encoding.Default.GetBytes("\r\n");
            this.columns = new ArrayList();
            this.lastSectionIndex = -1;
            this.hasWatermark = false;
            this.quoteChar = '\"';
            this.useQuotes = true;
            this.delimiter = ',';
            this.output = new MemoryStream();
            this.lineBuffer = new MemoryStream();
            this.writeColumnNames = true;
        }

        /// <summary>
        /// Loads one value into column. For a normal field it evaluates the manual format formula
        /// on the data-source value; a string result is used as-is, and any other non-null result
        /// is turned into text by ElementUtil.ResolveValue. In a cross-tab the element's label
        /// serves as both text and data. Access-denied errors propagate. Any other exception is
        /// logged, and its message becomes both the cell value and the engine's error message. The
        /// column is then stamped with currentRow.
        /// </summary>
        private void LoadFieldValue(FieldElement fe, cytanor.report.renderer.csv.CsvField column) {
            Field f;
            object o;
            string s;
            try {
                f = fe.getField();
                if (!(fe.InCrossTab)) {
                    object value = GetDataSource().GetFieldValue(false, f);
                    o = FormulaEvaluator.EvaluateValue(fe.getManualFormatFormula(), value, fe.getField());
                    if (o != null) {
                        if (o is string) {
                            s = (string)o;
                        } else {
                            s = ElementUtil.ResolveValue(fe, (ReportRendererBase)this, o);
                        }
                    } else {
                        s = null;
                    }
                } else {
                    o = s = fe.Label;
                }

            } catch (cytanor.permissions.AccessDeniedException) {
                throw;
            } catch (Exception e) {
                BaseUtils.printStackTrace(e);
                getEngine().setErrorMsg((string)(o = s = "" + e.Message));
            }
            column.SetValueWithData(s, o);
            column.SetRow(this.currentRow);
        }

        /// <summary>
        /// Refreshes a column at most once per row: if it is already stamped with currentRow, it
        /// returns at once. Only the first of the sorted field elements is read. A null or empty
        /// result is stored as "" text while keeping the original data.
        /// </summary>
        private void UpdateColumn(cytanor.report.renderer.csv.CsvField column) {
            int i = column.getRow();
            if (i == this.currentRow)
                return;
            List fels = column.GetSortedFields();
            String s2 = null;

            if (fels.size() > 0) {
                FieldElement fel = (FieldElement)fels.get(0);
                LoadFieldValue(fel, column);
                s2 = column.getValue();
            }

            if (s2 == null || s2.Length == 0) {
                column.SetRow(this.currentRow);
                column.SetValueWithData("", s2);
            }

            column.SetRow(this.currentRow);
        }

        /// <summary>
        /// With b true, writes the column name as a header cell, with every '.' replaced by '_'
        /// (for example "order.id" becomes "order_id"). With b false, writes the current value,
        /// except that a column not refreshed for this row is left blank when its first field's
        /// sort-key priority equals the section builder's highest section index. The value i is the
        /// fixed width, or -1.
        /// </summary>
        virtual internal void WriteCell(cytanor.report.renderer.csv.CsvField column, bool b, int i) {
            String s;
            if (b) {
                s = column.GetName();
                if (s == null) s = "";
                else this.lineHasContent = true;
                s = s.Replace('.', '_');
            } else {
                bool isStandardGroup = false;
                if (column.getRow() < this.currentRow) {
                    List fels = column.GetSortedFields();
                    if (fels.size() > 0) {
                        FieldElement fel = (FieldElement)fels.get(0);
                        object godata = fel.getCustomData();
                        if (godata is cytanor.report.renderer.csv.CsvSortKey) {
                            int _grouporder = ((cytanor.report.renderer.csv.CsvSortKey)godata).GetPriority();
                            int sectionorder = this.sectionBuilder.GetMaxSectionIndex();
                            if (_grouporder == sectionorder) {
                                isStandardGroup = true;
                            }
                        }
                    }
                }
                s = isStandardGroup ? "" : column.getValue();
            }
            this.WriteValue(this.lineBuffer, s, i);
        }

        /// <summary>
        /// Writes str through the encoding byte by byte. CR and LF become a space so that one value
        /// never breaks a line.
        /// </summary>
        private void WriteEscaped(MemoryStream ms, String str) {
            if (str == null) return;
            int i = str.Length;
            for (int j = 0; j < i; j++) {
                int k = str[j];
                if (k == 10 || k == 13) {
                    ms.write(32);
                    continue;
                }
                // The configured quote character is written twice when the value is quoted,
                // matching the surrounding quotes.
                if (this.useQuotes && this.columnWidths == null && k == this.quoteChar) ms.write(this.quoteChar);
                if (k >= '\ud800' && 
                    k <= '\udbff' && 
                    j + 1 < i) { 
                    j++; k = ((k & 1023) << 10 | str[j] & 1023) + 65536;
                }
                
                ms.write(this.encoding.get(k));
            }
        }

        /// <summary>
        /// Writes one cell. In fixed-width mode it pads or truncates to width i and writes no
        /// quotes or delimiter. In delimited mode it quotes non-empty values and always appends the
        /// delimiter, even after an empty value, so column positions are kept.
        /// TrimTrailingDelimiter later removes the last delimiter.
        /// </summary>
        private void WriteValue(MemoryStream ms, String str, int i) {
            if (this.columnWidths != null && i != -1) {
                str = PadOrTruncate(str, i);
            }
            if (str != null && str.Length != 0) {
                if (this.useQuotes && this.columnWidths == null) {
                    ms.write(this.quoteChar);
                }
                WriteEscaped(ms, str);
                if (this.useQuotes && this.columnWidths == null) {
                    ms.write(this.quoteChar);
                }
                this.lineHasContent = true;
            }
            if (this.columnWidths == null) {
                ms.write(this.delimiter);
            }
        }

        /// <summary>
        /// Fills gaps in l1 from l2: entries of l1 that are null or -1 take the l2 value at the
        /// same index, and l2 entries beyond the end of l1 are appended. For example, l1=[5,-1] and
        /// l2=[3,4,7] give l1=[5,4,7].
        /// </summary>
        private void MergeColumnWidths(List l1, List l2) {
            int i = Math.Min(l1.size(), l2.size());

            for (int j = 0; j < i; j++) {
                java.lang.Integer len = (java.lang.Integer)l2.get(j);
                if (l1.get(j) == null ||
                    ((java.lang.Integer)l1.get(j)).intValue() == -1) {
                    l1.set(j, len);
                }
            }
            for (int j = i; j < l2.size(); j++) {
                l1.add(l2.get(j));
            }
        }

        /// <summary>
        /// Emits the line for currentRow. When the data source has rows, it moves the data source
        /// to currentRow, refreshes the columns from spalte2 onward, writes every column, and then
        /// restores the position it read first. A line is always terminated, even when there are no
        /// rows or all values are empty.
        /// </summary>
        virtual internal void FlushRows(int spalte2)
        {
            this.lineBuffer.reset();
            ReportRowProcessor bkVar = this.GetDataSource();
            int rowCount = bkVar.getRowCount();
            // With zero rows the buffer stays empty, so only a line separator is written.
            if (rowCount != 0) {

                int j = bkVar.GetColumnCount();
                bkVar.SetCurrentRow(this.currentRow);

                rowActive = true;

                for (int spalte = spalte2; spalte < columns.size(); spalte++)
                {
                    cytanor.report.renderer.csv.CsvField column = (cytanor.report.renderer.csv.CsvField)columns.get(spalte);
                    UpdateColumn(column);
                }

                for (int spalte = 0; spalte < columns.size(); spalte++)
                {
                    cytanor.report.renderer.csv.CsvField column = (cytanor.report.renderer.csv.CsvField)columns.get(spalte);

                    int j2 = -1;
                    if (this.columnWidths != null) {
                        j2 = ((java.lang.Integer)columnWidths.get(spalte)).intValue();
                    }

                    this.WriteCell(column, false, j2);
                }

                bkVar.SetCurrentRow(j);
            }

            this.TrimTrailingDelimiter(lineBuffer);
            this.lineBuffer.writeTo(this.output);
            this.output.write(lineSeparator);

        }

        private int IndexOfSection(Section s) {
            return this.sections.indexOf(s);
        }

        /// <summary>
        /// Makes str exactly i chars long, treating null as "". For example, ("abc", 5) gives "abc
        /// " and ("abcdef", 4) gives "abcd".
        /// </summary>
        private String PadOrTruncate(String str, int i) {
            int j = str == null ? 0 : str.Length;
            if (i > j) {
                System.Text.StringBuilder sb;

                if (str != null)
                    sb = new System.Text.StringBuilder(str);
                else
                    sb = new System.Text.StringBuilder();

                for (int i1 = 0; i1 < i - j; i1++) {
                    sb.Append(' ');
                }
                return sb.ToString();
            } else if (i < j) {
                return str.Substring(0, i);
            } else
                return str;
        }

        /// <summary>
        /// Runs only while encoding is null. It tries the user property "encoding" (defaulting to
        /// the JVM file.encoding), then file.encoding, then Cp1252, logging each failure. It throws
        /// only if Cp1252 also fails.
        /// </summary>
        private void InitEncoding() {
            if (encoding != null)
                return;

            java.util.Properties properties = getEngine().getUserProperties();
            String s = java.lang.System.getProperty("file.encoding");

            String s2 = s;
            if (properties != null)
                s2 = properties.getProperty("encoding", s);
            try {
                encoding = new CharEncoding(s2);
            } catch (Exception) {
                BaseUtils.error("csv export: code page is not supported: " + s2);
                try {
                    encoding = new CharEncoding(s);
                } catch (Exception) {
                    BaseUtils.error("csv export: code page is not supported: " + s);
                    try {
                        encoding = new CharEncoding("Cp1252");
                    } catch (Exception) {
                        throw new java.lang.IllegalArgumentException(
                                "default code page Cp1252 id not supported");
                    }
                }
            }
            // For UTF-8 it writes the byte order mark EF BB BF. Output is still empty at this
            // point because OnInitialize calls this method before any line is written.
            String ss = this.encoding.getCodepage();
            if (string.Equals("UTF-8", ss, StringComparison.OrdinalIgnoreCase) || string.Equals("UTF8", ss, StringComparison.OrdinalIgnoreCase)) {
                this.output.write(239);
                this.output.write(187);
                this.output.write(191);
            }
            if (BaseUtils.isInfo())
                BaseUtils.info("csv export: code page = " + ss);
        }

        /// <summary>
        /// Builds the export sections from columns and groups. In fixed-width mode it passes a
        /// fresh defaultWidths list to the builder and then merges it into columnWidths, so entries
        /// left at -1 take those values.
        /// </summary>
        private void InitSections() {
            if (columnWidths != null)
                defaultWidths = new ArrayList();
            sectionBuilder = new cytanor.report.renderer.csv.CsvSectionBuilder(this, columns, GetGroups(), defaultWidths);
            sectionBuilder.GetExportSections();
            sections = sectionBuilder.GetSections();
            if (columnWidths != null)
                MergeColumnWidths(columnWidths, defaultWidths);
        }

        /// <summary>
        /// Sets both paper dimensions to Int32.MaxValue.
        /// </summary>
        private void ExpandPaper() {
            getReportProperties().setPaperWidth(Int32.MaxValue);
            getReportProperties().setPaperHeight(Int32.MaxValue);
        }

        /// <summary>
        /// Writes the header row with one name per column. In fixed-width mode the width comes from
        /// columnWidths, or otherwise from GetDefaultColumnWidth(11), which is 8.
        /// </summary>
        private void WriteColumnNames() {
            if (!this.writeColumnNames) return;

            for (int i = 0; i < columns.size(); i++) {
                cytanor.report.renderer.csv.CsvField column = (cytanor.report.renderer.csv.CsvField)columns.get(i);
                int j = -1;
                if (this.columnWidths != null) {
                    j = GetColumnWidth(i, 11);
                } 

                WriteCell(column, true, j);
            }
            FlushLine();
        }

        /// <summary>
        /// Moves the buffered line to output only if it is non-empty and has real content. The
        /// content flag is cleared in every case.
        /// </summary>
        private void FlushLine() {
            if (lineBuffer != null && lineBuffer.size() > 0 && lineHasContent) {
                TrimTrailingDelimiter(lineBuffer);
                lineBuffer.writeTo(output);
                lineBuffer.setLength(0);
                output.write(lineSeparator);
            }
            lineHasContent = false;
        }

        /// <summary>
        /// Column to resume refreshing from when a row is flushed: the current section's end index
        /// from the builder, capped at lastColumn + 1. For example, an end index of 5 with
        /// lastColumn 2 gives 3. It is 0 when no section has begun.
        /// </summary>
        private int GetStartColumn() {
            int i = this.currentSection == null ? 0 : this.sectionBuilder.GetSectionEndIndex(this.currentSection);
            return Math.Min(i, this.lastColumn + 1);
        }

        /// <summary>
        /// Removes a single trailing delimiter byte left by WriteValue, comparing the last byte
        /// with delimiter.
        /// </summary>
        private void TrimTrailingDelimiter(MemoryStream ms) {
            if (ms == null)
                return;
            if (ms.size() != 0) {
                byte[] buffer = ms.getBuffer();
                int j = ms.size() - 1;
                if ((sbyte)buffer[j] == this.delimiter)
                    ms.setLength(j);
            }
        }

        private void SetQuoteChar(char ch) {
            this.quoteChar = ch;
        }

        private void SetDelimiter(char ch) {
            this.delimiter = ch;
        }

        /// <summary>
        /// Width for column i1: its columnWidths entry if the entry exists and is not -1, otherwise
        /// GetDefaultColumnWidth(i2).
        /// </summary>
        private int GetColumnWidth(int i1, int i2) {
            if (i1 < this.columnWidths.size()) {
                int defaultval = ((java.lang.Integer)columnWidths.get(i1)).intValue();
                if (defaultval != -1)
                    return defaultval;
            }

            return GetDefaultColumnWidth(i2);
        }

        /// <summary>
        /// Sections not found in sections deactivate row collection. If the data source has moved
        /// past currentRow, a new record has begun. A non-empty previous row is flushed when this
        /// section's index does not come after the last one, meaning the section sequence has
        /// started over. Then currentRow advances and the line buffer is cleared.
        /// </summary>
        protected internal override void BeginSection(cytanor.report.renderer.@base.SectionRenderer renderer, int i) {
            base.BeginSection(renderer, i);

            Section s = renderer.GetSection();
            int j = IndexOfSection(s);

            if (j == -1) {
                this.rowActive = false;
                return;
            }
            int k = GetDataSource().GetColumnCount();
            int spalte = GetStartColumn();
            if (k > this.currentRow) {
                if (this.currentRow != 0 && j <= this.lastSectionIndex) {
                    FlushRows(spalte);
                }
                this.currentRow = k;
                lineBuffer.reset();
            }

            this.rowActive = true;
            this.lastSectionIndex = j;
            this.currentSection = s;
            this.lastColumn = 0;
        }

        protected internal override void ArrangeSection(cytanor.report.renderer.@base.SectionRenderer renderer, int i1, int i2) {
        }

        protected internal override void FinishSection(cytanor.report.renderer.@base.SectionRenderer renderer, int i) {
        }

        /// <summary>
        /// Setup order matters. The encoding (and any byte order mark) comes first, then user
        /// properties, then the sections with their merged widths, and then the watermark and
        /// header lines. Subreports skip the encoding and section setup.
        /// </summary>
        protected internal override void OnInitialize() {

            SetSuppressOutput(true);
            SetPageLimit(1);
            ExpandPaper();
            if (subreportId == 0)
                InitEncoding();
            try {
                java.util.Properties properties = getEngine().getUserProperties();
                if (properties != null) {
                    // An empty "delimiter" property selects a space, and an empty "quotechar"
                    // property turns quoting off.
                    String s = getEngine().getUserProperties().getProperty("delimiter");
                    if (s != null)
                        if (s.Length != 0)
                            SetDelimiter(s[0]);
                        else
                            SetDelimiter(' ');
                    String s2 = getEngine().getUserProperties().getProperty(
                            "quotechar");
                    if (s2 != null)
                        if (s2.Length != 0)
                            SetQuoteChar(s2[0]);
                        else
                            this.useQuotes = false;
                    String s3 = getEngine().getUserProperties().getProperty(
                            "line.separator", "\r\n");
                    this.lineSeparator = System.Text.Encoding.Default.GetBytes(s3);
                    String s4 = getEngine().getUserProperties().getProperty(
                            "columnnames");
                    if ("false".Equals(s4))
                        this.writeColumnNames = false;
                    String s5 = getEngine().getUserProperties().getProperty(
                            "colswidth");
                    // Parses "colswidth" as a comma list with trailing empty items dropped. For
                    // example, "10,,5," gives [10,-1,5]. Empty, negative or unparsable items are
                    // stored as -1. Any exception in this block is logged, and the properties not
                    // yet read keep their defaults.
                    if (s5 != null) {
                        String[] parts = s5.Split(',');
                        int i = parts.Length;
                        while (i > 0 && s5.Length != 0 && parts[i - 1].Length == 0)
                            i--;
                        this.columnWidths = new ArrayList(i);
                        for (int j = 0; j < i; j++) {
                            String s6 = parts[j].Trim();
                            if (s6.Length != 0) {
                                try {
                                    int k = java.lang.Integer.parseInt(s6);
                                    if (k < 0) {
                                        if (BaseUtils.isError())
                                            BaseUtils
                                                    .error("data export: default width can not be negative: "
                                                            + k);
                                        k = -1;
                                    }
                                    this.columnWidths.add(java.lang.Integer.valueOf(k));
                                } catch (java.lang.NumberFormatException numberformatexception) {
                                    if (BaseUtils.isError())
                                        BaseUtils
                                                .error("csv export: default width can not be determined: "
                                                        + numberformatexception
                                                                .getMessage());
                                    this.columnWidths.add(java.lang.Integer.valueOf(-1));
                                    
                                }
                            } else {
                                this.columnWidths.add(java.lang.Integer.valueOf(-1));
                            }
                        }
                    }
                } else {
                    BaseUtils
                        .warning("data export: user properties has not been set");
                }
            } catch (Exception e) {
                BaseUtils
                        .warning("data export properties could not set");
                BaseUtils.printStackTrace(e);
            }

            if (columnWidths != null) {
                int[] as1 = new int[columnWidths.size()];
                for (int k = 0; k < columnWidths.size(); k++)
                    as1[k] = ((java.lang.Integer)this.columnWidths.get(k)).intValue();

                CsvExport.ValidateColumnWidths(as1);
            }
            if (subreportId == 0)
                InitSections();
            // hasWatermark is set by WriteState. When it is set, the watermark text is written as
            // its own line before the header.
            if (hasWatermark) {
                int i2 = -1;
                WriteValue(lineBuffer, cytanor.report.config.LicenseKeyInfo.getCurrent().getWaterMark(), i2);
                FlushLine();
            }

            if (this.writeColumnNames)
                WriteColumnNames();
        }

        protected internal override void CreateElementWriter() {
        }

        protected internal override bool IsContinuousMode() {
            return true;
        }

        public override bool hasGroupTree() {
            return false;
        }

        internal override bool CanRender(AbstractValueElement ave) {
            return true;
        }

        //The data ok not to be saved.
        protected internal override void RenderToStream(MemoryStream ms) {
        }

        protected internal override int ComputeHeight(cytanor.report.renderer.@base.CrossTabRenderer renderer, int i) {
            return 0;
        }

        /// <summary>
        /// Refreshes the column that the field's CsvSortKey points to (GetFirstValue is the index
        /// into columns) and records it as lastColumn. Fields are ignored in subreports, outside
        /// active sections, when the key is flagged, or when the column already holds this row. It
        /// always returns 0.
        /// </summary>
        protected internal override int WriteField(FieldElement fe, int i)
        {
            if (subreportId > 0)
            {
                return 0;
            }
            if (!rowActive) {
                return 0;
            }
            cytanor.report.renderer.csv.CsvSortKey sortKey = (cytanor.report.renderer.csv.CsvSortKey)fe.getCustomData();
            if (sortKey.IsFlagged()) {
                return 0;
            }
            int i2 = sortKey.GetFirstValue();
            cytanor.report.renderer.csv.CsvField column = (cytanor.report.renderer.csv.CsvField)this.columns.get(i2);
            int j2 = column.getRow();
            if (j2 == this.currentRow) {
                return 0;
            }
            UpdateColumn(column);
            this.lastColumn = i2;
            return 0;
        }

        protected internal override ReportRendererBase CloneRenderer() {
            return new CsvExportRenderer(this);
        }

        /// <summary>
        /// Only subreports act here, writing their page stream into a local MemoryStream.
        /// </summary>
        protected internal override void SetPrinting(bool b) {
            if (subreportId == 0) return;

            MemoryStream ms = new MemoryStream();

            WritePageStream(ms, GetColumnIndex());
        }

        /// <summary>
        /// Main report only. It flushes the last pending row, writes a lone line separator if
        /// nothing at all was produced, and passes output to WritePageStream. Output is then set to
        /// null, so no more lines can be written afterwards.
        /// </summary>
        protected internal override void WriteOutputFile() {
            if (subreportId != 0) {
                return;
            }

            int spalte = GetStartColumn();

            FlushRows(spalte);

            if (output.size() == 0) {
                output.write(lineSeparator);
            }

            WritePageStream(output, 0);
            output = null;
        }

        protected internal override void RenderSubreport(ReportRendererBase renderer, Subreport s, int i, bool b, byte[] barr) {
        }

        protected internal override int ArrangeContent(cytanor.report.renderer.@base.PictureElementState state, int i) {
            return 0;
        }

        protected internal override void DrawLineElement(
            int i1, 
            int i2, 
            int i3, 
            int i4, 
            AbstractLineElement ale, 
            bool b) {
        }

        protected internal override int WriteLabel(Text t, int i) {
            return 0;
        }

        protected internal override void DrawLine(
            int i1, 
            int i2, 
            int i3, 
            int i4, 
            Line l, 
            bool b) {
        }

        protected internal override int MeasureElement(cytanor.report.renderer.@base.PictureElementState state, int i) {
            return 0;
        }

        protected internal override int MeasureChart(Chart2 c) {
            return 0;
        }

        protected internal override cytanor.report.renderer.@base.LineRenderState CreatePageStyle() {
            return new SavedState();
        }

        /// <summary>
        /// Records the current auxStream length so that ApplyGroupState can cut the stream back to
        /// it.
        /// </summary>
        protected internal override void ApplyRenderState(cytanor.report.renderer.@base.LineRenderState state) {
            SavedState saved = (SavedState)state;
            saved.count = auxStream.size();
        }

        /// <summary>
        /// Truncates auxStream back to the recorded length. It throws if the stream has become
        /// shorter than that length, since the lost bytes cannot be restored.
        /// </summary>
        protected internal override void ApplyGroupState(cytanor.report.renderer.@base.LineRenderState state) {
            SavedState saved = (SavedState)state;
            if (saved.count > auxStream.size())
                throw new java.lang.RuntimeException(
                        "restore impossible, data lost");
            auxStream.setLength(saved.count);
        }

        protected internal override bool CanRestore() {
            return false;
        }

        protected internal override void WriteState(MemoryStream ms) {
            hasWatermark = true;
        }

        protected internal override void ArrangeLayout(cytanor.report.layout.LayoutElement layout, int i1, int i2, int i3) {
        }

        protected internal override bool CanMergeRows() {
            return false;
        }

        [Serializable]
        internal class SavedState : cytanor.report.renderer.@base.LineRenderState {
            internal int count;

            internal SavedState() {
            }
        }
    }
}
