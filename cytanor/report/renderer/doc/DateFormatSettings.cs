/*
 * Holds a fixed set of date-formatting choices and exposes them through the ITimeFormatInfo
 * getters. The choices are integer codes for the overall format, field order, year, month, day,
 * weekday, era and calendar; separator strings around and between the date parts and after the
 * weekday; weekday position and enclosure codes; and a time zone. The constructor sets every value
 * once and nothing changes them afterwards, so an instance behaves as a value. equals and hashCode
 * compare the same fifteen fields in the same order and leave the time zone out of both.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

#pragma warning disable 109

namespace cytanor.report.renderer.doc
{
	[SourceFile("SourceFile")]
	public class DateFormatSettings : global::java.lang.Object, ITimeFormatInfo
	{
		/// <summary>
		/// Every int code below is stored exactly as passed: the constructor accepts any int and
		/// performs no range check.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dateFormatType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dateOrder;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int yearType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int monthType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dayType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dayOfWeekType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dateEraType;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dateCalendarType;

		/// <summary>
		/// Separator strings may be null. equals treats two nulls as matching, and hashCode counts
		/// a null as 0.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string datePrefixSeparator;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string dateFirstSeparator;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string dateSecondSeparator;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string dateSuffixSeparator;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private string dayOfWeekSeparator;

		/// <summary>
		/// Weekday position and enclosure are plain int codes, like the type fields, and are stored
		/// and compared as given.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dayOfWeekPosition;

		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private int dayOfWeekEnclosure;

		/// <summary>
		/// Only getTimeZone reads this field, and it takes no part in equals or hashCode. Two
		/// settings that differ only in time zone are therefore equal and hash alike.
		/// </summary>
		[Modifiers(Modifiers.Final | Modifiers.Private)]
		private global::java.util.TimeZone timeZone;

		/// <summary>
		/// Copies each argument straight into its field without validation, so null strings and a
		/// null time zone are accepted. The parameter order differs from the field order used by
		/// equals and hashCode, so positional callers must follow this signature.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 102, 98, 105, 104, 104, 104, 105, 105, 105, 105, 105, 105, 105, 105, 105,
			105, 105, 105, 105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateFormatSettings(int dateFormatType, int dateOrder, int yearType, int monthType, int dayType, int dayOfWeekType, int dateEraType, int dateCalendarType, string datePrefixSeparator, string dateFirstSeparator, string dateSecondSeparator, string dateSuffixSeparator, string dayOfWeekSeparator, int dayOfWeekPosition, int dayOfWeekEnclosure, global::java.util.TimeZone timeZone)
		{
			this.dateFormatType = dateFormatType;
			this.dateOrder = dateOrder;
			this.yearType = yearType;
			this.monthType = monthType;
			this.dayType = dayType;
			this.dayOfWeekType = dayOfWeekType;
			this.dateEraType = dateEraType;
			this.dateCalendarType = dateCalendarType;
			this.datePrefixSeparator = datePrefixSeparator;
			this.dateFirstSeparator = dateFirstSeparator;
			this.dateSecondSeparator = dateSecondSeparator;
			this.dateSuffixSeparator = dateSuffixSeparator;
			this.dayOfWeekSeparator = dayOfWeekSeparator;
			this.dayOfWeekPosition = dayOfWeekPosition;
			this.dayOfWeekEnclosure = dayOfWeekEnclosure;
			this.timeZone = timeZone;
		}

		/// <summary>
		/// Each getter returns its field unchanged. Because the fields are never reassigned after
		/// construction, repeated calls always agree.
		/// </summary>
		[LineNumberTable(185)]
		public virtual int getDateOrder()
		{
			return dateOrder;
		}

		[LineNumberTable(193)]
		public virtual int getYearType()
		{
			return yearType;
		}

		[LineNumberTable(201)]
		public virtual int getMonthType()
		{
			return monthType;
		}

		[LineNumberTable(209)]
		public virtual int getDayType()
		{
			return dayType;
		}

		[LineNumberTable(217)]
		public virtual int getDayOfWeekType()
		{
			return dayOfWeekType;
		}

		[LineNumberTable(225)]
		public virtual int getDateFormatType()
		{
			return dateFormatType;
		}

		[LineNumberTable(233)]
		public virtual int getDateEraType()
		{
			return dateEraType;
		}

		[LineNumberTable(241)]
		public virtual int getDateCalendarType()
		{
			return dateCalendarType;
		}

		/// <summary>
		/// The string getters can return null, because the constructor lets null separators
		/// through.
		/// </summary>
		[LineNumberTable(249)]
		public virtual string getDatePrefixSeparator()
		{
			return datePrefixSeparator;
		}

		[LineNumberTable(257)]
		public virtual string getDateFirstSeparator()
		{
			return dateFirstSeparator;
		}

		[LineNumberTable(265)]
		public virtual string getDateSecondSeparator()
		{
			return dateSecondSeparator;
		}

		[LineNumberTable(273)]
		public virtual string getDateSuffixSeparator()
		{
			return dateSuffixSeparator;
		}

		[LineNumberTable(281)]
		public virtual string getDayOfWeekSeparator()
		{
			return dayOfWeekSeparator;
		}

		[LineNumberTable(289)]
		public virtual int getDayOfWeekPosition()
		{
			return dayOfWeekPosition;
		}

		[LineNumberTable(297)]
		public virtual int getDayOfWeekEnclosure()
		{
			return dayOfWeekEnclosure;
		}

		/// <summary>
		/// Marked nullable because the constructor accepts a null time zone, so callers must handle
		/// null here.
		/// </summary>
		[LineNumberTable(306)]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nullable;" })]
		public virtual global::java.util.TimeZone getTimeZone()
		{
			return timeZone;
		}

		/// <summary>
		/// Folds the fifteen compared fields into one int with the multiply-by-31-and-add scheme,
		/// starting from 1. Reordering these steps changes every hash value. The time zone is left
		/// out, matching equals, so that equal objects always produce equal hashes.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 64, 130, 100, 99, 109, 109, 126, 111, 111,
			127, 0, 127, 0, 127, 0, 111, 111, 127, 0,
			111, 111, 111, 111
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			int result = 1;
			// With C#'s default unchecked arithmetic, the repeated multiply-and-add wraps around
			// on overflow rather than throwing, which is expected for a hash.
			result = 31 * result + dateCalendarType;
			result = 31 * result + dateEraType;
			// A null string adds 0; a non-null string adds its content hash, so two separators
			// with the same text contribute the same amount.
			result = 31 * result + ((dateFirstSeparator != null) ? global::java.lang.String.instancehelper_hashCode(dateFirstSeparator) : 0);
			result = 31 * result + dateFormatType;
			result = 31 * result + dateOrder;
			result = 31 * result + ((datePrefixSeparator != null) ? global::java.lang.String.instancehelper_hashCode(datePrefixSeparator) : 0);
			result = 31 * result + ((dateSecondSeparator != null) ? global::java.lang.String.instancehelper_hashCode(dateSecondSeparator) : 0);
			result = 31 * result + ((dateSuffixSeparator != null) ? global::java.lang.String.instancehelper_hashCode(dateSuffixSeparator) : 0);
			result = 31 * result + dayOfWeekEnclosure;
			result = 31 * result + dayOfWeekPosition;
			result = 31 * result + ((dayOfWeekSeparator != null) ? global::java.lang.String.instancehelper_hashCode(dayOfWeekSeparator) : 0);
			result = 31 * result + dayOfWeekType;
			result = 31 * result + dayType;
			result = 31 * result + monthType;
			return 31 * result + yearType;
		}

		/// <summary>
		/// Returns false at the first field that differs. It checks the fields in the same order as
		/// hashCode and never looks at the time zone.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 58, 162, 101, 131, 100, 131, 111, 131, 104,
			111, 131, 111, 131, 105, 105, 131, 116, 131, 111,
			131, 111, 131, 105, 105, 131, 116, 131, 105, 105,
			131, 116, 131, 105, 105, 131, 116, 131, 111, 131,
			111, 131, 105, 105, 131, 116, 131, 111, 131, 111,
			131, 111, 131, 111, 131
		})]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// Requires exactly the same runtime type, so a subclass instance never equals a plain
			// DateFormatSettings even when all fields match.
			if (GetType() != obj.GetType())
			{
				return false;
			}
			// Reached only after the exact-type check, so this cast cannot fail.
			DateFormatSettings other = (DateFormatSettings)obj;
			if (dateCalendarType != other.dateCalendarType)
			{
				return false;
			}
			if (dateEraType != other.dateEraType)
			{
				return false;
			}
			// A null separator matches only another null. A non-null separator is compared by
			// content, and a null on the other side then yields false.
			if (dateFirstSeparator == null)
			{
				if (other.dateFirstSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(dateFirstSeparator, other.dateFirstSeparator))
			{
				return false;
			}
			if (dateFormatType != other.dateFormatType)
			{
				return false;
			}
			if (dateOrder != other.dateOrder)
			{
				return false;
			}
			if (datePrefixSeparator == null)
			{
				if (other.datePrefixSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(datePrefixSeparator, other.datePrefixSeparator))
			{
				return false;
			}
			if (dateSecondSeparator == null)
			{
				if (other.dateSecondSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(dateSecondSeparator, other.dateSecondSeparator))
			{
				return false;
			}
			if (dateSuffixSeparator == null)
			{
				if (other.dateSuffixSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(dateSuffixSeparator, other.dateSuffixSeparator))
			{
				return false;
			}
			if (dayOfWeekEnclosure != other.dayOfWeekEnclosure)
			{
				return false;
			}
			if (dayOfWeekPosition != other.dayOfWeekPosition)
			{
				return false;
			}
			if (dayOfWeekSeparator == null)
			{
				if (other.dayOfWeekSeparator != null)
				{
					return false;
				}
			}
			else if (!global::java.lang.String.instancehelper_equals(dayOfWeekSeparator, other.dayOfWeekSeparator))
			{
				return false;
			}
			if (dayOfWeekType != other.dayOfWeekType)
			{
				return false;
			}
			if (dayType != other.dayType)
			{
				return false;
			}
			if (monthType != other.monthType)
			{
				return false;
			}
			if (yearType != other.yearType)
			{
				return false;
			}
			// Reached only when all fifteen compared fields match.
			return true;
		}
	}
}
