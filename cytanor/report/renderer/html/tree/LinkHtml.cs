/*
 * Pairs a page with a section name as JSON data; GroupTreeBuilder creates one per heading and
 * attaches it to that heading's GroupNode.
 */
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html.tree
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::cytanor.annotations.JsonData]
	public class LinkHtml : global::java.lang.Object
	{
		private string page;

		private string section;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 136, 130, 105, 104, 104 })]
		internal LinkHtml(string page, string section)
		{
			// Both values are stored as given; section holds the generated name, such as G1-2.
			this.page = page;
			this.section = section;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 98, 137 })]
		private LinkHtml()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 66, 104 })]
		public virtual void setPage(string page)
		{
			this.page = page;
		}

		[global::IKVM.Attributes.LineNumberTable(44)]
		public virtual string getPage()
		{
			return page;
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 129, 66, 104 })]
		public virtual void setSection(string section)
		{
			this.section = section;
		}

		[global::IKVM.Attributes.LineNumberTable(60)]
		public virtual string getSection()
		{
			return section;
		}
	}
}
