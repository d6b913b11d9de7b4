/*
 * Routes layout output for one container into a shared buffer through a single current section,
 * held in inner, which is created lazily or replaced as sections are added. SetBounds opens a
 * top-level section on first use, nests later ones inside the current one, and moves the running y
 * position to the section's bottom. ClearIfComplete drops a visible section so the next SetBounds
 * starts fresh. Cells and nodes pass straight to that section, so one must exist first, while
 * tables go through the context, which writes pending output into the same buffer.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.html;
using cytanor.report.renderer.html.tree;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.report.renderer.html.containers
{
	[SourceFile("SourceFile")]
	public class ContainerWriter : Object, IHtmlContainer
	{
		/// <summary>
		/// The current section. It is null until SetBounds, SetInnerContainer or GetOrCreateInner
		/// sets it, and ClearIfComplete can reset it.
		/// </summary>
		private IHtmlNestedContainer inner;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private MemoryStream buffer;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private HtmlRenderContext context;

		/// <summary>
		/// Running y position handed to each new section. SetBounds moves it to the bottom of the
		/// latest section.
		/// </summary>
		private int currentY;

		private int depth;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 117, 98, 105, 142
		})]
		public virtual void Open()
		{
			// Does nothing when no section exists yet.
			if (inner != null)
			{
				inner.Open();
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 95, 98, 114, 114, 110
		})]
		public virtual void AppendTable(HtmlTableWriter tag)
		{
			// The table's bytes are copied into this buffer between R and GO.
			context.WritePending(buffer);
			tag.GetOutput().writeTo(buffer);
			context.CloseTable();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 114, 66, 121
		})]
		public virtual void AddCell(int x, int y, int cx, int cy, BoxStyle imgAndAlign, string textAlign, HtmlRenderContext.CellStyle bc)
		{
			// Unlike Layout, this does not create a section, so inner must already be set.
			inner.WriteContent(x, y, cx, cy, imgAndAlign, textAlign, bc);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 98, 162, 114, 153
		})]
		public virtual void AddTable(int x, int y, int[] vt, int[] ht, BoxStyle style, string anchorName, string anchorTitle)
		{
			// Pending output is written into the buffer first so that it comes before the table's
			// markup.
			context.WritePending(GetBuffer());
			context.StartTable(x, y, vt, ht, style, anchorName, anchorTitle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 120, 130, 105, 158
		})]
		internal virtual IHtmlNestedContainer GetOrCreateInner()
		{
			if (inner == null)
			{
				// A section created here writes into the same buffer, starting at the current y.
				inner = new SimpleSectionWriter(context, currentY, buffer);
			}
			return inner;
		}

		[LineNumberTable(73)]
		public virtual MemoryStream GetBuffer()
		{
			return buffer;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 105, 104, 104, 104
		})]
		public ContainerWriter(HtmlRenderContext hf, int i, MemoryStream ms)
		{
			buffer = ms;
			context = hf;
			currentY = i;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 132, 129, 68, 105, 100, 117, 127, 7, 99,
			191, 1, 159, 2, 116, 102, 104, 110
		})]
		public virtual void SetBounds(int x, int y, int cx, int cy, int margin, bool extendWidth)
		{
			if (inner == null)
			{
				if (extendWidth)
				{
					// A width-extended first section is buffered in a new stream of its own, with
					// a cell spec built from the bounds. Otherwise a simple section writes
					// straight into the buffer.
					HtmlRenderContext.CellSpec cellSpec = new HtmlRenderContext.CellSpec(x, y, cx, cy, -1, null, buffer, false);
					inner = new BufferedSectionWriter(cellSpec, context, currentY, true, buffer, new MemoryStream(), true);
				}
				else
				{
					inner = new SimpleSectionWriter(context, currentY, buffer);
				}
			}
			else
			{
				// Later sections nest inside the current one, and the nested result becomes the
				// current section.
				inner = inner.Nest(x, y, cx, cy, margin, extendWidth, 0, currentY);
			}
			inner.AppendSection(x, y, cx, cy, margin, extendWidth);
			// Later sections start at this bottom edge. Depth records the top when the width is
			// extended and the bottom otherwise.
			int bottom = y + cy;
			// For y 100 and cy 50, currentY becomes 150, and depth is 100 when the width is
			// extended or 150 otherwise.
			currentY = bottom;
			depth = (extendWidth ? y : bottom);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 127, 162, 110, 136
		})]
		public virtual void ClearIfComplete()
		{
			// A visible section is dropped so that the next SetBounds starts a new top-level
			// section.
			if (GetOrCreateInner().IsVisible())
			{
				inner = null;
			}
		}

		[LineNumberTable(new byte[]
		{
			159, 122, 98, 104
		})]
		public virtual void SetInnerContainer(IHtmlNestedContainer cet)
		{
			inner = cet;
		}

		[LineNumberTable(121)]
		public virtual void Close()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(128)]
		public virtual int GetContentHeight()
		{
			// Reports 0 when no section exists.
			return (inner != null) ? inner.GetIndex() : 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 108, 66, 111
		})]
		public virtual void AppendNode(LayoutNode node)
		{
			// Requires a section to exist, set by SetBounds or SetInnerContainer.
			inner.AppendNode(node);
		}

		[LineNumberTable(147)]
		internal virtual int GetCurrentY()
		{
			return currentY;
		}

		[LineNumberTable(new byte[]
		{
			159, 104, 162, 104
		})]
		internal virtual void SetCurrentY(int i)
		{
			// Overrides the y at which the next new section starts.
			currentY = i;
		}

		[LineNumberTable(163)]
		public virtual int GetDepth()
		{
			return depth;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 100, 162, 110
		})]
		public virtual void Layout()
		{
			// Creates a simple section when none exists, so Layout can run before any SetBounds.
			GetOrCreateInner().Flush();
		}

		[LineNumberTable(199)]
		public virtual ContainerWriter GetChildren()
		{
			return this;
		}
	}
}
