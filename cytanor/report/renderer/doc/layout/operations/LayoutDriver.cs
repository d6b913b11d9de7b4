/*
 * Turns a list of pages into an array of gap values. ComputeLayout builds a shape layout from the
 * pages for the current layout mode and optionally dumps it to the log. It then runs the merging
 * pass when enabled and the line-spacing pass when visible and the mode allows it. Finally it
 * reads the gaps from the resulting layout.
 */
#pragma warning disable 108, 109
namespace cytanor.report.renderer.doc.layout.operations
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class LayoutDriver : cytanor.report.renderer.doc.layout.LayoutElement
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 162, 106 })]
		public LayoutDriver(cytanor.report.renderer.doc.LayoutMode mode) : base(mode)
		{
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.SignatureAttribute("(Ljava/util/List<Lcom/solrivik/report/renderer/doc/controller/g;>;)[I")]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 132, 130, 109, 105, 104, 204, 105, 104, 199, 127, 4, 109, 167 })]
		public virtual int[] ComputeLayout([global::IKVM.Attributes.DynamicAnnotationAttribute(new object[] {(byte) 64, "Ljavax/annotation/Nonnull;"})] global::java.util.List pages)
		{
			cytanor.report.renderer.doc.layout.operations.LayoutTreeBuilder builder = new cytanor.report.renderer.doc.layout.operations.LayoutTreeBuilder(this.GetLayoutMode());
			cytanor.report.renderer.doc.layout.ShapeLayout layout = builder.Build(pages);
			// The dump happens before any pass runs, so the log shows the layout as first built.
			if (global::cytanor.report.BaseUtils.isDebug())
			{
				layout.Dump(global::cytanor.report.BaseUtils.getLogStream());
			}
			if (this.IsEnabled())
			{
				cytanor.report.renderer.doc.layout.LayoutRunner runner = new cytanor.report.renderer.doc.layout.LayoutRunner(layout);
				runner.Run();
			}
			// Spacing runs after merging, on the merged layout, and is skipped for the line-break
			// and single-cell modes even when visible.
			if (this.IsVisible() && !object.ReferenceEquals(this.GetLayoutMode(), cytanor.report.renderer.doc.LayoutMode.LineBreakValue) && !object.ReferenceEquals(this.GetLayoutMode(), cytanor.report.renderer.doc.LayoutMode.SingleCellValue))
			{
				cytanor.report.renderer.doc.layout.SpacedLineRunner spacer = new cytanor.report.renderer.doc.layout.SpacedLineRunner(layout, 257);
				spacer.Run();
			}
			return layout.GetGaps();
		}
	}
}
