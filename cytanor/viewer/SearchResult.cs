/*
 * Holds one text-search hit: the match and its surrounding text, each HTML-escaped, plus the page
 * ranges it spans. toString returns it as an HTML label.
 */
using System.Runtime.CompilerServices;
using java.lang;

namespace cytanor.viewer
{
	internal class SearchResult : Object
	{

		internal PageTextRange[] pages;

		internal readonly string beforeText;

		internal readonly string result;

		internal readonly string afterText;

		internal readonly string displayText;

		internal readonly int page;

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal SearchResult(string before, string match, string after, PageTextRange[] pages)
		{
			this.pages = pages;
			beforeText = ViewerUtils.EscapeHtml(before);
			result = ViewerUtils.EscapeHtml(match);
			afterText = ViewerUtils.EscapeHtml(after);
			// page is the first range's page, or -1 if there are no ranges. A null array instead
			// gives a fixed invalid-result label, also with page -1.
			if (pages != null) {
				if (pages.Length > 0) {
					page = pages[0].page;
				} else {
					page = -1;
				}
				displayText = new StringBuilder().append("<html>...").append(beforeText).append(" <b>").append(result).append("</b> ").append(afterText).append("...</html>").toString();
			} else {
				displayText = "<html>&lt;invalid result&gt;</html>";
				page = -1;
			}
		}

		public override string toString()
		{
			return displayText;
		}
	}
}
