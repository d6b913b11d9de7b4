/*
 * Repeatedly merges coordinate groups of a shape layout until no further merge is possible. Run
 * drives a series of passes, capped by the coordinate count read before the first pass. Each pass
 * collects the groups the layout reports as mergeable, sorts them and applies the first merge that
 * succeeds. All state lives in the wrapped layout, which each pass reads afresh.
 */
#pragma warning disable 108, 109
namespace cytanor.report.renderer.doc.layout
{
	[global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
	public class LayoutRunner : global::java.lang.Object
	{
		[global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private cytanor.report.renderer.doc.layout.ShapeLayoutBase layout;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 137, 130, 105, 104 })]
		public LayoutRunner(cytanor.report.renderer.doc.layout.ShapeLayoutBase layout)
		{
			this.layout = layout;
		}
		
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 135, 130, 109, 99, 133, 104, 100, 131, 101, 99 })]
		public virtual void Run()
		{
			// The count is read only once, so later merges do not change the pass limit, and a
			// count of 0 means no pass runs. For example, with a count of 3, merges in passes one
			// and two and none in pass three, the loop ends after three passes.
			int count = this.layout.GetCoordinateCount();
			int i = 0;
			while (true)
			{
				if (i >= count)
				{
					break;
				}
				bool merged = this.MergePass();
				if (!merged)
				{
					break;
				}
				i++;
			}
		}
		
		/// <summary>
		/// Performs at most one merge. It returns true as soon as a candidate merges, and false
		/// when none does or the chain is empty.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTableAttribute(new byte[] { 159, 130, 66, 109, 103, 132, 111, 137, 208, 103, 124, 143, 101, 131, 99 })]
		private bool MergePass()
		{
			cytanor.report.renderer.doc.layout.EdgeGroup group = this.layout.GetFirstCoordinate();
			global::java.util.ArrayList candidates = new global::java.util.ArrayList();
			while (true)
			{
				if (object.ReferenceEquals(group, null))
				{
					break;
				}
				if (this.layout.IsMergeable(group))
				{
					candidates.add(group);
				}
				group = this.layout.GetNextCoordinate(group);
			}
			// Candidates are tried in their natural order, which requires EdgeGroup to be
			// comparable, and the first successful merge wins.
			global::java.util.Collections.sort(candidates);
			global::java.util.Iterator iterator = candidates.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				cytanor.report.renderer.doc.layout.EdgeGroup candidate = (cytanor.report.renderer.doc.layout.EdgeGroup) iterator.next();
				if (this.layout.TryMerge(candidate))
				{
					return true;
				}
			}
			return false;
		}
	}
}
