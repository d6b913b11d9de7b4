/*
 * Records one opened group div in the output: its owning section, class and id, vertical range and
 * width, links to the nodes before and after it, an inline flag, accumulated content height and
 * nesting level. The rewritten and primary state it reports comes from the owning PageSection, so
 * all nodes of one section share that state.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html.tree
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class LayoutNode : global::java.lang.Object
	{
		/// <summary>
		/// The owning section, shared with every other node that section created.
		/// </summary>
		private PageSection owner;

		/// <summary>
		/// Stays -1 until SetStartY is called, and getHeight treats -1 as no height.
		/// </summary>
		private int startY;

		private int endY;

		private int width;

		private string cssClass;

		private string htmlId;

		private LayoutNode previous;

		private LayoutNode next;

		/// <summary>
		/// Set from the primary argument of PageSection.CreateSection and not changed afterwards.
		/// </summary>
		private bool inline;

		private int contentHeight;

		private int nestingLevel;

		[global::IKVM.Attributes.LineNumberTable(116)]
		public virtual string GetCssClass()
		{
			return cssClass;
		}

		[global::IKVM.Attributes.LineNumberTable(220)]
		public virtual int GetContentHeight()
		{
			return contentHeight;
		}

		[global::IKVM.Attributes.LineNumberTable(244)]
		public virtual string GetHtmlId()
		{
			return htmlId;
		}

		[global::IKVM.Attributes.LineNumberTable(107)]
		public virtual int getHeight()
		{
			// For example, startY 40 and endY 100 give 60; an unset startY, or an end above the
			// start, gives 0.
			return (startY == -1 || endY < startY) ? 0 : (endY - startY);
		}

		[global::IKVM.Attributes.LineNumberTable(150)]
		public virtual int getWidth()
		{
			return width;
		}

		[global::IKVM.Attributes.LineNumberTable(90)]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual bool OwnerIsPrimary()
		{
			// PageSection keeps only the flag from its latest CreateSection call. An older node
			// therefore reports the primary value of its section's newest opening, not its own
			// inline value.
			return GetOwner().IsPrimary();
		}

		[global::IKVM.Attributes.LineNumberTable(124)]
		public virtual int GetStartY()
		{
			return startY;
		}

		[global::IKVM.Attributes.LineNumberTable(167)]
		public virtual bool IsInlineFlag()
		{
			return inline;
		}

		[global::IKVM.Attributes.LineNumberTable(176)]
		public virtual int GetEndY()
		{
			return endY;
		}

		[global::IKVM.Attributes.LineNumberTable(193)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual LayoutNode GetNextNode()
		{
			return next;
		}

		[global::IKVM.Attributes.LineNumberTable(202)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual LayoutNode GetPreviousNode()
		{
			return previous;
		}

		[global::IKVM.Attributes.LineNumberTable(236)]
		public virtual int GetNestingLevel()
		{
			return nestingLevel;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 79, 66, 106, 113, 12 })]
		public virtual bool NeedsClosingTag()
		{
			// IsInlineFlag also returns inline, so, checked case by case, the result is true
			// exactly when inline is true.
			return ((inline && (IsOwnerRewritten() || OwnerIsPrimary())) || IsInlineFlag()) ? true : false;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 96, 66, 104 })]
		public virtual void SetNextNode(LayoutNode next)
		{
			this.next = next;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 109, 66, 104 })]
		public virtual void SetStartY(int y)
		{
			startY = y;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 90, 162, 111, 111 })]
		public virtual void AddContentHeight(int height)
		{
			contentHeight += height;
			// Adding any content height marks the whole owning section as rewritten, and every
			// node of that section then reports it.
			owner.SetRewritten(true);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 85, 66, 104 })]
		public virtual void SetNestingLevel(int level)
		{
			nestingLevel = level;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 103, 130, 104 })]
		public virtual void setWidth(int width)
		{
			this.width = width;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 107, 66, 106, 136 })]
		public virtual void setY2(int sectionY2)
		{
			// Only grows: with endY at 100, setY2(80) leaves it at 100 and setY2(120) raises it to
			// 120.
			if (endY < sectionY2)
			{
				endY = sectionY2;
			}
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 129, 129, 68, 233, 29, 232, 100, 104, 104, 104, 105, 104
		})]
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal LayoutNode([global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] PageSection owner, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string cssClass, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] string htmlId, [global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })] LayoutNode previous, bool inline)
		{
			int num = (inline ? 1 : 0);
			// startY of -1 marks the range as not started; endY, width, content height and nesting
			// level start at 0.
			startY = -1;
			this.owner = owner;
			this.cssClass = cssClass;
			this.htmlId = htmlId;
			// Only the backward link is set here; the forward link is set later through
			// SetNextNode.
			this.previous = previous;
			this.inline = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(68)]
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public virtual PageSection GetOwner()
		{
			return owner;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(99)]
		public virtual bool IsOwnerRewritten()
		{
			return GetOwner().IsRewritten();
		}

		[global::IKVM.Attributes.LineNumberTable(81)]
		public virtual bool IsInline()
		{
			return inline;
		}
	}
}
