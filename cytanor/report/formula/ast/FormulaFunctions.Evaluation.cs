/*
 * Evaluates one function-call node of a formula and answers its place in the tree. Evaluate stores
 * the runtime context in the shared context field and handles the functions that choose which of
 * their arguments to evaluate. Otherwise it evaluates every argument into an array of at least six
 * slots, which Invoke turns into a call by function code and argument count. The result-type
 * methods serve calls of four, five, and six or more arguments. The date helpers turn the report's
 * current date into days, ranges and quarters through calendars from FormatCache, and the static
 * constructor builds the shared type lists, the percent-escape table and the map from function
 * codes to database function names.
 */
using System;
using cytanor.report.formula.number;
using cytanor.report.i18n;

namespace cytanor.report.formula.ast
{
	/// <summary>
	/// The dispatch from a function code to the helper of its piece: evaluation, the tree walk
	/// (children, references, optimising), the result types of calls with four to six arguments,
	/// and the date helpers the pieces share.
	/// </summary>
	public partial class FormulaFunctions
	{
		/// <summary>The expected types the argument checks name in their errors: number or currency, number, text;
		/// the escape of each byte value for UrlEncode ("%" and two hex digits).</summary>
		static FormulaFunctions()
		{
			AlternateTypes = new int[] { Evaluable.NUMBER, Evaluable.CURRENCY };
			NumberTypes = new int[] { Evaluable.NUMBER };
			DateTypes = new int[] { Evaluable.STRING };
			// Holds one escape per byte value 0 to 255 with two uppercase hex digits: 32 gives
			// "%20" and 233 gives "%E9". UrlEncode indexes it by byte value.
			PercentEncodingTable = new string[256];
			for (int i = 0; i < PercentEncodingTable.Length; i++)
			{
				PercentEncodingTable[i] = "%" + i.ToString("X2");
			}
			// toSql's ODBC scalar function ({fn NAME(args)}) of each function whose every form has one; IsNull's is
			// the postfix text. A function without an entry has no database form.
			functionNames = new cytanor.lib.list.IntStringMap();
			// sqlCodes and sqlNames are parallel arrays: each index of one pairs with the same
			// index of the other, so both must keep the same length and order. For example, 1000
			// pairs with "ABS" and 1222 with "IS NULL".
			int[] sqlCodes = { 1000, 1001, 1003, 1006, 1007, 1008, 1009, 1011, 1012, 1013, 1070, 1072, 1073, 1074, 1075, 1081, 1082,
				1083, 1086, 1087, 1088, 1090, 1091, 1114, 1115, 1116, 1118, 1119, 1120, 1124, 1125, 1222 };
			string[] sqlNames = { "ABS", "SIGN", "ROUND", "SIN", "COS", "TAN", "ATAN", "SQRT", "EXP", "LOG", "LENGTH", "LTRIM", "RTRIM",
				"UCASE", "LCASE", "REPEAT", "SPACE", "LOCATE", "SUBSTRING", "LEFT", "RIGHT", "CHAR", "ASCII", "YEAR", "MONTH",
				"DAYOFMONTH", "HOUR", "MINUTE", "SECOND", "TIMESTAMPADD", "TIMESTAMPDIFF", "IS NULL" };
			for (int i = 0; i < sqlCodes.Length; i++)
			{
				functionNames.put(sqlCodes[i], sqlNames[i]);
			}
		}

		/// <summary>
		/// Returns the argument nodes as gathered by CollectNodes, or null rather than an empty
		/// array when there are none.
		/// </summary>
		public override IAstNode[] GetChildren()
		{
			java.util.ArrayList nodes = new java.util.ArrayList();
			CollectNodes(arguments, nodes);
			return nodes.size() == 0 ? null : (IAstNode[])nodes.toArray(new IAstNode[nodes.size()]);
		}

		/// <summary>
		/// Passes the referencing formula down to every non-null argument before registering this
		/// node's own summary use.
		/// </summary>
		public override void setReferencing(IFormulaRuntimeContext formula)
		{
			if (arguments != null)
			{
				foreach (Evaluable argument in arguments)
				{
					if (argument != null)
					{
						argument.setReferencing(formula);
					}
				}
			}
			// The summary records the formula that uses it, so it is computed.
			if (functionCode == 1020 && formula.GetFormulaField() != null)
			{
				GetSummaryField(formula).addReferenceHolder(formula.GetFormulaField());
			}
		}

		/// <summary>
		/// A function call is never simplified here; its arguments are optimised in CreateEvaluable
		/// instead.
		/// </summary>
		internal override AstNode Reduce()
		{
			return this;
		}

		internal override Evaluable CreateEvaluable(IFormulaRuntimeContext formula)
		{
			if (arguments != null)
			{
				for (int i = 0; i < arguments.Length; i++)
				{
					if (arguments[i] != null)
					{
						// Each argument is replaced in place by its optimised form, so the node
						// itself changes and is returned as the evaluable.
						arguments[i] = arguments[i].optimize(formula);
					}
				}
			}
			return this;
		}

		public override object Evaluate(IFormulaRuntimeContext formula)
		{
			// Stored first because helpers such as GetCurrentDate, ReadBytesFromFile and MonthName
			// read context rather than taking it as an argument.
			this.context = formula;
			if (!typesResolved && !formula.IsOptimized())
			{
				getValueType(formula);
			}
			// Functions that decide themselves which argument is evaluated, and how.
			switch (functionCode)
			{
			case 1020:
				return formula.GetFieldValue(true, GetSummaryField(formula));
			case 1183:
				// A summary over array values: (values, parameter) or (values, values, parameter);
				// the summary operation is the one the node was built for.
				if (arguments.Length > 2)
				{
					// With three arguments both value arrays are passed. With two, the middle one
					// is null and the second argument is the parameter.
					return EvaluateArrayFunction(cachedIndex, EvaluateArgument(0, formula), EvaluateArgument(1, formula), EvaluateArgument(2, formula));
				}
				return EvaluateArrayFunction(cachedIndex, EvaluateArgument(0, formula), null, EvaluateArgument(1, formula));
			case 1331:
				// Only a field reference is handled here. Any other first argument breaks out to
				// Invoke, which has no case for this code and throws the unknown-function error.
				if (arguments[0] is FieldNode)
				{
					return ResolveGroupName(formula, (FieldNode)arguments[0]);
				}
				break;
			// If-then-else: the condition is evaluated, then only the chosen branch, so the other
			// branch's errors or side effects never happen. A null or false condition picks the
			// third argument.
			case 1201:
				object condition = EvaluateArgument(0, formula);
				return EvaluateArgument(condition != null && ((java.lang.Boolean)condition).booleanValue() ? 1 : 2, formula);
			case 1220:
				// These pass the argument node itself, unevaluated, to EvaluatePrevious and
				// EvaluateNext.
				return EvaluatePrevious(arguments[0]);
			case 1221:
				return EvaluateNext(arguments[0]);
			case 1222:
				// IsNull evaluates its argument directly, not through EvaluateArgument and
				// FormulaBuiltins.EvaluateWithDebug, so no type hint reaches it.
				return java.lang.Boolean.valueOf(arguments[0].Evaluate(formula) == null);
			case 1223:
				return java.lang.Boolean.valueOf(EvaluatePrevious(arguments[0]) == null);
			case 1224:
				return java.lang.Boolean.valueOf(EvaluateNext(arguments[0]) == null);
			}
			int count = arguments == null ? 0 : arguments.Length;
			// Allocates at least six slots so Invoke can read v[0] to v[5] without a bounds check;
			// slots past the real arguments stay null. A call with two arguments gets six slots,
			// with c to f null.
			object[] v = new object[java.lang.Math.max(count, 6)];
			for (int i = 0; i < count; i++)
			{
				v[i] = EvaluateArgument(i, formula);
			}
			return Invoke(count, v, formula);
		}

		/// <summary>The value of one of the report's special fields (a SpecialField type).</summary>
		private object GetSpecialValue(IFormulaRuntimeContext formula, int type)
		{
			return formula.GetFieldValue(true, formula.getSpecialField(type));
		}

		private object EvaluateArgument(int index, IFormulaRuntimeContext formula)
		{
			// int.MinValue marks an argument whose type is unknown, as does a missing
			// argumentTypes array; both pass UNDEFINED_TYPE on.
			int type = argumentTypes == null || argumentTypes[index] == int.MinValue ? Evaluable.UNDEFINED_TYPE : argumentTypes[index];
			return FormulaBuiltins.EvaluateWithDebug(arguments[index], location, type, formula);
		}

		/// <summary>
		/// Copies v[from] up to v[count - 1]. Rest(v, 0, n) drops the null padding, so Choose and
		/// Switch see exactly the n real arguments, for example 3 of 6 slots.
		/// </summary>
		private object[] Rest(object[] v, int from, int count)
		{
			object[] result = new object[count - from];
			Array.Copy(v, from, result, 0, result.Length);
			return result;
		}

		private object Invoke(int n, object[] v, IFormulaRuntimeContext formula)
		{
			FormulaBuiltins builtins = formula.GetAstRoot();
			// These are the six fixed argument slots. Cases that take fewer arguments see nulls in
			// the unused ones, so overloads are picked by n rather than by nulls, since a real
			// argument can also be null.
			object a = v[0], b = v[1], c = v[2], d = v[3], e = v[4], f = v[5];
			switch (functionCode)
			{
			// Arithmetic
			case 1000:
				// Absolute value as a FormulaNumber, negated only when its double value is below
				// zero.
				if (a == null) return null;
				FormulaNumber abs = FormulaNumber.ToFormulaNumber((java.lang.Number)a);
				return abs.doubleValue() < 0 ? abs.Negate() : abs;
			case 1001:
				if (a == null) return null;
				// Returns the sign as an Integer 1, -1 or 0; NaN compares false both ways and
				// gives 0.
				return java.lang.Integer.valueOf(java.lang.Math.signum(((java.lang.Number)a).doubleValue()) > 0 ? 1 : ((java.lang.Number)a).doubleValue() < 0 ? -1 : 0);
			case 1002: return ToInt(a);
			case 1003: return RoundNumber(a, b, 4);
			case 1004: return n == 1 ? ToNumberValue(a) : Truncate(a, b);
			case 1005: return Remainder(a, b);
			case 1006: return Sin(a);
			case 1007: return Cos(a);
			case 1008: return Tan(a);
			case 1009: return Atan(a);
			case 1011: return Sqrt(a);
			case 1012: return Exp(a);
			case 1013: return Log(a);
			case 1014: return Rnd(a);
			// Null is answered here because RoundToBase raises a type error for any non-number.
			// The values 2, 3 and 4 choose the rounding mode passed to it.
			case 1015: return a == null ? null : RoundToBase(a, b, 2);
			case 1016: return a == null ? null : RoundToBase(a, b, 3);
			case 1017: return a == null ? null : RoundToBase(a, b, 4);
			case 1018: return RoundNumber(a, b, 0);
			// Percent of: the group's summary over the report's (the node's two summaries)
			case 1039:
			case 1040:
			case 1041:
			case 1042:
			case 1043:
			case 1044: return PercentOf(a, b);
			// Finance
			case 1050: return Ddb(a, b, c, d, e);
			case 1051: return n == 3 ? FutureValue(a, b, c) : n == 4 ? FutureValue(a, b, c, d) : FutureValue(a, b, c, d, e);
			case 1052: return InterestPayment(a, b, c, d, e, f);
			case 1053: return n == 1 ? InternalRateOfReturn((object[])a) : InternalRateOfReturn((object[])a, b);
			case 1054: return ModifiedInternalRateOfReturn((object[])a, b, c);
			case 1055: return n == 4 ? NumberOfPeriodsBasic(a, b, c, d) : NumberOfPeriods(a, b, c, d, e);
			case 1056: return NetPresentValue(a, (object[])b);
			case 1057: return n == 3 ? PaymentValue(a, b, c) : Payment(a, b, c, d, e);
			case 1058: return n == 4 ? InvokeQuaternary(a, b, c, d) : n == 5 ? InvokeQuinary(a, b, c, d, e) : PrincipalPayment(a, b, c, d, e, f);
			case 1059: return n == 4 ? Pv(a, b, c, d) : Pv(a, b, c, d, e);
			case 1060: return n == 3 ? InvokeTernary(a, b, c) : n == 4 ? RoundTo(a, b, c, d) : n == 5 ? RoundTo(a, b, c, d, e) : Rate(a, b, c, d, e, f);
			case 1061: return Sln(a, b, c);
			case 1062: return Syd(a, b, c, d);
			// Text
			case 1070: return Length(a);
			case 1071: return Trim(a);
			case 1072: return TrimLeft(a);
			case 1073: return TrimRight(a);
			case 1074: return UpperCase(a);
			case 1075: return LowerCase(a);
			case 1076: return StrReverse(a);
			case 1077: return IsNumeric(a);
			case 1078: return ToNumber(a);
			case 1079:
				switch (n)
				{
				case 1: return builtins.FormatValue(a, null, null, null);
				// With two arguments, a number with a string pattern goes to FormatNumberOrDate;
				// any other pair goes to FormatValue with b as its second argument.
				case 2: return a is java.lang.Number && b is string ? builtins.FormatNumberOrDate(a, b, null, null, null) : builtins.FormatValue(a, b, null, null);
				case 3: return builtins.FormatDefault(a, b, c);
				case 4: return builtins.FormatValue(a, b, c, d);
				// Five or more arguments all go to FormatNumberOrDate.
				default: return builtins.FormatNumberOrDate(a, b, c, d, e);
				}
			case 1530: return ToTextFixed(a, b, c);
			case 1080: return n == 1 ? Round(a) : n == 2 ? InvokeBinary(a, b) : ToWords(a, b, c);
			case 1081: return RepeatString(a, b);
			case 1082: return MakeSpaces(a);
			case 1083: return n == 2 ? CompareValues(a, b) : n == 3 ? DispatchByFirstArgument(a, b, c) : FindPosition(a, b, c, d);
			case 1084: return n == 2 ? ToWordsDefault(a, b) : n == 3 ? FindPosition(a, b, c) : InStrRev(a, b, c, d);
			case 1085: return n == 2 ? RoundNumber(a, b, formula) : CompareStrings(a, b, c, formula);
			case 1086: return n == 2 ? SearchText(a, b) : Mid(a, b, c, location);
			case 1087: return Left(a, b);
			case 1088: return Right(a, b);
			case 1089: return ParseNumber(a);
			case 1090:
			case 1096: return CharFromCode(a);
			case 1091:
			case 1097: return CodeOfFirstChar(a);
			// Missing include and compare-mode arguments default to TRUE and 0, the same defaults
			// EvaluateArgs uses for the two-argument form.
			case 1092: return n == 2 ? EvaluateArgs((object[])a, b) : FilterStrings(a, b, n > 2 ? c : java.lang.Boolean.TRUE, n > 3 ? d : java.lang.Integer.valueOf(0));
			case 1093: return n == 3 ? SearchFromStart(a, b, c) : n == 4 ? SearchWithMode(a, b, c, d) : n == 5 ? CallFunction(a, b, c, d, e) : FormulaComparer.ReplaceSubstring(a, b, c, d, e, f);
			case 1094: return n == 1 ? JoinWithSpace((object[])a) : Join((object[])a, b);
			// Three arguments go to SearchWithDefaults. Other counts reach Split, which defaults
			// the delimiter to a space, the limit to -1 (no limit) and the compare mode to 0.
			case 1095: return n == 3 ? SearchWithDefaults(a, b, c) : Split(a, n > 1 ? b : " ", n > 2 ? c : java.lang.Integer.valueOf(-1), n > 3 ? d : java.lang.Integer.valueOf(0));
			case 1098: return ToTitleCase(a);
			// The byte count, taken as a long, is formatted by FileSizeObject in the fallback
			// locale.
			case 1275: return a == null ? null : new cytanor.lib.objects.FileSizeObject(java.lang.Long.valueOf(((java.lang.Number)a).longValue()), context.GetFallbackLocale()).toString();
			case 1296: return FillPattern(a, b);
			case 1297: return builtins.LikeMatch(a, b);
			case 1298: return a == null ? null : Soundex((string)a);
			case 1272: return ExtractString(a, b, c);
			case 1335: return a == null || b == null ? null : IndexOf((string)a, (string)b);
			case 1337: return a == null ? null : UrlDecode((string)a);
			case 1338: return a == null ? null : UrlEncode((string)a);
			case 1334: return DebugTrace(a == null ? null : java.lang.Object.instancehelper_toString(a));
			case 1500:
				// Logs the value at info level and always answers TRUE, whatever was logged.
				BaseUtils.info(a);
				return java.lang.Boolean.TRUE;
			// Dates and times
			case 1100: return GetCurrentDate();
			// Returns the time part of the current timestamp as a java.sql.Time built from its
			// milliseconds.
			case 1101: return new java.sql.Time(GetCurrentTimestamp().getTime());
			case 1102:
			case 1295: return GetCurrentTimestamp();
			case 1103:
				if (n == 3) return MakeDate((java.lang.Number)a, (java.lang.Number)b, (java.lang.Number)c);
				// With other than three arguments, the value is turned into a date-time through
				// the formula, then cut to its day.
				return ToSqlDate(ToDateTime(a, formula));
			case 1104: return n == 3 ? BuildTime(a, b, c) : ConvertToTime(a);
			case 1105:
				switch (n)
				{
				case 1: return ToDateTime(a, (object)null);
				case 2: return CombineDateAndTime(a, b);
				case 3: return DateTime(a, b, c, java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0), java.lang.Integer.valueOf(0));
				default: return DateTime(a, b, c, d, e, f);
				}
			case 1106: return n == 3 ? MakeDate((java.lang.Number)a, (java.lang.Number)b, (java.lang.Number)c) : ToSqlDate(ToDateTime(a, formula));
			case 1107: return n == 3 ? BuildTime(a, b, c) : ConvertToTime(a);
			case 1108: return ToDateTime(a, n > 1 ? b : null);
			case 1109: return MakeDate((java.lang.Number)a, (java.lang.Number)b, (java.lang.Number)c);
			case 1110: return BuildTime(a, b, c);
			// True for any Date, or for a string that ToDateTime turns into a non-null value; any
			// other type gives false.
			case 1111: return java.lang.Boolean.valueOf(a is java.util.Date || a is string && ToDateTime(a, formula) != null);
			case 1112: return java.lang.Boolean.valueOf(a is java.sql.Time || a is string && ConvertToTime(a) != null);
			case 1113: return java.lang.Boolean.valueOf(a is java.util.Date || a is string && ToDateTime(a, formula) != null);
			case 1114: return a == null ? null : builtins.GetYear(a);
			case 1115: return a == null ? null : builtins.GetMonth(a);
			case 1116: return a == null ? null : builtins.GetDay(a);
			case 1117: return a == null ? null : GetWeekdayNumber((java.util.Date)a, (java.lang.Number)b);
			case 1118: return a == null ? null : builtins.GetHour(a);
			case 1119: return a == null ? null : builtins.GetMinute(a);
			case 1120: return a == null ? null : builtins.GetSecond(a);
			case 1121: return a == null ? null : MonthName((java.lang.Number)a, b != null && ((java.lang.Boolean)b).booleanValue());
			case 1122: return GetWeekDayName(a, b, c);
			case 1123: return GetTimeOfDaySeconds();
			case 1124: return DateAdd(a, b, c);
			case 1125: return FormulaBuiltins.DateDiff(a, b, c, d);
			case 1126:
				if (a == null || b == null) return null;
				return builtins.DatePartByInterval((string)a, (java.util.Date)b, (java.lang.Number)c, (java.lang.Number)d);
			case 1362: return ToSqlDate(ToDateTime(a, b));
			case 1363: return n == 3 ? ToTime(a, b, c) : a == null ? null : new java.sql.Time(ToDateTime(a, b).getTime());
			case 1364: return ToDateTime(a, b);
			case 1360: return ToTimestamp(a, b, c);
			case 1361: return ToTime(a, b, c);
			case 1515: return UnixTimeStampToDateTime(a, b);
			// Date ranges relative to the report's current date
			case 1140: return WeekStart(location);
			case 1141: return MonthStart(location);
			case 1142: return YearStart(location);
			case 1143: return RecentWeeksRange(location);
			case 1144: return ComputeWeekToDate(location);
			case 1145: return PreviousWeekRange(location);
			case 1146: return ComputeMonthToDate(location);
			// Ranges with no start: one runs through the current date, the other through the day
			// before it.
			case 1147: return new RangeExpression(null, GetCurrentDate(), "d", false, true, location);
			case 1148: return new RangeExpression(null, ToSqlDate(DateAdd("d", java.lang.Integer.valueOf(-1), GetCurrentDate())), "d", false, true, location);
			case 1149: return BuildCurrentRange(location);
			case 1150: return BuildPreviousRange(location);
			// The last 30 days: from 30 days before the current date, with the day after it as the
			// end.
			case 1151: return new RangeExpression(ToSqlDate(DateAdd("d", java.lang.Integer.valueOf(-30), GetCurrentDate())), NextDay(GetCurrentDate()), "d", true, false, location);
			case 1152: return CreateDurationNode(location);
			case 1153: return CreateCalculation(location);
			case 1154: return CreateCallNode(location);
			case 1155: return CreateComparisonNode(location);
			case 1156: return CreateDivisionNode(location);
			case 1157: return CreateProductNode(location);
			case 1158: return CreateRangeNode(location);
			// Three consecutive quarter windows: from the current date to 1 quarter ahead, from 1
			// to 2, and from 2 to 3.
			case 1159: return new RangeExpression(GetCurrentDate(), QuartersAhead(1), "d", true, false, location);
			case 1160: return new RangeExpression(QuartersAhead(1), QuartersAhead(2), "d", true, false, location);
			case 1161: return new RangeExpression(QuartersAhead(2), QuartersAhead(3), "d", true, false, location);
			case 1162: return CreateQuarterRange(location);
			case 1163: return CreateQuarterStartRange(location);
			case 1164: return CreateDateRange(location);
			case 1165: return BuildDateRange(location);
			case 1166: return BuildRange(location);
			// Year-2000 and DTS conversions
			case 1260:
			case 1299: return ConvertDateTo2000(a, b);
			case 1261: return ApplyStringOperation(a, b);
			case 1266: return a == null ? null : ToSqlDate(DtsToDateTime(a));
			case 1300: return a == null ? null : DtsToDateTime(a);
			case 1301: return a == null ? null : ConvertToTime(DtsToDateTime(a));
			case 1267: return a == null ? null : ConvertToTime(DtsToDateTime(a)).toString();
			case 1268: return a == null ? null : DateToSeconds(DtsToDateTime(a));
			case 1302: return a == null ? null : ToSqlDate((java.util.Date)a);
			case 1303: return ConvertToTime(a);
			case 1304: return DateToSeconds(a);
			// Financial ratios
			case 1276:
			case 1278:
			case 1279:
			case 1280:
			case 1281:
			case 1282:
			case 1283:
			case 1284:
			case 1285:
			case 1286:
			case 1287:
			case 1293:
			case 1294: return DivideNumbers(a, b);
			case 1277:
			case 1288: return QuickRatio(a, b, c);
			case 1289:
			case 1290: return SubtractAndDivide(a, b, c);
			case 1291:
			case 1292: return AccountsTurnover(a, b, c);
			// With a second argument, the translated text is a MessageFormat pattern filled from
			// the array in b.
			case 1333: return n == 1 ? FormatValue2(a) : FormatMessage(FormatValue2(a), (object[])b);
			// TranslateFixed(language, key[, values]): the key is the second argument (the one the node builder
			// collects as the translation key).
			case 1341: return n == 2 ? Translate(a, b) : FormatMessage(Translate(a, b), (object[])c);
			// Choices and conversions
			case 1171: return a == null ? null : UBound((object[])a);
			// Answers 1 for any non-null value, whatever its type.
			case 1339: return a == null ? null : java.lang.Integer.valueOf(1);
			case 1340: return java.lang.Boolean.valueOf(a is object[]);
			// Converts to Boolean. A Boolean stays as it is, and a number is true when non-zero.
			// Anything else is true only when its text is "true" ignoring case, so the text "yes"
			// or "1" gives false.
			case 1190: return a == null ? null : a is java.lang.Boolean ? a : a is java.lang.Number ? java.lang.Boolean.valueOf(((java.lang.Number)a).doubleValue() != 0) : java.lang.Boolean.valueOf(java.lang.String.instancehelper_equalsIgnoreCase(java.lang.Object.instancehelper_toString(a), "true"));
			case 1192: return a == null ? null : FormulaNumber.ToFormulaNumber((java.lang.Number)a, true);
			case 1200: return Choose(Rest(v, 0, n));
			case 1202: return Switch(Rest(v, 0, n));
			case 1521: return java.lang.Boolean.valueOf(a != null);
			case 1330: return ToRgbColor(a, b, c);
			case 1370: return ToColorCode((java.lang.Number)a, (java.lang.Number)b, (java.lang.Number)c, (java.lang.Number)d);
			// Variables kept across formulas
			case 1305: return StoreNumberVar((string)a, b);
			case 1306: return ExecuteLookup((string)a, b);
			case 1307: return CallFunction((string)a, b);
			case 1308: return ExecuteFunction((string)a, b);
			case 1309: return ExecuteAlias((string)a, b);
			case 1310: return FetchNumberVar((string)a);
			case 1311: return FetchStringVar((string)a);
			case 1312: return FetchDateVar((string)a);
			case 1313: return FetchCurrencyVar((string)a);
			case 1314: return FetchBooleanVar((string)a);
			// Report state
			case 1225:
			case 1514: return GetPageNumber();
			case 1228: return GetSpecialValue(formula, SpecialField.RECORD_NUMBER);
			case 1233: return java.lang.Boolean.valueOf(formula.GetFieldKind().GetRowSource().isFirst());
			case 1234: return java.lang.Boolean.valueOf(formula.GetFieldKind().GetRowSource().isLast());
			case 1232: return GetBooleanFlag();
			case 1236: return java.lang.Boolean.valueOf(formula.isAfterLast());
			case 1251: return formula.GetCurrentValue();
			case 1253: return a == null ? null : formula.GetSpecialFieldName(((java.lang.Number)a).intValue());
			case 1336: return formula.GetAliasName();
			case 1510: return java.lang.Integer.valueOf(formula.GetRecordNumber());
			case 1246: return GetReportTitle(formula);
			case 1247: return GetComments(formula);
			case 1249: return GetAuthor(formula);
			case 1240: return ToSqlDate(formula.GetDateValue());
			case 1241: return new java.sql.Time(formula.GetDateValue().getTime());
			case 1504: return GetReportPageCount();
			case 1509: return GetCurrencySymbol();
			// Stops the formula by throwing FormulaStopSignal with this function's name; nothing
			// is returned.
			case 1503: throw new FormulaStopSignal(getName());
			case 1513: throw new cytanor.permissions.AccessDeniedException();
			// A format formula's field value and its property's own value
			case 1507: return formula.GetFieldValue(true, formula.getCurrentField());
			case 1508: return formula.getDefaultAttribute();
			// The values of the report's special fields, by the table the debugger's references
			// use.
			case 1226: return GetSpecialValue(formula, SpecialField.TOTAL_PAGE_COUNT);
			case 1227: return GetSpecialValue(formula, SpecialField.PAGE_N_OF_M);
			case 1229: return GetSpecialValue(formula, SpecialField.GROUP_NUMBER);
			case 1230: return GetSpecialValue(formula, SpecialField.RECORD_SELECTION_FORMULA);
			case 1231: return GetSpecialValue(formula, SpecialField.GROUP_SELECTION_FORMULA);
			case 1235: return GetSpecialValue(formula, SpecialField.RECORD_COUNT);
			case 1242: return GetSpecialValue(formula, SpecialField.MODIFICATION_DATE);
			case 1243: return GetSpecialValue(formula, SpecialField.MODIFICATION_TIME);
			case 1244: return GetSpecialValue(formula, SpecialField.DATA_DATE);
			case 1245: return GetSpecialValue(formula, SpecialField.DATA_TIME);
			case 1248: return GetSpecialValue(formula, SpecialField.REPORT_FILE);
			case 1250: return GetSpecialValue(formula, SpecialField.CREATION_DATE);
			case 1350: return GetSpecialValue(formula, SpecialField.PRINT_TIME_ZONE);
			case 1351: return GetSpecialValue(formula, SpecialField.DATA_TIME_ZONE);
			// Locale values are answered in their text form.
			case 1352: return java.lang.Object.instancehelper_toString(GetSpecialValue(formula, SpecialField.CONTENT_LOCALE));
			case 1353: return java.lang.Object.instancehelper_toString(GetSpecialValue(formula, SpecialField.SELECTION_LOCALE));
			// Files and the web user
			case 1252: return ReadTextFromUrl(a, n > 1 ? b : null);
			// A null path gives null. Otherwise ReadBytesFromFile gives the bytes, or null when
			// the source cannot be read.
			case 1332: return a == null ? null : ReadBytesFromFile((string)a);
			case 1511: return GetSpecialValue(formula, SpecialField.CURRENT_USER_NAME);
			case 1512: return java.lang.Boolean.valueOf(IsUserInRole((string)a));
			case 1520: return MatchesLikePattern((string)a, (string)b);
			}
			// Reached when no case matched; the error names the argument count and this node's
			// text.
			throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.UnknownFunction, this, new object[] { java.lang.Integer.valueOf(n), toString() });
		}

		/// <summary>The result type of a call with four arguments.</summary>
		private int ResolveResultType2(IFormulaRuntimeContext formula)
		{
			// Each result-type method answers by function code for its argument count and throws
			// fgt for a code with no form taking that many arguments. Codes 1200 and 1202 answer
			// the type of their second argument.
			switch (functionCode)
			{
			case 1051:
			case 1052:
			case 1055:
			case 1057:
			case 1058:
			case 1059:
			case 1060:
			case 1062:
			case 1083:
			case 1084:
				return 6;
			case 1079: return 11;
			case 1092: return 267;
			case 1093: return 11;
			case 1095: return 267;
			case 1125:
			case 1126:
				return 6;
			case 1200:
			case 1202:
				return argumentTypes[1];
			case 1370: return 6;
			}
			throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.fgt, this, new object[] { java.lang.Integer.valueOf(4), toString() });
		}

		/// <summary>The result type of a call with five arguments.</summary>
		private int ValidateArguments(IFormulaRuntimeContext formula)
		{
			switch (functionCode)
			{
			case 1050:
			case 1051:
			case 1052:
			case 1055:
			case 1057:
			case 1058:
			case 1059:
			case 1060:
				return 6;
			case 1079:
			case 1093:
				return 11;
			case 1200:
				return argumentTypes[1];
			}
			throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.fgt, this, new object[] { java.lang.Integer.valueOf(5), toString() });
		}

		/// <summary>The result type of a call with six or more arguments.</summary>
		private int ResolveResultType(IFormulaRuntimeContext formula)
		{
			switch (functionCode)
			{
			case 1052:
			case 1058:
			case 1060:
				return 6;
			case 1093:
				return 11;
			case 1105:
				return 15;
			case 1200:
			case 1202:
				return argumentTypes[1];
			}
			// The count in the error is the real number of arguments, six or more.
			throw FormulaBuiltins.CreateErrorWithArgs(ReportErrorCode.fgt, this, new object[] { java.lang.Integer.valueOf(arguments.Length), toString() });
		}

		/// <summary>The report's current date (the print date), without its time of day.</summary>
		private java.sql.Date GetCurrentDate()
		{
			// Needs context, which Evaluate sets before any dispatch.
			return ToSqlDate(context.GetDateValue());
		}

		/// <summary>The day of a date or timestamp as a java.sql.Date at midnight; null stays null.</summary>
		private java.sql.Date ToSqlDate(java.util.Date date)
		{
			if (date == null)
			{
				return null;
			}
			// Uses a calendar of the default locale. Its MONTH field is 0-based, hence the +1 here
			// and the -1 again in MakeDate.
			java.util.Calendar calendar = FormatCache.GetCalendar(java.util.Locale.getDefault());
			calendar.setTime(date);
			return MakeDate(java.lang.Integer.valueOf(calendar.get(java.util.Calendar.YEAR)), java.lang.Integer.valueOf(calendar.get(java.util.Calendar.MONTH) + 1), java.lang.Integer.valueOf(calendar.get(java.util.Calendar.DAY_OF_MONTH)));
		}

		/// <summary>
		/// The date of year, month (1-12) and day; the calendar is lenient, so month 13 is January
		/// of the next year and day 0 the last day of the month before.
		/// </summary>
		private java.sql.Date MakeDate(java.lang.Number year, java.lang.Number month, java.lang.Number day)
		{
			if (year == null || month == null || day == null)
			{
				return null;
			}
			java.util.Calendar calendar = FormatCache.GetCalendar(java.util.Locale.getDefault());
			// clear resets every field, including the time of day and milliseconds, so the result
			// falls at midnight of that day.
			calendar.clear();
			calendar.set(year.intValue(), month.intValue() - 1, day.intValue());
			return new java.sql.Date(calendar.getTimeInMillis());
		}

		/// <summary>
		/// Combines the day of date with the time of day of time into a Timestamp; either one
		/// missing gives null.
		/// </summary>
		private java.sql.Timestamp CombineDateAndTime(object date, object time)
		{
			if (date == null || time == null)
			{
				return null;
			}
			java.util.Calendar day = FormatCache.GetCalendar(java.util.Locale.getDefault());
			day.setTime((java.util.Date)date);
			int year = day.get(java.util.Calendar.YEAR), month = day.get(java.util.Calendar.MONTH), dayOfMonth = day.get(java.util.Calendar.DAY_OF_MONTH);
			// The time is loaded first and then its year, month and day are overwritten, so the
			// hours, minutes, seconds and milliseconds of time survive. Swapping the two steps
			// would keep the date's time of day instead.
			day.setTime((java.util.Date)time);
			day.set(year, month, dayOfMonth);
			return new java.sql.Timestamp(day.getTimeInMillis());
		}

		/// <summary>The milliseconds of a date moved from one time zone (ID) to another; null when any part is missing.</summary>
		private java.lang.Long ConvertTimeZone(object date, object fromZone, object toZone)
		{
			if (!(date is java.util.Date) || fromZone == null || toZone == null)
			{
				return null;
			}
			long time = ((java.util.Date)date).getTime();
			java.util.TimeZone from = java.util.TimeZone.getTimeZone(java.lang.Object.instancehelper_toString(fromZone));
			java.util.TimeZone to = java.util.TimeZone.getTimeZone(java.lang.Object.instancehelper_toString(toZone));
			// Both offsets are taken at the same instant: going from +1 hour (3,600,000 ms) to +3
			// hours adds 7,200,000 ms. As TimeZone.getTimeZone does, an unknown zone ID resolves
			// to GMT.
			return java.lang.Long.valueOf(time - from.getOffset(time) + to.getOffset(time));
		}

		/// <summary>The next number of the shared random generator, seeded on first use.</summary>
		private object NextRandom()
		{
			// Created on first use and kept in the shared field, so one generator serves all later
			// calls; each draw is also kept in lastRandom.
			if (random == null)
			{
				random = new java.util.Random();
			}
			lastRandom = random.nextDouble();
			return java.lang.Double.valueOf(lastRandom);
		}

		/// <summary>The Soundex code of a text: its first letter and the digits of the sounds after it, four characters.</summary>
		private static string Soundex(string text)
		{
			string codes = "01230120022455012623010202";
			java.lang.StringBuilder result = new java.lang.StringBuilder();
			char last = '0';
			// Only letters A to Z, after uppercasing, take part; digits, spaces and other
			// characters are skipped.
			foreach (char c in text.ToUpperInvariant())
			{
				if (c < 'A' || c > 'Z')
				{
					continue;
				}
				char code = codes[c - 'A'];
				if (result.length() == 0)
				{
					// The first letter is written as itself, but its code still becomes last, so a
					// following letter with the same code adds nothing.
					result.append(c);
				}
				else if (code != '0' && code != last)
				{
					// A code is added only when it is not '0' and differs from the last code seen.
					// '0' letters are never written, but they do reset last.
					result.append(code);
				}
				// H and W do not part two letters of the same sound; vowels do.
				if (c != 'H' && c != 'W')
				{
					last = code;
				}
				if (result.length() == 4)
				{
					break;
				}
			}
			// Short codes are padded with '0' to four characters; text without any letter gives
			// the empty string.
			return result.length() == 0 ? "" : java.lang.String.instancehelper_substring(result.append("000").toString(), 0, 4);
		}

		private string MonthName(java.lang.Number month, bool abbreviate)
		{
			// getMonths has a thirteenth entry in Java, so only indexes 0 to 11 are used; a month
			// outside 1 to 12 gives null.
			java.text.DateFormatSymbols symbols = new java.text.DateFormatSymbols(context.GetFallbackLocale());
			string[] names = abbreviate ? symbols.getShortMonths() : symbols.getMonths();
			int index = month.intValue() - 1;
			return index < 0 || index >= 12 ? null : names[index];
		}

		/// <summary>
		/// InStr: the 1-based position of search in text from start, 0 when not found or when text
		/// or search is null. A compare mode of 1 ignores case.
		/// </summary>
		internal static java.lang.Number FindPosition(object start, object text, object search, object compareMode)
		{
			if (text == null || search == null)
			{
				return java.lang.Integer.valueOf(0);
			}
			string s = java.lang.Object.instancehelper_toString(text);
			string t = java.lang.Object.instancehelper_toString(search);
			// Start is 1-based, and anything below 1 searches from the beginning. Example: start
			// 2, text "abcabc", search "c" searches from index 1, finds index 2 and returns 3. Not
			// found gives -1 + 1 = 0.
			int from = start == null ? 0 : ((java.lang.Number)start).intValue() - 1;
			if (from < 0)
			{
				from = 0;
			}
			if (compareMode is java.lang.Number && ((java.lang.Number)compareMode).intValue() == 1)
			{
				s = java.lang.String.instancehelper_toLowerCase(s);
				t = java.lang.String.instancehelper_toLowerCase(t);
			}
			return java.lang.Integer.valueOf(java.lang.String.instancehelper_indexOf(s, t, from) + 1);
		}

		/// <summary>
		/// Split: the parts of text between delimiters, at most limit parts (-1: all). A compare
		/// mode of 1 finds the delimiter ignoring case.
		/// </summary>
		private object[] Split(object text, object delimiter, object limit, object compareMode)
		{
			if (text == null)
			{
				return null;
			}
			string s = java.lang.Object.instancehelper_toString(text);
			string delim = delimiter == null ? " " : java.lang.Object.instancehelper_toString(delimiter);
			int max = limit == null ? -1 : ((java.lang.Number)limit).intValue();
			bool ignoreCase = compareMode is java.lang.Number && ((java.lang.Number)compareMode).intValue() == 1;
			java.util.ArrayList parts = new java.util.ArrayList();
			// An empty delimiter cannot split, so the whole text becomes the single part.
			if (delim.Length == 0)
			{
				parts.add(s);
				return parts.toArray();
			}
			string haystack = ignoreCase ? java.lang.String.instancehelper_toLowerCase(s) : s;
			string needle = ignoreCase ? java.lang.String.instancehelper_toLowerCase(delim) : delim;
			int from = 0;
			// The loop stops at limit - 1 parts, so the last part keeps the rest of the text:
			// "a,b,c" with limit 2 gives "a" and "b,c". A limit of 0 or 1 gives the whole text as
			// one part, and a trailing delimiter leaves an empty last part.
			while (max < 0 || parts.size() < max - 1)
			{
				int at = java.lang.String.instancehelper_indexOf(haystack, needle, from);
				if (at < 0)
				{
					break;
				}
				// Parts are cut from the original text, so ignoring case changes only where the
				// delimiter is found, not the letters returned.
				parts.add(s.Substring(from, at - from));
				from = at + delim.Length;
			}
			parts.add(s.Substring(from));
			return parts.toArray();
		}

		/// <summary>
		/// Filter: the strings of the array that contain (include true) or do not contain the
		/// search text. A compare mode of 1 ignores case.
		/// </summary>
		private object[] FilterStrings(object values, object search, object include, object compareMode)
		{
			if (values == null || search == null)
			{
				return null;
			}
			// A null include counts as true.
			bool keep = include == null || ((java.lang.Boolean)include).booleanValue();
			bool ignoreCase = compareMode is java.lang.Number && ((java.lang.Number)compareMode).intValue() == 1;
			string t = java.lang.Object.instancehelper_toString(search);
			if (ignoreCase)
			{
				t = java.lang.String.instancehelper_toLowerCase(t);
			}
			java.util.ArrayList result = new java.util.ArrayList();
			foreach (object value in (object[])values)
			{
				// Null elements are skipped, and kept elements are returned as their text, so the
				// result holds strings only. Example: with ["Apple", "pear"] and search "P", mode
				// 0 keeps nothing and mode 1 keeps both.
				if (value == null)
				{
					continue;
				}
				string s = java.lang.Object.instancehelper_toString(value);
				bool contains = java.lang.String.instancehelper_indexOf(ignoreCase ? java.lang.String.instancehelper_toLowerCase(s) : s, t) >= 0;
				if (contains == keep)
				{
					result.add(s);
				}
			}
			return result.toArray();
		}

		/// <summary>The report's current date, the given number of quarters ahead.</summary>
		private java.sql.Date QuartersAhead(int quarters)
		{
			// DateAdd with the quarter interval "q", cut back to the day.
			return ToSqlDate(DateAdd("q", java.lang.Integer.valueOf(quarters), GetCurrentDate()));
		}

		/// <summary>ToTextFixed: a number or date in the pattern, with the symbols of the locale named instead of the
		/// report's; another value as ToText gives it.</summary>
		private string ToTextFixed(object value, object pattern, object locale)
		{
			// The locale comes from its name through LocaleUtils. A Date uses SimpleDateFormat and
			// a Number uses DecimalFormat with that locale's symbols; other values ignore both
			// pattern and locale.
			java.util.Locale fixedLocale = cytanor.lib.util.LocaleUtils.valueOf((string)locale);
			if (value is java.util.Date) return new java.text.SimpleDateFormat((string)pattern, fixedLocale).format((java.util.Date)value);
			if (value is java.lang.Number) return new java.text.DecimalFormat((string)pattern, new java.text.DecimalFormatSymbols(fixedLocale)).format(value);
			return context.GetAstRoot().FormatValue(value, null, null, null);
		}

		/// <summary>A DTS date-time string ("yyyy-MM-dd HH:mm:ss" or "yyyy-MM-dd") as a Timestamp.</summary>
		private java.sql.Timestamp DtsToDateTime(object value)
		{
			string s = java.lang.String.instancehelper_trim(java.lang.Object.instancehelper_toString(value));
			// More than ten characters means a time part follows the ten-character date, so the
			// longer pattern is used.
			string pattern = s.Length > 10 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd";
			try
			{
				return new java.sql.Timestamp(new java.text.SimpleDateFormat(pattern).parse(s).getTime());
			}
			catch (java.text.ParseException)
			{
				// Text that does not parse raises the type error naming DTSToDateTime and the
				// value.
				throw FormulaException.create(ReportErrorCode.ffu, location, new object[] { "DTSToDateTime", "DTS string", value });
			}
		}
	}
}
