/*
 * Holds a caller-chosen pair of HTML strings that mark the start and end of a highlighted match,
 * and hands them out through the HtmlHighlightingTags contract.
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
	[SourceFile("com/solrivik/shared/search/CustomizableHtmlHighlightingTags.java")]
	public class CustomizableHtmlHighlightingTags : global::java.lang.Object, HtmlHighlightingTags
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"java.lang.IllegalArgumentException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			138,
			98,
			105,
			103,
			145,
			104,
			104
		})]
		public CustomizableHtmlHighlightingTags(string openingTag, string closingTag)
		{
			// Only null is rejected here. An empty string passes, and nothing checks that either
			// string is well-formed HTML.
			if (openingTag == null || closingTag == null)
			{
				string text = "opening/closing tags must not be null";
				throw new global::java.lang.IllegalArgumentException(text);
			}
			// Both fields are assigned only in this constructor, so a tag pair never changes after
			// it is built.
			this.openingTag = openingTag;
			this.closingTag = closingTag;
		}

		[LineNumberTable(30)]
		public virtual string getOpeningTag()
		{
			return this.openingTag;
		}

		[LineNumberTable(38)]
		public virtual string getClosingTag()
		{
			return this.closingTag;
		}

		private string openingTag;

		private string closingTag;
	}
}
