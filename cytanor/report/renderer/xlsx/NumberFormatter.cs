/*
 * Maps number-format settings to a spreadsheet number-format id. Where a built-in id fits it is
 * reused; otherwise a custom format code is built and registered with the drawing part.
 * FormatNumber, ReadLocaleCurrency and BuildFormatCode share state through static fields.
 * FormatNumber resets some of those fields, lets the locale reader fill them, overrides them
 * according to the settings type, and only then does BuildFormatCode read them. A custom code has
 * a positive section, a negative section and an optional zero section, joined by ';'.
 */
using cytanor.report.renderer.doc;
using java.lang;
using java.text;
using java.util;

namespace cytanor.report.renderer.xlsx
{
	internal class NumberFormatter : global::java.lang.Object
	{
		/// <summary>
		/// Set by ReadLocaleCurrency when the locale's negative suffix has a gap before the symbol.
		/// AppendSymbol then writes a space before a trailing symbol if no separator is set.
		/// </summary>
		private static bool spaceWhenNoSeparator;

		/// <summary>
		/// 1 means a leading minus, 2 a trailing minus and 3 parentheses, as BuildFormatCode uses
		/// them.
		/// </summary>
		private static int negativeType;

		private static string currencySymbol;

		/// <summary>
		/// 0 means no symbol is written. Any value above 0 places the symbol, and 1 also adds
		/// accounting padding and fill.
		/// </summary>
		private static int currencySymbolType;

		private static int decimalDigits;

		/// <summary>
		/// 0 and 1 put the symbol before the digits (0 gives symbol then sign, 1 gives sign then
		/// symbol). 2 and 3 put it after the digits, with a trailing sign before the symbol in 2
		/// and after it in 3. -1 places no symbol.
		/// </summary>
		private static int currencyPosition;

		private static string currencySeparator;

		/// <summary>
		/// 0 writes the symbol unquoted, and any other value wraps it in double quotes.
		/// </summary>
		private static int symbolQuoting;

		/// <summary>
		/// Counts how many times the magnitude can be divided by 1000 before it drops below 1000.
		/// For 1,234,567 the steps are 1234 and then 1, giving 2 groups. Returns 0 for a null
		/// number, when grouping is disabled, for a "." or "," separator, and for magnitudes of
		/// 2^63 or more, which a long cannot hold.
		/// </summary>
		private static int CountThousandsGroups(global::java.lang.Number number, bool enabled, string separator)
		{
			if (number == null || !enabled)
			{
				return 0;
			}
			if (global::java.lang.String.instancehelper_equals(".", separator) || global::java.lang.String.instancehelper_equals(",", separator))
			{
				return 0;
			}
			int groups = 0;
			if (Math.abs(number.doubleValue()) < 9.2233720368547758E+18)
			{
				long rest = Math.abs(number.longValue());
				while (rest >= 1000L)
				{
					rest /= 1000L;
					groups++;
				}
			}
			return groups;
		}

		/// <summary>
		/// Escapes each separator character with a backslash so the format code shows it literally.
		/// A null separator gives one plain space, but only when spaceIfMissing is set. An empty
		/// separator writes nothing.
		/// </summary>
		private static void AppendSeparator(StringBuilder sb, string separator, bool spaceIfMissing)
		{
			if (separator != null)
			{
				for (int i = 0; i < global::java.lang.String.instancehelper_length(separator); i++)
				{
					sb.append('\\');
					sb.append(global::java.lang.String.instancehelper_charAt(separator, i));
				}
				return;
			}
			if (!spaceIfMissing)
			{
				return;
			}
			sb.append(' ');
		}

		/// <summary>
		/// separatorFirst is true for symbols placed after the digits, so the separator sits
		/// between the digits and the symbol. It is false for symbols placed before the digits.
		/// Quotes mark the symbol as literal text in the code.
		/// </summary>
		private static void AppendSymbol(bool separatorFirst, string separator, StringBuilder sb, string symbol, bool spaceIfMissing, bool quoted)
		{
			if (separatorFirst)
			{
				AppendSeparator(sb, separator, spaceIfMissing);
			}
			if (quoted)
			{
				sb.append("\"");
			}
			sb.append(symbol);
			if (quoted)
			{
				sb.append("\"");
			}
			if (!separatorFirst)
			{
				AppendSeparator(sb, separator, spaceIfMissing);
			}
		}

		/// <summary>
		/// 0 decimals gives id 1, or 3 when parens is set; 2 decimals gives id 2, or 4 when parens
		/// is set. Any other digit count returns -1. In the spreadsheet standard's built-in table,
		/// 3 and 4 are the grouped forms "#,##0" and "#,##0.00".
		/// </summary>
		private static int GetBuiltInFormatId(int digits, bool parens)
		{
			int result = -1;
			switch (digits)
			{
			case 0:
				result = ((!parens) ? 1 : 3);
				break;
			case 2:
				result = ((!parens) ? 2 : 4);
				break;
			}
			return result;
		}

		/// <summary>
		/// FormatNumber resets most of these fields on every call, but not currencySymbol or
		/// decimalDigits. Those two keep their last value until the locale reader or the settings
		/// assign them again.
		/// </summary>
		static NumberFormatter()
		{
			negativeType = 1;
			currencySymbol = null;
			currencySymbolType = 0;
			decimalDigits = 2;
			currencyPosition = -1;
			currencySeparator = null;
			symbolQuoting = -1;
		}

		/// <summary>
		/// Returns 0 when settings or part is null. Otherwise it returns the id the part already
		/// has for these settings, or it chooses one and stores it.
		/// </summary>
		internal static int FormatNumber(NumberFormatSettings settings, DrawingPart2 part, Number number)
		{
			if (settings == null || part == null)
			{
				return 0;
			}
			// The reset has to come before ReadLocaleCurrency, which changes these fields only for
			// some locale patterns; without it, values from an earlier call would carry over.
			symbolQuoting = -1;
			currencySymbolType = 0;
			currencyPosition = -1;
			negativeType = 1;
			spaceWhenNoSeparator = false;
			currencySeparator = settings.getCurrencySeparator();
			// Type 2 takes every currency detail from the settings, so the locale is read only for
			// the other types.
			if (settings.getNumberFormatType() != 2)
			{
				ReadLocaleCurrency(part.getLocale());
			}
			// A result of -1 means the part has no id stored for these settings yet.
			int formatId = part.GetFormatId(settings);
			if (formatId == -1)
			{
				formatId = 0;
				int customCode = 1;
				switch (settings.getNumberFormatType())
				{
				case 4:
					// A built-in id covers 0 or 2 decimals. Any other count needs a custom code,
					// built without a symbol.
					if (settings.GetDecimalDigits() == 0 || settings.GetDecimalDigits() == 2)
					{
						formatId = GetBuiltInFormatId(settings.GetDecimalDigits(), settings.IsNegativeInParens());
						customCode = 0;
					}
					else
					{
						currencySymbolType = 0;
						currencySymbol = null;
						decimalDigits = settings.GetDecimalDigits();
					}
					break;
				case 6:
					// Keeps whatever symbol the locale read set, and uses symbol type 2, which
					// places the symbol without accounting padding.
					decimalDigits = 2;
					currencySymbolType = 2;
					break;
				case 5:
					// Percent: an unquoted "%" after the digits with 2 decimals. Because the type
					// is 1, accounting padding is added.
					currencySymbolType = 1;
					currencySymbol = "%";
					currencyPosition = 3;
					decimalDigits = 2;
					symbolQuoting = 0;
					break;
				case 2:
					// Only the plain case may use a built-in id: no symbol, leading minus, zero
					// shown as "0" and decimal point shown. Even then GetBuiltInFormatId must find
					// an id for the digit count; otherwise the code goes on to the custom path
					// below.
					if (settings.getCurrencySymbolType() == 0 && settings.getNegativeType() == 1 && global::java.lang.String.instancehelper_equals("0", settings.getZeroValueString()) && settings.IsDecimalPointShown())
					{
						int builtInId = GetBuiltInFormatId(settings.GetDecimalDigits(), settings.IsNegativeInParens());
						if (builtInId != -1)
						{
							formatId = builtInId;
							customCode = 0;
							break;
						}
					}
					currencySymbol = settings.getCurrencySymbol();
					currencySeparator = settings.getCurrencySeparator();
					currencyPosition = settings.getCurrencyPosition();
					decimalDigits = settings.GetDecimalDigits();
					negativeType = settings.getNegativeType();
					currencySymbolType = settings.getCurrencySymbolType();
					if (currencySymbolType == 0)
					{
						currencySymbol = null;
					}
					else
					{
						currencySymbol = settings.getCurrencySymbol();
						// Any symbol that contains "%" is cut down to "%" alone.
						if (global::java.lang.String.instancehelper_indexOf(currencySymbol, "%") != -1)
						{
							currencySymbol = "%";
						}
					}
					break;
				default:
					// Every other type gets built-in id 1, or 3 when parens is set, so no decimals
					// are shown.
					currencySymbolType = 0;
					currencySymbol = null;
					formatId = GetBuiltInFormatId(0, settings.IsNegativeInParens());
					customCode = 0;
					break;
				}
				if (customCode != 0)
				{
					// A new id is taken from the part and registered with this code.
					string formatCode = BuildFormatCode(settings, number);
					formatId = part.NextFormatId();
					part.AddFormatCode(formatId, formatCode);
				}
				// Stores the chosen id, whether built-in or custom, against these settings.
				part.PutFormatId(settings, formatId);
			}
			return formatId;
		}

		/// <summary>
		/// sections[i] holds the text up to and including the digits, and suffixes[i] holds the
		/// text after them, for the positive, negative and zero cases in that order. Example: no
		/// symbol, leading minus, 2 decimals, decimal point shown, IsGroupingEnabled and
		/// IsNegativeInParens both false, and a null zero string give "0.00;-0.00;0.00".
		/// </summary>
		private static string BuildFormatCode(NumberFormatSettings settings, Number number)
		{
			int symbolType = currencySymbolType;
			int negType = negativeType;
			// When IsGroupingEnabled is true, the zero section gets only '#' and no symbol.
			int suppressZero = (settings.IsGroupingEnabled() ? 1 : 0);
			string zeroValueString = settings.getZeroValueString();
			// IsNegativeInParens turns on digit grouping here, which matches GetBuiltInFormatId
			// choosing the grouped ids for the same flag.
			int useThousands = (settings.IsNegativeInParens() ? 1 : 0);
			string thousandsSeparator = settings.getThousandsSeparatorSymbol();
			if (useThousands == 0 || thousandsSeparator == null)
			{
				thousandsSeparator = "";
			}
			StringBuilder[] sections = new StringBuilder[3]
			{
				new StringBuilder(),
				new StringBuilder(),
				new StringBuilder()
			};
			StringBuilder[] suffixes = new StringBuilder[3]
			{
				new StringBuilder(),
				new StringBuilder(),
				new StringBuilder()
			};
			string prefixPadding = "";
			string suffixPadding = "";
			// In format codes, '*' repeats the next character to fill the cell, and "_x" leaves a
			// gap the width of x.
			string fill = "* ";
			// Symbol type 1 adds the fill and padding that keep positive and negative values
			// aligned.
			int accounting = ((symbolType == 1) ? 1 : 0);
			string decimalPoint = ".";
			string negativePrefix = "";
			string negativeSuffix = "";
			switch (negType)
			{
			case 1:
				negativePrefix = "-";
				if (accounting != 0)
				{
					prefixPadding = "_-";
				}
				break;
			case 2:
				negativeSuffix = "-";
				suffixPadding = "_-";
				break;
			case 3:
				negativePrefix = "(";
				negativeSuffix = ")";
				if (accounting != 0)
				{
					prefixPadding = "_(";
				}
				suffixPadding = "_)";
				break;
			}
			int position = currencyPosition;
			if (symbolType > 0)
			{
				string symbol = currencySymbol;
				bool quoted = symbolQuoting != 0;
				switch (position)
				{
				// Position 1: the sign or opening parenthesis is written before the symbol.
				case 1:
					switch (negType)
					{
					case 1:
						sections[0].append(prefixPadding);
						sections[1].append(negativePrefix);
						sections[2].append(prefixPadding);
						break;
					case 2:
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					case 3:
						sections[0].append(prefixPadding);
						sections[1].append(negativePrefix);
						sections[2].append(prefixPadding);
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					}
					AppendSymbol(false, currencySeparator, sections[0], symbol, false, quoted);
					AppendSymbol(false, currencySeparator, sections[1], symbol, false, quoted);
					if (suppressZero == 0)
					{
						AppendSymbol(false, currencySeparator, sections[2], symbol, false, quoted);
					}
					if (accounting != 0)
					{
						sections[0].append(fill);
						sections[1].append(fill);
						sections[2].append(fill);
					}
					break;
				// Position 0: the symbol comes first and the sign follows it.
				case 0:
					AppendSymbol(false, currencySeparator, sections[0], symbol, false, quoted);
					AppendSymbol(false, currencySeparator, sections[1], symbol, false, quoted);
					if (suppressZero == 0)
					{
						AppendSymbol(false, currencySeparator, sections[2], symbol, false, quoted);
					}
					if (accounting != 0)
					{
						sections[0].append(fill);
						sections[1].append(fill);
						sections[2].append(fill);
					}
					switch (negType)
					{
					case 1:
						sections[1].append("-");
						break;
					case 2:
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					case 3:
						sections[1].append(negativePrefix);
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					}
					break;
				// Position 2: the trailing sign or parenthesis goes into the suffix before the
				// symbol.
				case 2:
					switch (negType)
					{
					case 1:
						sections[1].append("-");
						break;
					case 2:
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					case 3:
						sections[1].append(negativePrefix);
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					}
					AppendSymbol(true, currencySeparator, suffixes[0], symbol, spaceWhenNoSeparator, quoted);
					AppendSymbol(true, currencySeparator, suffixes[1], symbol, spaceWhenNoSeparator, quoted);
					if (suppressZero == 0)
					{
						AppendSymbol(true, currencySeparator, suffixes[2], symbol, spaceWhenNoSeparator, quoted);
					}
					break;
				// Position 3: the symbol goes into the suffix before any trailing sign.
				case 3:
					AppendSymbol(true, currencySeparator, suffixes[0], symbol, spaceWhenNoSeparator, quoted);
					AppendSymbol(true, currencySeparator, suffixes[1], symbol, spaceWhenNoSeparator, quoted);
					if (suppressZero == 0)
					{
						AppendSymbol(true, currencySeparator, suffixes[2], symbol, spaceWhenNoSeparator, quoted);
					}
					switch (negType)
					{
					case 1:
						sections[1].append("-");
						break;
					case 2:
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					case 3:
						sections[1].append(negativePrefix);
						suffixes[0].append(suffixPadding);
						suffixes[1].append(negativeSuffix);
						suffixes[2].append(suffixPadding);
						break;
					}
					break;
				}
			}
			else
			{
				// With no symbol, only the sign is placed.
				switch (negType)
				{
				case 1:
					sections[1].append("-");
					break;
				case 2:
					suffixes[0].append(suffixPadding);
					suffixes[1].append(negativeSuffix);
					suffixes[2].append(suffixPadding);
					break;
				case 3:
					sections[1].append(negativePrefix);
					suffixes[0].append(suffixPadding);
					suffixes[1].append(negativeSuffix);
					suffixes[2].append(suffixPadding);
					break;
				}
			}
			if (useThousands != 0)
			{
				int groups = CountThousandsGroups(number, true, thousandsSeparator);
				// Zero groups fall back to "#,##", which together with the final digit gives the
				// standard grouped pattern.
				if (groups == 0)
				{
					string groupSeparator = ",";
					for (int k = 0; k < 2; k++)
					{
						sections[k].append('#').append(groupSeparator).append('#')
							.append('#');
					}
				}
				else
				{
					// Each group adds "#", the escaped separator and "##". With separator "'" and
					// 2 groups, the section reads "#\'###\'##" before the final digit.
					for (int k = 0; k < 2; k++)
					{
						for (int g = 0; g < groups; g++)
						{
							sections[k].append('#');
							for (int c = 0; c < global::java.lang.String.instancehelper_length(thousandsSeparator); c++)
							{
								sections[k].append('\\').append(global::java.lang.String.instancehelper_charAt(thousandsSeparator, c));
							}
							sections[k].append('#').append('#');
						}
					}
				}
			}
			// The last integer digit is '0' when the decimal point is shown and '#' otherwise, in
			// the positive and negative sections.
			for (int i = 0; i < 2; i++)
			{
				if (settings.IsDecimalPointShown())
				{
					sections[i].append('0');
					continue;
				}
				sections[i].append('#');
			}
			if (suppressZero != 0)
			{
				sections[2].append('#');
			}
			else if (zeroValueString != null)
			{
				// A zero string other than "0" or "-" leaves the zero section without digits.
				if (global::java.lang.String.instancehelper_equals(zeroValueString, "0"))
				{
					sections[2].append('0');
				}
				else if (global::java.lang.String.instancehelper_equals(zeroValueString, "-"))
				{
					sections[2].append('-');
				}
			}
			else
			{
				// With a null zero string, 2 decimals and the decimal point shown, the zero
				// section becomes "0.00"; with 0 decimals it becomes "0".
				if (decimalDigits == 0 || settings.IsDecimalPointShown())
				{
					sections[2].append('0');
				}
				if (decimalDigits > 0)
				{
					sections[2].append('.');
					for (int d = 0; d < decimalDigits; d++)
					{
						sections[2].append('0');
					}
				}
			}
			if (decimalDigits > 0)
			{
				for (int k = 0; k < 2; k++)
				{
					sections[k].append(decimalPoint);
					for (int d = 0; d < decimalDigits; d++)
					{
						sections[k].append('0');
					}
				}
			}
			for (int j = 0; j < 3; j++)
			{
				if (suffixes[j] != null)
				{
					sections[j].append(suffixes[j]);
				}
			}
			sections[0].append(';').append(sections[1]);
			// An empty zero section is left out, which gives a two-section code.
			if (sections[2].length() > 0)
			{
				sections[0].append(';').append(sections[2]);
			}
			string formatCode = sections[0].toString();
			// -1 means no prefix. Language 1 adds LocalePrefixes[1], and any other value adds an
			// empty prefix.
			if (settings.getNumeralLanguage() != -1)
			{
				string languagePrefix = "";
				if (settings.getNumeralLanguage() == 1)
				{
					languagePrefix = DrawingPart2.LocalePrefixes[1];
				}
				formatCode = languagePrefix + formatCode;
			}
			return formatCode;
		}

		/// <summary>
		/// Derives the symbol, decimal count, symbol position, negative style and space flag from
		/// where the symbol, the minus sign and parentheses sit in the locale's negative prefix and
		/// suffix. The position starts at 3, and the negative type keeps its reset value 1 unless a
		/// branch changes it.
		/// </summary>
		private static void ReadLocaleCurrency(Locale locale)
		{
			try
			{
				DecimalFormat decimalFormat = (DecimalFormat)global::java.text.NumberFormat.getCurrencyInstance(locale);
				DecimalFormatSymbols decimalFormatSymbols = decimalFormat.getDecimalFormatSymbols();
				currencySymbol = decimalFormatSymbols.getCurrencySymbol();
				decimalDigits = decimalFormat.getMaximumFractionDigits();
				int minusSign = decimalFormatSymbols.getMinusSign();
				string negativePrefix = decimalFormat.getNegativePrefix();
				string negativeSuffix = decimalFormat.getNegativeSuffix();
				currencyPosition = 3;
				int symbolInPrefix = global::java.lang.String.instancehelper_indexOf(negativePrefix, currencySymbol);
				int symbolInSuffix = global::java.lang.String.instancehelper_indexOf(negativeSuffix, currencySymbol);
				int minusInPrefix = global::java.lang.String.instancehelper_indexOf(negativePrefix, minusSign);
				int minusInSuffix = global::java.lang.String.instancehelper_indexOf(negativeSuffix, minusSign);
				// 40 and 41 are the character codes of '(' and ')'.
				int openParen = global::java.lang.String.instancehelper_indexOf(negativePrefix, 40);
				int closeParen = global::java.lang.String.instancehelper_indexOf(negativeSuffix, 41);
				if (minusInPrefix == -1 && minusInSuffix == -1)
				{
					// With no minus sign, parentheses in both parts give type 3. A symbol in the
					// prefix then also moves it to position 1.
					if (openParen != -1 && closeParen != -1)
					{
						if (symbolInPrefix != -1)
						{
							currencyPosition = 1;
						}
						negativeType = 3;
					}
				}
				else if (symbolInPrefix != -1)
				{
					// Symbol in the prefix: position 0 when the symbol comes before the minus
					// there, 1 when it comes after. A minus found only in the suffix also gives 0.
					if (minusInPrefix != -1)
					{
						currencyPosition = ((symbolInPrefix < minusInPrefix) ? 0 : 1);
					}
					else
					{
						currencyPosition = 0;
					}
				}
				else if (minusInPrefix != -1)
				{
					// Minus in the prefix but symbol not: the position stays 3. A symbol past the
					// suffix's first character, as with prefix "-" and suffix " S", sets the space
					// flag.
					if (symbolInSuffix > 0)
					{
						spaceWhenNoSeparator = true;
					}
				}
				else if (minusInSuffix < symbolInSuffix)
				{
					// A minus before the symbol in the suffix gives position 2 and a trailing
					// minus. A gap between them, as in suffix "- S", sets the space flag.
					currencyPosition = 2;
					if (symbolInSuffix > minusInSuffix + 1)
					{
						spaceWhenNoSeparator = true;
					}
					negativeType = 2;
				}
			}
			catch (global::System.Exception)
			{
				// A failed cast or lookup is only logged in debug mode. Fields assigned before the
				// failure keep their new values.
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("XLSX export: cannot cast in decimal format");
				}
			}
		}
	}
}
