/*
 * Root shape of a report layout: it has no parent and spans the printable area, which is the paper
 * size minus the margins, measured from 0,0.
 */
using cytanor.report;
using cytanor.report.config;
using cytanor.report.renderer.doc.layout;
namespace cytanor.report.renderer.doc.layout.report
{
	public class PageLayoutItem : LayoutShape
	{
		public PageLayoutItem(ReportBase report) : base(null, false, true)
		{
			this.report = report;
			ReportProperties reportProperties = report.getReportProperties();
			// For example, paper width 12240 with margins of 1440 on each side gives 9360; both
			// sizes stay fixed after construction.
			this.width = reportProperties.getPaperWidth() - reportProperties.getMarginLeft() - reportProperties.getMarginRight();
			this.height = reportProperties.getPaperHeight() - reportProperties.getMarginTop() - reportProperties.getMarginBottom();
		}

		public override int Left()
		{
			return 0;
		}

		public override int Top()
		{
			return 0;
		}

		public override int getX2()
		{
			return this.width;
		}

		public override int getY2()
		{
			return this.height;
		}

		private readonly ReportBase report;

		private readonly int width;

		private readonly int height;
	}
}
