/*
 * Narrows a list of candidate date/time patterns, taken from the date-format data of one or more
 * locales, down to those that fit sample strings. The constructor turns each locale pattern into a
 * piece array of fields and literal texts. It registers those literals and the locale's month and
 * weekday names in a case-insensitive trie, and it maps month names and am/pm in nameIndex. Each
 * scanValue call splits a sample into tokens using the trie and tags year, month and am/pm tokens.
 * It then drops every pattern whose pieces do not line up with the tokens, so the list only
 * shrinks as more samples are scanned.
 */
namespace cytanor.report.database.csvdata {

	public class LocaleDateParser : global::java.lang.Object {

		/// <summary>
		/// Root of the case-insensitive trie of literal words; Tokenize uses it to cut registered
		/// words out of a sample.
		/// </summary>
		private PatternTrieNode patternTrie;

		/// <summary>
		/// Lowercased month name or am/pm to an index: month names map to their 0-based position,
		/// am and pm map to -1.
		/// </summary>
		private global::java.util.HashMap nameIndex;

		/// <summary>
		/// PatternKey entries in insertion order, each carrying its parsed pieces; scanValue
		/// removes entries in place.
		/// </summary>
		private global::java.util.ArrayList patterns;

		/// <summary>
		/// Set once in the static constructor; picks which reflective loader LoadPatterns uses.
		/// </summary>
		private static bool useFormatDataBundle;

		private static global::ikvm.@internal.CallerID callerId;

		public static void InitializeStatics() {
		}

		/// <summary>
		/// Checks a plain token value against a field via the FieldMap case numbers. The value is
		/// -1 for a token that is not a number, so DayInWeek and Era accept only such word tokens.
		/// Timezone accepts anything, and AmPm and Unknown map to case 0 and never pass here. For
		/// example, Month accepts 1..12, so 13 fails and 5 passes.
		/// </summary>
		private bool IsValidValue(int value, PatternField field) {
			switch (FieldMap.ordinalMap[field.ordinal()]) {
				case 1:
				case 2:
					return value >= 0;
				case 3:
					return value >= 1 && value <= 12;
				case 4:
					return value >= 1 && value <= 31;
				case 5:
				case 6:
					return value == -1;
				case 7:
					return true;
				case 8:
					return value >= 0 && value <= 24;
				case 9:
				case 10:
					return value >= 0 && value <= 59;
				default:
					return false;
			}
		}

		/// <summary>
		/// Keys are compared on pattern text and locale, so the same pattern from another loop pass
		/// or locale style is stored once per locale. A pattern with an unknown letter throws from
		/// ParsePattern before anything is added.
		/// </summary>
		internal virtual void AddPattern(string pattern, global::java.util.Locale locale) {
			PatternKey key = new PatternKey(pattern, locale);
			if (this.patterns.contains(key)) {
				return;
			}
			key.SetArguments(this.ParsePattern(pattern));
			this.patterns.add(key);
		}

		/// <summary>
		/// Walks tokens and pieces in step, and both must run out together. For example,
		/// "12.05.2020" gives tokens 12, ".", 05, "." and 2020 (tagged Year), which match
		/// dd.MM.yyyy as [Day, ".", Month, ".", Year]. Day passes with 12 in 1..31, Month with 5,
		/// and Year by equal kind, while MM/dd/yy fails on "." versus "/".
		/// </summary>
		private bool Matches(global::java.util.ArrayList tokens, object[] pieces) {
			int tokenIndex = 0;
			int pieceIndex = 0;
			while (tokenIndex < tokens.size() && pieceIndex < pieces.Length) {
				DateToken token = (DateToken)tokens.get(tokenIndex);
				object piece = pieces[pieceIndex];
				// Equal kinds come from DetectYear or ResolveNames; a string piece never equals a
				// kind.
				if (piece == DateToken.GetKind(token)) {
					pieceIndex++;
				} else if (piece is string) {
					string literal = (string)piece;
					int offset = 0;
					bool matched = false;
					// A literal may span several tokens, for example ", " split into "," and " ".
					// Each token's text must continue the literal at the current offset, and the
					// final token is consumed by the outer increment.
					while (this.StartsWithIgnoreCase(literal, DateToken.GetText(token), offset)) {
						offset += DateToken.GetText(token).Length;
						if (offset == literal.Length) {
							matched = true;
							break;
						}
						tokenIndex++;
						if (tokenIndex >= tokens.size()) {
							return false;
						}
						token = (DateToken)tokens.get(tokenIndex);
					}
					if (!matched) {
						return false;
					}
					pieceIndex++;
				} else if (DateToken.GetKind(token) == PatternField.Unknown && this.IsValidValue(DateToken.GetValue(token), (PatternField)piece)) {
					pieceIndex++;
				} else {
					return false;
				}
				tokenIndex++;
			}
			return tokenIndex == tokens.size() && pieceIndex == pieces.Length;
		}

		/// <summary>
		/// Lowercases both strings, then tests whether str1 holds str2 starting at offset.
		/// </summary>
		private bool StartsWithIgnoreCase(string str1, string str2, int offset) {
			return global::java.lang.String.instancehelper_startsWith(global::java.lang.String.instancehelper_toLowerCase(str1), global::java.lang.String.instancehelper_toLowerCase(str2), offset);
		}

		/// <summary>
		/// Turns a date-format pattern into an array of PatternField entries, one per run of equal
		/// letters, and literal strings in between. For example, "dd.MM.yyyy" gives [Day, ".",
		/// Month, ".", Year]. Text inside single quotes is literal, a quote right after a closing
		/// quote adds one quote character, and any other unsupported ASCII letter throws
		/// IllegalArgumentException.
		/// </summary>
		private object[] ParsePattern(string pattern) {
			global::java.util.ArrayList pieces = new global::java.util.ArrayList();
			global::java.lang.StringBuilder text = new global::java.lang.StringBuilder();
			int lastChar = 0;
			int count = 0;
			bool inQuote = false;
			for (int i = 0; i < pattern.Length; i++) {
				int ch = pattern[i];
				if (inQuote) {
					if (ch == '\'') {
						inQuote = false;
						lastChar = ch;
					} else {
						text.append((char)ch);
					}
					continue;
				}

				// Counts a repeat of the current field letter; the length of the run is not kept.
				if (ch == lastChar && lastChar != '\'') {
					count++;
					continue;
				}

				// The run has ended, so its field is emitted before whatever comes next.
				if (count > 0) {
					pieces.add(this.ToPatternField((char)lastChar));
					count = 0;
				}

				// lastChar is only '\'' right after a closing quote, so 'o''clock' yields o'clock.
				if (ch == '\'') {
					if (ch == lastChar) {
						text.append((char)ch);
					}
					inQuote = true;
					continue;
				}

				switch (ch) {
					case 'E':
					case 'G':
					case 'H':
					case 'M':
					case 'S':
					case 'Z':
					case 'a':
					case 'd':
					case 'h':
					case 'm':
					case 's':
					case 'y':
					case 'z':
						lastChar = ch;
						count = 1;
						// Flushes pending literal text so it precedes the new field in the piece
						// order.
						if (text.length() > 0) {
							pieces.add(this.RegisterWord(text.toString()));
							text.setLength(0);
						}
						break;
					default:
						if (ch >= 'A' && ch <= 'Z' || ch >= 'a' && ch <= 'z') {
							throw new global::java.lang.IllegalArgumentException("Illegal pattern character '" + (char)ch + "'");
						}
						// Resetting lastChar keeps repeated separators such as ".." in the literal
						// instead of counting them as a run.
						lastChar = 0;
						text.append((char)ch);
						break;
				}
			}

			// Flushes whatever run or literal is still open at the end of the pattern.
			if (count > 0) {
				pieces.add(this.ToPatternField((char)lastChar));
			}

			if (text.length() > 0) {
				pieces.add(this.RegisterWord(text.toString()));
			}

			return pieces.toArray();
		}

		/// <summary>
		/// Adds non-numeric words to the trie and returns the word unchanged. Empty words are
		/// skipped, so the root never becomes terminal.
		/// </summary>
		private string RegisterWord(string word) {
			if (word.Length == 0) {
				return word;
			}

			// Numeric literals stay out of the trie so digits in samples remain part of number
			// tokens.
			try {
				global::java.lang.Integer.parseInt(word);
				return word;
			} catch (global::java.lang.NumberFormatException) {
			}

			PatternTrieNode node = this.patternTrie;
			for (int i = 0; i < word.Length; i++) {
				node = PatternTrieNode.Advance(node, word[i]);
			}
			PatternTrieNode.SetTerminal(node, true);
			return word;
		}

		/// <summary>
		/// Splits a sample into tokens. From each start it follows the trie as far as it can; if
		/// the node reached last is the end of a registered word, that word becomes its own token.
		/// Otherwise one character moves into pending text, which later becomes a number or plain
		/// token. Only the node where the walk stops is checked, so a shorter registered prefix is
		/// not split out.
		/// </summary>
		private global::java.util.ArrayList Tokenize(string str) {
			global::java.util.ArrayList tokens = new global::java.util.ArrayList();
			global::java.lang.StringBuilder text = new global::java.lang.StringBuilder();
			int length = str.Length;
			int start = 0;
			while (start < length) {
				PatternTrieNode node = this.patternTrie;
				PatternTrieNode last = null;
				int pos = start;
				while (pos < length) {
					last = node;
					node = PatternTrieNode.Step(node, str[pos]);
					if (node == null) {
						break;
					}
					pos++;
				}

				// The walk stopped on a mismatch, and last is the deepest node reached.
				if (node == null) {
					if (PatternTrieNode.IsTerminal(last)) {
						if (text.length() > 0) {
							tokens.add(this.CreateToken(text));
						}

						DateToken word = new DateToken(null);
						DateToken.SetText(word, str.Substring(start, pos - start));
						tokens.add(word);
						start = pos;
					} else {
						// No word starts here, so the character joins the pending text and the
						// next start is tried.
						text.append(str[start]);
						start++;
					}
					continue;
				}

				// The walk reached the end of the sample on a word end, so the rest is one word.
				if (PatternTrieNode.IsTerminal(node)) {
					if (text.length() > 0) {
						tokens.add(this.CreateToken(text));
					}

					DateToken word = new DateToken(null);
					DateToken.SetText(word, str.Substring(start, length - start));
					tokens.add(word);
					break;
				}

				// The walk reached the end without completing a word; the character stays in the
				// pending text.
				text.append(str[start]);
				start++;
			}

			if (text.length() > 0) {
				tokens.add(this.CreateToken(text));
			}

			return tokens;
		}

		/// <summary>
		/// Builds a token from pending text, storing its integer value when it parses ("05" gives
		/// 5) and -1 otherwise, then clears the builder for reuse.
		/// </summary>
		private DateToken CreateToken(global::java.lang.StringBuilder text) {
			DateToken token = new DateToken(null);
			DateToken.SetText(token, text.toString());

			try {
				DateToken.SetValue(token, global::java.lang.Integer.parseInt(DateToken.GetText(token)));
			} catch (global::java.lang.NumberFormatException) {
			}

			text.setLength(0);
			return token;
		}

		/// <summary>
		/// Tags only the first untagged number longer than two characters as Year, so in
		/// "05/12/2021" only 2021 is tagged and two-digit years stay untagged.
		/// </summary>
		private void DetectYear(global::java.util.ArrayList tokens) {
			for (int i = 0; i < tokens.size(); i++) {
				DateToken token = (DateToken)tokens.get(i);
				if (DateToken.GetKind(token) == PatternField.Unknown && DateToken.GetValue(token) >= 0 && DateToken.GetText(token).Length > 2) {
					DateToken.SetKind(token, PatternField.Year);
					return;
				}
			}
		}

		/// <summary>
		/// Both loaders log failures through BaseUtils.error instead of throwing, so a locale may
		/// add some patterns or none.
		/// </summary>
		private void LoadPatterns(global::java.util.Locale locale) {
			if (useFormatDataBundle) {
				this.LoadPatternsFromFormatData(locale);
				return;
			}

			this.LoadPatternsFromDateFormatData(locale);
		}

		/// <summary>
		/// Tags tokens found in nameIndex: months get value index+1, giving 1..12, and am/pm
		/// (stored as -1) get value 0 and kind AmPm. Weekday names are not in nameIndex and stay
		/// untagged with value -1.
		/// </summary>
		private void ResolveNames(global::java.util.ArrayList tokens) {
			for (int i = 0; i < tokens.size(); i++) {
				DateToken token = (DateToken)tokens.get(i);
				if (DateToken.GetKind(token) == PatternField.Unknown) {
					global::java.lang.Integer index = (global::java.lang.Integer)this.nameIndex.get(global::java.lang.String.instancehelper_toLowerCase(DateToken.GetText(token)));
					if (index != null) {
						DateToken.SetValue(token, index.intValue() + 1);
						DateToken.SetKind(token, DateToken.GetValue(token) <= 0 ? PatternField.AmPm : PatternField.Month);
					}
				}
			}
		}

		/// <summary>
		/// Loads patterns through the LocaleData getBundle call for the FormatData bundle.
		/// DateTimePatterns[0] is a MessageFormat template where {0} takes a time pattern and {1} a
		/// date pattern. Each date pattern from index 3 down to 0 is added alone and then combined
		/// with each of the four time patterns. An exception stops loading, but patterns added
		/// before it remain.
		/// </summary>
		private void LoadPatternsFromFormatData(global::java.util.Locale locale) {
			try {
				global::java.lang.Class localeData = global::java.lang.Class.forName("sun.util.resources.LocaleData", GetCallerId());
				global::java.lang.reflect.Method getBundle = localeData.getMethod("getBundle", new global::java.lang.Class[] {
					global::ikvm.@internal.ClassLiteral<global::java.lang.String>.Value,
					global::ikvm.@internal.ClassLiteral<global::java.util.Locale>.Value}, GetCallerId());
				global::java.util.ResourceBundle bundle = (global::java.util.ResourceBundle)getBundle.invoke(null, new object[] {
					"sun.text.resources.FormatData",
					locale}, GetCallerId());
				string dateTimePattern = bundle.getStringArray("DateTimePatterns")[0];
				string[] timePatterns = bundle.getStringArray("TimePatterns");
				string[] datePatterns = bundle.getStringArray("DatePatterns");
				for (int i = 3; i >= 0; i--) {
					string datePattern = datePatterns[i];
					this.AddPattern(datePattern, locale);
					for (int j = 3; j >= 0; j--) {
						string combined = global::java.text.MessageFormat.format(dateTimePattern, new object[] {
							timePatterns[j], datePattern});
						this.AddPattern(combined, locale);
					}
				}
			} catch (global::System.Exception ex) {
				global::cytanor.report.BaseUtils.error(global::ikvm.runtime.Util.mapException(ex));
			}
		}

		/// <summary>
		/// Same scheme using the getDateFormatData bundle, whose single DateTimePatterns array
		/// holds time patterns at 0..3, date patterns at 4..7 and the combining template at 8.
		/// </summary>
		private void LoadPatternsFromDateFormatData(global::java.util.Locale locale) {
			try {
				global::java.lang.Class localeData = global::java.lang.Class.forName("sun.util.resources.LocaleData", GetCallerId());
				global::java.lang.reflect.Method getDateFormatData = localeData.getMethod("getDateFormatData", new global::java.lang.Class[] {
					global::ikvm.@internal.ClassLiteral<global::java.util.Locale>.Value}, GetCallerId());
				global::java.util.ResourceBundle bundle = (global::java.util.ResourceBundle)getDateFormatData.invoke(null, new object[] {
					locale}, GetCallerId());
				string[] dateTimePatterns = bundle.getStringArray("DateTimePatterns");
				string combinedPattern = dateTimePatterns[8];
				for (int i = 7; i >= 4; i--) {
					string datePattern = dateTimePatterns[i];
					this.AddPattern(datePattern, locale);
					for (int j = 3; j >= 0; j--) {
						string combined = global::java.text.MessageFormat.format(combinedPattern, new object[] {
							dateTimePatterns[j], datePattern});
						this.AddPattern(combined, locale);
					}
				}
			} catch (global::System.Exception ex) {
				global::cytanor.report.BaseUtils.error(global::ikvm.runtime.Util.mapException(ex));
			}
		}

		/// <summary>
		/// Only called for the letters accepted by ParsePattern's switch, so the throw marks a
		/// letter missing from one of the two lists.
		/// </summary>
		private PatternField ToPatternField(char ch) {
			switch (ch) {
				case 'y':
					return PatternField.Year;
				case 'M':
					return PatternField.Month;
				case 'd':
					return PatternField.Day;
				case 'E':
					return PatternField.DayInWeek;
				case 'G':
					return PatternField.Era;
				case 'H':
				case 'h':
					return PatternField.Hour;
				case 'm':
					return PatternField.Minute;
				case 's':
					return PatternField.Second;
				case 'a':
					return PatternField.AmPm;
				case 'Z':
				case 'z':
					return PatternField.Timezone;
				case 'S':
					return PatternField.Milliseconds;
				default:
					throw new global::java.lang.IllegalStateException(global::java.lang.String.valueOf(ch));
			}
		}

		/// <summary>
		/// Patterns are loaded for every locale before names are registered, and both steps fill
		/// the same trie. When two locales share a lowercased name, the later locale's index wins
		/// in nameIndex.
		/// </summary>
		public LocaleDateParser(params global::java.util.Locale[] locales) {
			this.patternTrie = new PatternTrieNode(null);
			this.nameIndex = new global::java.util.HashMap();
			this.patterns = new global::java.util.ArrayList();
			foreach (global::java.util.Locale locale in locales) {
				this.LoadPatterns(locale);
			}

			foreach (global::java.util.Locale locale in locales) {
				// The name loop skips null locales; the pattern loop above does not.
				if (locale == null) {
					continue;
				}
				global::java.text.DateFormatSymbols symbols = new global::java.text.DateFormatSymbols(locale);
				string[] months = symbols.getMonths();
				for (int i = 0; i < months.Length; i++) {
					this.RegisterWord(months[i]);
					this.nameIndex.put(global::java.lang.String.instancehelper_toLowerCase(months[i]), global::java.lang.Integer.valueOf(i));
				}

				string[] shortMonths = symbols.getShortMonths();
				for (int i = 0; i < shortMonths.Length; i++) {
					this.RegisterWord(shortMonths[i]);
					this.nameIndex.put(global::java.lang.String.instancehelper_toLowerCase(shortMonths[i]), global::java.lang.Integer.valueOf(i));
				}

				// Weekday names only go into the trie so they come out as separate word tokens.
				string[] shortWeekdays = symbols.getShortWeekdays();
				for (int i = 0; i < shortWeekdays.Length; i++) {
					this.RegisterWord(shortWeekdays[i]);
				}

				string[] weekdays = symbols.getWeekdays();
				for (int i = 0; i < weekdays.Length; i++) {
					this.RegisterWord(weekdays[i]);
				}
			}

			// am and pm are not added to the trie here; they reach ResolveNames as plain pending
			// text.
			this.nameIndex.put("am", global::java.lang.Integer.valueOf(-1));
			this.nameIndex.put("pm", global::java.lang.Integer.valueOf(-1));
		}

		/// <summary>
		/// Samples should be scanned one after another on the same instance; each call can only
		/// remove patterns. The i-- keeps the loop index on the entry that moved into the removed
		/// slot.
		/// </summary>
		internal virtual void scanValue(string dateTimeStr) {
			global::java.util.ArrayList tokens = this.Tokenize(dateTimeStr);
			this.DetectYear(tokens);
			this.ResolveNames(tokens);
			for (int i = 0; i < this.patterns.size(); i++) {
				object[] pieces = PatternKey.GetArguments((PatternKey)this.patterns.get(i));
				if (!this.Matches(tokens, pieces)) {
					this.patterns.remove(i);
					i--;
				}
			}
		}

		internal virtual int GetPatternCount() {
			return this.patterns.size();
		}

		/// <summary>
		/// Returns the live list, so changes by the caller affect later scans.
		/// </summary>
		internal virtual global::java.util.ArrayList GetPatterns() {
			return this.patterns;
		}

		static LocaleDateParser() {
			// Evaluated once per process; Java 1.8 or higher selects the FormatData loader.
			useFormatDataBundle = global::cytanor.shared.utils.Version.getJavaVersion().isHigherOrEquals(new global::cytanor.shared.utils.Version("1.8"));
		}

		/// <summary>
		/// Creates one shared DefaultCallerId on first use and passes it to every reflective call.
		/// </summary>
		internal static global::ikvm.@internal.CallerID GetCallerId() {
			if (callerId == null) callerId = new DefaultCallerId();
			return callerId;
		}

		/// <summary>
		/// Identity of a stored pattern is pattern text plus locale; arguments holds the
		/// ParsePattern result, which is set after construction.
		/// </summary>
		internal class PatternKey : global::java.lang.Object {

			private string pattern;

			private global::java.util.Locale locale;

			private object[] arguments;

			public PatternKey(string pattern, global::java.util.Locale locale) {
				this.pattern = pattern;
				this.locale = locale;
			}

			public virtual void SetArguments(object[] arguments) {
				this.arguments = arguments;
			}

			public override bool equals(object obj) {
				if (!(obj is PatternKey)) {
					return false;
				}
				PatternKey other = (PatternKey)obj;
				return this.pattern.Equals(other.pattern) && this.locale.equals(other.locale);
			}

			public virtual string getPattern() {
				return this.pattern;
			}

			public virtual global::java.util.Locale getLocale() {
				return this.locale;
			}

			internal static object[] GetArguments(PatternKey key) {
				return key.arguments;
			}
		}

		/// <summary>
		/// A sample token; the private constructor starts it as Unknown with value -1, the value
		/// that means not a number. The static setters return what they store.
		/// </summary>
		internal class DateToken : global::java.lang.Object {

			private PatternField kind;

			private string text;

			private int value;

			internal DateToken(FieldMap unused) : this() {
			}

			internal static PatternField GetKind(DateToken token) {
				return token.kind;
			}

			internal static int SetValue(DateToken token, int value) {
				token.value = value;
				return value;
			}

			internal static PatternField SetKind(DateToken token, PatternField kind) {
				token.kind = kind;
				return kind;
			}

			internal static string SetText(DateToken token, string text) {
				token.text = text;
				return text;
			}

			internal static int GetValue(DateToken token) {
				return token.value;
			}

			internal static string GetText(DateToken token) {
				return token.text;
			}

			private DateToken() {
				this.kind = PatternField.Unknown;
				this.value = -1;
			}
		}

		/// <summary>
		/// Maps PatternField ordinals to the case numbers used in IsValidValue; Unknown and AmPm
		/// keep 0 and fall to the default case.
		/// </summary>
		internal class FieldMap : global::java.lang.Object {

			internal static int[] ordinalMap;

			public static void InitializeMap() {
			}

			static FieldMap() {
				ordinalMap = new int[PatternField.values().Length];
				try {
					ordinalMap[PatternField.Year.ordinal()] = 1;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Milliseconds.ordinal()] = 2;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Month.ordinal()] = 3;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Day.ordinal()] = 4;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.DayInWeek.ordinal()] = 5;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Era.ordinal()] = 6;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Timezone.ordinal()] = 7;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Hour.ordinal()] = 8;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Minute.ordinal()] = 9;
				} catch (global::java.lang.NoSuchFieldError) {
				}

				try {
					ordinalMap[PatternField.Second.ordinal()] = 10;
				} catch (global::java.lang.NoSuchFieldError) {
				}
			}
		}

		/// <summary>
		/// Field kinds for pattern letters, plus Unknown for tokens not yet tagged.
		/// </summary>
		internal sealed class PatternField : global::java.lang.Enum {

			public static PatternField Unknown;

			public static PatternField Era;

			public static PatternField Year;

			public static PatternField Month;

			public static PatternField Day;

			public static PatternField DayInWeek;

			public static PatternField Hour;

			public static PatternField Minute;

			public static PatternField Second;

			public static PatternField Milliseconds;

			public static PatternField AmPm;

			public static PatternField Timezone;

			private static PatternField[] allValues;

			public static void InitializeFields() {
			}

			/// <summary>
			/// Returns a copy so callers cannot reorder the shared array.
			/// </summary>
			public static PatternField[] values() {
				return (PatternField[])allValues.Clone();
			}

			private PatternField(string name, int ordinal) : base(name, ordinal) {
			}

			public static PatternField valueOf(string name) {
				return (PatternField)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<PatternField>.Value, name);
			}

			static PatternField() {
				Unknown = new PatternField("UNKNOWN", 0);
				Era = new PatternField("ERA", 1);
				Year = new PatternField("YEAR", 2);
				Month = new PatternField("MONTH", 3);
				Day = new PatternField("DAY", 4);
				DayInWeek = new PatternField("DAY_IN_WEEK", 5);
				Hour = new PatternField("HOUR", 6);
				Minute = new PatternField("MINUTE", 7);
				Second = new PatternField("SECOND", 8);
				Milliseconds = new PatternField("MILLISECONDS", 9);
				AmPm = new PatternField("AM_PM", 10);
				Timezone = new PatternField("TIMEZONE", 11);
				allValues = new PatternField[] {
					Unknown,
					Era,
					Year,
					Month,
					Day,
					DayInWeek,
					Hour,
					Minute,
					Second,
					Milliseconds,
					AmPm,
					Timezone};
			}
		}

		/// <summary>
		/// Trie node keyed by lowercased characters; last marks the end of a registered word.
		/// </summary>
		internal class PatternTrieNode : global::java.lang.Object {

			private global::java.util.HashMap children;

			private bool last;

			internal PatternTrieNode(FieldMap unused) : this() {
			}

			internal static bool IsTerminal(PatternTrieNode node) {
				return node.isLast();
			}

			internal static PatternTrieNode Advance(PatternTrieNode node, char ch) {
				return node.GetOrCreateChild(ch);
			}

			internal static void SetTerminal(PatternTrieNode node, bool terminal) {
				node.SetLast(terminal);
			}

			internal static PatternTrieNode Step(PatternTrieNode node, char ch) {
				return node.GetChild(ch);
			}

			private PatternTrieNode() {
				this.children = new global::java.util.HashMap();
			}

			private void SetLast(bool terminal) {
				this.last = terminal;
			}

			private bool isLast() {
				return this.last;
			}

			/// <summary>
			/// Used while registering: creates missing nodes, so the path always exists afterwards.
			/// </summary>
			private PatternTrieNode GetOrCreateChild(char ch) {
				global::java.lang.Character key = global::java.lang.Character.valueOf(global::java.lang.Character.toLowerCase(ch));
				PatternTrieNode child = (PatternTrieNode)this.children.get(key);
				if (child == null) {
					child = new PatternTrieNode();
					this.children.put(key, child);
				}

				return child;
			}

			/// <summary>
			/// Used while tokenizing: returns null when no registered word continues with this
			/// character.
			/// </summary>
			private PatternTrieNode GetChild(char ch) {
				global::java.lang.Character key = global::java.lang.Character.valueOf(global::java.lang.Character.toLowerCase(ch));
				return (PatternTrieNode)this.children.get(key);
			}
		}

		/// <summary>
		/// Caller identity handed to the reflective class lookup, method lookup and invoke calls.
		/// </summary>
		private sealed class DefaultCallerId : global::ikvm.@internal.CallerID {

			internal DefaultCallerId() {
			}
		}
	}
}
