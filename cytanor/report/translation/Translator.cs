/*
 * Walks a report engine and its nested content (area sections, text, subreports, charts,
 * cross-tabs, form fields, prompt fields and the formula context) and passes each translatable
 * piece to an ElementVisitor. translate runs this walk with a TranslationHandler built from a
 * resource bundle. listLabels runs the same walk with a LabelCollector that gathers the strings
 * into a sorted set. Subreports are entered recursively through VisitEngine, so one walk covers
 * the whole report tree. Every walk starts from the engine given to the constructor.
 */
using cytanor.report.chart;
using cytanor.report.chart.axis;
using cytanor.report.chart.dataset;
using cytanor.report.chart.plot;
using cytanor.report.i18n;

namespace cytanor.report.translation;

/// <summary>
/// The translator replaces all text in a report based on a resourceBundle
/// </summary>
public class Translator {
    /// <summary>
    /// Root report that both translate and listLabels walk from; it is set once in the constructor.
    /// </summary>
    private readonly Engine engine;

    public Translator(Engine engine) => this.engine = engine;

    /// <summary>
    /// set the language to use for translation
    /// </summary>
    /// <param name="languageResource"> a resourcebundle for the language or <code>null</code> to disable translation </param>
    /// <param name="useParagraph"> <code>true</code> to translate whole paragraphs instead of single text parts </param>
    virtual public void translate(java.util.ResourceBundle? languageResource, bool useParagraph) {
        // A null bundle makes translation a no-op, so the report is left unchanged.
        if (null == languageResource) {
            return;//no translation
        }
        // A new handler is built for each call, so the bundle and paragraph mode apply only to
        // this walk.
        TranslationHandler handler = new TranslationHandler(languageResource, useParagraph);
        VisitEngine(handler, engine);
    }
    /// <summary>
    /// Visits section elements first, then report-level info, then used prompt fields, then the
    /// formula context. Subreports found among the elements re-enter this method, so the visitor
    /// sees a subreport's content before the parent's own report-level data.
    /// </summary>
    private void VisitEngine(ElementVisitor visitor, Engine report) {
        try {
            // A report with a parent probes two area indices beyond getAreaCount; any index that
            // yields a null area is skipped below.
            int num = report.getParent() != null ? report.getAreaCount() + 2 : report.getAreaCount();
            for (int i = 0; i < num; i++) {
                Area area = report.getArea(i);
                if (area != null) {
                    for (int j = 0; j < area.getSectionCount(); j++) {
                        Section section = area.getSection(j);
                        Element[] elements = section.getElements();
                        VisitElements(visitor, elements);
                    }
                }
            }
            // Report-level data is visited only after every area has been walked.
            visitor.ProcessReport(report);
            Fields fields = report.getFields();
            for (int k = 0; k < fields.getPromptFieldsCount(); k++) {
                PromptField promptField = fields.getPromptField(k);
                // Prompt fields that are subreport links, or that are not used, are never handed
                // to the visitor.
                if (!promptField.isSubreportLink()) {
                    if (promptField.isUsed()) {
                        visitor.VisitPromptField(promptField);
                    }
                }
            }
            visitor.VisitFormula(ReportRuntimeSupport.GetFormulaContext(report));
        } catch (java.lang.StackOverflowError ex) {
            throw ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.flv, new object[]
				{
					visitor
				});
        }
    }
    /// <summary>
    /// Each paragraph is normalized before the visitor sees it. The visitor gets the paragraph as a
    /// whole and then each of its parts, so it can choose paragraph-level or part-level handling.
    /// </summary>
    private void VisitText(ElementVisitor visitor, Text text) {
        for (int i = 0; i < text.getParagraphCount(); i++) {
            Paragraph paragraph = text.getParagraph(i);
            paragraph.normalize(false);
            visitor.VisitParagraph(paragraph);
            for (int j = 0; j < paragraph.getPartCount(); j++) {
                Element part = paragraph.getPart(j);
                // Only parts with type code 59 are passed on, as TextPart; other parts of the
                // paragraph are ignored.
                if (part.getType() == 59) {
                    visitor.VisitTextPart((TextPart)part);
                }
            }
        }
    }
    /// <summary>
    /// Dispatches on the element type code; codes not listed below are skipped silently.
    /// </summary>
    private void VisitElements(ElementVisitor visitor, Element[] earr) {
        for (int i = 0; i < earr.Length; i++) {
            Element element = earr[i];
            switch (element.getType()) {
            case 35:
                VisitText(visitor, element as Text);
                break;
            case 39:
                // Recursion into the subreport's engine, which is why the StackOverflowError
                // handling in VisitEngine exists.
                VisitEngine(visitor, ((Subreport)element).getEngine());
                break;
            case 42: {
                // Elements with code 42 that are not Chart2 instances contribute nothing.
                if (element is not Chart2) {
                    break;
                }
                Chart2 chart = (Chart2)element;
                ChartTitle headerTitle = chart.getHeaderTitle();
                visitor.VisitChartTitle(headerTitle);
                ChartTitle subtitle = chart.getSubtitle();
                visitor.VisitChartTitle(subtitle);
                ChartTitle footnote = chart.getFootnote();
                visitor.VisitChartTitle(footnote);
                java.util.List summaryFields;
                // Axis titles come from the single plot, or from every subplot when the plot is a
                // CombinedPlot. Other plot kinds add no axis titles.
                if (chart.getPlot() is AbstractPlot) {
                    java.util.List list = ChartAxisUtil.GetAxes((AbstractPlot)chart.getPlot());
                    for (int j = 0; j < list.size(); j++) {
                        BaseAxis baseAxis = (BaseAxis)list.get(j);
                        visitor.VisitChartTitle(baseAxis.getTitle());
                    }
                } else if (chart.getPlot() is CombinedPlot) {
                    CombinedPlot combinedPlot = (CombinedPlot)chart.getPlot();
                    for (int k = 0; k < combinedPlot.size(); k++) {
                        java.util.List list2 = ChartAxisUtil.GetAxes(combinedPlot.getPlot(k));
                        for (int l = 0; l < list2.size(); l++) {
                            BaseAxis baseAxis2 = (BaseAxis)list2.get(l);
                            visitor.VisitChartTitle(baseAxis2.getTitle());
                        }
                    }
                }
                // For a CombinedPlot, the data fields of all subplots are merged into one list so
                // they are checked together below.
                if (chart.getPlot() is CombinedPlot) {
                    CombinedPlot combinedPlot2 = (CombinedPlot)chart.getPlot();
                    java.util.List list3 = new java.util.ArrayList();
                    for (int m = 0; m < combinedPlot2.size(); m++) {
                        list3.addAll(combinedPlot2.getPlot(m).getDataset().getDataFields());
                    }
                    summaryFields = list3;
                } else {
                    BaseDataset dataset = chart.getPlot().getDataset();
                    summaryFields = dataset.getDataFields();
                }
                java.util.Iterator iterator = summaryFields.iterator();
                while (iterator.hasNext()) {
                    SummaryField summaryField = (SummaryField)iterator.next();
                    if (summaryField != null) {
                        string generateLocalizedSummaryFieldName = DChartUtilities.generateLocalizedSummaryFieldName(chart, summaryField.getField(), summaryField.getSummaryOperation(), summaryField.getSummaryNth(), 0, summaryField.getShowPercentVal());
                        // A field is visited only when its stored name differs from the name
                        // generated for it. A field still carrying the generated name is skipped.
                        if (!(summaryField.getName() == generateLocalizedSummaryFieldName)) {
                            visitor.VisitSummaryField(summaryField);
                        }
                    }
                }
            }
            break;
            // Cross-tab row and column headers without text are skipped. The description section
            // is walked like an ordinary section, so any element kind can appear there.
            case 49: {
                CrossTab crosstab = (CrossTab)element;
                CrossTabHeaderList rowHeaders = crosstab.getRows();
                for (int r = 0; r < rowHeaders.size(); r++) {
                    Text text = rowHeaders.get(r).getText();
                    if (text != null) {
                        VisitText(visitor, text);
                    }
                }
                CrossTabHeaderList columnHeaders = crosstab.getColumns();
                for (int j = 0; j < columnHeaders.size(); j++) {
                    Text text2 = columnHeaders.get(j).getText();
                    if (text2 != null) {
                        VisitText(visitor, text2);
                    }
                }
                Element[] descriptionElements = crosstab.getDescriptionSection().getElements();
                VisitElements(visitor, descriptionElements);
            }
            break;
            // Form field item labels go to the visitor as one list rather than one string at a
            // time.
            case 71: {
                FormFieldElement formFieldElement = (FormFieldElement)element;
                java.util.List itemLabels = formFieldElement.getItemLabels();
                if (itemLabels != null) {
                    visitor.CollectStrings(itemLabels);
                }
            }
            break;
            }
        }
    }

    /// <summary>
    /// lists all translatable text of the report
    /// </summary>
    /// <param name="useParagraph"> <code>true</code> to list whole paragraphs instead of single text parts </param>
    /// <returns> the set with all translatable text </returns>
    public virtual java.util.Set listLabels(bool useParagraph) {
        // A fresh collector per call, so repeated listings do not accumulate labels from earlier
        // calls.
        LabelCollector collector = new LabelCollector(useParagraph);
        VisitEngine(collector, engine);
        return collector.GetLabels();
    }
}

///  An instance of the ListHandler is used to list all translatable text in a report
internal class LabelCollector : ElementVisitor {
    /// <summary>
    /// A TreeSet keeps the labels sorted and drops duplicates; a string used in many places is
    /// listed once.
    /// </summary>
    private readonly java.util.TreeSet labels;
    private readonly bool useParagraph;

    internal LabelCollector(bool useParagraph) {
        labels = new java.util.TreeSet();
        this.useParagraph = useParagraph;
    }

    /// <returns> the list with all translatable text </returns>
    virtual internal java.util.Set GetLabels() {
        return labels;
    }

    /// <summary>
    /// Null and empty strings are dropped here; only callers that go through this method get that
    /// filtering.
    /// </summary>
    private void AddLabel(string str) {
        if ((null == str) || (str.Length == 0)) {
            return;
        }
        labels.add(str);
    }
    /// <summary>
    /// Text parts are collected only in part mode; paragraph mode collects them through
    /// VisitParagraph instead, so each text is listed at one granularity.
    /// </summary>
    internal override void VisitTextPart(TextPart tp) {
        if (!useParagraph) {
            AddLabel(tp.getText());
        }
    }
    internal override void VisitChartTitle(ChartTitle ct) {
        AddLabel(ct.getTitle());
    }
    internal override void ProcessReport(Engine engine) {
        SummaryInfo summaryInfo = engine.getSummaryInfo();
        // The report title is collected for the top-level report and for on-demand subreports. For
        // other subreports, only the remaining summary fields are collected.
        if (!engine.isSubEngine() || engine.getSubReportElement().isOnDemand()) {
            AddLabel(summaryInfo.getReportTitle());
        }
        AddLabel(summaryInfo.getComments());
        AddLabel(summaryInfo.getAuthor());
        AddLabel(summaryInfo.getKeywords());
        AddLabel(summaryInfo.getSubject());
    }

    public override string ToString() => "ListHandler:" + labels;

    /// <summary>
    /// Collects the prompt name and prompt text, plus the description of each default value.
    /// </summary>
    internal override void VisitPromptField(PromptField pf) {
        AddLabel(pf.getName());
        string promptText = pf.getPromptText();
        if (promptText != null) {
            AddLabel(promptText);
        }
        for (int i = 0; i < pf.getDefaultValueCount(); i++) {
            DefaultValue defaultValue = pf.getDefaultValue(i);
            string description = defaultValue.getDescription();
            if (description != null) {
                AddLabel(description);
            }
        }
    }
    /// <summary>
    /// In paragraph mode, the whole paragraph is flattened to plain text and listed as one label.
    /// </summary>
    internal override void VisitParagraph(Paragraph p) {
        if (useParagraph) {
            string text = new ParagraphTextConverter(p).BuildPlainText();
            AddLabel(text);
        }
    }
    /// <summary>
    /// Translation keys known to the formula engine are added directly, without the empty-string
    /// check in AddLabel.
    /// </summary>
    internal override void VisitFormula(cytanor.report.formula.FormulaEngine2 f) {
        java.util.Set translationKeys = f.getTranslationKeys();
        if (translationKeys != null) {
            labels.addAll(translationKeys);
        }
    }

    /// <summary>
    /// Item labels are added as given, without passing through AddLabel.
    /// </summary>
    internal override void CollectStrings(java.util.List l) => labels.addAll(l);

    /// <summary>
    /// The summary field name is added directly; VisitElements has already limited this call to
    /// names that differ from the generated ones.
    /// </summary>
    public override void VisitSummaryField(SummaryField sf) => labels.add(sf.getName());
}
