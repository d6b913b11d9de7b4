using cytanor.shared.utils;

namespace cytanor.report
{
	/// <summary>
	/// A number format of an XLS workbook (a FORMAT record: index and format code), and the
	/// choice of the format a value cell gets. Numbers get a format code built from the value
	/// element's settings (thousands separator, decimals, currency symbol and place, negative
	/// form); a code Excel has built in uses its built-in index, any other is added once to the
	/// workbook's formats from index 164 on. Dates, times and date-times use Excel's built-in
	/// formats.
	/// </summary>
	public sealed class ElementValueHelper : java.lang.Object
	{
		/// <summary>The first index of the formats a workbook defines itself.</summary>
		private const int FirstCustomIndex = 164;

		private static readonly string[] BuiltInCodes = new string[] { "General", "0", "0.00", "#,##0", "#,##0.00" };

		private readonly int index;

		private readonly string code;

		private ElementValueHelper(int index, string code)
		{
			this.index = index;
			this.code = code;
		}

		/// <summary>Hook the renderer calls when an export starts; the formats live in the workbook, nothing is kept here.</summary>
		internal static void OnExportStarted()
		{
		}

		/// <summary>The workbook's default number format, "General" (index 0).</summary>
		internal static ElementValueHelper GetGeneralFormat()
		{
			return new ElementValueHelper(0, BuiltInCodes[0]);
		}

		/// <summary>The format index of a number cell of the element, shown with the given decimals.</summary>
		internal static int GetNumberFormatIndex(CrossTabRenderer renderer, AbstractValueElement element, int decimals)
		{
			string number = FormulaEvaluator.EvaluateBool(element.getUseThousandsSeparatorFormula(), element.getUseThousandsSeparator(), element.getField()) ? "#,##0" : "0";
			if (decimals > 0)
			{
				number += "." + new string('0', decimals);
			}
			string positive = number;
			if (FormulaEvaluator.EvaluateInt(element.getCurrencySymbolTypeFormula(), element.getCurrencySymbolType(), element.getField()) != 0)
			{
				string symbol = "\"" + element.getCurrencySymbol().Replace("\"", "") + "\"";
				// Positions 0 and 1 put the symbol before the number, 2 and 3 after it.
				int position = FormulaEvaluator.EvaluateInt(element.getCurrencyPositionFormula(), element.getCurrencyPosition(), element.getField());
				positive = (position < 2) ? symbol + number : number + symbol;
			}
			string code;
			// Negative forms: 1 leading minus (Excel's own), 2 trailing minus, 3 parentheses; 0
			// shows negative numbers like positive ones.
			switch (FormulaEvaluator.EvaluateInt(element.getNegativeTypeFormula(), element.getNegativeType(), element.getField()))
			{
			case 0:
				code = positive + ";" + positive;
				break;
			case 2:
				code = positive + ";" + positive + "-";
				break;
			case 3:
				code = positive + ";(" + positive + ")";
				break;
			default:
				code = positive;
				break;
			}
			return IndexOf(renderer.GetRootGrid(), code);
		}

		/// <summary>The format index of a date (value type 9), date-time (10) or time (15) cell.</summary>
		internal static int GetDateFormatIndex(CrossTabRenderer renderer, AbstractValueElement element, int valueType)
		{
			switch (valueType)
			{
			case 10:
				return 22;
			case 15:
				return 21;
			default:
				return 14;
			}
		}

		/// <summary>The index of a format code: built in, already in the workbook, or added to it.</summary>
		private static int IndexOf(XlsWorkbookWriter workbook, string code)
		{
			for (int i = 0; i < BuiltInCodes.Length; i++)
			{
				if (BuiltInCodes[i] == code)
				{
					return i;
				}
			}
			java.util.ArrayList formats = workbook.GetFormats();
			for (int i = 0; i < formats.size(); i++)
			{
				ElementValueHelper format = (ElementValueHelper)formats.get(i);
				if (format.code == code)
				{
					return format.index;
				}
			}
			ElementValueHelper added = new ElementValueHelper(FirstCustomIndex + formats.size(), code);
			formats.add(added);
			return added.index;
		}

		/// <summary>Writes the FORMAT record (0x041E): index, then the code as uncompressed 16-bit characters.</summary>
		internal void WriteFormatRecord(MemoryStream stream)
		{
			stream.writeInversShort(0x041E);
			stream.writeInversShort(5 + code.Length * 2);
			stream.writeInversShort(index);
			stream.writeInversShort(code.Length);
			stream.writeByte(1);
			for (int i = 0; i < code.Length; i++)
			{
				stream.writeInversShort(code[i]);
			}
		}
	}
}
