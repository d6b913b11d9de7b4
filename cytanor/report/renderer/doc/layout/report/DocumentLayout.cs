/*
 * Builds a report's shape layout with ReportLayoutBuilder, then refines it in place with up to
 * three passes in a fixed order, each gated by a flag of this element. It returns the layout's
 * gaps.
 */
using cytanor.report.renderer.doc;
namespace cytanor.report.renderer.doc.layout.report
{
	public class DocumentLayout : cytanor.report.renderer.doc.layout.LayoutElement
	{
		public DocumentLayout(LayoutMode mode) : base(mode)
		{
		}
		public virtual int[] BuildLayout(ReportBase report)
		{
			ReportLayoutBuilder builder = new ReportLayoutBuilder(report, this.GetLayoutMode());
			cytanor.report.renderer.doc.layout.ShapeLayoutBase layout = builder.CreateLayout();
			if (BaseUtils.isDebug())
			{
				layout.Dump(BaseUtils.getLogStream());
			}
			if (this.IsActive())
			{
				SpacingPass spacingPass = new SpacingPass(layout, 0.2);
				spacingPass.Run();
			}
			if (this.IsEnabled())
			{
				LayoutRunner runner = new LayoutRunner(layout);
				runner.Run();
			}
			// The line pass is also skipped in single-cell-value mode.
			if (this.IsVisible() && this.GetLayoutMode() != LayoutMode.SingleCellValue)
			{
				SpacedLineRunner lineRunner = new SpacedLineRunner(layout, 1285);
				lineRunner.Run();
			}
			return layout.GetGaps();
		}
	}
}
