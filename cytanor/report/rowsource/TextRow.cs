/*
 * Wraps a string as a sort key whose ordering and hash both go through CollatingComparer. SetText
 * stores the string, GetKeyValue returns it, and toString shortens it for display. The hash is
 * computed lazily and cached.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;

namespace cytanor.report.rowsource
{
	[SourceFile("SourceFile")]
	public class TextRow : SortKeyBase
	{
		[LineNumberTable(new byte[]
		{
			159,
			127,
			66,
			112,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string toString()
		{
			// Texts over 100 characters keep only their first 100; a 250-character text yields
			// characters 0 to 99.
			if (String.instancehelper_length(this.text) > 100)
			{
				return String.instancehelper_substring(this.text, 0, 100);
			}
			return this.text;
		}

		[LineNumberTable(21)]
		public override object GetKeyValue()
		{
			return this.text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			139,
			66,
			137
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public TextRow()
		{
			this.hashCodeCache = 0;
		}

		[LineNumberTable(new byte[]
		{
			159,
			135,
			98,
			104
		})]
		public virtual void SetText(string text)
		{
			this.text = text;
		}

		[LineNumberTable(new byte[]
		{
			159,
			125,
			162,
			105,
			159,
			0
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int CompareValue(object that, int sortOrder)
		{
			if (that is TextRow)
			{
				// MapCompareResult turns the sort order into a multiplier on the collated
				// comparison of both texts.
				return SortKeyBase.MapCompareResult(sortOrder) * CollatingComparer.CompareStrings(this.text, ((TextRow)that).text);
			}
			// Values of other kinds go through CompareWeighted, which receives the sort order
			// itself.
			return CollatingComparer.CompareWeighted(this.text, that, sortOrder);
		}

		[LineNumberTable(new byte[]
		{
			159,
			133,
			98,
			105,
			146
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode()
		{
			// Zero means "not yet computed", so a text whose collation hash is 0 is recomputed on
			// every call.
			if (this.hashCodeCache == 0)
			{
				this.hashCodeCache = CollatingComparer.GetCollationHash(this.text);
			}
			return this.hashCodeCache;
		}

		[LineNumberTable(48)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object that)
		{
			return (this.CompareValue(that, 0) != 0) ? false : true;
		}

		private string text;

		private int hashCodeCache;
	}
}
