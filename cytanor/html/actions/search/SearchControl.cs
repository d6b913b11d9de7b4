/*
 * Links a search dialog with a highlighter for one editor. The dialog supplies the query, the case
 * option and the pattern type. doSearch turns these into a regular expression, lets the
 * highlighter mark the matches and reports the count back to the dialog. The dialog is handed this
 * controller when the control is built.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM;
using IKVM.Attributes;
using java.awt;
using java.lang;
using java.util.regex;
using javax.swing;
using javax.swing.undo;
using Object = java.lang.Object;

namespace cytanor.html.actions.search
{
	public class SearchControl : Object
	{
		[LineNumberTable(new byte[]
		{
			159, 135, 98, 117
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchControl(JEditorPane editor) : this(new DefaultSearchDialog(editor), new DefaultSearchHighlighter(editor))
		{
		}
		[LineNumberTable(new byte[]
		{
			159, 123, 130, 103, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clearSearch()
		{
			clearHighlights();
			dialog.clear();
		}
		[LineNumberTable(new byte[]
		{
			159, 126, 97, 69, 109, 109, 142, 109,
			114, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void doSearch(bool forward, bool updateSelection)
		{
			string searchString = dialog.getSearchString();
			bool caseSensitive = dialog.isCaseSensitive();
			int patternType = dialog.getPatternType();
			Pattern pattern = compilePattern(searchString, caseSensitive, patternType);
			int matches = highlighter.doHighlight(pattern, forward, updateSelection);
			dialog.notifyMatches(matches);
		}
		[LineNumberTable(new byte[]
		{
			159, 121, 130, 110
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void clearHighlights()
		{
			highlighter.clearHighlights();
		}
		[LineNumberTable(new byte[]
		{
			159, 133, 98, 105, 104, 104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchControl(ISearchDialog dialog, ISearchHighlighter highlighter)
		{
			this.dialog = dialog;
			dialog.setController(this);
			this.highlighter = highlighter;
		}
		[LineNumberTable(new byte[]
		{
			159, 118, 129, 67, 100, 142, 106, 150,
			115, 115, 134, 115, 127, 22, 127, 22,
			127, 22, 110, 221
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Pattern compilePattern(string query, bool caseSensitive, int type)
		{
			// A null query gives an empty pattern.
			if (query == null)
			{
				return Pattern.compile("");
			}
			// When the search is not case sensitive, 66 combines Pattern's case-insensitive and
			// Unicode-case flags.
			int flags = caseSensitive ? 0 : 66;
			// Type 0 escapes every regex metacharacter so the query matches literally, and type 1
			// treats ? and * as wildcards. Any other type uses the query unchanged as a regular
			// expression.
			int num = type;
			if (num != 0)
			{
				if (num == 1)
				{
					// Backslashes are doubled first, so the escapes added next are not doubled
					// again.
					query = query.Replace("\\", "\\\\");
					query = Pattern.compile("(\\[|\\]|\\.|\\(|\\)|\\+|\\{|\\}|\\^|\\$|\\|)").matcher(query).replaceAll("\\\\$1");
					query = query.Replace("?", ".");
					// The star becomes a lazy match, and a trailing one gets \s appended so it
					// runs up to whitespace. For example, "ab*" becomes "ab.*?\s" and "a?c"
					// becomes "a.c".
					query = query.Replace("*", ".*?");
					if (query.EndsWith(".*?", StringComparison.Ordinal))
					{
						query += "\\s";
					}
				}
			}
			else
			{
				query = query.Replace("\\", "\\\\");
				query = Pattern.compile("(\\[|\\]|\\.|\\(|\\)|\\?|\\*|\\+|\\{|\\}|\\^|\\$|\\|)").matcher(query).replaceAll("\\\\$1");
			}
			return Pattern.compile(query, flags);
		}
		[LineNumberTable(new byte[]
		{
			159, 130, 97, 67, 109, 110, 109, 125,
			104, 159, 8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void requestSearch(bool clear, Rectangle parentBounds)
		{
			dialog.requestShow(clear);
			if (dialog is Component)
			{
				// Centers the dialog on the given bounds: a center of (300, 750) and a 200 by 100
				// window put its top left corner at (200, 700).
				Window window = (Window)dialog;
				Point point = new Point((int)parentBounds.getCenterX(), (int)parentBounds.getCenterY());
				Dimension size = window.getSize();
				window.setLocation(point.x - size.width / 2, point.y - size.height / 2);
			}
		}
		public const string CLIENT_PROPERTY_SEARCH_CONTROLLER = "searchController";
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ISearchDialog dialog;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private ISearchHighlighter highlighter;
	}
}
