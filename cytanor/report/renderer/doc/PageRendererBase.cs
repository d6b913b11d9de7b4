/*
 * Tracks the call order of a document rendering session with a small integer state and rejects
 * calls made out of order. setOutput stores the output once and moves the state to 1; startPage
 * moves it from 1 to 2, endPage from 2 back to 1, and endDocument from 1 to 5. Most session
 * methods do nothing beyond this check. Subclasses supply the layout surface and capabilities, and
 * read the stored output and metadata through the protected getters.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.util;
using cytanor.graphics.buffered;
using cytanor.report.output;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc
{
	[SourceFile("SourceFile")]
	public abstract class PageRendererBase : java.lang.Object, IDocumentSession
	{
		private DocumentOutput output;
		/// <summary>
		/// The state is 0 until setOutput is called, and CheckState compares it with the value each
		/// method expects. No method expects 5, so after endDocument every checked call throws.
		/// </summary>
		private int state;
		private IDocumentProperties metaData;
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract IGraphicsSurface getLayout();
		[HideFromJava(HideFromJavaFlags.Reflection | HideFromJavaFlags.StackWalk | HideFromJavaFlags.StackTrace)]
		public abstract IRendererCapabilities getCapabilities();
		[LineNumberTable(new byte[]
		{
			159, 111, 130, 106,
			159, 12
		})]
		[Throws(new string[]
		{
			"java.lang.IllegalStateException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void CheckState(int i)
		{
			// For example, calling endPage while the state is 1 throws, and the message ends in ":
			// 1".
			bool flag = this.state != i;
			if (flag)
			{
				throw new IllegalStateException(new StringBuilder().append("method is called in an invalid state: ").append(this.state).toString());
			}
		}
		[LineNumberTable(12)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public PageRendererBase()
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 100,
			145, 105, 145, 104,
			104
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setOutput(DocumentOutput pages)
		{
			bool flag = pages == null;
			if (flag)
			{
				throw new IllegalArgumentException("parameter pages is null");
			}
			// The output can be set only once per instance, whatever the current state, and this
			// class never resets the field.
			flag = (this.output != null);
			if (flag)
			{
				throw new IllegalStateException("pages already set");
			}
			this.output = pages;
			// startDocument, startPage and endDocument all require state 1, so setOutput has to be
			// called before any of them.
			this.state = 1;
		}
		[LineNumberTable(new byte[]
		{
			159, 131, 130, 106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setUserProperties(Properties props)
		{
			// Only the state is checked here; the properties are not stored.
			this.CheckState(1);
		}
		[LineNumberTable(new byte[]
		{
			159, 129, 130, 104,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setMetaData(IDocumentProperties metaData)
		{
			// The metadata is stored before the state check, so it is kept even when the call then
			// throws.
			this.metaData = metaData;
			this.CheckState(1);
		}
		[LineNumberTable(63)]
		protected internal virtual IDocumentProperties GetMetaData()
		{
			return this.metaData;
		}
		[LineNumberTable(new byte[]
		{
			159, 125, 162, 106
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setPageLayout(int width, int height, bool landscape, int topMargin, int leftMargin, int bottomMargin, int rightMargin)
		{
			this.CheckState(1);
		}
		/// <summary>
		/// This method has no state check, so it can be called at any time, even before setOutput.
		/// </summary>
		[LineNumberTable(80)]
		public virtual void setColumnWidths(int[] widths)
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 121, 162, 106
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void startDocument()
		{
			this.CheckState(1);
		}
		[LineNumberTable(new byte[]
		{
			159, 119, 162, 104,
			104
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void startPage()
		{
			this.CheckState(1);
			this.state = 2;
		}
		[LineNumberTable(new byte[]
		{
			159, 116, 66, 104,
			104
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void endPage()
		{
			this.CheckState(2);
			this.state = 1;
		}
		[LineNumberTable(new byte[]
		{
			159, 114, 98, 104,
			104
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void endDocument()
		{
			// An open page leaves the state at 2, so endDocument throws unless every startPage has
			// been matched by an endPage.
			this.CheckState(1);
			this.state = 5;
		}
		[LineNumberTable(137)]
		protected internal virtual DocumentOutput GetOutput()
		{
			return this.output;
		}
		/// <summary>
		/// This does nothing, so the state and the stored output stay as they were.
		/// </summary>
		[LineNumberTable(146)]
		public virtual void clean()
		{
		}
	}
}
