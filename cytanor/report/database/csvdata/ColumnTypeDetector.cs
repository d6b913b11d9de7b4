/*
 * Types the columns of parsed CSV rows and names them, changing the rows list in place. Analyse
 * first asks FindHeaders whether row 0 is a header, meaning every cell is non-empty and none
 * converts to a type. If so, that row is removed. Each column is then scanned with DataTypes, and
 * its strings are replaced by values of the first type that fits every row. If a header was taken
 * but every column stayed text, a header name that repeats in its own column sends the row back as
 * data. Without headers, names are built from the types.
 */
using System;
using java.util;
using cytanor.report;

namespace cytanor.report.database.csvdata
{
	internal class ColumnTypeDetector
	{
		private readonly List rows;

		private int[] columnTypes;

		private readonly Locale locale;

		private string[] headers;

		private bool headersfound;

		private int rowCount;

		private ArrayList cols;

		internal ColumnTypeDetector(List rows, int cols, Locale locale)
		{
			this.rows = rows;
			columnTypes = new int[cols];
			this.locale = locale;
			headers = new string[cols];
		}

		internal void Analyse()
		{
			rowCount = rows.size();
			// cols must exist before FindHeaders, which converts through it.
			cols = new ArrayList(rowCount);
			headersfound = FindHeaders();
			object[] headerRow;
			if (headersfound)
			{
				headerRow = (object[])rows.remove(0);
				rowCount--;
				java.lang.System.arraycopy(headerRow, 0, headers, 0, headers.Length);
			}
			else
			{
				headerRow = null;
			}
			bool allText = true;
			DataTypes[] types = new DataTypes[columnTypes.Length];
			for (int c = 0; c < columnTypes.Length; c++)
			{
				DataTypes t = DetectTypes(c);
				types[c] = t;
				DefineColumnType(c, t);
				// Type 11 covers both text and IP columns; an IP column still counts as typed
				// here.
				if ((columnTypes[c] != 11) || (t.isIPv4Possible()))
				{
					allText = false;
				}
			}
			cols = null;
			if ((headersfound) && (allText))
			{
				// The string casts below hold because no column was converted. Example: header
				// "id" with a data cell "ID" in that column turns the first row back into data.
				for (int j = 0; j < headers.Length && headersfound; j++)
				{
					string name = headers[j];
					DataTypes datatype = types[j];
					if ((datatype.getMaxLength() >= name.Length) && (datatype.GetMinLength() <= name.Length))
					{
						for (int row = 0; row < rows.size(); row++)
						{
							if (java.lang.String.instancehelper_equalsIgnoreCase(name, (string)((object[])rows.get(row))[j]))
							{
								rows.add(0, headerRow);
								headersfound = false;
								break;
							}
						}
					}
				}
			}
			if (!(headersfound))
			{
				FindHeaders(types);
			}
		}

		private bool FindHeaders()
		{
			if (rowCount > 0)
			{
				int savedRowCount = rowCount;
				try
				{
					// Limits conversion to row 0 while it is tested; the finally block restores
					// the count.
					rowCount = 1;
					for (int column = 0; column < columnTypes.Length; column++)
					{
						string value = GetRawValueFromCell(0, column);
						if ((value == null) || (value.Length == 0))
						{
							return false;
						}
						DataTypes types = new DataTypes(locale);
						types.scanValue(value);
						if (!types.IsStringOnly())
						{
							DefineColumnType(column, types);
							// A successful conversion leaves one value in cols and a converted
							// cell in row 0. The raw string is put back because the row is data
							// and is typed later together with all rows.
							if ((cols.size() > 0) || (types.isIPv4Possible()))
							{
								((object[])rows.get(0))[column] = value;
								return false;
							}
						}
					}
					return true;
				}
				finally
				{
					rowCount = savedRowCount;
				}
			}
			return false;
		}

		private void DefineColumnType(int column, DataTypes types)
		{
			// Tries date (15 with a time part, else 9), then number 6, boolean 8 and time 10, in
			// that order. The first converter that accepts every row wins; otherwise the column is
			// text 11.
			if (rows.size() > 0)
			{
				if ((types.isIPv4Possible()) || (types.getMaxLength() == 0))
				{
					columnTypes[column] = 11;
					return;
				}
				if (types.isDatePossible())
				{
					DateValueConverter dateConverter = new DateValueConverter(types);
					if (ConvertColumn(column, dateConverter, dateConverter.isDateTime() ? 15 : 9))
					{
						return;
					}
				}
				if ((types.isNumberPossible()) && (ConvertColumn(column, new NumberValueConverter(types), 6)))
				{
					return;
				}
				if ((types.isBooleanPossible()) && (ConvertColumn(column, new BooleanValueConverter(), 8)))
				{
					return;
				}
				if ((types.isTimePossible()) && (ConvertColumn(column, new TimeValueConverter(types), 10)))
				{
					return;
				}
			}
			columnTypes[column] = 11;
		}

		private DataTypes DetectTypes(int column)
		{
			DataTypes types = new DataTypes(locale);
			for (int row = 0; row < rowCount; row++)
			{
				types.scanValue(GetRawValueFromCell(row, column));
				if (types.IsStringOnly())
				{
					return types;
				}
			}
			return types;
		}

		private void ConvertColumn(int column, int typeId)
		{
			for (int row = 0; row < rowCount; row++)
			{
				((object[])rows.get(row))[column] = cols.get(row);
			}
			columnTypes[column] = typeId;
		}

		private bool ConvertColumn(int column, ValueConverter vc, int typeId)
		{
			// Converted values are buffered here and written into rows only after every row has
			// converted, so a converter that throws leaves the cells as strings.
			cols.clear();
			for (int row = 0; row < rowCount; row++)
			{
				string cellValue = GetRawValueFromCell(row, column);
				try
				{
					cols.add(vc.convert(cellValue));
				}
				catch (Exception)
				{
					return false;
				}
			}
			ConvertColumn(column, typeId);
			return true;
		}

		private void FindHeaders(DataTypes[] tarr)
		{
			int varbinaryCount = 0;
			int ipCount = 0;
			int decimalCount = 0;
			int dateCount = 0;
			int datetimeCount = 0;
			int timeCount = 0;
			int booleanCount = 0;
			for (int i = 0; i < columnTypes.Length; i++)
			{
				string type;
				int count;
				switch (columnTypes[i])
				{
				default:
					throw new java.lang.IllegalStateException();
				case 11:
					if (tarr[i].isIPv4Possible())
					{
						type = "IP";
						count = ++ipCount;
					}
					else
					{
						type = "String";
						count = ++varbinaryCount;
					}
					break;
				case 6:
					type = "Number";
					count = ++decimalCount;
					break;
				case 9:
					type = "Date";
					count = ++dateCount;
					break;
				case 15:
					type = "Datetime";
					count = ++datetimeCount;
					break;
				case 10:
					type = "Time";
					count = ++timeCount;
					break;
				case 8:
					type = "Boolean";
					count = ++booleanCount;
					break;
				}
				// Repeated types get a number from the second one on: types 6, 11, 6 give
				// "Number", "String", "Number2".
				headers[i] = count <= 1 ? type : (type + count);
			}
		}

		private string GetRawValueFromCell(int row, int column)
		{
			// Cells that createParts never filled are null and read as empty.
			string ret = (string)((object[])rows.get(row))[column];
			return ret != null ? ret : "";
		}

		internal int[] getColumnTypes()
		{
			return columnTypes;
		}

		internal string[] getHeaders()
		{
			return headers;
		}
	}
}
