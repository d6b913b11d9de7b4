/*
 * Declares the abstract operations this translation package applies to report content: one handler
 * each for paragraphs, text parts, chart titles, formulas, prompt fields and summary fields, plus
 * string collection into a list and whole-report processing.
 */
using cytanor.report.chart;
using cytanor.report.formula;
using java.lang;
using java.util;

namespace cytanor.report.translation
{
	internal abstract class ElementVisitor : Object
	{
		internal abstract void CollectStrings(List l);

		internal abstract void VisitParagraph(Paragraph p);

		internal abstract void VisitTextPart(TextPart tp);

		internal abstract void VisitChartTitle(ChartTitle ct);

		internal abstract void VisitFormula(FormulaEngine2 p0);

		internal abstract void VisitPromptField(PromptField pf);

		public abstract void VisitSummaryField(SummaryField sf);

		internal abstract void ProcessReport(Engine e);

		internal ElementVisitor()
		{
		}
	}
}
