/*
 * Shared delimiter definitions for splitting text into search tokens. They come as raw regex
 * strings, as a plain delimiter list, and as patterns compiled once in the static constructor. The
 * property getters return the compiled patterns, which are ready before first use because the
 * static constructor runs first.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;

#pragma warning disable 1591

namespace cytanor.shared.search
{
	[SourceFile("com/solrivik/shared/search/SearchConstants.java")]
	public class SearchConstants : global::java.lang.Object
	{
		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::java.util.regex.Pattern TEXT_TOKENIZER_SPLIT_PATTERN
		{
			[HideFromJava]
			get
			{
				return SearchConstants.textTokenizerSplitPattern;
			}
		}

		[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final)]
		public static global::java.util.regex.Pattern SEARCH_CONDITION_SPLIT_PATTERN
		{
			[HideFromJava]
			get
			{
				return SearchConstants.searchConditionSplitPattern;
			}
		}

		[LineNumberTable(8)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SearchConstants()
		{
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			208
		})]
		static SearchConstants()
		{
			// Compiling once lets every caller reuse the same immutable Pattern, so no split has
			// to recompile the regex.
			SearchConstants.textTokenizerSplitPattern = global::java.util.regex.Pattern.compile(SearchConstants.TEXT_TOKENIZER_SPLIT_REGEX);
			SearchConstants.searchConditionSplitPattern = global::java.util.regex.Pattern.compile(SearchConstants.SEARCH_CONDITION_SPLIT_REGEX);
		}

		public const string HTML_ELLIPSIS = "&hellip;";

		public const string NEWLINE_RETURN_TAB = "\n\r\t";

		/// <summary>
		/// A single-character class, so each match is exactly one delimiter. Consecutive delimiters
		/// can therefore leave empty tokens between them when used to split.
		/// </summary>
		public const string TEXT_TOKENIZER_SPLIT_REGEX = "[:\n\r\t\u00A0 \\.!?_<>§$%&,#'´`\\^|+*~\"/\\\\()\\[\\]={};@-]";

		/// <summary>
		/// The same class as the tokenizer regex but without colon, newline, carriage return and
		/// tab, so those characters stay inside search-condition tokens.
		/// </summary>
		public const string SEARCH_CONDITION_SPLIT_REGEX = "[\u00A0 \\.!?_<>§$%&,#'´`\\^|+*~\"/\\\\()\\[\\]={};@-]";

		private const string NON_BREAKING_SPACE = "\u00A0";

		private const string PATTERN = "\u00A0 \\.!?_<>§$%&,#'´`\\^|+*~\"/\\\\()\\[\\]={};@-";

		/// <summary>
		/// The unescaped characters, for use outside regex. The colon is included, but newline,
		/// carriage return and tab are not.
		/// </summary>
		public const string DELIMITERS = "\u00A0 .!?_<>§$%&,:#'´`^|+*~\"/\\()[]={};@-";

		internal static global::java.util.regex.Pattern textTokenizerSplitPattern;

		internal static global::java.util.regex.Pattern searchConditionSplitPattern;
	}
}
