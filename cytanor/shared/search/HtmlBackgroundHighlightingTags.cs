/*
 * Supplies fixed span tags for highlighting, with an overload that adds an inline background color
 * to the opening tag.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.search
{
	[Implements(new string[]
	{
		"cytanor.shared.search.HtmlHighlightingTags"
	})]
	[SourceFile("com/solrivik/shared/search/HtmlBackgroundHighlightingTags.java")]
	public class HtmlBackgroundHighlightingTags : global::java.lang.Object, HtmlHighlightingTags
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(6)]
		public HtmlBackgroundHighlightingTags()
		{
		}

		[LineNumberTable(13)]
		public virtual string getOpeningTag()
		{
			return "<span>";
		}

		[LineNumberTable(21)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getOpeningTag(string colorCode)
		{
			// A null colorCode falls back to the plain span. Otherwise "#ff0" yields <span
			// style="background-color:#ff0">, with the value inserted as is and not escaped.
			return (colorCode == null) ? getOpeningTag() : new global::java.lang.StringBuilder().append("<span style=\"background-color:").append(colorCode).append("\">").toString();
		}

		[LineNumberTable(29)]
		public virtual string getClosingTag()
		{
			// Both opening variants are spans, so this one closing tag pairs with either.
			return "</span>";
		}
	}
}
