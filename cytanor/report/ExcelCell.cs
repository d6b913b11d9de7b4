/*
 * Serialises one spreadsheet cell into binary Excel worksheet records on a cytanor MemoryStream,
 * choosing the record by the numeric valueType code and by the concrete Java type of cellValue.
 * WriteCell is the entry point. It takes the format index from formats[0], or from defaultFormat
 * for a blank cell, and dispatches to the Write* helpers. Each helper writes a type word, a
 * payload length, then row, column, format and the value. WriteCell then appends RepeatCount
 * trailing blank cells using formats[1..]. Date and time conversions share one GMT Calendar across
 * all instances, guarded by CalendarLock, and cells can be chained through NextCell and cloned
 * with CopyFrom.
 */
namespace cytanor.report
{
	[System.Serializable]
	internal class ExcelCell : java.lang.Object, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The value WriteCell writes; its expected Java type depends on valueType (java.sql.Date
		/// for 9, String for 11), and it is expected to be null for 51.
		/// </summary>
		private object cellValue;
		/// <summary>
		/// Selects the branch in WriteCell: 6 numeric, 8 boolean, 9 date, 10 time, 11 text, 15
		/// date-time, 21 blank, 51 NumericValue; any other code only logs an error.
		/// </summary>
		private int valueType;
		private string displayText;
		private bool enabled = true;
		/// <summary>
		/// Created lazily by GetCalendar and reused by every instance, so it must only be touched
		/// while CalendarLock is held.
		/// </summary>
		private static java.util.Calendar calendar;
		private static readonly java.math.BigInteger maxLong;
		private static readonly object CalendarLock = new object();
		internal int RowSpan;
		internal int ColumnSpan;
		internal int Row;
		internal int Column;
		/// <summary>
		/// Blank cells written after this one in the same row: 0 none, 1 a single blank via
		/// WriteBlankCell, 2 or more one multi-blank record via WriteBlankCells.
		/// </summary>
		internal int RepeatCount;
		internal int Flags;
		internal ExcelCell Owner = null;
		/// <summary>
		/// Element 0 is this cell's own format; elements 1 to RepeatCount are for the trailing
		/// blanks. CopyFrom shares this array between cells.
		/// </summary>
		private int[] formats;
		/// <summary>
		/// Read only when formats is empty and valueType is 21, the state the ExcelCell(int)
		/// constructor sets up.
		/// </summary>
		private int defaultFormat;
		/// <summary>
		/// Written as the 4-byte payload for valueType 51.
		/// </summary>
		internal int NumericValue;
		internal bool IsDefault = true;
		internal int Level = 0;
		internal bool IsValid = true;
		internal bool IsComplete = false;
		/// <summary>
		/// Next cell in a singly linked chain that AppendCell extends at the tail.
		/// </summary>
		internal ExcelCell NextCell;
		/// <summary>
		/// Applied at write time: WriteNumber, WriteFloat and WriteInteger negate the value when it
		/// is set.
		/// </summary>
		private bool negative;
		private int indent;
		private bool active;
		private int alignment;
		private int numberFormat;
		private int protection;
		private int indentation;

		internal ExcelCell(int rowSpan, int columnSpan, int[] formats, int valueType, object cellValue) 
			: base()
		{
			RowSpan = rowSpan;
			ColumnSpan = columnSpan;
			this.formats = formats;
			this.valueType = valueType;
			this.cellValue = cellValue;
		}

		/// <summary>
		/// Payload length 14: row, column and format as 2-byte words, then an 8-byte double; used
		/// for any value that does not fit the compact RK forms.
		/// </summary>
		private void WriteNumber (cytanor.shared.utils.MemoryStream ms, double number) 
		{
			int format = formats[0];
			ms.writeInversShort(515);
			ms.writeInversShort(14);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column);
			ms.writeInversShort(format);
			ms.writeInverseDouble(!negative ? number : -number);
		}

		/// <summary>
		/// Same 10-byte payload layout as WriteInteger, but it carries the divide-by-100 RK flag
		/// instead of the integer flag.
		/// </summary>
		private void WriteFloat (cytanor.shared.utils.MemoryStream ms, float number) 
		{
			int format = formats[0];
			double signedValue = !negative ? (double)number : (double)(-number);
			long bits = java.lang.Double.doubleToLongBits(signedValue);
			// RK encoding of the value times 100: the upper 30 bits of the double, with bit 0 set
			// to tell Excel to divide by 100. Only the high 32 bits of the double are kept, so the
			// value must have few mantissa bits. The caller only passes values that were already
			// scaled by 100, are whole and lose no bits here, for example 12.5 becomes 1250.
			int rkValue = (int)(bits >> 32 & -4L) | 1;
			ms.writeInversShort(638);
			ms.writeInversShort(10);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column);
			ms.writeInversShort(format);
			ms.writeInverseInt(rkValue);
		}

		private void WriteLong (cytanor.shared.utils.MemoryStream ms, long number) 
		{
			// ±(2^29 − 1) = ±536,870,911 is the range of a 30-bit signed RK integer; 600,000,000
			// goes out as a double instead.
			if (java.lang.Math.abs(number) > 536870911L)
			{
				WriteNumber(ms, number);
			}
			else
			{
				WriteInteger(ms, (int)number);
			}
		}

		/// <summary>
		/// Payload of 8: row, column, format and a word of 1 or 0; negative has no effect here.
		/// </summary>
		private void WriteBoolean (cytanor.shared.utils.MemoryStream ms, bool flag) 
		{
			int format = formats[0];
			ms.writeInversShort(517);
			ms.writeInversShort(8);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column);
			ms.writeInversShort(format);
			ms.writeInversShort(flag ? 1 : 0);
		}

		/// <summary>
		/// Writes a compressed 8-bit string body: a 2-byte length, a 0 option byte, then the bytes.
		/// Returns the bytes written, which is length + 3. An empty array writes the length and the
		/// option byte alone and returns 3.
		/// </summary>
		// Class-initialisation trigger (IKVM): callers make sure the statics are set first.
		[System.Runtime.CompilerServices.SpecialName]
		internal static void Initialize()
		{
		}

		/// <summary>
		/// WriteLabel adds this return value to the 6 bytes of row, column and format to get its
		/// record length.
		/// </summary>
		private static int WriteBytes (cytanor.shared.utils.MemoryStream ms, byte[] bytes, bool extraByte) 
		{
			int byteCount = bytes.Length;
			int length = !extraByte ? byteCount : byteCount + 1;
			ms.writeInversShort(length);
			int headerSize = 2;
			ms.write(0);
			headerSize++;
			ms.write(bytes);
			return length + headerSize;
		}

		/// <summary>
		/// Returns whole days: GMT midnight of the date, as epoch milliseconds, is shifted by
		/// 2,209,161,600,000 ms (25,569 days) and divided by 86,400,000 ms per day, so 1970-01-01
		/// gives 25569.
		/// </summary>
		private static int ToExcelDate (java.sql.Date date) 
		{
			lock (CalendarLock)
			{
				java.util.Calendar cal = GetCalendar();
				// getYear counts from 1900, so 1900 is added back; the time is zeroed so the
				// division lands on a whole day.
				cal.set(1900 + date.getYear(), date.getMonth(), date.getDate(), 0, 0, 0);
				cal.set(java.util.Calendar.MILLISECOND, 0);
				long millis = cal.getTime().getTime();
				return (int)((millis + 2209161600000L) / 86400000L);
			}
		}

		private void WriteLabel (cytanor.shared.utils.MemoryStream ms, string text, int format) 
		{
			// Text with any character that needs 16 bits is written uncompressed; otherwise it is
			// written as the 8-bit bytes from BaseUtils.getBytes.
			bool wide = CrossTabRenderer.ContainsWideChar(text);
			ms.writeInversShort(516);
			int lengthPosition = ms.size();
			// Placeholder length, written while the string size is still unknown; its position was
			// saved just before.
			ms.writeInversShort(0);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column);
			ms.writeInversShort(format);
			int stringLength;
			if (wide)
			{
				stringLength = WriteUnicodeString(ms, text);
			}
			else
			{
				stringLength = WriteBytes(ms, BaseUtils.getBytes(text), false);
			}
			// The 6 covers row, column and format. For "abc" as 8-bit text, WriteBytes returns 3 +
			// 3 = 6, so 12 is passed to replaceWord together with the saved position.
			ms.replaceWord(6 + stringLength, lengthPosition);
		}

		/// <summary>
		/// Uses the same day arithmetic as ToExcelDate but keeps the time as a fraction: 1970-01-01
		/// 12:00 gives 25569.5.
		/// </summary>
		private static double ToExcelDateTime (java.util.Date date) 
		{
			lock (CalendarLock)
			{
				java.util.Calendar cal = GetCalendar();
				cal.set(1900 + date.getYear(), date.getMonth(), date.getDate(), date.getHours(), date.getMinutes(), date.getSeconds());
				// A java.sql.Timestamp carries its sub-second part in nanos; dividing by 1,000,000
				// keeps whole milliseconds. Other dates get 0.
				cal.set(java.util.Calendar.MILLISECOND, !(date is java.sql.Timestamp) ? 0 : ((java.sql.Timestamp)date).getNanos() / 1000000);
				long millis = cal.getTime().getTime();
				return (millis + 2209161600000L) / 8.64e+07;
			}
		}

		private static double ToExcelTime (java.util.Date date) 
		{
			lock (CalendarLock)
			{
				java.util.Calendar cal = GetCalendar();
				// The date is fixed to 1970-01-01 so the epoch milliseconds are just the time of
				// day: 06:00:00 gives 21,600,000 / 86,400,000 = 0.25.
				cal.set(1970, 0, 1, date.getHours(), date.getMinutes(), date.getSeconds());
				cal.set(java.util.Calendar.MILLISECOND, !(date is java.sql.Timestamp) ? 0 : ((java.sql.Timestamp)date).getNanos() / 1000000);
				long millis = cal.getTime().getTime();
				return millis / 8.64e+07;
			}
		}

		/// <summary>
		/// Writes the char count, option byte 1, then each UTF-16 unit as two bytes, and returns 3
		/// + 2 × length; "ab" returns 7.
		/// </summary>
		internal static int WriteUnicodeString (cytanor.shared.utils.MemoryStream ms, string text) 
		{
			int length = text.Length;
			int size = 3 + length * 2;
			ms.writeInversShort(length);
			ms.write(1);
			for (int index = 0; index < length; index++)
			{
				ms.writeInversShort((short)text[index]);
			}
			return size;
		}

		private void WriteInteger (cytanor.shared.utils.MemoryStream ms, int number) 
		{
			int format = formats[0];
			int signedValue = !negative ? number : -number;
			ms.writeInversShort(638);
			ms.writeInversShort(10);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column);
			ms.writeInversShort(format);
			// RK integer form: the value is shifted left two bits and bit 1 is set as the integer
			// flag, so 5 becomes 22. The caller keeps the value within ±536,870,911.
			ms.writeInverseInt((signedValue << 2) + 2);
		}

		private void WriteBlankCells (cytanor.shared.utils.MemoryStream ms, int count) 
		{
			// WriteCell calls this only for a count of 2 or more; 0 returns without writing.
			if (count == 0)
			{
				return;
			}
			// Missing formats are padded to count + 1 entries. Because a new array is assigned,
			// cells sharing the old array through CopyFrom keep it unchanged.
			if (formats == null || formats.Length == 0)
			{
				BaseUtils.error("excel export : cell format not defined");
				formats = new int[count + 1];
				for (int index = 0; index < count + 1; index++)
				{
					formats[index] = 21;
				}
			}
			else if (formats.Length < count + 1)
			{
				BaseUtils.error("excel export : empty cells formats not defined: " + formats.Length + "<" + (count + 1));
				int firstFormat = formats[0];
				formats = new int[count + 1];
				formats[0] = firstFormat;
				for (int index = 1; index < count + 1; index++)
				{
					formats[index] = firstFormat;
				}
			}
			// Payload is row, first column, one format word per blank, then last column: 6 + 2 ×
			// count. With Column 4 and count 3, this covers columns 5 to 7 with length 12.
			ms.writeInversShort(190);
			ms.writeInversShort(6 + 2 * count);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column + 1);
			for (int index = 1; index < count + 1; index++)
			{
				ms.writeInversShort(formats[index]);
			}
			ms.writeInversShort(Column + count);
		}

		/// <summary>
		/// Has no lock of its own; every caller here already holds CalendarLock.
		/// </summary>
		private static java.util.Calendar GetCalendar () 
		{
			if (calendar == null)
			{
				calendar = java.util.Calendar.getInstance(java.util.TimeZone.getTimeZone("GMT"));
			}
			return calendar;
		}

		/// <summary>
		/// Copies the value, formats and layout fields but not Row, Owner, active or IsDefault, so
		/// the copy keeps its own row. formats and NextCell are shared by reference, so the copy
		/// points into the same chain.
		/// </summary>
		internal virtual void CopyFrom (ExcelCell other) 
		{
			valueType = other.valueType;
			cellValue = other.cellValue;
			formats = other.formats;
			Column = other.Column;
			RepeatCount = other.RepeatCount;
			NumericValue = other.NumericValue;
			defaultFormat = other.defaultFormat;
			Level = other.Level;
			IsComplete = other.IsComplete;
			RowSpan = other.RowSpan;
			ColumnSpan = other.ColumnSpan;
			IsValid = other.IsValid;
			Flags = other.Flags;
			displayText = other.displayText;
			enabled = other.enabled;
			negative = other.negative;
			indent = other.indent;
			alignment = other.alignment;
			numberFormat = other.numberFormat;
			NextCell = other.NextCell;
			protection = other.protection;
			indentation = other.indentation;
		}

		internal virtual void SetRow (int row) 
		{
			Row = row;
		}

		internal virtual int getRow () 
		{
			return Row;
		}

		internal virtual void WriteCell (cytanor.shared.utils.MemoryStream ms) 
		{
			// Fallback when formats is empty and valueType is not 21: an error is logged and 21 is
			// used as the format.
			int format = 21;
			if (formats == null || formats.Length == 0)
			{
				if (valueType != 21)
				{
					BaseUtils.error("excel export : xf array not defined");
				}
				else
				{
					format = defaultFormat;
				}
			}
			else
			{
				format = formats[0];
			}
			switch (valueType)
			{
				case 6:
					if (cellValue is java.lang.Integer)
					{
						int intValue = ((java.lang.Integer)cellValue).intValue();
						// Same RK range test as WriteLong: values beyond ±536,870,911 go out as a
						// double.
						if (java.lang.Math.abs(intValue) > 536870911)
						{
							WriteNumber(ms, intValue);
						}
						else
						{
							WriteInteger(ms, intValue);
						}
					}
					else if (cellValue is java.lang.Long)
					{
						WriteLong(ms, ((java.lang.Long)cellValue).longValue());
					}
					else if (cellValue is java.lang.Float)
					{
						float floatValue = ((java.lang.Float)cellValue).floatValue();
						bool written = false;
						try
						{
							// A float with at most two decimals is sent as a compact RK value
							// scaled by 100 when the scaled double fits the RK's 30 high bits (its
							// low 34 bits are zero). Anything else goes out as a full double.
							float scaled = floatValue * 100f;
							int truncated = (int)scaled;
							if (java.lang.Math.abs(scaled - truncated) < 1e-06 && (java.lang.Double.doubleToLongBits(scaled) & 0x3FFFFFFFFL) == 0)
							{
								WriteFloat(ms, scaled);
								written = true;
							}
						}
						catch (System.Exception e)
						{
							BaseUtils.warning("excel export: error by transformation ");
							BaseUtils.printStackTrace(e);
						}
						// Covers both a failed RK check and an exception in that path, so the
						// float is still written once as a double. For example, 3.14159 scales to
						// 314.159, which is not whole.
						if (!written)
						{
							WriteNumber(ms, (double)floatValue);
						}
					}
					else if (cellValue is java.lang.Double)
					{
						WriteNumber(ms, ((java.lang.Double)cellValue).doubleValue());
					}
					else if (cellValue is java.math.BigDecimal)
					{
						WriteNumber(ms, ((java.math.BigDecimal)cellValue).doubleValue());
					}
					else if (cellValue is cytanor.report.formula.number.FormulaNumber)
					{
						WriteNumber(ms, ((cytanor.report.formula.number.FormulaNumber)cellValue).doubleValue());
					}
					else if (cellValue is java.lang.Short)
					{
						WriteInteger(ms, ((java.lang.Short)cellValue).intValue());
					}
					else if (cellValue is java.lang.Byte)
					{
						// The sbyte cast keeps the sign, so a byte of 0xFF is written as -1.
						WriteInteger(ms, (sbyte)((java.lang.Byte)cellValue).byteValue());
					}
					else if (cellValue is java.math.BigInteger)
					{
						java.math.BigInteger bigValue = (java.math.BigInteger)cellValue;
						// compareTo returns -1 only below Long.MAX_VALUE; that exact value and
						// larger ones are written as decimal text through WriteLabel.
						if (bigValue.compareTo(maxLong) == -1)
						{
							WriteLong(ms, bigValue.longValue());
						}
						else
						{
							WriteLabel(ms, bigValue.toString(), format);
						}
					}
					else if (cellValue != null)
					{
						// Any other non-null type is only logged: no record is written for the
						// cell, though trailing blanks still follow.
						BaseUtils.info("unexpected type of element " + java.lang.Object.instancehelper_getClass(cellValue));
					}
					break;
				case 8:
					WriteBoolean(ms, ((java.lang.Boolean)cellValue).booleanValue());
					break;
				case 9:
					// The whole day count is written as an RK integer.
					WriteInteger(ms, ToExcelDate((java.sql.Date)cellValue));
					break;
				case 10:
					double time = ToExcelTime((java.util.Date)cellValue);
					// Keeps only the fractional part of the day.
					WriteNumber(ms, time - (int)time);
					break;
				case 11:
					// Returning here also skips the trailing blanks of RepeatCount.
					if (cellValue == null || cellValue.GetType() == typeof(cytanor.report.rowsource.EmptyMarker))
					{
						BaseUtils.error("null or null comparable object found");
						return;
					}
					if (!(cellValue is string))
					{
						throw new java.lang.RuntimeException("unknown object type: " + java.lang.Object.instancehelper_getClass(cellValue) + " " + cellValue.ToString());
					}
					WriteLabel(ms, (string)cellValue, format);
					break;
				case 15:
					WriteNumber(ms, ToExcelDateTime((java.util.Date)cellValue));
					break;
				case 21:
					ms.writeInversShort(513);
					ms.writeInversShort(6);
					ms.writeInversShort(Row);
					ms.writeInversShort(Column);
					ms.writeInversShort(format);
					break;
				case 51:
					if (cellValue != null)
					{
						BaseUtils.error("error objValue!=null");
					}
					ms.writeInversShort(253);
					ms.writeInversShort(10);
					ms.writeInversShort(Row);
					ms.writeInversShort(Column);
					ms.writeInversShort(format);
					ms.writeInverseInt(NumericValue);
					break;
				default:
					BaseUtils.error("excel export: unknown content type = " + valueType);
					break;
			}
			// Trailing blanks are written after the cell's own record, starting at Column + 1.
			switch (RepeatCount)
			{
				case 0:
					break;
				case 1:
					WriteBlankCell(ms);
					break;
				default:
					WriteBlankCells(ms, RepeatCount);
					break;
			}
		}

		/// <summary>
		/// Uses formats[1], falling back with a logged error to formats[0], or to 21 when formats
		/// is empty.
		/// </summary>
		private void WriteBlankCell (cytanor.shared.utils.MemoryStream ms) 
		{
			int format;
			if (formats == null || formats.Length == 0)
			{
				BaseUtils.error("excel export: cell format not defined");
				format = 21;
			}
			else if (formats.Length < 2)
			{
				BaseUtils.error("excel export: empty cell format not defined");
				format = formats[0];
			}
			else
			{
				format = formats[1];
			}
			ms.writeInversShort(513);
			ms.writeInversShort(6);
			ms.writeInversShort(Row);
			ms.writeInversShort(Column + 1);
			ms.writeInversShort(format);
		}

		internal ExcelCell () 
			: base()
		{
		}

		internal ExcelCell (int rowSpan, int columnSpan, int[] formats, int valueType, object cellValue, string displayText, bool enabled, bool negative) 
			: this(rowSpan, columnSpan, formats, valueType, cellValue)
		{
			this.displayText = displayText;
			this.enabled = enabled;
			this.negative = negative;
		}

		/// <summary>
		/// Builds a blank cell whose format comes from defaultFormat, which WriteCell reads only
		/// while formats is empty.
		/// </summary>
		internal ExcelCell (int defaultFormat) 
			: base()
		{
			this.defaultFormat = defaultFormat;
			valueType = 21;
		}

		/// <summary>
		/// A java.lang.Number is zero when its double value equals 0, so -0.0 counts and NaN does
		/// not; a FormulaNumber returns whatever IsIntegral() returns; any other object, null
		/// included, gives false.
		/// </summary>
		internal static bool IsZero (object number) 
		{
			if (number is cytanor.report.formula.number.FormulaNumber)
			{
				return ((cytanor.report.formula.number.FormulaNumber)number).IsIntegral();
			}
			if (number is java.lang.Number)
			{
				return ((java.lang.Number)number).doubleValue() == 0f;
			}
			return false;
		}

		internal virtual string GetDisplayText () 
		{
			return displayText;
		}

		internal virtual bool IsEnabled () 
		{
			return enabled;
		}

		internal virtual void SetIndent (int indent) 
		{
			this.indent = indent;
		}

		internal virtual int GetIndent () 
		{
			return indent;
		}

		internal virtual void reset () 
		{
			active = false;
		}

		internal virtual void Activate () 
		{
			active = true;
		}

		internal virtual bool isActive () 
		{
			return active;
		}

		internal virtual int getValueType () 
		{
			return valueType;
		}

		internal virtual void SetAlignment (int alignment) 
		{
			this.alignment = alignment;
		}

		internal virtual int GetAlignment () 
		{
			return alignment;
		}

		internal virtual void SetNumberFormat (int numberFormat) 
		{
			this.numberFormat = numberFormat;
		}

		internal virtual int GetNumberFormat () 
		{
			return numberFormat;
		}

		/// <summary>
		/// Walks from NextCell to the tail, so each append costs the length of the chain.
		/// </summary>
		internal virtual void AppendCell (ExcelCell cell) 
		{
			if (NextCell == null)
			{
				NextCell = cell;
			}
			else
			{
				ExcelCell last = this;
				ExcelCell current = NextCell;
				while (current != null)
				{
					last = current;
					current = last.NextCell;
				}
				last.NextCell = cell;
			}
		}

		internal virtual void SetProtection (int protection) 
		{
			this.protection = protection;
		}

		internal virtual int GetProtection () 
		{
			return protection;
		}

		internal virtual void SetIndentation (int indentation) 
		{
			this.indentation = indentation;
		}

		internal virtual int GetIndentation () 
		{
			return indentation;
		}

        static ExcelCell ()
        {
            // Upper bound that decides in WriteCell whether a BigInteger is written as a long or
            // as text.
            maxLong = java.math.BigInteger.valueOf(9223372036854775807L);
        }

        /// <summary>
        /// Delegates to the IKVM serialization helper; the explicit ISerializable member below
        /// forwards here so subclasses can override it.
        /// </summary>
        [global::System.Security.SecurityCritical]
        [global::IKVM.Attributes.HideFromJava]
        protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.writeObject(this, info);

        void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Deserialization constructor; it restores the fields through the same IKVM helper.
        /// </summary>
        [global::IKVM.Attributes.HideFromJava]
        protected ExcelCell(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.readObject(this, info);
	}
}
