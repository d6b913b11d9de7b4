using System;

namespace cytanor.report.formula.ast
{
	public partial class FormulaFunctions : AstNode, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Maps functionCode to the result type code of this call by a fixed table, without looking
		/// at the arguments; only codes 1507 and 1508 depend on the runtime context, and any code
		/// missing from the table throws, passing this node's text from toString into the error.
		/// </summary>
		private int ComputeResultType(cytanor.report.formula.IFormulaRuntimeContext formulaContext)
		{
			switch (functionCode)
			{
				case 1014:
					return 6;
				case 1100:
					return 9;
				case 1101:
					return 10;
				case 1102:
					return 15;
				case 1123:
					return 6;
				case 1140:
				case 1141:
				case 1142:
				case 1143:
				case 1144:
				case 1145:
				case 1146:
				case 1147:
				case 1148:
				case 1149:
				case 1150:
				case 1151:
				case 1152:
				case 1153:
				case 1154:
				case 1155:
				case 1156:
				case 1157:
				case 1158:
				case 1159:
				case 1160:
				case 1161:
				case 1162:
				case 1163:
				case 1164:
				case 1165:
				case 1166:
					return 137;
				case 1225:
				case 1226:
				case 1228:
				case 1229:
				case 1235:
				case 1237:
				case 1514:
					return 6;
				case 1227:
				case 1230:
				case 1231:
					return 11;
				case 1232:
				case 1233:
				case 1234:
				case 1236:
					return 8;
				case 1240:
				case 1242:
				case 1244:
				case 1250:
					return 9;
				case 1241:
				case 1243:
				case 1245:
					return 10;
				case 1246:
				case 1247:
				case 1248:
				case 1249:
				case 1251:
				case 1295:
				case 1350:
				case 1351:
				case 1352:
				case 1353:
					return 11;
				case 1336:
					return 11;
				case 1503:
					return 0;
				case 1504:
					return 6;
				case 1507:
					// The result type is taken from the context's current field, so calling this
					// with no current field set throws instead of returning a type.
					if (formulaContext.getCurrentField() == null)
						throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgc, location);
					return formulaContext.getCurrentField().getValueType();
				case 1508:
					// Throws when a formula field is present and either its formula type is not 3
					// or no default attribute is set. With no formula field, a missing default
					// attribute yields 0 instead of an error.
					if (formulaContext.GetFormulaField() != null && (formulaContext.GetFormulaField().getFormulaType() != 3 || formulaContext.getDefaultAttribute() == null))
						throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgw, location, "defaultAttribute");
					return ((formulaContext.getDefaultAttribute() != null) ? UserDefinedFunction2.GetValueTypeCode(ikvm.runtime.Util.getClassFromObject(formulaContext.getDefaultAttribute())) : 0);
				case 1509:
					return 11;
				case 1510:
					return 6;
				case 1511:
					return 11;
				case 1513:
					return 0;
				default:
					throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgt, location, java.lang.Integer.valueOf(0), toString(), this);
			}
		}

		private object CreateComparisonNode(SourceSpan position)
		{
			// Builds a date range from the current date to DateAdd("w", 31) of it. The companion
			// builders below continue it with the ranges 31 to 61, 61 to 91 and 91 to 366, so each
			// range ends where the next begins.
			return new RangeExpression(ToSqlDate(GetCurrentDate()), ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(31), GetCurrentDate())), "d", true, false, position);
		}

		private object ApplyStringOperation(object obj1, object obj2)
		{
			// A null in either argument yields null rather than an error.
			if (obj1 == null)
			{
				return null;
			}
			if (obj2 == null)
			{
				return null;
			}
			// Only a string with a numeric second argument is accepted; the string is parsed by
			// DtsToDateTime before conversion.
			if (obj1 is string && obj2 is java.lang.Number)
			{
				return ConvertDateTo2000(DtsToDateTime(obj1), obj2);
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "DTSTo2000", "string", obj1);
		}

		private object SubtractAndDivide(object obj1, object obj2, object obj3)
		{
			// Only the first and third arguments are null-checked; a null second argument fails
			// the type test below and throws. Example: 10, 4, 2 gives (10 - 4) / 2 = 3.0. A zero
			// divisor gives infinity or NaN through double division rather than an exception.
			if (obj1 == null || obj3 == null)
			{
				return null;
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number && obj3 is java.lang.Number)
			{
				return java.lang.Double.valueOf((((java.lang.Number) obj1).doubleValue() - ((java.lang.Number) obj2).doubleValue()) /
				                                ((java.lang.Number) obj3).doubleValue());
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "fr...", "number",
				new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).append(" ").append(obj3).toString());
		}

		/// <summary>
		/// Renders the call as name(arg1,arg2), calling each argument's own text form; with no
		/// arguments it renders name(). ComputeResultType uses this text in its error.
		/// </summary>
		public override string toString()
		{
			java.lang.StringBuilder obj = new java.lang.StringBuilder();
			obj.append(getName());
			obj.append('(');
			if (arguments != null)
			{
				for (var i = 0; i < arguments.Length; i++)
				{
					if (i > 0)
					{
						obj.append(',');
					}
					obj.append(arguments[i]);
				}
			}
			obj.append(')');
			return obj.toString();
		}

		/// <summary>
		/// Resolves every argument's value type into the same index of argumentTypes, which must be
		/// at least as long as arguments. typesResolved is set only after all arguments succeed,
		/// because a null argument throws first, naming its 1-based ordinal position.
		/// </summary>
		private void LoadParameterTypes(cytanor.report.formula.IFormulaRuntimeContext formulaContext)
		{
			if (arguments != null)
			{
				for (var i = 0; i < arguments.Length; i++)
				{
					if (arguments[i] == null)
					{
						throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.fgf, location, getName(), FormulaBuiltins.GetOrdinalName(i + 1, false),
							cytanor.report.i18n.Msg.getMsg("ParamTypeErrorUnset"));
					}
					argumentTypes[i] = arguments[i].getValueType(formulaContext);
				}
			}
			typesResolved = true;
		}

		private object CreateDivisionNode(SourceSpan position)
		{
			return new RangeExpression(ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(31), GetCurrentDate())), ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(61), GetCurrentDate())), "d", true, false, position);
		}

		/// <summary>
		/// Example: 7 and 2 give 3.5; both values are widened to double before dividing, so
		/// integers are not truncated.
		/// </summary>
		private object DivideNumbers(object obj1, object obj2)
		{
			if (obj1 == null || obj2 == null)
			{
				return null;
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number)
			{
				return java.lang.Double.valueOf(((java.lang.Number) obj1).doubleValue() / ((java.lang.Number) obj2).doubleValue());
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "fr...", "number",
				new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).toString());
		}

		private object QuickRatio(object obj1, object obj2, object obj3)
		{
			// Computes the first value over the sum of the other two. Example: 6, 1, 2 gives 6 /
			// (1 + 2) = 2.0. As in SubtractAndDivide, a null second argument reaches the throw.
			if (obj1 == null || obj3 == null)
			{
				return null;
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number && obj3 is java.lang.Number)
			{
				return java.lang.Double.valueOf(((java.lang.Number) obj1).doubleValue() /
				                                (((java.lang.Number) obj2).doubleValue() + ((java.lang.Number) obj3).doubleValue()));
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "frQuickRatio", "number",
				new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).append(" ").append(obj3).toString());
		}

		private SummaryField GetSummaryField(cytanor.report.formula.IFormulaRuntimeContext formulaContext)
		{
			// Creates the summary field once and caches it in summaryField, so later calls return
			// the same object. It requires at least one argument, and the first must be a
			// FieldNode.
			if (summaryField == null)
			{
				if (!(arguments[0] is FieldNode))
				{
					// The expected-type list holds the single code 20, reported against parameter
					// 1.
					var array = new int[1];
					array[0] = 20;
					throw FormulaBuiltins.BuildTypeMismatchError(1, array, arguments[0].getValueType(formulaContext),
						location, this, cytanor.report.formula.FormulaComparer.TypeMismatchKind.FunctionMismatch);
				}
				summaryField = formulaContext.CreateSummaryField((FieldNode) arguments[0], location);
			}
			return summaryField;
		}

		private object CreateProductNode(SourceSpan position)
		{
			return new RangeExpression(ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(61), GetCurrentDate())), ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(91), GetCurrentDate())), "d", true, false, position);
		}

		private string FillPattern(object obj1, object obj2)
		{
			// These casts throw when an argument is a non-null value other than a string.
			var text = (string) obj1;
			var text2 = (string) obj2;
			if (text == null || text2 == null)
			{
				return null;
			}
			// Every x in the mask, upper or lower case, takes the next input character. Other mask
			// characters are copied from the lowercased mask, so letters in the mask come out
			// lower case.
			var text3 = text2.ToLower();
			var length = text.Length;
			var length2 = text2.Length;
			var array = new char[length2];
			var num = 0;
			for (var i = 0; i < length2; i++)
			{
				var c = text3[i];
				if (c != 'x')
				{
					array[i] = c;
				}
				else
				{
					// Once the input runs out, the mask is cut off at this x. Only the characters
					// before this slot are returned.
					if (num == length)
					{
						return new string(array, 0, i);
					}
					array[i] = text[num];
					num++;
				}
			}
			var text4 = new string(array);
			// Input left over after the mask is used up is appended unchanged. Example: "12345"
			// with "XX-XX" gives "12-34" plus "5", so "12-345"; "12" with the same mask stops at
			// the fourth slot and returns "12-".
			if (num < length)
			{
				text4 = text4 + text.Substring(num);
			}
			return text4;
		}

		private object AccountsTurnover(object obj1, object obj2, object obj3)
		{
			if (obj1 == null || obj3 == null)
			{
				return null;
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number && obj3 is java.lang.Number)
			{
				// Evaluated left to right as (a / b) * c. Example: 10, 4, 2 gives 2.5 * 2 = 5.0.
				return java.lang.Double.valueOf(
					((java.lang.Number) obj1).doubleValue() / ((java.lang.Number) obj2).doubleValue() *
					((java.lang.Number) obj3).doubleValue());
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "frAccRecTurnover", "number",
				new java.lang.StringBuilder().append(obj1).append(" ").append(obj2).append(" ").append(obj3).toString());
		}

		private object CreateRangeNode(SourceSpan position)
		{
			return new RangeExpression(ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(91), GetCurrentDate())), ToSqlDate(DateAdd("w", java.lang.Integer.valueOf(366), GetCurrentDate())), "d", true, false, position);
		}

		public virtual string Translate(object obj1, object obj2)
		{
			// The locale is used as given or parsed from the first argument's text. A null first
			// argument leaves it null when the resource bundle is looked up.
			java.util.Locale locale = null;
			if (obj1 is java.util.Locale)
			{
				locale = (java.util.Locale) obj1;
			}
			else if (obj1 != null)
			{
				locale = cytanor.lib.util.LocaleUtils.valueOf(obj1.ToString());
			}
			if (!(obj2 is string))
			{
				// A non-string key, including null, throws before any lookup.
				throw new java.lang.ArithmeticException(new java.lang.StringBuilder().append("A string is required here translate(").append(obj2).append(")").toString());
			}
			var text = (string) obj2;
			var languageResource = context.GetResourceBundle(locale);
			try
			{
				// With no resource bundle the key itself is returned untranslated, and the debug
				// log names the fallback and default locales.
				if (languageResource == null)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(new java.lang.StringBuilder().append("No LanguageResource found for the current locale (")
							.append(context.GetFallbackLocale()).append(") or for the default locale(")
							.append(java.util.Locale.getDefault()).append(")").toString());
					}
					return text;
				}
				return cytanor.report.ReportRuntimeSupport.TryGetResourceString(languageResource, text);
			}
			catch (java.lang.StackOverflowError overflow)
			{
				var ex = FormulaBuiltins.CreateErrorException(cytanor.report.i18n.ReportErrorCode.flv, this);
				ex.initCause(overflow);
				throw ex;
			}
		}

		private object ToRgbColor(object obj1, object obj2, object obj3)
		{
			// Missing components count as 0.
			if (obj1 == null)
			{
				obj1 = java.lang.Integer.valueOf(0);
			}
			if (obj2 == null)
			{
				obj2 = java.lang.Integer.valueOf(0);
			}
			if (obj3 == null)
			{
				obj3 = java.lang.Integer.valueOf(0);
			}
			if (obj1 is java.lang.Number && obj2 is java.lang.Number && obj3 is java.lang.Number)
			{
				// Only the low 8 bits of each component are kept, so 300 becomes 44 and -1 becomes
				// 255.
				var red = ((java.lang.Number) obj1).intValue() & 255;
				var green = ((java.lang.Number) obj2).intValue() & 255;
				var blue = ((java.lang.Number) obj3).intValue() & 255;
				// Packs red into the lowest byte and blue into the third. Example: 255, 0, 0 gives
				// 255; 0, 0, 255 gives 16711680.
				return java.lang.Integer.valueOf((blue << 16) + (green << 8) + red);
			}
			throw FormulaException.create(cytanor.report.i18n.ReportErrorCode.ffu, location, "Color", "number",
				new java.lang.StringBuilder().append(obj1).append(" - ").append(obj2).append(" - ").append(obj3).toString());
		}

		private java.lang.Integer GetReportPageCount()
		{
			// The count comes from the context's GetRecordNumber.
			return java.lang.Integer.valueOf(
				context.GetRecordNumber());
		}

		private java.sql.Timestamp GetCurrentTimestamp()
		{
			// A new Timestamp is built from the context date's milliseconds.
			return new java.sql.Timestamp(
				context.GetDateValue().getTime());
		}

		/// <summary>
		/// Returns seconds since midnight from the system clock in the default locale's calendar,
		/// not from the report's date. Example: 13:05:09 gives 46800 + 300 + 9 = 47109.
		/// </summary>
		internal static java.lang.Integer GetTimeOfDaySeconds()
		{
			var calendar = cytanor.report.formula.FormatCache.GetCalendar(
				java.util.Locale.getDefault());
			calendar.setTimeInMillis(
				java.lang.System.currentTimeMillis());
			var hours = 0 + calendar.get(java.util.Calendar.HOUR_OF_DAY) * 1 * 60 * 60;
			var minutes = hours + calendar.get(java.util.Calendar.MINUTE) * 1 * 60;
			var seconds = minutes + calendar.get(java.util.Calendar.SECOND) * 1;
			return java.lang.Integer.valueOf(seconds);
		}

		private string GetCurrencySymbol()
		{
			// The symbol is localized for the context's fallback locale.
			return context.GetCurrency().getSymbol(
				context.GetFallbackLocale());
		}

		protected internal virtual java.lang.Integer GetPageNumber()
		{
			// Subtracts the context row count from the current index. Example: index 7 with row
			// count 2 gives 5, while GetActualPageNumber returns 7.
			var val = java.lang.Integer.valueOf(
				context.GetCurrentIndex() - context.GetRowCount());
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(
					new java.lang.StringBuilder().append("pageNumber = ").append(val).append(" <<<<<<").toString());
			}
			return val;
		}

		protected internal virtual java.lang.Integer GetActualPageNumber()
		{
			var val = java.lang.Integer.valueOf(context.GetCurrentIndex());
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(
					new java.lang.StringBuilder().append("actualPageNumber = ").append(val).append(" <<<<<<").toString());
			}
			return val;
		}

		protected internal virtual java.lang.Integer GetRecordNumber()
		{
			// Reads special field 9 through GetFieldValue and casts the value, which must be an
			// Integer or null.
			SpecialField specialField = context.getSpecialField(9);
			return (java.lang.Integer) context.GetFieldValue(true, specialField);
		}

		protected internal virtual java.lang.Number GetDataRowIndex()
		{
			// Each of these three getters returns 0 when the context has no grouped rows.
			if (context.GetFieldKind() != null)
			{
				return java.lang.Integer.valueOf(context.GetFieldKind().GetColumnCount());
			}
			return java.lang.Integer.valueOf(0);
		}

		protected internal virtual java.lang.Number GetRowCount()
		{
			if (context.GetFieldKind() != null)
			{
				return java.lang.Integer.valueOf(context.GetFieldKind().getRowCount());
			}
			return java.lang.Integer.valueOf(0);
		}

		protected internal virtual java.lang.Integer GetDetailRowCount()
		{
			IGroupedRows rows = context.GetFieldKind();
			if (rows != null)
			{
				return java.lang.Integer.valueOf(rows.GetRowIndexBase());
			}
			return java.lang.Integer.valueOf(0);
		}

		protected internal virtual java.lang.Boolean GetBooleanFlag()
		{
			// Mirrors the context's grouping state as a boxed boolean.
			if (!context.IsGrouped())
			{
				return java.lang.Boolean.FALSE;
			}
			return java.lang.Boolean.TRUE;
		}
	}
}
