/*
 * Holds the construction, query and lookup members of the report renderer. The child constructor
 * takes its formula context from a parent renderer, links back to that parent, and creates its own
 * row processor, engine, streams and pending-item list. Most queries return cached state such as
 * the paging flag, page limit, current page or end-of-data flag. ReplaceCharts walks the pending
 * items and then recurses into sub-renderers. FindSummaryField matches a summary by operation,
 * field names and group against the summaryFields array. GetPageOfText formats localized paging
 * text, and GetResourceBundle caches chart resources per locale.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.awt;
using java.util;

namespace cytanor.report
{
    public abstract partial class ReportRendererBase : ReportBase, IRowSourceHolder, layout.ILayoutRenderer, ITextLayoutProvider, java.lang.Runnable
    {
        [LineNumberTable(new byte[] {
                154, 87, 66, 106, 104, 117, 104, 104, 110, 109, 
                106, 105})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private cytanor.report.renderer.@base.AreaBand CreatePageLimitLayout()
        {
            // Builds a standalone notice band: one area with one section, and a single text box
            // that spans the full section width and is 2000 units tall.
            Area area = new Area(25, this);
            Section section = area.addSection();
            Text text = section.addText(0, 0, section.getWidth(), 2000);
            Paragraph paragraph = text.addParagraph();
            paragraph.setHorAlign(2);
            // The notice text is fixed and not localized, unlike the paging text built through
            // Msg.getMsg further down.
            TextPart textPart = paragraph.addTextPart("Page limit exceeded.");
            textPart.setFontColor(11316479);
            textPart.setFontSize(30);
            textPart.setFontStyle(1);
            // The band is owned by the page layout's owner, so pageLayout must already be set
            // before this method is called.
            return new cytanor.report.renderer.@base.AreaBand(this.pageLayout.GetOwner(), area);
        }
        
        [LineNumberTable(5392)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GetEngineId()
        {
            // The id comes from the engine that the child constructor creates through SetEngine,
            // not from a field of this class.
            return this.getEngine().ExportFormat;
        }
        
        [LineNumberTable(5597)]
        internal virtual bool HasDocumentOutput()
        {
            // Output counts as present only when documentOutput has been assigned; the method
            // makes no other check.
            return this.documentOutput != null;
        }
        
        [LineNumberTable(5613)]
        internal virtual bool HasPageNumbering()
        {
            // GetPageOfText refuses to format unless this flag is set.
            return this.isPagingEnabled;
        }
        
        /// <summary>
        /// The page count set by SetPageLimit: 1 on one endless page, else the pending item's page count while
        /// its element is written (FormulaEvalException.write).
        /// </summary>
        [LineNumberTable(5621)]
        internal virtual int GetTotalPages()
        {
            return this.pageLimit;
        }
        
        [LineNumberTable(5654)]
        [Signature("()Ljava/util/ArrayList<Lcom/solrivik/report/FormulaEvalException;>;")]
        protected internal virtual java.util.ArrayList GetPendingItems()
        {
            // The returned list is the field list itself, not a copy, so a caller that changes it
            // changes the renderer's state.
            return this.fieldList;
        }
        
        [LineNumberTable(new byte[] {
                154, 1, 130, 113, 55, 167, 105, 113, 55, 199})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual void ReplaceCharts()
        {
            // Converts this renderer's charts first and then each sub-report's, depth first. Every
            // entry in pendingItems must be a ChartElement, or the cast fails.
            int num = 0;
            while (num < this.pendingItems.size())
            {
                // The size is read again on each pass, so the loop follows the list if
                // replaceChart changes it.
                cytanor.report.chart.ChartConverter.replaceChart((ChartElement) this.pendingItems.get(num));
                num++;
            }
            // subReports may be null when a renderer has no sub-reports; the null check skips the
            // recursion in that case.
            if (this.subReports != null)
            {
                num = 0;
                while (num < this.subReports.size())
                {
                    ((ReportRendererBase) this.subReports.get(num)).ReplaceCharts();
                    num++;
                }
            }
        }
        
        [ThrowsAttribute(new string[] {
                "cytanor.report.ReportException"})]
        [LineNumberTable(new byte[] {
                155, 170, 130, 159, 42, 174, 116, 159, 12, 98, 
                227, 70, 131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool ShouldRenderElement(Element e)
        {
            // Decides per element type whether to render. A Text element renders only if all of
            // its fields evaluate. A field element of type 36 returns true only when its current
            // value is null or an empty string. A few listed types always return false, and every
            // other type returns true.
            int type = e.getType();
            switch (type)
            {
                case 35:
                    return this.AllFieldsEvaluate((Text) e);
                
                case 36:
                    try
                    {
                        // Passes false to GetFieldValue and reads the element's field from the
                        // current row through dataCursor.
                        object obj = this.dataCursor.GetFieldValue(false, e.getField());
                        return obj == null || "".Equals(obj);
                    }
                    catch (FormulaEvalException)
                    {
                        // A formula error while reading the field yields false instead of passing
                        // the exception on to the caller.
                        return false;
                    }
                
                case 39:
                case 42:
                case 49:
                case 68:
                    return false;
                
                default:
                    return true;
            }
        }
        
        [LineNumberTable(new byte[]
                {
                    154, 
                    186, 
                    98, 
                    104
                })]
        protected internal void SetCurrentElement(Element e)
        {
            // Only records the element; nothing is rendered or checked here.
            this.currentElement = e;
        }
        
        [LineNumberTable(5084)]
        protected internal virtual Graphics2D CreateGraphics()
        {
            // The base version returns no graphics context, so callers must handle null.
            return null;
        }
        
        [LineNumberTable(new byte[] {
                157, 157, 162, 102, 185, 131, 163})]
        private int MapAlignment(int i1, int i2)
        {
            // Remaps i1 only when i2 is 11: 0 and 1 both become 3, and 3 becomes 1. Every other
            // pair is returned unchanged. For example, MapAlignment(0, 11) gives 3,
            // MapAlignment(3, 11) gives 1, and MapAlignment(0, 5) gives 0.
            if (i2 == 11)
            {
                switch (i1)
                {
                    case 0:
                    case 1:
                        return 3;
                    
                    case 3:
                        return 1;
                }
            }
            return i1;
        }
        
        [LineNumberTable(new byte[] {
                159, 51, 66, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal ReportRendererBase()
          : this((cytanor.report.formula.FormulaScopes)null)
        {
        }
        
        [LineNumberTable(new byte[]
                {
                    159, 
                    46, 
                    98, 
                    240, 
                    158, 
                    242, 
                    136, 
                    232, 
                    94, 
                    232, 
                    104, 
                    232, 
                    83, 
                    200, 
                    140, 
                    236, 
                    86, 
                    236, 
                    93, 
                    236, 
                    83, 
                    200, 
                    232, 
                    114, 
                    237, 
                    74, 
                    236, 
                    104, 
                    104, 
                    104, 
                    109, 
                    108
                })]
        [Signature("(TT;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal ReportRendererBase(ReportRendererBase ct)
          : 
            base(ct, ct.formulaContext)
        {
            // ct must not be null, because the base call reads ct.formulaContext. The new renderer
            // starts ready, not busy, with no pending layout, current page index -1 and base index
            // 1.
            this.isReady = true;
            this.isBusy = false;
            this.isLayoutPending = false;
            this.currentPageIndex = (-1);
            this.isEnabled = true;
            // Each renderer gets its own content and auxiliary memory streams, so output is not
            // shared with the parent.
            this.contentStream = new cytanor.shared.utils.MemoryStream();
            this.auxStream = new cytanor.shared.utils.MemoryStream();
            this.outputName = "";
            this.random = new java.util.Random();
            this.currentElement = null;
            this.bufferStream = null;
            // The row processor and the engine both receive this renderer, so they must be created
            // after the fields above are set.
            this.dataCursor = new ReportRowProcessor(this);
            this.layoutState = new cytanor.report.renderer.@base.EngineTimer();
            this.baseIndex = 1;
            // Keeps the parent so that the child can reach the renderer that created it.
            this.parentRenderer = ct;
            this.SetEngine(new Engine(this));
            this.pendingItems = new java.util.ArrayList();
        }
        
        [LineNumberTable(new byte[] {
                159, 42, 130, 109})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void shutdown()
        {
            // Static: it shuts down the shared default thread pool for the whole process, not only
            // for this renderer.
            cytanor.thread.ThreadPool.DEFAULT.shutdown();
        }
        
        [LineNumberTable(413)]
        public virtual bool IsProcessing()
        {
            return this.isProcessing;
        }
        
        [ThrowsAttribute(new string[] {
                "cytanor.report.ReportException"})]
        [LineNumberTable(435)]
        protected internal virtual object GetElementValue(Element e, FormulaEvalException ct)
        {
            // The base version supplies no value for any element.
            return null;
        }
        
        [LineNumberTable(575)]
        public virtual int GetCurrentPage()
        {
            return this.currentPage;
        }
        
        [LineNumberTable(new byte[] {
                158, 230, 66, 99, 119, 112, 3, 231, 69, 109, 
                131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool HasNoFieldsFrom(int i)
        {
            // Returns true only when no group after index i has a field and there are no sort
            // fields. For example, with three groups and i = 0, groups 1 and 2 are checked. If
            // either has a field, the result is false.
            bool flag = true;
            int num = i + 1;
            // If GetGroups() returns null the loop is skipped. The loop does not stop at the first
            // match; it only clears the flag.
            while (this.GetGroups() != null && num < this.GetGroups().Length)
            {
                if (this.GetGroups()[num].getField() != null)
                {
                    flag = false;
                }
                num++;
            }
            // Any sort field makes the result false, even when no later group has a field.
            if (flag && this.sortFields.Length > 0)
            {
                flag = false;
            }
            return flag;
        }
        
        [LineNumberTable(689)]
        public virtual bool isAfterLast()
        {
            return this.isAtEnd;
        }
        
        [LineNumberTable(new byte[]
                {
                    158, 
                    224, 
                    162, 
                    151, 
                    124, 
                    191, 
                    0, 
                    3, 
                    98, 
                    184
                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal virtual java.util.ResourceBundle GetResourceBundle()
        {
            try
            {
                // The bundle is cached and reloaded only when none is cached yet or when the
                // current locale has changed since the last load.
                if (this.resourceBundle == null || this.currentLocale != this.bundleLocale)
                {
                    // The bundle is loaded with the class loader returned by GetCallerId().
                    this.resourceBundle = java.util.ResourceBundle.getBundle("cytanor.report.chart.LanguageResources", this.currentLocale, GetCallerId());
                    this.bundleLocale = this.currentLocale;
                }
            }
            catch (MissingResourceException ex)
            {
                // The exception is rethrown with a fixed message. It keeps the class name and
                // passes a null key.
                MissingResourceException missingResourceException = ex;
                string text = "Chart localization resources is missing.";
                string className = missingResourceException.getClassName();
                throw new MissingResourceException(text, className, null);
            }
            return this.resourceBundle;
        }
        
        [LineNumberTable(new byte[]
                {
                    158,
                    214,
                    130,
                    105,
                    173,
                    109,
                    115
                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetPageOfText()
        {
            // Paging text is available only while page numbering is enabled; otherwise a
            // FormulaEvalException is thrown.
            if (!this.HasPageNumbering())
            {
                throw new FormulaEvalException(this);
            }
            // The number format follows the current locale. setZeroDigit then adjusts its digits
            // for the numeral language, so both numbers are written in the same digits.
            java.text.NumberFormat numberInstance = java.text.NumberFormat.getNumberInstance(this.currentLocale);
            cytanor.report.util.FormatFactory.setZeroDigit(numberInstance, this.currentLocale, this.getNumeralLanguage());
            return cytanor.report.i18n.Msg.getMsg(this.currentLocale, "PageOf", new object[]
            {
                numberInstance.format((this.printWidth - this.printHeight)),
                numberInstance.format(this.GetTotalPages())
            });
        }
        
        [ThrowsAttribute(new string[] {
                "cytanor.report.ReportException"})]
        [LineNumberTable(new byte[]
                {
                    158,
                    166,
                    97,
                    67,
                    104,
                    102,
                    138,
                    107,
                    118,
                    173,
                    99,
                    99,
                    101,
                    105,
                    102,
                    139,
                    109,
                    120,
                    206,
                    100,
                    
                    101,
                    106,
                    103,
                    171,
                    125,
                    108,
                    107,
                    134,
                    108,
                    134,
                    106,
                    106,
                    101,
                    166,
                    125,
                    134,
                    127,
                    7,
                    134,
                    106,
                    101,
                    104,
                    164,
                    106,
                    105,
                    132,
                    105,
                    131,
                    108,
                    163,
                    124,
                    228,
                    26,
                    236,
                    106
                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Field FindSummaryField(bool b, int i1, string str1, string str2, string str3, int i2, int i3)
        {
            // The flag is passed on to every FindField call. str1, str2 and str3 each carry a
            // one-character prefix unless GetFieldKind reports kind 14. For kind 14 the name is
            // used as it is.
            int num = b ? 1 : 0;
            int num2 = GetFieldKind(str1);
            if (num2 != 14)
            {
                str1 = str1.Substring(1);
            }
            Field nativeField = this.FindField(num != 0, num2, str1);
            // A prompt field of kind 16 that allows only one value is returned directly, and no
            // summary is searched. The same rule holds for str2 below.
            if (((num2 == 16 && nativeField != null) && !((cytanor.report.PromptField) nativeField).allowMultipleValues))
            {
                return this.FindField(num != 0, num2, str1);
            }
            int num3 = 0;
            if (str2 != null)
            {
                num3 = GetFieldKind(str2);
                if (num3 != 14)
                {
                    str2 = str2.Substring(1);
                }
                Field field = this.FindField(num != 0, num3, str2);
                if (((num3 == 16 && field != null) && !((cytanor.report.PromptField) field).allowMultipleValues))
                {
                    return this.FindField(num != 0, num3, str2);
                }
            }
            // num4 stays 0 when no group field name is given.
            int num4 = 0;
            if (str3 != null)
            {
                num4 = GetFieldKind(str3);
                if (num4 != 14)
                {
                    str3 = str3.Substring(1);
                }
            }
            if (this.summaryFields != null)
            {
                cytanor.report.SummaryField[] array = this.summaryFields;
                for (int i = 0; i < array.Length; i++)
                {
                    cytanor.report.SummaryField summaryField = array[i];
                    // A summary is a candidate only if both its operation code equals i1 and its
                    // nth value equals i3. Candidates are checked in array order, and the first
                    // full match wins.
                    if (i1 == summaryField.SummaryOperationCode && summaryField.getSummaryNth() == i3)
                    {
                        Field field2 = summaryField.getField();
                        Field field3 = summaryField.getField2nd();
                        if (field2 != null)
                        {
                            // Field names are compared without regard to case, but the field kind
                            // must match exactly.
                            if (string.Equals(str1, field2.name, StringComparison.OrdinalIgnoreCase))
                            {
                                if (field2.type == num2)
                                {
                                    // The second field is checked only when both the summary and
                                    // the caller supply one. If either side lacks it, this check
                                    // is skipped.
                                    if (field3 != null && str2 != null && (!string.Equals(str2, field3.name, StringComparison.OrdinalIgnoreCase) || field3.type != num3))
                                    {
                                        continue;
                                    }
                                    
                                    Group group = summaryField.getGroup();
                                    // A summary without a group matches only when the caller gave
                                    // no group field name.
                                    if (group == null)
                                    {
                                        if (str3 == null)
                                        {
                                            return summaryField;
                                        }
                                    }
                                    else
                                    {
                                        Field field4 = group.getField();
                                        // A grouped summary matches when neither side names a
                                        // group field. It also matches when both do, the names and
                                        // kinds agree, and the section value equals i2.
                                        if (str3 == null && field4 == null)
                                        {
                                            return summaryField;
                                        }
                                        if (str3 != null && field4 != null && group.getSectionWillBePrinted() == i2 && string.Equals(str3, field4.name, StringComparison.OrdinalIgnoreCase) && field4.type == num4)
                                        {
                                            return summaryField;
                                        }
                                    }

                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    }
                    
                }
            }
            // Returns null when summaryFields is null or when no entry matches.
            return null;
        }
    }
}
