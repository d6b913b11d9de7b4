/*
 * Extends SimpleElementContainer with charts, crosstabs, signature forms, subreports, form fields,
 * interactive sorting, pasting, and copy and move between containers. The box and vertical-line
 * overloads here add an endSection argument to the base versions.
 */
using cytanor.report.chart.plot;
using java.lang;

namespace cytanor.report
{
	public interface ElementContainer : SimpleElementContainer
	{
		Box addBox(int x, int y, int width, int height, int lineWidth, Section endSection);

		Chart2 addChart2(ChartStyle style, int x, int y, int width, int height);

		CrossTab addCrossTab(int x, int y, SummaryField summaryField);

		SignatureForm addSignatureForm(int x, int y, int width, int height);

		Subreport addSubreport(int x, int y, int width, int height);

		Subreport addSubreport(int x, int y, int width, int height, string location);

		FormFieldElement addFormField(int x, int y, int width, int height);

		InteractiveSorting addInteractiveSorting(Field field, int x, int y, int width, int height);

		Line addVerticalLine(int x, int y, int height, Section endSection);

		Element pasteElement(object element);

		void copyContent(SimpleElementContainer source);

		/// <summary>
		/// The target is typed as the simpler container interface, so the signature accepts any
		/// SimpleElementContainer as a destination.
		/// </summary>
		void moveElement(Element element, SimpleElementContainer target);
	}
}
