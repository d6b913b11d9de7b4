/*
 * A line layouter that accepts every text line and, while doing so, asks the renderer supplied in
 * Initialize to arrange each text run on that line. Initialize must run first, because Accepts
 * uses the stored renderer.
 */
using System.Runtime.CompilerServices;
using cytanor.report.layout;
using java.util;
using IKVM.Attributes;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	public class LayoutAdProcessor : LineLayouter
	{
		[LineNumberTable(new byte[] { 159, 137, 130, 105 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LayoutAdProcessor()
		{
		}

		/// <summary>
		/// Keeps only the renderer; the element argument is ignored.
		/// </summary>
		[LineNumberTable(new byte[] { 159, 136, 162, 104 })]
		internal override void Initialize(Element e, ReportRendererBase reportRenderer)
		{
			this.renderer = reportRenderer;
		}

		[LineNumberTable(new byte[]
		{
			159, 134, 130, 104, 104, 99, 101, 114, 105, 144,
			99
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new[] { "cytanor.report.layout.RtfParseException" })]
		public override bool Accepts(TextLine line)
		{
			ArrayList elements = line.GetElements();
			var count = elements.size();
			var index = 0;
			while (count > index)
			{
				var element = (LayoutElement) elements.get(index);
				index++;
				// Elements that are not text runs are skipped, and the loop never exits early, so
				// the method returns true even for an empty line.
				if (element is TextRun)
				{
					renderer.ArrangeLayout(element, -1, -1, 0);
				}
			}

			return true;
		}
	}
}
