/*
 * Holds a key, a Date and an unrelated data payload as a SortKeyBase entry. When two DateRows are
 * compared, compareDates orders them by date, with null dates sorting first. Against any other
 * object, CollatingComparer compares the key instead. hashCode caches the key's hash the first
 * time it is called, so the key should be set before any hashing.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report.rowsource
{
	/// <summary>
	/// A sort key that orders by date but hashes and tests equality by key.
	/// </summary>
	[SourceFile("SourceFile")]
	public class DateRow : SortKeyBase
	{
		/// <summary>
		/// Changing the key after hashCode has cached a non-zero value leaves the old hash in
		/// place.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			104
		})]
		public virtual void SetKey(object key)
		{
			this.key = key;
		}

		[LineNumberTable(new byte[]
		{
			159,
			138,
			162,
			104
		})]
		public virtual void SetData(object data)
		{
			this.data = data;
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			66,
			104
		})]
		public virtual void SetDate(Date date)
		{
			this.date = date;
		}

		[LineNumberTable(23)]
		public virtual object GetData()
		{
			return this.data;
		}

		[LineNumberTable(40)]
		public virtual Date GetDate()
		{
			return this.date;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(12)]
		public DateRow()
		{
		}

		/// <summary>
		/// Null dates sort before any date, and two null dates compare as equal. For example, a
		/// null date against a set date gives -1, and a set date against a null date gives 1. Equal
		/// instants are neither after nor before each other, so they return 0.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159,
			127,
			130,
			105,
			131,
			105,
			131,
			116,
			99,
			116,
			131
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int compareDates(DateRow other)
		{
			if (this.GetDate() == null)
			{
				return (other.GetDate() == null) ? 0 : -1;
			}
			if (other.GetDate() == null)
			{
				return 1;
			}
			if (this.GetDate().after(other.GetDate()))
			{
				return 1;
			}
			if (this.GetDate().before(other.GetDate()))
			{
				return -1;
			}
			return 0;
		}

		[LineNumberTable(32)]
		public override object GetKeyValue()
		{
			return this.key;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			98,
			105,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Zero marks an empty cache, so a key whose hash is 0 is recomputed on every call.
			if (this.hashCodeCache == 0)
			{
				this.hashCodeCache = Object.instancehelper_hashCode(this.key);
			}
			return this.hashCodeCache;
		}

		[LineNumberTable(new byte[]
		{
			159,
			121,
			162,
			105,
			149
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int CompareValue(object that, int sortOrder)
		{
			if (that is DateRow)
			{
				// The date ordering is scaled by the sign from MapCompareResult to apply
				// sortOrder.
				return SortKeyBase.MapCompareResult(sortOrder) * this.compareDates((DateRow)that);
			}
			// For a non-DateRow argument, the key is compared rather than the date.
			return CollatingComparer.CompareWeighted(this.key, that, sortOrder);
		}

		[LineNumberTable(new byte[]
		{
			159,
			129,
			130,
			105,
			154
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object that)
		{
			return that is DateRow && CollatingComparer.AreEqual(this.GetKeyValue(), ((DateRow)that).GetKeyValue());
		}

		[LineNumberTable(79)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// This throws when no date has been set.
			return this.date.toString();
		}

		private object key;

		private Date date;

		private int hashCodeCache;

		private object data;
	}
}
