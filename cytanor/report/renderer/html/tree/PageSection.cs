/*
 * A named group section that can be opened more than once; each CreateSection call returns a new
 * LayoutNode whose class and id carry a repeat count. The section also holds primary and rewritten
 * flags, which every node it created reads through its owner link.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace cytanor.report.renderer.html.tree
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class PageSection : global::java.lang.Object
	{
		private string name;

		/// <summary>
		/// Number of nodes created so far; it sets the suffix of the next name.
		/// </summary>
		private int count;

		private int level;

		private bool primary;

		private bool rewritten;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 105, 104, 104 })]
		public PageSection(string name, int level)
		{
			this.name = name;
			this.level = level;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(67)]
		public virtual string GetUniqueName()
		{
			// With the name G1, count 0 gives G1, count 1 gives G1_1 and count 2 gives G1_2.
			return (count != 0) ? new global::java.lang.StringBuilder().append(name).append("_").append(count)
				.toString() : name;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(76)]
		private string BuildHtmlId()
		{
			return (count != 0) ? new global::java.lang.StringBuilder().append(name).append("_").append(count)
				.toString() : name;
		}

		[global::IKVM.Attributes.LineNumberTable(40)]
		public virtual string GetBaseName()
		{
			return name;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 130, 129, 67, 104, 104, 104, 111
		})]
		public virtual LayoutNode CreateSection(bool primary, LayoutNode previous)
		{
			int num = (primary ? 1 : 0);
			// Overwrites the flag from any earlier opening, so all nodes of this section report
			// the latest value.
			this.primary = num != 0;
			string text = GetUniqueName();
			string text2 = BuildHtmlId();
			// Incremented after both names are built, so the first node gets the plain name and
			// the second gets _1.
			count++;
			return new LayoutNode(this, text, text2, previous, num != 0);
		}

		[global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 65, 67, 104 })]
		internal virtual void SetRewritten(bool rewritten)
		{
			int num = (rewritten ? 1 : 0);
			this.rewritten = num != 0;
		}

		[global::IKVM.Attributes.LineNumberTable(92)]
		internal virtual bool IsPrimary()
		{
			return primary;
		}

		[global::IKVM.Attributes.LineNumberTable(100)]
		internal virtual bool IsRewritten()
		{
			return rewritten;
		}
	}
}
