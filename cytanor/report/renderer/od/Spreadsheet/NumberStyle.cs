/*
 * Writes an ODF number style whose element name is "number:" plus the base name plus "-style". The
 * constructor configures it from format settings and a locale, choosing decimal places, grouping,
 * a percent or currency symbol, negative-number markers and zero handling by the settings' format
 * type. WriteAttributes emits up to three style elements: an optional zero style (suffix NU), a
 * volatile positive style (suffix PO) and the main style under the style's own name. The main
 * style writes the negative layout and maps zero and positive values to the other two. WriteOpen
 * writes nothing, and equality and hashing cover every configured field.
 */
using cytanor.report.renderer.doc;
using java.lang;
using java.text;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class NumberStyle : NumberStyle2
	{
		private readonly NumberFormatSettings formatSettings;

		private string language;

		private string country;

		/// <summary>
		/// Defaults to 2. Format type 3 sets it to 0, and types 2, 4 and 5 take it from the
		/// settings.
		/// </summary>
		private int decimalPlaces;

		private bool suppressZero;

		private string zeroValueText;

		private int minIntegerDigits;

		private bool useGrouping;

		/// <summary>
		/// Flips where a minus appears. With negative type 1 the minus is written on the positive
		/// layout instead of the negative one, and with type 2 the trailing minus is dropped.
		/// </summary>
		private bool reverseSign;

		private string symbol;

		private bool isCurrencySymbol;

		/// <summary>
		/// Text between symbol and number, written after a leading symbol or before a trailing one.
		/// Null writes nothing, and the default is one space.
		/// </summary>
		private string symbolSeparator;

		/// <summary>
		/// 0 writes no sign, 1 a leading minus, 2 a trailing minus, and 3 parentheses around the
		/// number.
		/// </summary>
		private int negativeType;

		private bool showSymbol;

		/// <summary>
		/// Selects one of four orders in WriteStyle. 0 is symbol, sign, number; 1 is sign, symbol,
		/// number; 2 is number, sign, symbol; 3 is sign, number, symbol. Any other value writes no
		/// content inside the style element.
		/// </summary>
		private int symbolPosition;

		private bool leadingZero;

		private int formatType;

		private int currencySymbolType;

		/// <summary>
		/// Writes the number:number element. The grouping attribute is only emitted when grouping
		/// is true and is omitted rather than written as false.
		/// </summary>
		private void WriteNumber(OdsWriter writer, int places, int minDigits, bool grouping)
		{
			writer.StartElement("number:number");
			writer.WriteAttribute("number:decimal-places", java.lang.String.valueOf(places));
			writer.WriteAttribute("number:min-integer-digits", java.lang.String.valueOf(minDigits));
			if (grouping)
			{
				writer.WriteAttribute("number:grouping", "true");
			}
			writer.EndElement();
		}

		/// <summary>
		/// Writes the part of the negative marker that precedes the number: a minus for type 1 or
		/// an opening parenthesis for type 3. Type 2's marker is written only by
		/// WriteNegativeSuffix.
		/// </summary>
		private void WriteNegativePrefix(OdsWriter writer, int type, bool negative)
		{
			if (type == 0)
			{
				return;
			}
			if (type == 1)
			{
				// The minus is written when exactly one of negative and reverseSign is true: the
				// negative layout without reversal, or the positive layout with reversal.
				if (negative != reverseSign)
				{
					writer.StartElement("number:text");
					writer.WriteText("-");
					writer.EndElement();
				}
			}
			else if (type == 3 && negative)
			{
				writer.StartElement("number:text");
				writer.WriteText("(");
				writer.EndElement();
			}
		}

		/// <summary>
		/// Writes one complete number style using the shared language, country and symbol fields.
		/// The negative flag selects the sign layout, and when it is false the style is marked
		/// volatile. withMaps adds style:map entries that redirect values to the positive and zero
		/// styles named by the caller.
		/// </summary>
		private void WriteStyle(OdsWriter writer, string styleName, string positiveStyleName, string zeroStyleName, bool negative, bool withMaps)
		{
			string elementName = new StringBuilder().append("number:").append(GetBaseName()).append("-style")
				.toString();
			writer.StartElement(elementName);
			writer.WriteAttribute("style:name", styleName);
			writer.WriteAttribute("number:language", language);
			writer.WriteAttribute("number:country", country);
			if (!negative)
			{
				writer.WriteAttribute("style:volatile", "true");
			}
			switch (symbolPosition)
			{
			case 0:
				WriteSymbol(writer, showSymbol, isCurrencySymbol, symbol, symbolSeparator, symbolLeading: true, language, country);
				WriteNegativePrefix(writer, negativeType, negative);
				WriteNumber(writer, decimalPlaces, minIntegerDigits, useGrouping);
				WriteNegativeSuffix(writer, negativeType, negative);
				break;
			case 1:
				WriteNegativePrefix(writer, negativeType, negative);
				WriteSymbol(writer, showSymbol, isCurrencySymbol, symbol, symbolSeparator, symbolLeading: true, language, country);
				WriteNumber(writer, decimalPlaces, minIntegerDigits, useGrouping);
				WriteNegativeSuffix(writer, negativeType, negative);
				break;
			case 2:
				WriteNumber(writer, decimalPlaces, minIntegerDigits, useGrouping);
				WriteNegativePrefix(writer, negativeType, negative);
				WriteSymbol(writer, showSymbol, isCurrencySymbol, symbol, symbolSeparator, symbolLeading: false, language, country);
				WriteNegativeSuffix(writer, negativeType, negative);
				break;
			case 3:
				WriteNegativePrefix(writer, negativeType, negative);
				WriteNumber(writer, decimalPlaces, minIntegerDigits, useGrouping);
				WriteSymbol(writer, showSymbol, isCurrencySymbol, symbol, symbolSeparator, symbolLeading: false, language, country);
				WriteNegativeSuffix(writer, negativeType, negative);
				break;
			}
			if (withMaps)
			{
				// When zero handling is on, zero maps to the zero style and only strictly positive
				// values map to the positive style. Otherwise zero shares the positive style via
				// value()>=0. Remaining values use this style's own negative layout.
				if (suppressZero || zeroValueText != null)
				{
					writer.StartElement("style:map");
					writer.WriteAttribute("style:condition", "value()=0");
					writer.WriteAttribute("style:apply-style-name", zeroStyleName);
					writer.EndElement();
					writer.StartElement("style:map");
					writer.WriteAttribute("style:condition", "value()>0");
					writer.WriteAttribute("style:apply-style-name", positiveStyleName);
					writer.EndElement();
				}
				else
				{
					writer.StartElement("style:map");
					writer.WriteAttribute("style:condition", "value()>=0");
					writer.WriteAttribute("style:apply-style-name", positiveStyleName);
					writer.EndElement();
				}
			}
			writer.EndElement();
		}

		/// <summary>
		/// Writes nothing unless show is true. A currency symbol becomes number:currency-symbol
		/// tagged with language and country, while other symbols such as % are plain text. E.g. a
		/// leading "$" with separator " " gives the symbol then a space, and a trailing one gives a
		/// space then the symbol.
		/// </summary>
		private void WriteSymbol(OdsWriter writer, bool show, bool currencySymbol, string symbolText, string separator, bool symbolLeading, string symbolLanguage, string symbolCountry)
		{
			if (show)
			{
				if (separator != null && !symbolLeading)
				{
					writer.StartElement("number:text");
					writer.WriteText(separator);
					writer.EndElement();
				}
				if (currencySymbol)
				{
					writer.StartElement("number:currency-symbol");
					writer.WriteAttribute("number:language", symbolLanguage);
					writer.WriteAttribute("number:country", symbolCountry);
					writer.WriteText(symbolText);
					writer.EndElement();
				}
				else
				{
					writer.StartElement("number:text");
					writer.WriteText(symbolText);
					writer.EndElement();
				}
				if (separator != null && symbolLeading)
				{
					writer.StartElement("number:text");
					writer.WriteText(separator);
					writer.EndElement();
				}
			}
		}

		/// <summary>
		/// Counterpart of WriteNegativePrefix for markers after the number: a trailing minus for
		/// type 2 on the negative layout unless reverseSign is set, or a closing parenthesis for
		/// type 3.
		/// </summary>
		private void WriteNegativeSuffix(OdsWriter writer, int type, bool negative)
		{
			if (type == 0)
			{
				return;
			}
			if (type == 2)
			{
				if (negative && !reverseSign)
				{
					writer.StartElement("number:text");
					writer.WriteText("-");
					writer.EndElement();
				}
			}
			else if (type == 3 && negative)
			{
				writer.StartElement("number:text");
				writer.WriteText(")");
				writer.EndElement();
			}
		}

		/// <summary>
		/// Writes the style referenced by the value()=0 map: the optional zeroValueText followed by
		/// a number element with no decimals and no minimum integer digits. Without zeroValueText
		/// only that number element is written.
		/// </summary>
		private void WriteZeroStyle(OdsWriter writer, string styleName)
		{
			string elementName = new StringBuilder().append("number:").append(GetBaseName()).append("-style")
				.toString();
			writer.StartElement(elementName);
			writer.WriteAttribute("style:name", styleName);
			writer.WriteAttribute("number:language", language);
			writer.WriteAttribute("number:country", country);
			if (zeroValueText != null)
			{
				writer.StartElement("number:text");
				writer.WriteText(zeroValueText);
				writer.EndElement();
			}
			writer.StartElement("number:number");
			writer.WriteAttribute("number:decimal-places", "0");
			writer.WriteAttribute("number:min-integer-digits", "0");
			writer.EndElement();
			writer.EndElement();
		}

		/// <summary>
		/// Fields start from defaults: 2 decimals, one integer digit, no grouping, leading-minus
		/// negatives, and a hidden trailing symbol with a space separator. They are then overridden
		/// by settings.getNumberFormatType(), and types not listed keep every default.
		/// </summary>
		internal NumberStyle(OdsWriter writer, string baseName, Locale locale, Currency currency, NumberFormatSettings settings)
			: base(writer, baseName, locale)
		{
			decimalPlaces = 2;
			suppressZero = false;
			zeroValueText = null;
			minIntegerDigits = 1;
			useGrouping = false;
			reverseSign = false;
			symbol = null;
			isCurrencySymbol = false;
			symbolSeparator = " ";
			negativeType = 1;
			showSymbol = false;
			symbolPosition = 3;
			leadingZero = true;
			currencySymbolType = 2;
			formatSettings = settings;
			language = locale.getLanguage();
			country = locale.getCountry();
			formatType = settings.getNumberFormatType();
			switch (formatType)
			{
			// Type 3 drops the decimals. Type 4 takes the settings' decimal digits and turns on
			// grouping. Type 5 does the same and adds a trailing % with no separator.
			case 3:
				decimalPlaces = 0;
				break;
			case 4:
				decimalPlaces = settings.GetDecimalDigits();
				useGrouping = true;
				break;
			case 5:
				decimalPlaces = settings.GetDecimalDigits();
				useGrouping = true;
				showSymbol = true;
				symbol = "%";
				symbolSeparator = null;
				break;
			// Type 6 shows the locale's symbol for the given currency, keeping the default
			// trailing position and space. The currency must be non-null here.
			case 6:
				showSymbol = true;
				isCurrencySymbol = true;
				symbol = currency.getSymbol(locale);
				break;
			// Type 2 takes its options from the settings. A currencySymbolType of 0 hides the
			// symbol, although the symbol text is still stored and still affects equality.
			case 2:
			{
				suppressZero = settings.IsGroupingEnabled();
				decimalPlaces = settings.GetDecimalDigits();
				zeroValueText = settings.getZeroValueString();
				leadingZero = settings.IsDecimalPointShown();
				// Without a leading zero, the minimum integer digits drop to 0, so no digit is
				// required before the decimal point.
				if (!leadingZero)
				{
					minIntegerDigits = 0;
				}
				useGrouping = settings.IsNegativeInParens();
				reverseSign = settings.isReverseSignForDisplay();
				showSymbol = true;
				currencySymbolType = settings.getCurrencySymbolType();
				if (currencySymbolType == 0)
				{
					showSymbol = false;
				}
				isCurrencySymbol = true;
				symbol = settings.getCurrencySymbol();
				symbolSeparator = settings.getCurrencySeparator();
				negativeType = settings.getNegativeType();
				symbolPosition = settings.getCurrencyPosition();
				string decimalSeparator = settings.getDecimalSeparatorSymbol();
				// If the configured decimal separator differs from the locale's own, the style's
				// locale changes: "." selects English and any other value selects German. E.g. ","
				// under an English locale differs from ".", so the locale switches to German.
				if (decimalSeparator != null)
				{
					DecimalFormatSymbols symbols = DecimalFormatSymbols.getInstance(locale);
					string localeSeparator = java.lang.String.valueOf(symbols.getDecimalSeparator());
					if (!(decimalSeparator == localeSeparator))
					{
						if (decimalSeparator == ".")
						{
							// Both the base locale and the language and country fields are
							// updated, because WriteStyle and WriteZeroStyle write the fields.
							setLocale(Locale.ENGLISH);
							language = Locale.ENGLISH.getLanguage();
							country = Locale.ENGLISH.getCountry();
						}
						else
						{
							setLocale(Locale.GERMAN);
							language = Locale.GERMAN.getLanguage();
							country = Locale.GERMAN.getCountry();
						}
					}
				}
				break;
			}
			}
		}

		internal override void WriteOpen()
		{
		}

		/// <summary>
		/// Writes the zero style first when needed, then the positive style, then the main style
		/// that names both. E.g. name "N1" gives "N1PO" and "N1NU". The NU name appears in maps
		/// under the same condition that writes the zero style.
		/// </summary>
		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			string name = getName();
			string positiveName = new StringBuilder().append(name).append("PO").toString();
			string zeroName = new StringBuilder().append(name).append("NU").toString();
			if (suppressZero || zeroValueText != null)
			{
				WriteZeroStyle(writer, zeroName);
			}
			WriteStyle(writer, positiveName, positiveName, zeroName, negative: false, withMaps: false);
			WriteStyle(writer, name, positiveName, zeroName, negative: true, withMaps: true);
		}

		/// <summary>
		/// Combines the base hash with every configured field using the 31-multiplier pattern, with
		/// booleans as 1231/1237 and null strings as 0. It must stay in step with equals.
		/// </summary>
		public override int hashCode()
		{
			int result = base.hashCode();
			result = 31 * result + ((country != null) ? java.lang.String.instancehelper_hashCode(country) : 0);
			result = 31 * result + symbolPosition;
			result = 31 * result + ((symbolSeparator != null) ? java.lang.String.instancehelper_hashCode(symbolSeparator) : 0);
			result = 31 * result + ((symbol != null) ? java.lang.String.instancehelper_hashCode(symbol) : 0);
			result = 31 * result + currencySymbolType;
			result = 31 * result + ((!showSymbol) ? 1237 : 1231);
			result = 31 * result + ((formatSettings != null) ? formatSettings.hashCode() : 0);
			result = 31 * result + ((!isCurrencySymbol) ? 1237 : 1231);
			result = 31 * result + ((language != null) ? java.lang.String.instancehelper_hashCode(language) : 0);
			result = 31 * result + minIntegerDigits;
			result = 31 * result + decimalPlaces;
			result = 31 * result + negativeType;
			result = 31 * result + formatType;
			result = 31 * result + ((!reverseSign) ? 1237 : 1231);
			result = 31 * result + ((!suppressZero) ? 1237 : 1231);
			result = 31 * result + ((!leadingZero) ? 1237 : 1231);
			result = 31 * result + ((!useGrouping) ? 1237 : 1231);
			return 31 * result + ((zeroValueText != null) ? java.lang.String.instancehelper_hashCode(zeroValueText) : 0);
		}

		/// <summary>
		/// Requires base equality and the same runtime type, so a CurrencyStyle never equals a
		/// plain NumberStyle. It then compares the same fields that hashCode uses.
		/// </summary>
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (!base.equals(obj))
			{
				return false;
			}
			if (GetType() != obj.GetType())
			{
				return false;
			}
			NumberStyle other = (NumberStyle)obj;
			if (country != other.country || symbolPosition != other.symbolPosition || symbolSeparator != other.symbolSeparator
				|| symbol != other.symbol || currencySymbolType != other.currencySymbolType || showSymbol != other.showSymbol)
			{
				return false;
			}
			// formatSettings is compared with its own equals, and two nulls count as equal.
			if (formatSettings == null ? other.formatSettings != null : !formatSettings.equals(other.formatSettings))
			{
				return false;
			}
			return isCurrencySymbol == other.isCurrencySymbol
				&& language == other.language
				&& minIntegerDigits == other.minIntegerDigits
				&& decimalPlaces == other.decimalPlaces
				&& negativeType == other.negativeType
				&& formatType == other.formatType
				&& reverseSign == other.reverseSign
				&& suppressZero == other.suppressZero
				&& leadingZero == other.leadingZero
				&& useGrouping == other.useGrouping
				&& zeroValueText == other.zeroValueText;
		}
	}
}
