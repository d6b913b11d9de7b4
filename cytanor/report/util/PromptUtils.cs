namespace cytanor.report.util
{
	/// <summary>
	/// Prompt values and their formula text. A prompt value type is a field type (6 number,
	/// 7 currency, 8 boolean, 9 date, 10 time, 11 string, 14 binary, 15 date-time; -1 none) that
	/// may carry the flags 128 (range values) and 256 (multiple values). A value written as formula
	/// text reads back through the formula language: 'text', Date(y,m,d), Time(h,m,s),
	/// DateTime(y,m,d,h,m,s), ranges with to/_to/to_/_to_/upto/upfrom, several values as [a, b].
	/// </summary>
	public class PromptUtils : java.lang.Object
	{
		public const int RANGE_FLAG = 128;

		public const int ARRAY_FLAG = 256;

		public static bool isArray(int valueType)
		{
			return valueType != -1 && (valueType & ARRAY_FLAG) != 0;
		}

		public static bool isRange(int valueType)
		{
			return valueType != -1 && (valueType & RANGE_FLAG) != 0;
		}

		/// <summary>
		/// Whether the value fits the value type: null and the type -1 fit always; with the
		/// multiple flag an array fits when each element does, with the range flag a range fits
		/// when both limits do.
		/// </summary>
		public static bool checkValueType(object value, int valueType)
		{
			if (value == null || valueType == -1)
			{
				return true;
			}
			if (isArray(valueType) && value is object[])
			{
				object[] values = (object[])value;
				for (int i = 0; i < values.Length; i++)
				{
					if (!checkValueType(values[i], valueType & ~ARRAY_FLAG))
					{
						return false;
					}
				}
				return true;
			}
			if (isRange(valueType) && value is FormulaRange)
			{
				FormulaRange range = (FormulaRange)value;
				int baseType = valueType & ~(ARRAY_FLAG | RANGE_FLAG);
				return checkValueType(range.getFrom(), baseType) && checkValueType(range.getTo(), baseType);
			}
			switch (valueType & ~(ARRAY_FLAG | RANGE_FLAG))
			{
				case 6:
				case 7:
					return value is java.lang.Number;
				case 8:
					return value is java.lang.Boolean;
				case 9:
				case 10:
				case 15:
					return value is java.util.Date;
				case 11:
					return value is string;
				case 14:
					return value is byte[];
				default:
					return true;
			}
		}

		/// <summary>
		/// The formula text of a prompt value: "" for no value, a single literal, a range, or
		/// several values in brackets.
		/// </summary>
		public static string defaultPrompt(object value, int valueType)
		{
			if (value == null)
			{
				return "";
			}
			java.lang.StringBuilder sb = new java.lang.StringBuilder();
			AppendValue(sb, value, valueType & ~(ARRAY_FLAG | RANGE_FLAG));
			return sb.toString();
		}

		/// <summary>The formula text of each default value.</summary>
		public static string[] defaultPromptValues(object[] values, int valueType)
		{
			if (values == null)
			{
				return null;
			}
			string[] result = new string[values.Length];
			for (int i = 0; i < values.Length; i++)
			{
				result[i] = defaultPrompt(values[i], valueType);
			}
			return result;
		}

		/// <summary>
		/// Like <see cref="defaultPrompt"/>, but also takes default values (their values are
		/// written) and an array of them (written as several values).
		/// </summary>
		public static string parsePrompt(object value, int valueType)
		{
			if (value is DefaultValue)
			{
				return defaultPrompt(((DefaultValue)value).getValue(), valueType);
			}
			if (value is DefaultValue[])
			{
				DefaultValue[] defaults = (DefaultValue[])value;
				object[] values = new object[defaults.Length];
				for (int i = 0; i < defaults.Length; i++)
				{
					values[i] = defaults[i].getValue();
				}
				value = values;
			}
			return defaultPrompt(value, valueType);
		}

		private static void AppendValue(java.lang.StringBuilder sb, object value, int baseType)
		{
			if (value is object[])
			{
				object[] values = (object[])value;
				sb.append('[');
				for (int i = 0; i < values.Length; i++)
				{
					if (i > 0)
					{
						sb.append(", ");
					}
					AppendValue(sb, values[i], baseType);
				}
				sb.append(']');
				return;
			}
			if (value is FormulaRange)
			{
				FormulaRange range = (FormulaRange)value;
				object from = range.getFrom();
				object to = range.getTo();
				if (from == null)
				{
					sb.append(range.isHighLimitIncluded() ? "upto " : "upto_ ");
					AppendValue(sb, to, baseType);
				}
				else if (to == null)
				{
					sb.append(range.isLowLimitIncluded() ? "upfrom " : "upfrom_ ");
					AppendValue(sb, from, baseType);
				}
				else
				{
					AppendValue(sb, from, baseType);
					sb.append(range.isLowLimitIncluded() ? " " : " _").append("to").append(range.isHighLimitIncluded() ? " " : "_ ");
					AppendValue(sb, to, baseType);
				}
				return;
			}
			if (value is java.util.Date)
			{
				java.util.Date date = (java.util.Date)value;
				switch (baseType)
				{
					case 9:
						value = new java.sql.Date(date.getTime());
						break;
					case 10:
						value = new java.sql.Time(date.getTime());
						break;
					case 15:
						value = new java.sql.Timestamp(date.getTime());
						break;
				}
			}
			else if (value is byte[])
			{
				sb.append(java.util.Base64.getEncoder().encodeToString((byte[])value));
				return;
			}
			else if (value is java.lang.Number && !(value is java.lang.Double) && (baseType == 6 || baseType == 7))
			{
				value = java.lang.Double.valueOf(((java.lang.Number)value).doubleValue());
			}
			ReportRowProcessor.AppendLiteral(value, sb);
		}
	}
}
