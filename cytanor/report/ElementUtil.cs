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
		/// The text the value element shows for value: booleans in its output type, numbers in its number format,
		/// dates and times in the system styles, several values as a list of these, a range as its limits in these,
		/// anything else as its text.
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
				return FormatNumber(element, renderer, locale, number);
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
			if (value is object[] values)
			{
				// several values (a multi-value prompt) as PromptUtils writes a list: [a, b]
				java.lang.StringBuilder sb = new java.lang.StringBuilder().append('[');
				for (int i = 0; i < values.Length; i++)
				{
					if (i > 0)
					{
						sb.append(", ");
					}
					sb.append(ResolveValue(element, renderer, values[i]));
				}
				return sb.append(']').toString();
			}
			if (value is FormulaRange range)
			{
				// a range (a range prompt) as PromptUtils writes one: a to b, _ at an excluded limit, upto b / upfrom a when open
				string from = ResolveValue(element, renderer, range.getFrom()), to = ResolveValue(element, renderer, range.getTo());
				if (range.getFrom() == null)
				{
					return (range.isHighLimitIncluded() ? "upto " : "upto_ ") + to;
				}
				if (range.getTo() == null)
				{
					return (range.isLowLimitIncluded() ? "upfrom " : "upfrom_ ") + from;
				}
				return from + (range.isLowLimitIncluded() ? " " : " _") + "to" + (range.isHighLimitIncluded() ? " " : "_ ") + to;
			}
			return java.lang.Object.instancehelper_toString(value);
		}

		/// <summary>
		/// The number in the product's display format of the element's number settings (FormatFactory.createNumberFormat,
		/// as CrossTabRenderer.FormatNumberValue calls it), each setting through its formula.
		/// </summary>
		private static string FormatNumber(AbstractValueElement element, ReportRendererBase renderer, java.util.Locale locale, java.lang.Number number)
		{
			Field field = element.getField();
			return cytanor.report.util.FormatFactory.createNumberFormat(locale, renderer.GetCurrency(),
				FormulaEvaluator.EvaluateInt(element.getNumberFormatTypeFormula(), element.getNumberFormatType(), field),
				FormatFormulaResolver.GetSuppressIfZero(element),
				FormulaEvaluator.EvaluateInt(element.getNegativeTypeFormula(), element.getNegativeType(), field),
				FormulaEvaluator.EvaluateBool(element.getUseThousandsSeparatorFormula(), element.getUseThousandsSeparator(), field),
				FormulaEvaluator.EvaluateBool(element.getUseLeadingZeroFormula(), element.getUseLeadingZero(), field),
				FormulaEvaluator.EvaluateInt(element.getNDecimalPlacesFormula(), element.getNDecimalPlaces(), field),
				element.GetEvaluatedRounding(renderer),
				FormulaEvaluator.EvaluateInt(element.getRoundingModeFormula(), element.getRoundingMode(), field),
				FormatFormulaResolver.GetCurrencySymbolType(element),
				FormulaEvaluator.EvaluateBool(element.getUseOneCurrencySymbolPerPageFormula(), element.getUseOneCurrencySymbolPerPage(), field),
				FormulaEvaluator.EvaluateInt(element.getCurrencyPositionFormula(), element.getCurrencyPosition(), field),
				FormulaEvaluator.EvaluateString(element.getThousandsSeparatorSymbolFormula(), element.getThousandsSeparatorSymbol(), field),
				FormulaEvaluator.EvaluateString(element.getDecimalSeparatorSymbolFormula(), element.getDecimalSeparatorSymbol(), field),
				FormulaEvaluator.EvaluateString(element.getCurrencySymbolFormula(), element.getCurrencySymbol(), field),
				FormulaEvaluator.EvaluateString(element.getCurrencySeparatorFormula(), element.getCurrencySeparator(), field),
				field.valueType, element.getZeroValueString(),
				FormulaEvaluator.EvaluateBool(element.getReverseSignForDisplayFormula(), element.isReverseSignForDisplay(), field),
				element.getNumeralLanguage()).format(number);
		}
	}
}
