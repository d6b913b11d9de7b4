using cytanor.report.renderer;

namespace cytanor.report
{
	/// <summary>
	/// Helpers the renderers use on an element's render-time state (the value last drawn for it, whether it is
	/// drawn only in part, a paragraph's layout to be made again) and to turn a value into the text a value
	/// element shows, after its <see cref="ValueProperties"/>.
	/// </summary>
	public sealed class ElementUtil : java.lang.Object
	{
		private ElementUtil()
		{
		}

		/// <summary>The value stored for the element while it is rendered (null when none).</summary>
		public static object GetValue(Element element)
		{
			return element.RenderState;
		}

		public static void SetValue(Element element, object value)
		{
			element.RenderState = value;
		}

		/// <summary>Keeps the stored value as the element's previous one (suppress-if-duplicated compares with it) and clears the current one.</summary>
		public static void CopyValue(Element element)
		{
			if (element.RenderState != null)
			{
				element.LayoutState = element.RenderState;
			}
			element.RenderState = null;
		}

		/// <summary>Marks the element as drawn only in part (continued on the next page) when it is not finished.</summary>
		public static void SetInverseFlag(Element element, bool finished)
		{
			element.NeedsRefresh = !finished;
		}

		/// <summary>Makes the paragraph be laid out again (its text or a part's value changed).</summary>
		public static void ResetParagraph(Paragraph paragraph)
		{
			paragraph.FormatState = null;
		}

		/// <summary>
		/// The text the value element shows for value: booleans in its output type, numbers with its decimal places,
		/// rounding, separators, negative form and currency symbol, dates and times in the system styles, anything
		/// else as its text.
		/// </summary>
		public static string ResolveValue(AbstractValueElement element, ReportRendererBase renderer, object value)
		{
			if (value == null)
			{
				return "";
			}
			if (value is string text)
			{
				return text;
			}
			java.util.Locale locale = renderer.getEngine() != null ? renderer.getEngine().getLocale() : java.util.Locale.getDefault();
			if (value is java.lang.Boolean flag)
			{
				return FormatFormulaResolver.GetBooleanFormatText(locale, FormatFormulaResolver.GetBooleanFormatOutputType(element), flag.booleanValue());
			}
			if (value is java.lang.Number number)
			{
				return FormatNumber(element, number.doubleValue());
			}
			if (value is java.sql.Time)
			{
				return java.text.DateFormat.getTimeInstance(java.text.DateFormat.MEDIUM, locale).format((java.util.Date)value);
			}
			if (value is java.sql.Date)
			{
				return java.text.DateFormat.getDateInstance(java.text.DateFormat.MEDIUM, locale).format((java.util.Date)value);
			}
			if (value is java.util.Date date)
			{
				return java.text.DateFormat.getDateTimeInstance(java.text.DateFormat.MEDIUM, java.text.DateFormat.MEDIUM, locale).format(date);
			}
			return java.lang.Object.instancehelper_toString(value);
		}

		private static string FormatNumber(AbstractValueElement element, double number)
		{
			Field field = element.getField();
			if (FormulaEvaluator.EvaluateBool(element.getReverseSignForDisplayFormula(), element.isReverseSignForDisplay(), field))
			{
				number = -number;
			}
			int decimals = System.Math.Max(0, System.Math.Min(15, FormulaEvaluator.EvaluateInt(element.getNDecimalPlacesFormula(), element.getNDecimalPlaces(), field)));
			decimal rounded = Round((decimal)number, decimals, FormulaEvaluator.EvaluateInt(element.getRoundingModeFormula(), element.getRoundingMode(), field));
			if (rounded == 0m && FormatFormulaResolver.GetSuppressIfZero(element))
			{
				return element.getZeroValueString() ?? "";
			}
			System.Globalization.NumberFormatInfo info = new System.Globalization.NumberFormatInfo();
			info.NumberDecimalSeparator = NonEmpty(FormulaEvaluator.EvaluateString(element.getDecimalSeparatorSymbolFormula(), element.getDecimalSeparatorSymbol(), field), ".");
			info.NumberGroupSeparator = FormulaEvaluator.EvaluateString(element.getThousandsSeparatorSymbolFormula(), element.getThousandsSeparatorSymbol(), field) ?? "";
			bool grouped = FormulaEvaluator.EvaluateBool(element.getUseThousandsSeparatorFormula(), element.getUseThousandsSeparator(), field);
			string digits = System.Math.Abs(rounded).ToString((grouped ? "#,0." : "0.") + new string('0', decimals), info).TrimEnd('.');
			if (decimals == 0)
			{
				digits = System.Math.Abs(rounded).ToString(grouped ? "#,0" : "0", info);
			}
			bool negative = rounded < 0m;
			int symbolType = FormatFormulaResolver.GetCurrencySymbolType(element);
			string symbol = symbolType == ValueProperties.NO_SYMBOL ? null : FormulaEvaluator.EvaluateString(element.getCurrencySymbolFormula(), element.getCurrencySymbol(), field);
			int position = FormulaEvaluator.EvaluateInt(element.getCurrencyPositionFormula(), element.getCurrencyPosition(), field);
			bool leading = position == ValueProperties.LEADING_CURRENCY_INSIDE_NEGATIVE || position == ValueProperties.LEADING_CURRENCY_OUTSIDE_NEGATIVE;
			bool inside = position == ValueProperties.LEADING_CURRENCY_INSIDE_NEGATIVE || position == ValueProperties.TRAILING_CURRENCY_INSIDE_NEGATIVE;
			string body = digits;
			if (symbol != null && inside)
			{
				body = leading ? symbol + body : body + symbol;
			}
			if (negative)
			{
				switch (FormulaEvaluator.EvaluateInt(element.getNegativeTypeFormula(), element.getNegativeType(), field))
				{
					case ValueProperties.NOT_NEGATIVE:
						break;
					case ValueProperties.TRAILING_MINUS:
						body = body + "-";
						break;
					case ValueProperties.BRACKETED:
						body = "(" + body + ")";
						break;
					default:
						body = "-" + body;
						break;
				}
			}
			if (symbol != null && !inside)
			{
				body = leading ? symbol + body : body + symbol;
			}
			return body;
		}

		/// <summary>Rounds to the decimal places in the ValueProperties ROUND_* mode.</summary>
		private static decimal Round(decimal value, int decimals, int mode)
		{
			decimal scale = 1m;
			for (int i = 0; i < decimals; i++)
			{
				scale *= 10m;
			}
			switch (mode)
			{
				case ValueProperties.ROUND_UP:
					return (value < 0m ? decimal.Floor(value * scale) : decimal.Ceiling(value * scale)) / scale;
				case ValueProperties.ROUND_DOWN:
					return decimal.Truncate(value * scale) / scale;
				case ValueProperties.ROUND_CEILING:
					return decimal.Ceiling(value * scale) / scale;
				case ValueProperties.ROUND_FLOOR:
					return decimal.Floor(value * scale) / scale;
				case ValueProperties.ROUND_HALF_DOWN:
					return HalfDown(value, scale);
				case ValueProperties.ROUND_HALF_EVEN:
					return decimal.Round(value, decimals, System.MidpointRounding.ToEven);
				default:
					return decimal.Round(value, decimals, System.MidpointRounding.AwayFromZero);
			}
		}

		private static decimal HalfDown(decimal value, decimal scale)
		{
			decimal scaled = value * scale;
			decimal truncated = decimal.Truncate(scaled);
			decimal rest = System.Math.Abs(scaled - truncated);
			return (rest > 0.5m ? truncated + System.Math.Sign(scaled) : truncated) / scale;
		}

		private static string NonEmpty(string text, string fallback)
		{
			return string.IsNullOrEmpty(text) ? fallback : text;
		}
	}
}
