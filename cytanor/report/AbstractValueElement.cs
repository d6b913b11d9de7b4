/*
 * Holds the number, currency, date, time and boolean formatting properties of a value-showing
 * report element and moves them between fields, report XML and parsers. Each property has an index
 * into the parallel PropertyNames and PropertyTypes arrays, and a token of 1900 plus that index.
 * ApplyValueProperty and StoreValueFormula dispatch on the token; GetValueText, GetDefaultText and
 * GetValueFormula dispatch on the index. Parsing enters through parseElement,
 * SetValuePropertyByName, StoreFormulaField or the single-letter group setters. Saving goes
 * through WriteXml and WriteValueFormulas. The name order, every switch and the field initializers
 * must agree, because the same index links them all.
 */
using cytanor.lib.list;
using java.io;

namespace cytanor.report
{
	/// <summary>
	/// Base of the elements that show a value (<see cref="FieldElement"/>, <see cref="FieldPart"/>): how numbers,
	/// currencies, dates, times and booleans are formatted (<see cref="ValueProperties"/>), each property with a fixed
	/// value and mostly an optional property formula. The properties have names in the report XML and numbers (tokens)
	/// in XmlHelper's symbol table and PropertyConstants, through which both report parsers set them.
	/// </summary>
	[System.Serializable]
	public abstract class AbstractValueElement : AbstractFontElement, ValueProperties
	{
		/// <summary>The tag of the value property group in the report XML: eul, the first of the value groups the field parsers hand here.</summary>
		private static readonly string GroupTag = cytanor.report.parser.XMLTag.eul.name();
		/// <summary>
		/// Tokens 1900 to 1946 belong to the 47 value properties. A new property must be appended
		/// to both arrays and given the same next case in every switch below, or its token and
		/// index will point at the wrong field.
		/// </summary>
		private const int FirstToken = 1900;
		/// <summary>The property names in token order (token = FirstToken + index).</summary>
		private static readonly string[] PropertyNames = new string[]
		{
			"NumberFormatType",
			"DateFormatType",
			"TimeFormatType",
			"DateCalendarType",
			"DateEraType",
			"DayType",
			"MonthType",
			"YearType",
			"DayOfWeekPosition",
			"DayOfWeekEnclosure",
			"DayOfWeekSeparator",
			"DayOfWeekType",
			"DateOrder",
			"DatePrefixSeparator",
			"DateFirstSeparator",
			"DateSecondSeparator",
			"DateSuffixSeparator",
			"TimeBase",
			"AmString",
			"PmString",
			"AmPmOrder",
			"HourType",
			"MinuteType",
			"SecondType",
			"HourMinuteSeparator",
			"MinuteSecondSeparator",
			"DateTimeOrder",
			"DateTimeSeparator",
			"BooleanFormatOutputType",
			"CurrencyPosition",
			"CurrencySymbol",
			"CurrencySymbolType",
			"UseOneCurrencySymbolPerPage",
			"NDecimalPlaces",
			"DecimalSeparatorSymbol",
			"ReverseSignForDisplay",
			"SuppressIfZero",
			"UseThousandsSeparator",
			"ThousandsSeparatorSymbol",
			"Rounding",
			"RoundingMode",
			"NegativeType",
			"UseLeadingZero",
			"ZeroValueString",
			"AllowFieldClipping",
			"NumeralLanguage",
			"CurrencySeparator",
		};
		/// <summary>The value type of each property: 6 number, 8 boolean, 11 string (as PropertyConstants' types).</summary>
		private static readonly int[] PropertyTypes = new int[]
		{
			6, 6, 6, 6, 6, 6, 6, 6, 6, 6, 11, 6, 6, 11, 11, 11, 11, 6, 11, 11, 6, 6, 6, 6, 11, 11, 6, 11, 6, 6, 11, 6, 8, 6, 11, 8, 8, 8, 11, 6, 6, 6, 8, 11, 8, 6, 11
		};

		/// <summary>
		/// Every property except zeroValueString and numeralLanguage pairs a fixed value with a
		/// formula field that starts null. The initializers here are the defaults: GetDefaultText
		/// repeats them as text, and WriteXml leaves out any property whose text matches. An
		/// initializer changed without its GetDefaultText case therefore makes a saved report load
		/// back with a different value.
		/// </summary>
		private int numberFormatType;
		private FormulaField numberFormatTypeFormula;
		private int dateFormatType;
		private FormulaField dateFormatTypeFormula;
		private int timeFormatType;
		private FormulaField timeFormatTypeFormula;
		private int dateCalendarType;
		private FormulaField dateCalendarTypeFormula;
		private int dateEraType;
		private FormulaField dateEraTypeFormula;
		private int dayType;
		private FormulaField dayTypeFormula;
		private int monthType;
		private FormulaField monthTypeFormula;
		private int yearType;
		private FormulaField yearTypeFormula;
		private int dayOfWeekPosition;
		private FormulaField dayOfWeekPositionFormula;
		private int dayOfWeekEnclosure;
		private FormulaField dayOfWeekEnclosureFormula;
		/// <summary>
		/// String defaults are kept as literal text. GetDefaultText returns the same literals, such
		/// as ", " for index 10, so an unchanged separator is never written.
		/// </summary>
		private string dayOfWeekSeparator = ", ";
		private FormulaField dayOfWeekSeparatorFormula;
		private int dayOfWeekType;
		private FormulaField dayOfWeekTypeFormula;
		private int dateOrder;
		private FormulaField dateOrderFormula;
		private string datePrefixSeparator = "";
		private FormulaField datePrefixSeparatorFormula;
		private string dateFirstSeparator = "/";
		private FormulaField dateFirstSeparatorFormula;
		private string dateSecondSeparator = "/";
		private FormulaField dateSecondSeparatorFormula;
		private string dateSuffixSeparator = "";
		private FormulaField dateSuffixSeparatorFormula;
		private int timeBase;
		private FormulaField timeBaseFormula;
		private string amString = "AM";
		private FormulaField amStringFormula;
		private string pmString = "PM";
		private FormulaField pmStringFormula;
		private int amPmOrder;
		private FormulaField amPmOrderFormula;
		private int hourType;
		private FormulaField hourTypeFormula;
		private int minuteType;
		private FormulaField minuteTypeFormula;
		private int secondType;
		private FormulaField secondTypeFormula;
		private string hourMinuteSeparator = ":";
		private FormulaField hourMinuteSeparatorFormula;
		private string minuteSecondSeparator = ":";
		private FormulaField minuteSecondSeparatorFormula;
		private int dateTimeOrder;
		private FormulaField dateTimeOrderFormula;
		private string dateTimeSeparator = " ";
		private FormulaField dateTimeSeparatorFormula;
		private int booleanFormatOutputType;
		private FormulaField booleanFormatOutputTypeFormula;
		private int currencyPosition;
		private FormulaField currencyPositionFormula;
		private string currencySymbol = "$";
		private FormulaField currencySymbolFormula;
		private int currencySymbolType;
		private FormulaField currencySymbolTypeFormula;
		private bool useOneCurrencySymbolPerPage;
		private FormulaField useOneCurrencySymbolPerPageFormula;
		/// <summary>
		/// Starts at 2; GetDefaultText case 33 must return the text of the same 2, or every element
		/// would write NDecimalPlaces.
		/// </summary>
		private int nDecimalPlaces = 2;
		private FormulaField nDecimalPlacesFormula;
		private string decimalSeparatorSymbol = ".";
		private FormulaField decimalSeparatorSymbolFormula;
		private bool reverseSignForDisplay;
		private FormulaField reverseSignForDisplayFormula;
		private bool suppressIfZero;
		private FormulaField suppressIfZeroFormula;
		private bool useThousandsSeparator = true;
		private FormulaField useThousandsSeparatorFormula;
		private string thousandsSeparatorSymbol = ",";
		private FormulaField thousandsSeparatorSymbolFormula;
		/// <summary>
		/// Starts at -2; this is also the fixed value GetEvaluatedRounding passes along while no
		/// rounding formula is stored.
		/// </summary>
		private int rounding = -2;
		private FormulaField roundingFormula;
		/// <summary>
		/// Both defaults come from ValueProperties constants, and GetDefaultText cases 40 and 41
		/// use the same constants, so the pair stays in step if a constant changes.
		/// </summary>
		private int roundingMode = ValueProperties.ROUND_HALF_UP;
		private FormulaField roundingModeFormula;
		private int negativeType = ValueProperties.LEADING_MINUS;
		private FormulaField negativeTypeFormula;
		private bool useLeadingZero = true;
		private FormulaField useLeadingZeroFormula;
		/// <summary>
		/// Has no initializer, so it is null until set, and it has no formula field; GetDefaultText
		/// case 43 returns null to match.
		/// </summary>
		private string zeroValueString;
		private bool allowFieldClipping = true;
		private FormulaField allowFieldClippingFormula;
		/// <summary>
		/// numeralLanguage has no formula field either; tokens 1943 and 1945 are the two with no
		/// formula slot.
		/// </summary>
		private int numeralLanguage;
		private string currencySeparator = "";
		private FormulaField currencySeparatorFormula;

		/// <summary>Class initialisation hook the subclasses call from their static constructors.</summary>
		internal static void InitializeValueElementStatics()
		{
		}

		/// <summary>Registers the property names with their tokens in the symbol table of the report parsers.</summary>
		internal static void RegisterPropertyNames(StringIntMap sim)
		{
			// Example: index 0 puts NumberFormatType with 1900 and index 46 puts CurrencySeparator
			// with 1946. SetValuePropertyByName rejects any looked-up token below 1900.
			for (int i = 0; i < PropertyNames.Length; i++)
			{
				sim.put(PropertyNames[i], FirstToken + i);
			}
		}

		/// <summary>Hands each property's token, name and value type to add (PropertyConstants registers its formulas so).</summary>
		internal static void RegisterPropertyTokens(System.Action<int, string, int> add)
		{
			// PropertyTypes is read at the same index, so it must stay exactly as long as
			// PropertyNames; a shorter array throws IndexOutOfRangeException partway through.
			// Example: index 32 hands (1932, "UseOneCurrencySymbolPerPage", 8).
			for (int i = 0; i < PropertyNames.Length; i++)
			{
				add(FirstToken + i, PropertyNames[i], PropertyTypes[i]);
			}
		}

		/// <summary>
		/// Adds no state of its own: each value property starts at its field initializer.
		/// </summary>
		internal AbstractValueElement(int type, ReportRendererBase renderer, Section parentSection)
			: base(type, renderer, parentSection)
		{
		}

		protected AbstractValueElement(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}

		/// <summary>
		/// ManualFormatFormula is not one of the 47 tokened properties, so neither WriteXml nor
		/// WriteValueFormulas in this class writes it.
		/// </summary>
		public virtual FormulaField getManualFormatFormula()
		{
			return this.ManualFormatFormula;
		}

		public virtual void setManualFormatFormula(FormulaField ff)
		{
			this.ManualFormatFormula = ff;
		}

		/// <summary>The rounding (fraction digits kept) with its formula evaluated.</summary>
		internal virtual int GetEvaluatedRounding(ReportRendererBase renderer)
		{
			// Hands roundingFormula, which stays null until a formula for token 1939 is stored,
			// together with the fixed rounding and this element's field, to
			// FormulaEvaluator.EvaluateInt. Rounding is the only property whose formula this class
			// evaluates.
			return FormulaEvaluator.EvaluateInt(this.roundingFormula, this.rounding, this.getField());
		}

		/// <summary>
		/// The plain getters return the fixed value only; a stored formula is not applied here, so
		/// a caller that needs the effective value must evaluate the matching formula itself.
		/// </summary>
		public virtual int getNumberFormatType()
		{
			return this.numberFormatType;
		}

		/// <summary>
		/// Setters store without validation or range checks. Setting a property back to its
		/// default, here 0, makes WriteXml leave it out of the saved XML.
		/// </summary>
		public virtual void setNumberFormatType(int value)
		{
			this.numberFormatType = value;
		}

		/// <summary>
		/// Formula getters return null until StoreValueFormula, the matching setter,
		/// StoreFormulaField or one of a to e stores one. WriteValueFormulas writes only the
		/// non-null formulas.
		/// </summary>
		public virtual FormulaField getNumberFormatTypeFormula()
		{
			return this.numberFormatTypeFormula;
		}

		/// <summary>
		/// Passing null removes the formula, and WriteValueFormulas then writes none for this
		/// property.
		/// </summary>
		public virtual void setNumberFormatTypeFormula(FormulaField ff)
		{
			this.numberFormatTypeFormula = ff;
		}

		public virtual int getDateFormatType()
		{
			return this.dateFormatType;
		}

		public virtual void setDateFormatType(int value)
		{
			// SetUsesSystemDateFormat(false) also comes here with NOT_USING_SYSTEM_DEFAULTS and
			// replaces any value set before.
			this.dateFormatType = value;
		}

		public virtual FormulaField getDateFormatTypeFormula()
		{
			return this.dateFormatTypeFormula;
		}

		public virtual void setDateFormatTypeFormula(FormulaField ff)
		{
			this.dateFormatTypeFormula = ff;
		}

		public virtual int getTimeFormatType()
		{
			return this.timeFormatType;
		}

		public virtual void setTimeFormatType(int value)
		{
			this.timeFormatType = value;
		}

		public virtual FormulaField getTimeFormatTypeFormula()
		{
			return this.timeFormatTypeFormula;
		}

		public virtual void setTimeFormatTypeFormula(FormulaField ff)
		{
			this.timeFormatTypeFormula = ff;
		}

		public virtual int getDateCalendarType()
		{
			return this.dateCalendarType;
		}

		public virtual void setDateCalendarType(int value)
		{
			this.dateCalendarType = value;
		}

		public virtual FormulaField getDateCalendarTypeFormula()
		{
			return this.dateCalendarTypeFormula;
		}

		public virtual void setDateCalendarTypeFormula(FormulaField ff)
		{
			this.dateCalendarTypeFormula = ff;
		}

		public virtual int getDateEraType()
		{
			return this.dateEraType;
		}

		public virtual void setDateEraType(int value)
		{
			this.dateEraType = value;
		}

		public virtual FormulaField getDateEraTypeFormula()
		{
			return this.dateEraTypeFormula;
		}

		public virtual void setDateEraTypeFormula(FormulaField ff)
		{
			this.dateEraTypeFormula = ff;
		}

		/// <summary>
		/// dayType, monthType and yearType, tokens 1905 to 1907, all default to 0 and are parsed
		/// with Integer.parseInt.
		/// </summary>
		public virtual int getDayType()
		{
			return this.dayType;
		}

		public virtual void setDayType(int value)
		{
			this.dayType = value;
		}

		public virtual FormulaField getDayTypeFormula()
		{
			return this.dayTypeFormula;
		}

		public virtual void setDayTypeFormula(FormulaField ff)
		{
			this.dayTypeFormula = ff;
		}

		public virtual int getMonthType()
		{
			return this.monthType;
		}

		public virtual void setMonthType(int value)
		{
			this.monthType = value;
		}

		public virtual FormulaField getMonthTypeFormula()
		{
			return this.monthTypeFormula;
		}

		public virtual void setMonthTypeFormula(FormulaField ff)
		{
			this.monthTypeFormula = ff;
		}

		public virtual int getYearType()
		{
			return this.yearType;
		}

		public virtual void setYearType(int value)
		{
			this.yearType = value;
		}

		public virtual FormulaField getYearTypeFormula()
		{
			return this.yearTypeFormula;
		}

		public virtual void setYearTypeFormula(FormulaField ff)
		{
			this.yearTypeFormula = ff;
		}

		public virtual int getDayOfWeekPosition()
		{
			return this.dayOfWeekPosition;
		}

		public virtual void setDayOfWeekPosition(int value)
		{
			this.dayOfWeekPosition = value;
		}

		public virtual FormulaField getDayOfWeekPositionFormula()
		{
			return this.dayOfWeekPositionFormula;
		}

		public virtual void setDayOfWeekPositionFormula(FormulaField ff)
		{
			this.dayOfWeekPositionFormula = ff;
		}

		/// <summary>
		/// The day-of-week enclosure is an int property (token 1909); its separator (token 1910) is
		/// one of the string properties.
		/// </summary>
		public virtual int getDayOfWeekEnclosure()
		{
			return this.dayOfWeekEnclosure;
		}

		public virtual void setDayOfWeekEnclosure(int value)
		{
			this.dayOfWeekEnclosure = value;
		}

		public virtual FormulaField getDayOfWeekEnclosureFormula()
		{
			return this.dayOfWeekEnclosureFormula;
		}

		public virtual void setDayOfWeekEnclosureFormula(FormulaField ff)
		{
			this.dayOfWeekEnclosureFormula = ff;
		}

		/// <summary>
		/// String properties are stored unparsed and unchanged, so the empty string and surrounding
		/// spaces are kept; WriteXml compares this text with ", ".
		/// </summary>
		public virtual string getDayOfWeekSeparator()
		{
			return this.dayOfWeekSeparator;
		}

		public virtual void setDayOfWeekSeparator(string value)
		{
			this.dayOfWeekSeparator = value;
		}

		public virtual FormulaField getDayOfWeekSeparatorFormula()
		{
			return this.dayOfWeekSeparatorFormula;
		}

		public virtual void setDayOfWeekSeparatorFormula(FormulaField ff)
		{
			this.dayOfWeekSeparatorFormula = ff;
		}

		public virtual int getDayOfWeekType()
		{
			return this.dayOfWeekType;
		}

		public virtual void setDayOfWeekType(int value)
		{
			this.dayOfWeekType = value;
		}

		public virtual FormulaField getDayOfWeekTypeFormula()
		{
			return this.dayOfWeekTypeFormula;
		}

		public virtual void setDayOfWeekTypeFormula(FormulaField ff)
		{
			this.dayOfWeekTypeFormula = ff;
		}

		public virtual int getDateOrder()
		{
			return this.dateOrder;
		}

		public virtual void setDateOrder(int value)
		{
			this.dateOrder = value;
		}

		public virtual FormulaField getDateOrderFormula()
		{
			return this.dateOrderFormula;
		}

		public virtual void setDateOrderFormula(FormulaField ff)
		{
			this.dateOrderFormula = ff;
		}

		public virtual string getDatePrefixSeparator()
		{
			return this.datePrefixSeparator;
		}

		/// <summary>
		/// The default is the empty string, not null. Setting null makes GetValueText return null,
		/// which no longer equals "" in WriteXml, so the property is passed on to be written.
		/// </summary>
		public virtual void setDatePrefixSeparator(string value)
		{
			this.datePrefixSeparator = value;
		}

		public virtual FormulaField getDatePrefixSeparatorFormula()
		{
			return this.datePrefixSeparatorFormula;
		}

		public virtual void setDatePrefixSeparatorFormula(FormulaField ff)
		{
			this.datePrefixSeparatorFormula = ff;
		}

		public virtual string getDateFirstSeparator()
		{
			return this.dateFirstSeparator;
		}

		public virtual void setDateFirstSeparator(string value)
		{
			// The first and second separators both default to "/", but each is compared with its
			// own default, so changing one writes only that one.
			this.dateFirstSeparator = value;
		}

		public virtual FormulaField getDateFirstSeparatorFormula()
		{
			return this.dateFirstSeparatorFormula;
		}

		public virtual void setDateFirstSeparatorFormula(FormulaField ff)
		{
			this.dateFirstSeparatorFormula = ff;
		}

		public virtual string getDateSecondSeparator()
		{
			return this.dateSecondSeparator;
		}

		public virtual void setDateSecondSeparator(string value)
		{
			this.dateSecondSeparator = value;
		}

		public virtual FormulaField getDateSecondSeparatorFormula()
		{
			return this.dateSecondSeparatorFormula;
		}

		public virtual void setDateSecondSeparatorFormula(FormulaField ff)
		{
			this.dateSecondSeparatorFormula = ff;
		}

		public virtual string getDateSuffixSeparator()
		{
			return this.dateSuffixSeparator;
		}

		public virtual void setDateSuffixSeparator(string value)
		{
			this.dateSuffixSeparator = value;
		}

		public virtual FormulaField getDateSuffixSeparatorFormula()
		{
			return this.dateSuffixSeparatorFormula;
		}

		public virtual void setDateSuffixSeparatorFormula(FormulaField ff)
		{
			this.dateSuffixSeparatorFormula = ff;
		}

		/// <summary>
		/// timeBase, token 1917, is an int property with default 0.
		/// </summary>
		public virtual int getTimeBase()
		{
			return this.timeBase;
		}

		public virtual void setTimeBase(int value)
		{
			this.timeBase = value;
		}

		public virtual FormulaField getTimeBaseFormula()
		{
			return this.timeBaseFormula;
		}

		public virtual void setTimeBaseFormula(FormulaField ff)
		{
			this.timeBaseFormula = ff;
		}

		public virtual string getAmString()
		{
			return this.amString;
		}

		/// <summary>
		/// The "AM" and "PM" defaults are repeated as literals in GetDefaultText cases 18 and 19;
		/// both places must change together.
		/// </summary>
		public virtual void setAmString(string value)
		{
			this.amString = value;
		}

		public virtual FormulaField getAmStringFormula()
		{
			return this.amStringFormula;
		}

		public virtual void setAmStringFormula(FormulaField ff)
		{
			this.amStringFormula = ff;
		}

		public virtual string getPmString()
		{
			return this.pmString;
		}

		public virtual void setPmString(string value)
		{
			this.pmString = value;
		}

		public virtual FormulaField getPmStringFormula()
		{
			return this.pmStringFormula;
		}

		public virtual void setPmStringFormula(FormulaField ff)
		{
			this.pmStringFormula = ff;
		}

		/// <summary>
		/// amPmOrder, hourType, minuteType and secondType, tokens 1920 to 1923, are int properties
		/// defaulting to 0.
		/// </summary>
		public virtual int getAmPmOrder()
		{
			return this.amPmOrder;
		}

		public virtual void setAmPmOrder(int value)
		{
			this.amPmOrder = value;
		}

		public virtual FormulaField getAmPmOrderFormula()
		{
			return this.amPmOrderFormula;
		}

		public virtual void setAmPmOrderFormula(FormulaField ff)
		{
			this.amPmOrderFormula = ff;
		}

		public virtual int getHourType()
		{
			return this.hourType;
		}

		public virtual void setHourType(int value)
		{
			this.hourType = value;
		}

		public virtual FormulaField getHourTypeFormula()
		{
			return this.hourTypeFormula;
		}

		public virtual void setHourTypeFormula(FormulaField ff)
		{
			this.hourTypeFormula = ff;
		}

		public virtual int getMinuteType()
		{
			return this.minuteType;
		}

		public virtual void setMinuteType(int value)
		{
			this.minuteType = value;
		}

		public virtual FormulaField getMinuteTypeFormula()
		{
			return this.minuteTypeFormula;
		}

		public virtual void setMinuteTypeFormula(FormulaField ff)
		{
			this.minuteTypeFormula = ff;
		}

		public virtual int getSecondType()
		{
			return this.secondType;
		}

		public virtual void setSecondType(int value)
		{
			this.secondType = value;
		}

		public virtual FormulaField getSecondTypeFormula()
		{
			return this.secondTypeFormula;
		}

		public virtual void setSecondTypeFormula(FormulaField ff)
		{
			this.secondTypeFormula = ff;
		}

		/// <summary>
		/// The hour–minute and minute–second separators both default to ":"; dateTimeSeparator
		/// defaults to a single space.
		/// </summary>
		public virtual string getHourMinuteSeparator()
		{
			return this.hourMinuteSeparator;
		}

		public virtual void setHourMinuteSeparator(string value)
		{
			this.hourMinuteSeparator = value;
		}

		public virtual FormulaField getHourMinuteSeparatorFormula()
		{
			return this.hourMinuteSeparatorFormula;
		}

		public virtual void setHourMinuteSeparatorFormula(FormulaField ff)
		{
			this.hourMinuteSeparatorFormula = ff;
		}

		public virtual string getMinuteSecondSeparator()
		{
			return this.minuteSecondSeparator;
		}

		public virtual void setMinuteSecondSeparator(string value)
		{
			this.minuteSecondSeparator = value;
		}

		public virtual FormulaField getMinuteSecondSeparatorFormula()
		{
			return this.minuteSecondSeparatorFormula;
		}

		public virtual void setMinuteSecondSeparatorFormula(FormulaField ff)
		{
			this.minuteSecondSeparatorFormula = ff;
		}

		/// <summary>
		/// dateTimeOrder, token 1926, is an int property with default 0.
		/// </summary>
		public virtual int getDateTimeOrder()
		{
			return this.dateTimeOrder;
		}

		public virtual void setDateTimeOrder(int value)
		{
			this.dateTimeOrder = value;
		}

		public virtual FormulaField getDateTimeOrderFormula()
		{
			return this.dateTimeOrderFormula;
		}

		public virtual void setDateTimeOrderFormula(FormulaField ff)
		{
			this.dateTimeOrderFormula = ff;
		}

		public virtual string getDateTimeSeparator()
		{
			return this.dateTimeSeparator;
		}

		public virtual void setDateTimeSeparator(string value)
		{
			this.dateTimeSeparator = value;
		}

		public virtual FormulaField getDateTimeSeparatorFormula()
		{
			return this.dateTimeSeparatorFormula;
		}

		public virtual void setDateTimeSeparatorFormula(FormulaField ff)
		{
			this.dateTimeSeparatorFormula = ff;
		}

		/// <summary>
		/// Stored and written as a number (token 1928), even though it governs boolean output.
		/// </summary>
		public virtual int getBooleanFormatOutputType()
		{
			return this.booleanFormatOutputType;
		}

		public virtual void setBooleanFormatOutputType(int value)
		{
			this.booleanFormatOutputType = value;
		}

		public virtual FormulaField getBooleanFormatOutputTypeFormula()
		{
			return this.booleanFormatOutputTypeFormula;
		}

		public virtual void setBooleanFormatOutputTypeFormula(FormulaField ff)
		{
			this.booleanFormatOutputTypeFormula = ff;
		}

		public virtual int getCurrencyPosition()
		{
			return this.currencyPosition;
		}

		public virtual void setCurrencyPosition(int value)
		{
			this.currencyPosition = value;
		}

		public virtual FormulaField getCurrencyPositionFormula()
		{
			return this.currencyPositionFormula;
		}

		public virtual void setCurrencyPositionFormula(FormulaField ff)
		{
			this.currencyPositionFormula = ff;
		}

		/// <summary>
		/// Defaults to "$"; any other text, the empty string included, is written on save.
		/// </summary>
		public virtual string getCurrencySymbol()
		{
			return this.currencySymbol;
		}

		public virtual void setCurrencySymbol(string value)
		{
			this.currencySymbol = value;
		}

		public virtual FormulaField getCurrencySymbolFormula()
		{
			return this.currencySymbolFormula;
		}

		public virtual void setCurrencySymbolFormula(FormulaField ff)
		{
			this.currencySymbolFormula = ff;
		}

		public virtual int getCurrencySymbolType()
		{
			return this.currencySymbolType;
		}

		public virtual void setCurrencySymbolType(int value)
		{
			this.currencySymbolType = value;
		}

		public virtual FormulaField getCurrencySymbolTypeFormula()
		{
			return this.currencySymbolTypeFormula;
		}

		public virtual void setCurrencySymbolTypeFormula(FormulaField ff)
		{
			this.currencySymbolTypeFormula = ff;
		}

		/// <summary>
		/// Boolean properties are read with java.lang.Boolean.valueOf and written as lowercase
		/// "true" or "false"; this one defaults to false.
		/// </summary>
		public virtual bool getUseOneCurrencySymbolPerPage()
		{
			return this.useOneCurrencySymbolPerPage;
		}

		public virtual void setUseOneCurrencySymbolPerPage(bool value)
		{
			this.useOneCurrencySymbolPerPage = value;
		}

		public virtual FormulaField getUseOneCurrencySymbolPerPageFormula()
		{
			return this.useOneCurrencySymbolPerPageFormula;
		}

		public virtual void setUseOneCurrencySymbolPerPageFormula(FormulaField ff)
		{
			this.useOneCurrencySymbolPerPageFormula = ff;
		}

		/// <summary>
		/// Token 1933, default 2; ApplyValueProperty parses its text with Integer.parseInt.
		/// </summary>
		public virtual int getNDecimalPlaces()
		{
			return this.nDecimalPlaces;
		}

		public virtual void setNDecimalPlaces(int value)
		{
			this.nDecimalPlaces = value;
		}

		public virtual FormulaField getNDecimalPlacesFormula()
		{
			return this.nDecimalPlacesFormula;
		}

		public virtual void setNDecimalPlacesFormula(FormulaField ff)
		{
			this.nDecimalPlacesFormula = ff;
		}

		public virtual string getDecimalSeparatorSymbol()
		{
			return this.decimalSeparatorSymbol;
		}

		public virtual void setDecimalSeparatorSymbol(string value)
		{
			this.decimalSeparatorSymbol = value;
		}

		public virtual FormulaField getDecimalSeparatorSymbolFormula()
		{
			return this.decimalSeparatorSymbolFormula;
		}

		public virtual void setDecimalSeparatorSymbolFormula(FormulaField ff)
		{
			this.decimalSeparatorSymbolFormula = ff;
		}

		/// <summary>
		/// Uses the is prefix, unlike most boolean getters here; its token is 1935 and its default
		/// false.
		/// </summary>
		public virtual bool isReverseSignForDisplay()
		{
			return this.reverseSignForDisplay;
		}

		public virtual void setReverseSignForDisplay(bool value)
		{
			this.reverseSignForDisplay = value;
		}

		public virtual FormulaField getReverseSignForDisplayFormula()
		{
			return this.reverseSignForDisplayFormula;
		}

		public virtual void setReverseSignForDisplayFormula(FormulaField ff)
		{
			this.reverseSignForDisplayFormula = ff;
		}

		public virtual bool getSuppressIfZero()
		{
			return this.suppressIfZero;
		}

		public virtual void setSuppressIfZero(bool value)
		{
			this.suppressIfZero = value;
		}

		public virtual FormulaField getSuppressIfZeroFormula()
		{
			return this.suppressIfZeroFormula;
		}

		public virtual void setSuppressIfZeroFormula(FormulaField ff)
		{
			this.suppressIfZeroFormula = ff;
		}

		/// <summary>
		/// Defaults to true, so only a false value is written.
		/// </summary>
		public virtual bool getUseThousandsSeparator()
		{
			return this.useThousandsSeparator;
		}

		public virtual void setUseThousandsSeparator(bool value)
		{
			this.useThousandsSeparator = value;
		}

		public virtual FormulaField getUseThousandsSeparatorFormula()
		{
			return this.useThousandsSeparatorFormula;
		}

		public virtual void setUseThousandsSeparatorFormula(FormulaField ff)
		{
			this.useThousandsSeparatorFormula = ff;
		}

		public virtual string getThousandsSeparatorSymbol()
		{
			return this.thousandsSeparatorSymbol;
		}

		public virtual void setThousandsSeparatorSymbol(string value)
		{
			this.thousandsSeparatorSymbol = value;
		}

		public virtual FormulaField getThousandsSeparatorSymbolFormula()
		{
			return this.thousandsSeparatorSymbolFormula;
		}

		public virtual void setThousandsSeparatorSymbolFormula(FormulaField ff)
		{
			this.thousandsSeparatorSymbolFormula = ff;
		}

		/// <summary>
		/// Returns the stored -2 default or the set value, with no formula applied;
		/// GetEvaluatedRounding gives the formula's result.
		/// </summary>
		public virtual int getRounding()
		{
			return this.rounding;
		}

		public virtual void setRounding(int value)
		{
			this.rounding = value;
		}

		public virtual FormulaField getRoundingFormula()
		{
			return this.roundingFormula;
		}

		public virtual void setRoundingFormula(FormulaField ff)
		{
			this.roundingFormula = ff;
		}

		/// <summary>
		/// roundingMode and negativeType are ints whose defaults are ValueProperties constants
		/// rather than 0.
		/// </summary>
		public virtual int getRoundingMode()
		{
			return this.roundingMode;
		}

		public virtual void setRoundingMode(int value)
		{
			this.roundingMode = value;
		}

		public virtual FormulaField getRoundingModeFormula()
		{
			return this.roundingModeFormula;
		}

		public virtual void setRoundingModeFormula(FormulaField ff)
		{
			this.roundingModeFormula = ff;
		}

		/// <summary>
		/// Token 1941; any int is accepted.
		/// </summary>
		public virtual int getNegativeType()
		{
			return this.negativeType;
		}

		public virtual void setNegativeType(int value)
		{
			this.negativeType = value;
		}

		public virtual FormulaField getNegativeTypeFormula()
		{
			return this.negativeTypeFormula;
		}

		public virtual void setNegativeTypeFormula(FormulaField ff)
		{
			this.negativeTypeFormula = ff;
		}

		public virtual bool getUseLeadingZero()
		{
			return this.useLeadingZero;
		}

		public virtual void setUseLeadingZero(bool value)
		{
			this.useLeadingZero = value;
		}

		public virtual FormulaField getUseLeadingZeroFormula()
		{
			return this.useLeadingZeroFormula;
		}

		public virtual void setUseLeadingZeroFormula(FormulaField ff)
		{
			this.useLeadingZeroFormula = ff;
		}

		/// <summary>
		/// Has no formula companion. StoreValueFormula has no case 43, so a formula for token 1943
		/// reaches the base class through StoreFormulaField and is dropped by a to e.
		/// </summary>
		public virtual string getZeroValueString()
		{
			return this.zeroValueString;
		}

		public virtual void setZeroValueString(string value)
		{
			this.zeroValueString = value;
		}

		/// <summary>
		/// Defaults to true, token 1944.
		/// </summary>
		public virtual bool isAllowFieldClipping()
		{
			return this.allowFieldClipping;
		}

		public virtual void setAllowFieldClipping(bool value)
		{
			this.allowFieldClipping = value;
		}

		public virtual FormulaField getAllowFieldClippingFormula()
		{
			return this.allowFieldClippingFormula;
		}

		public virtual void setAllowFieldClippingFormula(FormulaField ff)
		{
			this.allowFieldClippingFormula = ff;
		}

		/// <summary>
		/// Token 1945, default 0, with no formula slot, like zeroValueString.
		/// </summary>
		public virtual int getNumeralLanguage()
		{
			return this.numeralLanguage;
		}

		public virtual void setNumeralLanguage(int value)
		{
			this.numeralLanguage = value;
		}

		/// <summary>
		/// The last property, token 1946; it defaults to the empty string.
		/// </summary>
		public virtual string getCurrencySeparator()
		{
			return this.currencySeparator;
		}

		public virtual void setCurrencySeparator(string value)
		{
			this.currencySeparator = value;
		}

		public virtual FormulaField getCurrencySeparatorFormula()
		{
			return this.currencySeparatorFormula;
		}

		public virtual void setCurrencySeparatorFormula(FormulaField ff)
		{
			this.currencySeparatorFormula = ff;
		}

		/// <summary>Sets a property from its text by token; false when the token is no value property.</summary>
		private bool ApplyValueProperty(int token, string value)
		{
			// token - FirstToken turns the token into the array index. Example: token 1933 gives
			// case 33 and parses "3" into nDecimalPlaces. Tokens outside 1900 to 1946 reach
			// default and change nothing.
			switch (token - FirstToken)
			{
				case 0:
					// Integer.parseInt throws NumberFormatException for text that is not a decimal
					// int, null included. The field then keeps its old value and the exception
					// passes to the caller.
					this.numberFormatType = java.lang.Integer.parseInt(value);
					return true;
				case 1:
					this.dateFormatType = java.lang.Integer.parseInt(value);
					return true;
				case 2:
					this.timeFormatType = java.lang.Integer.parseInt(value);
					return true;
				case 3:
					this.dateCalendarType = java.lang.Integer.parseInt(value);
					return true;
				case 4:
					this.dateEraType = java.lang.Integer.parseInt(value);
					return true;
				case 5:
					this.dayType = java.lang.Integer.parseInt(value);
					return true;
				case 6:
					this.monthType = java.lang.Integer.parseInt(value);
					return true;
				case 7:
					this.yearType = java.lang.Integer.parseInt(value);
					return true;
				case 8:
					this.dayOfWeekPosition = java.lang.Integer.parseInt(value);
					return true;
				case 9:
					this.dayOfWeekEnclosure = java.lang.Integer.parseInt(value);
					return true;
				case 10:
					// String properties take the text exactly as given, without trimming or a null
					// check.
					this.dayOfWeekSeparator = value;
					return true;
				case 11:
					this.dayOfWeekType = java.lang.Integer.parseInt(value);
					return true;
				case 12:
					this.dateOrder = java.lang.Integer.parseInt(value);
					return true;
				case 13:
					this.datePrefixSeparator = value;
					return true;
				case 14:
					this.dateFirstSeparator = value;
					return true;
				case 15:
					this.dateSecondSeparator = value;
					return true;
				case 16:
					this.dateSuffixSeparator = value;
					return true;
				case 17:
					this.timeBase = java.lang.Integer.parseInt(value);
					return true;
				case 18:
					this.amString = value;
					return true;
				case 19:
					this.pmString = value;
					return true;
				case 20:
					this.amPmOrder = java.lang.Integer.parseInt(value);
					return true;
				case 21:
					this.hourType = java.lang.Integer.parseInt(value);
					return true;
				case 22:
					this.minuteType = java.lang.Integer.parseInt(value);
					return true;
				case 23:
					this.secondType = java.lang.Integer.parseInt(value);
					return true;
				case 24:
					this.hourMinuteSeparator = value;
					return true;
				case 25:
					this.minuteSecondSeparator = value;
					return true;
				case 26:
					this.dateTimeOrder = java.lang.Integer.parseInt(value);
					return true;
				case 27:
					this.dateTimeSeparator = value;
					return true;
				case 28:
					this.booleanFormatOutputType = java.lang.Integer.parseInt(value);
					return true;
				case 29:
					this.currencyPosition = java.lang.Integer.parseInt(value);
					return true;
				case 30:
					this.currencySymbol = value;
					return true;
				case 31:
					this.currencySymbolType = java.lang.Integer.parseInt(value);
					return true;
				case 32:
					// Boolean.valueOf gives true only for "true" in any letter case; other text,
					// such as "yes" or "1", sets false instead of failing.
					this.useOneCurrencySymbolPerPage = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 33:
					this.nDecimalPlaces = java.lang.Integer.parseInt(value);
					return true;
				case 34:
					this.decimalSeparatorSymbol = value;
					return true;
				case 35:
					this.reverseSignForDisplay = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 36:
					this.suppressIfZero = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 37:
					this.useThousandsSeparator = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 38:
					this.thousandsSeparatorSymbol = value;
					return true;
				case 39:
					this.rounding = java.lang.Integer.parseInt(value);
					return true;
				case 40:
					this.roundingMode = java.lang.Integer.parseInt(value);
					return true;
				case 41:
					this.negativeType = java.lang.Integer.parseInt(value);
					return true;
				case 42:
					this.useLeadingZero = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 43:
					// zeroValueString can become the empty string here; it then differs from its
					// null default and is written.
					this.zeroValueString = value;
					return true;
				case 44:
					this.allowFieldClipping = java.lang.Boolean.valueOf(value).booleanValue();
					return true;
				case 45:
					this.numeralLanguage = java.lang.Integer.parseInt(value);
					return true;
				case 46:
					this.currencySeparator = value;
					return true;
				// Unknown tokens return false so callers can pass them on, as
				// SetValuePropertyByName and parseElement do.
				default:
					return false;
			}
		}

		/// <summary>Stores a property formula by token; false when the token is no value property with a formula.</summary>
		private bool StoreValueFormula(int token, FormulaField ff)
		{
			// Cases 43 and 45 are absent because those properties have no formula field, so their
			// tokens return false like any unknown token. A null ff still returns true and clears
			// the stored formula.
			switch (token - FirstToken)
			{
				case 0:
					this.numberFormatTypeFormula = ff;
					return true;
				case 1:
					this.dateFormatTypeFormula = ff;
					return true;
				case 2:
					this.timeFormatTypeFormula = ff;
					return true;
				case 3:
					this.dateCalendarTypeFormula = ff;
					return true;
				case 4:
					this.dateEraTypeFormula = ff;
					return true;
				case 5:
					this.dayTypeFormula = ff;
					return true;
				case 6:
					this.monthTypeFormula = ff;
					return true;
				case 7:
					this.yearTypeFormula = ff;
					return true;
				case 8:
					this.dayOfWeekPositionFormula = ff;
					return true;
				case 9:
					this.dayOfWeekEnclosureFormula = ff;
					return true;
				case 10:
					this.dayOfWeekSeparatorFormula = ff;
					return true;
				case 11:
					this.dayOfWeekTypeFormula = ff;
					return true;
				case 12:
					this.dateOrderFormula = ff;
					return true;
				case 13:
					this.datePrefixSeparatorFormula = ff;
					return true;
				case 14:
					this.dateFirstSeparatorFormula = ff;
					return true;
				case 15:
					this.dateSecondSeparatorFormula = ff;
					return true;
				case 16:
					this.dateSuffixSeparatorFormula = ff;
					return true;
				case 17:
					this.timeBaseFormula = ff;
					return true;
				case 18:
					this.amStringFormula = ff;
					return true;
				case 19:
					this.pmStringFormula = ff;
					return true;
				case 20:
					this.amPmOrderFormula = ff;
					return true;
				case 21:
					this.hourTypeFormula = ff;
					return true;
				case 22:
					this.minuteTypeFormula = ff;
					return true;
				case 23:
					this.secondTypeFormula = ff;
					return true;
				case 24:
					this.hourMinuteSeparatorFormula = ff;
					return true;
				case 25:
					this.minuteSecondSeparatorFormula = ff;
					return true;
				case 26:
					this.dateTimeOrderFormula = ff;
					return true;
				case 27:
					this.dateTimeSeparatorFormula = ff;
					return true;
				case 28:
					this.booleanFormatOutputTypeFormula = ff;
					return true;
				case 29:
					this.currencyPositionFormula = ff;
					return true;
				case 30:
					this.currencySymbolFormula = ff;
					return true;
				case 31:
					this.currencySymbolTypeFormula = ff;
					return true;
				case 32:
					this.useOneCurrencySymbolPerPageFormula = ff;
					return true;
				case 33:
					this.nDecimalPlacesFormula = ff;
					return true;
				case 34:
					this.decimalSeparatorSymbolFormula = ff;
					return true;
				case 35:
					this.reverseSignForDisplayFormula = ff;
					return true;
				case 36:
					this.suppressIfZeroFormula = ff;
					return true;
				case 37:
					this.useThousandsSeparatorFormula = ff;
					return true;
				case 38:
					this.thousandsSeparatorSymbolFormula = ff;
					return true;
				case 39:
					this.roundingFormula = ff;
					return true;
				case 40:
					this.roundingModeFormula = ff;
					return true;
				case 41:
					this.negativeTypeFormula = ff;
					return true;
				case 42:
					this.useLeadingZeroFormula = ff;
					return true;
				case 44:
					this.allowFieldClippingFormula = ff;
					return true;
				case 46:
					this.currencySeparatorFormula = ff;
					return true;
				default:
					return false;
			}
		}

		private FormulaField GetValueFormula(int index)
		{
			// Takes the index, not the token, because WriteValueFormulas loops over indices.
			// Returns null for 43, 45 and any property with no formula stored.
			switch (index)
			{
				case 0:
					return this.numberFormatTypeFormula;
				case 1:
					return this.dateFormatTypeFormula;
				case 2:
					return this.timeFormatTypeFormula;
				case 3:
					return this.dateCalendarTypeFormula;
				case 4:
					return this.dateEraTypeFormula;
				case 5:
					return this.dayTypeFormula;
				case 6:
					return this.monthTypeFormula;
				case 7:
					return this.yearTypeFormula;
				case 8:
					return this.dayOfWeekPositionFormula;
				case 9:
					return this.dayOfWeekEnclosureFormula;
				case 10:
					return this.dayOfWeekSeparatorFormula;
				case 11:
					return this.dayOfWeekTypeFormula;
				case 12:
					return this.dateOrderFormula;
				case 13:
					return this.datePrefixSeparatorFormula;
				case 14:
					return this.dateFirstSeparatorFormula;
				case 15:
					return this.dateSecondSeparatorFormula;
				case 16:
					return this.dateSuffixSeparatorFormula;
				case 17:
					return this.timeBaseFormula;
				case 18:
					return this.amStringFormula;
				case 19:
					return this.pmStringFormula;
				case 20:
					return this.amPmOrderFormula;
				case 21:
					return this.hourTypeFormula;
				case 22:
					return this.minuteTypeFormula;
				case 23:
					return this.secondTypeFormula;
				case 24:
					return this.hourMinuteSeparatorFormula;
				case 25:
					return this.minuteSecondSeparatorFormula;
				case 26:
					return this.dateTimeOrderFormula;
				case 27:
					return this.dateTimeSeparatorFormula;
				case 28:
					return this.booleanFormatOutputTypeFormula;
				case 29:
					return this.currencyPositionFormula;
				case 30:
					return this.currencySymbolFormula;
				case 31:
					return this.currencySymbolTypeFormula;
				case 32:
					return this.useOneCurrencySymbolPerPageFormula;
				case 33:
					return this.nDecimalPlacesFormula;
				case 34:
					return this.decimalSeparatorSymbolFormula;
				case 35:
					return this.reverseSignForDisplayFormula;
				case 36:
					return this.suppressIfZeroFormula;
				case 37:
					return this.useThousandsSeparatorFormula;
				case 38:
					return this.thousandsSeparatorSymbolFormula;
				case 39:
					return this.roundingFormula;
				case 40:
					return this.roundingModeFormula;
				case 41:
					return this.negativeTypeFormula;
				case 42:
					return this.useLeadingZeroFormula;
				case 44:
					return this.allowFieldClippingFormula;
				case 46:
					return this.currencySeparatorFormula;
				default:
					return null;
			}
		}

		private string GetValueText(int index)
		{
			// Ints go through XmlHelper.IntToString, the same call GetDefaultText uses, so equal
			// values give equal text. Strings are returned as stored, null included.
			switch (index)
			{
				case 0:
					return XmlHelper.IntToString(this.numberFormatType);
				case 1:
					return XmlHelper.IntToString(this.dateFormatType);
				case 2:
					return XmlHelper.IntToString(this.timeFormatType);
				case 3:
					return XmlHelper.IntToString(this.dateCalendarType);
				case 4:
					return XmlHelper.IntToString(this.dateEraType);
				case 5:
					return XmlHelper.IntToString(this.dayType);
				case 6:
					return XmlHelper.IntToString(this.monthType);
				case 7:
					return XmlHelper.IntToString(this.yearType);
				case 8:
					return XmlHelper.IntToString(this.dayOfWeekPosition);
				case 9:
					return XmlHelper.IntToString(this.dayOfWeekEnclosure);
				case 10:
					return this.dayOfWeekSeparator;
				case 11:
					return XmlHelper.IntToString(this.dayOfWeekType);
				case 12:
					return XmlHelper.IntToString(this.dateOrder);
				case 13:
					return this.datePrefixSeparator;
				case 14:
					return this.dateFirstSeparator;
				case 15:
					return this.dateSecondSeparator;
				case 16:
					return this.dateSuffixSeparator;
				case 17:
					return XmlHelper.IntToString(this.timeBase);
				case 18:
					return this.amString;
				case 19:
					return this.pmString;
				case 20:
					return XmlHelper.IntToString(this.amPmOrder);
				case 21:
					return XmlHelper.IntToString(this.hourType);
				case 22:
					return XmlHelper.IntToString(this.minuteType);
				case 23:
					return XmlHelper.IntToString(this.secondType);
				case 24:
					return this.hourMinuteSeparator;
				case 25:
					return this.minuteSecondSeparator;
				case 26:
					return XmlHelper.IntToString(this.dateTimeOrder);
				case 27:
					return this.dateTimeSeparator;
				case 28:
					return XmlHelper.IntToString(this.booleanFormatOutputType);
				case 29:
					return XmlHelper.IntToString(this.currencyPosition);
				case 30:
					return this.currencySymbol;
				case 31:
					return XmlHelper.IntToString(this.currencySymbolType);
				case 32:
					// Booleans become lowercase literals, so they match GetDefaultText's text and
					// read back through Boolean.valueOf.
					return (this.useOneCurrencySymbolPerPage ? "true" : "false");
				case 33:
					return XmlHelper.IntToString(this.nDecimalPlaces);
				case 34:
					return this.decimalSeparatorSymbol;
				case 35:
					return (this.reverseSignForDisplay ? "true" : "false");
				case 36:
					return (this.suppressIfZero ? "true" : "false");
				case 37:
					return (this.useThousandsSeparator ? "true" : "false");
				case 38:
					return this.thousandsSeparatorSymbol;
				case 39:
					return XmlHelper.IntToString(this.rounding);
				case 40:
					return XmlHelper.IntToString(this.roundingMode);
				case 41:
					return XmlHelper.IntToString(this.negativeType);
				case 42:
					return (this.useLeadingZero ? "true" : "false");
				case 43:
					// Null while unset, matching GetDefaultText case 43, so an unset
					// zeroValueString is never written.
					return this.zeroValueString;
				case 44:
					return (this.allowFieldClipping ? "true" : "false");
				case 45:
					return XmlHelper.IntToString(this.numeralLanguage);
				case 46:
					return this.currencySeparator;
				default:
					return null;
			}
		}

		private string GetDefaultText(int index)
		{
			// Must mirror the field initializers case for case. Example: index 33 returns the text
			// of 2 and index 37 returns "true", just as nDecimalPlaces and useThousandsSeparator
			// start.
			switch (index)
			{
				case 0:
					return XmlHelper.IntToString(0);
				case 1:
					return XmlHelper.IntToString(0);
				case 2:
					return XmlHelper.IntToString(0);
				case 3:
					return XmlHelper.IntToString(0);
				case 4:
					return XmlHelper.IntToString(0);
				case 5:
					return XmlHelper.IntToString(0);
				case 6:
					return XmlHelper.IntToString(0);
				case 7:
					return XmlHelper.IntToString(0);
				case 8:
					return XmlHelper.IntToString(0);
				case 9:
					return XmlHelper.IntToString(0);
				case 10:
					return ", ";
				case 11:
					return XmlHelper.IntToString(0);
				case 12:
					return XmlHelper.IntToString(0);
				case 13:
					return "";
				case 14:
					return "/";
				case 15:
					return "/";
				case 16:
					return "";
				case 17:
					return XmlHelper.IntToString(0);
				case 18:
					return "AM";
				case 19:
					return "PM";
				case 20:
					return XmlHelper.IntToString(0);
				case 21:
					return XmlHelper.IntToString(0);
				case 22:
					return XmlHelper.IntToString(0);
				case 23:
					return XmlHelper.IntToString(0);
				case 24:
					return ":";
				case 25:
					return ":";
				case 26:
					return XmlHelper.IntToString(0);
				case 27:
					return " ";
				case 28:
					return XmlHelper.IntToString(0);
				case 29:
					return XmlHelper.IntToString(0);
				case 30:
					return "$";
				case 31:
					return XmlHelper.IntToString(0);
				case 32:
					return "false";
				case 33:
					return XmlHelper.IntToString(2);
				case 34:
					return ".";
				case 35:
					return "false";
				case 36:
					return "false";
				case 37:
					return "true";
				case 38:
					return ",";
				case 39:
					// The same -2 that rounding starts with.
					return XmlHelper.IntToString(-2);
				case 40:
					return XmlHelper.IntToString(ValueProperties.ROUND_HALF_UP);
				case 41:
					return XmlHelper.IntToString(ValueProperties.LEADING_MINUS);
				case 42:
					return "true";
				case 43:
					// Null, like zeroValueString's missing initializer, so Objects.equals treats
					// the unset value as default.
					return null;
				case 44:
					return "true";
				case 45:
					return XmlHelper.IntToString(0);
				case 46:
					return "";
				default:
					return null;
			}
		}

		// The old XML format sets the properties group by group (j, h, i, f, g for its five value groups; a, e, b, c, d
		// for their formulas). The tokens are distinct across the groups, so each group reaches its property by token.
		internal virtual void j(int token, string value)
		{
			// The boolean result is discarded, so a token that is no value property is ignored
			// without notice, and a parse failure still throws.
			this.ApplyValueProperty(token, value);
		}

		internal virtual void h(int token, string value)
		{
			this.ApplyValueProperty(token, value);
		}

		internal virtual void i(int token, string value)
		{
			this.ApplyValueProperty(token, value);
		}

		internal virtual void f(int token, string value)
		{
			this.ApplyValueProperty(token, value);
		}

		internal virtual void g(int token, string value)
		{
			this.ApplyValueProperty(token, value);
		}

		/// <summary>
		/// The binary reader's date format switch: a value that uses a system date format gets its
		/// type read next; one that does not takes the individual day, month and year settings
		/// (NOT_USING_SYSTEM_DEFAULTS).
		/// </summary>
		internal virtual void SetUsesSystemDateFormat(bool useSystemDateFormat)
		{
			// With true nothing changes here; the current dateFormatType is left as it is.
			if (!useSystemDateFormat)
			{
				this.setDateFormatType(ValueProperties.__Fields.NOT_USING_SYSTEM_DEFAULTS);
			}
		}

		internal virtual void a(int token, FormulaField ff)
		{
			// Unlike StoreFormulaField, an unmatched token is not passed on to the base class, so
			// a formula for token 1943 or 1945 is dropped here.
			this.StoreValueFormula(token, ff);
		}

		internal virtual void e(int token, FormulaField ff)
		{
			this.StoreValueFormula(token, ff);
		}

		internal virtual void b(int token, FormulaField ff)
		{
			this.StoreValueFormula(token, ff);
		}

		internal virtual void c(int token, FormulaField ff)
		{
			this.StoreValueFormula(token, ff);
		}

		internal virtual void d(int token, FormulaField ff)
		{
			this.StoreValueFormula(token, ff);
		}

		/// <summary>A property formula read from the report XML goes to its value property, others to the element.</summary>
		internal override void StoreFormulaField(FormulaField ff)
		{
			// ff.propertyToken picks the slot. Example: token 1939 stores the rounding formula,
			// while token 1943, which has no formula slot, falls through to
			// base.StoreFormulaField.
			if (!this.StoreValueFormula(ff.propertyToken, ff))
			{
				base.StoreFormulaField(ff);
			}
		}

		/// <summary>Sets a value property of the report XML by its name; false when the name is none.</summary>
		internal virtual bool SetValuePropertyByName(string name, string value)
		{
			// A token below 1900 is rejected before ApplyValueProperty; one above 1946 reaches its
			// default case. A null value returns false before any parsing because of the
			// short-circuit order.
			int token = XmlHelper.symbols.get(name);
			return token >= FirstToken && value != null && this.ApplyValueProperty(token, value);
		}

		/// <summary>A property tag of the value group sets its property; other tags go to the element.</summary>
		public override cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
		{
			// The property text is the tag's value attribute. A property tag without that
			// attribute gets null, fails here and goes on to the base like any other tag; invalid
			// numeric text throws from ApplyValueProperty.
			if (this.SetValuePropertyByName(tag, atts.getValue("value")))
			{
				return null;
			}
			// Tags that name no value property, and property tags without a value attribute, are
			// handled by the base element.
			return base.parseElement(group, tag, atts, parserMap);
		}

		/// <summary>Writes the font group, then the value property group: the properties that differ from their defaults.</summary>
		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// The font group is written first, so the value group always follows it.
			base.WriteXml(pw, i);
			// Properties are collected in a buffer first, so the group's opening and closing tags
			// can be left out when nothing differs.
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (int index = 0; index < PropertyNames.Length; index++)
			{
				string text = this.GetValueText(index);
				// Objects.equals accepts null on either side, so a null zeroValueString equals its
				// null default. Example: nDecimalPlaces 3 differs from default 2 and is written.
				if (!java.util.Objects.equals(text, this.GetDefaultText(index)))
				{
					// Properties sit one nesting level deeper than the group tags.
					XmlHelper.AppendProperty(sb, i + 1, PropertyNames[index], text);
				}
			}
			// An element left at all defaults writes no value group, and reading it back leaves
			// every field at its initializer.
			if (sb.length() > 0)
			{
				string indent = BaseUtils.getIndent(i);
				// The group's tags use indent level i, taken from BaseUtils.getIndent.
				pw.print(new java.lang.StringBuilder().append(indent).append("<").append(GroupTag).append(">\n").toString());
				pw.print(sb.toString());
				pw.print(new java.lang.StringBuilder().append(indent).append("</").append(GroupTag).append(">\n").toString());
			}
		}

		/// <summary>Writes the property formulas of the value properties.</summary>
		internal virtual void WriteValueFormulas(PrintWriter pw, int i)
		{
			// Formulas are written without a surrounding group tag, in token order, at the nesting
			// level i passed in.
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			for (int index = 0; index < PropertyNames.Length; index++)
			{
				FormulaField ff = this.GetValueFormula(index);
				if (ff != null)
				{
					// Each formula writes itself under its property's name, so a reader can map it
					// back through the symbol table to its token.
					ff.WriteXml(sb, i, PropertyNames[index]);
				}
			}
			// When no formula is set this prints an empty string, so nothing appears in the
			// output.
			pw.print(sb.toString());
		}
	}
}
