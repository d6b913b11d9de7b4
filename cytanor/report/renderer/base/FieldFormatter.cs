/*
 * Supplies the display formats of a field element during rendering. Each Get*Format method reads
 * the element's ValueProperties and, property by property, passes the formula and the stored value
 * to FormulaEvaluator together with the element's Field. It then packs the results positionally
 * into a settings object. Nothing is cached, so every call evaluates the formulas again. The
 * controller slot is independent of the formats and holds whatever SetController last stored.
 */
using cytanor.report;
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.@base
{
	/// <summary>
	/// The render state of a field element: besides the element's value it gives the number,
	/// date, time and date-time formats of the field, each property taken from its formula when
	/// it has one, and keeps the laid-out HTML text block of the field.
	/// </summary>
	public class FieldFormatter : ElementRenderer
	{
		/// <summary>
		/// Starts as null; only SetController assigns it.
		/// </summary>
		private cytanor.report.renderer.doc.controller.HtmlTextBlock controller;

		public FieldFormatter(SectionRenderer owner, FieldElement element) : base(owner, element)
		{
		}

		/// <summary>
		/// The element is cast through object, so an element that is not ValueProperties fails with
		/// InvalidCastException at the first format call, not in the constructor.
		/// </summary>
		private ValueProperties Properties => (ValueProperties)(object)GetElement();

		private Field Field => GetElement().getField();

		/// <summary>
		/// Int, Bool and Str differ only in the FormulaEvaluator method; all three pass this
		/// element's Field to it.
		/// </summary>
		private int Int(FormulaField formula, int value) => FormulaEvaluator.EvaluateInt(formula, value, Field);

		private bool Bool(FormulaField formula, bool value) => FormulaEvaluator.EvaluateBool(formula, value, Field);

		private string Str(FormulaField formula, string value) => FormulaEvaluator.EvaluateString(formula, value, Field);

		/// <summary>The number format of the field (in the order of FormatFactory.createNumberFormat).</summary>
		public virtual NumberFormatSettings GetNumberFormat(ReportRendererBase renderer)
		{
			// p is read once, so every argument comes from the same properties object.
			ValueProperties p = Properties;
			// Arguments are positional and must match the NumberFormatSettings constructor. The
			// zero value string and numeral language are the only stored values passed without a
			// formula.
			return new NumberFormatSettings(
				Int(p.getNumberFormatTypeFormula(), p.getNumberFormatType()),
				Bool(p.getSuppressIfZeroFormula(), p.getSuppressIfZero()),
				Int(p.getNegativeTypeFormula(), p.getNegativeType()),
				Bool(p.getUseThousandsSeparatorFormula(), p.getUseThousandsSeparator()),
				Bool(p.getUseLeadingZeroFormula(), p.getUseLeadingZero()),
				Int(p.getNDecimalPlacesFormula(), p.getNDecimalPlaces()),
				Int(p.getRoundingFormula(), p.getRounding()),
				Int(p.getRoundingModeFormula(), p.getRoundingMode()),
				Int(p.getCurrencySymbolTypeFormula(), p.getCurrencySymbolType()),
				Bool(p.getUseOneCurrencySymbolPerPageFormula(), p.getUseOneCurrencySymbolPerPage()),
				Int(p.getCurrencyPositionFormula(), p.getCurrencyPosition()),
				Str(p.getThousandsSeparatorSymbolFormula(), p.getThousandsSeparatorSymbol()),
				Str(p.getDecimalSeparatorSymbolFormula(), p.getDecimalSeparatorSymbol()),
				Str(p.getCurrencySymbolFormula(), p.getCurrencySymbol()),
				Bool(p.getAllowFieldClippingFormula(), p.isAllowFieldClipping()),
				Bool(p.getReverseSignForDisplayFormula(), p.isReverseSignForDisplay()),
				p.getZeroValueString(),
				p.getNumeralLanguage(),
				Str(p.getCurrencySeparatorFormula(), p.getCurrencySeparator()));
		}

		public virtual DateFormatSettings GetDateFormat()
		{
			ValueProperties p = Properties;
			// The time zone is the default one at call time, not a field property; the same holds
			// for GetTimeFormat.
			return new DateFormatSettings(
				Int(p.getDateFormatTypeFormula(), p.getDateFormatType()),
				Int(p.getDateOrderFormula(), p.getDateOrder()),
				Int(p.getYearTypeFormula(), p.getYearType()),
				Int(p.getMonthTypeFormula(), p.getMonthType()),
				Int(p.getDayTypeFormula(), p.getDayType()),
				Int(p.getDayOfWeekTypeFormula(), p.getDayOfWeekType()),
				Int(p.getDateEraTypeFormula(), p.getDateEraType()),
				Int(p.getDateCalendarTypeFormula(), p.getDateCalendarType()),
				Str(p.getDatePrefixSeparatorFormula(), p.getDatePrefixSeparator()),
				Str(p.getDateFirstSeparatorFormula(), p.getDateFirstSeparator()),
				Str(p.getDateSecondSeparatorFormula(), p.getDateSecondSeparator()),
				Str(p.getDateSuffixSeparatorFormula(), p.getDateSuffixSeparator()),
				Str(p.getDayOfWeekSeparatorFormula(), p.getDayOfWeekSeparator()),
				Int(p.getDayOfWeekPositionFormula(), p.getDayOfWeekPosition()),
				Int(p.getDayOfWeekEnclosureFormula(), p.getDayOfWeekEnclosure()),
				global::java.util.TimeZone.getDefault());
		}

		public virtual TimeFormatInfo GetTimeFormat()
		{
			ValueProperties p = Properties;
			// Ten evaluated properties plus the default time zone, in the order the TimeFormatInfo
			// constructor expects.
			return new TimeFormatInfo(
				Int(p.getTimeFormatTypeFormula(), p.getTimeFormatType()),
				Int(p.getTimeBaseFormula(), p.getTimeBase()),
				Int(p.getAmPmOrderFormula(), p.getAmPmOrder()),
				Int(p.getHourTypeFormula(), p.getHourType()),
				Int(p.getMinuteTypeFormula(), p.getMinuteType()),
				Int(p.getSecondTypeFormula(), p.getSecondType()),
				Str(p.getHourMinuteSeparatorFormula(), p.getHourMinuteSeparator()),
				Str(p.getMinuteSecondSeparatorFormula(), p.getMinuteSecondSeparator()),
				Str(p.getAmStringFormula(), p.getAmString()),
				Str(p.getPmStringFormula(), p.getPmString()),
				global::java.util.TimeZone.getDefault());
		}

		/// <summary>The order of date and time (2 date only, 3 time only) and the text between them.</summary>
		public virtual DateOrderSeparator GetDateTimeFormat()
		{
			ValueProperties p = Properties;
			return new DateOrderSeparator(
				Int(p.getDateTimeOrderFormula(), p.getDateTimeOrder()),
				Str(p.getDateTimeSeparatorFormula(), p.getDateTimeSeparator()));
		}

		/// <summary>The HTML text block laid out for the field's value (null until one is made).</summary>
		internal virtual cytanor.report.renderer.doc.controller.HtmlTextBlock GetController() => controller;

		/// <summary>
		/// Overwrites any earlier block; passing null resets the controller.
		/// </summary>
		internal virtual void SetController(cytanor.report.renderer.doc.controller.HtmlTextBlock block) => controller = block;
	}
}
