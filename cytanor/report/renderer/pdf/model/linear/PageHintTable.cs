/*
 * Builds the page offset hint table from PageInfo objects that already carry offsets, lengths and
 * shared indices. The constructor finds each quantity's range and turns it into a bit width. Write
 * then emits a fixed header and one column per quantity, each value stored as its difference from
 * the minimum.
 */
using System;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class PageHintTable : global::java.lang.Object
	{
		private global::java.util.List pages = new global::java.util.LinkedList();

		private int offsetBits;

		private int lengthBits;

		private int sharedCountBits;

		private int sharedIndexBits;

		private int numeratorBits;

		private int denominator = 1;

		private int minLength;

		private int minOffset;

		private int firstPageOffset;

		internal static bool AssertionsDisabled;

		public static void TriggerInit()
		{
		}

		public PageHintTable(global::java.util.List pages, int firstPageOffset)
		{
			this.pages = pages;
			this.firstPageOffset = firstPageOffset;
			// Minimums start at int.MaxValue and maximums at 0, so the first page sets both.
			minOffset = int.MaxValue;
			int maxOffset = 0;
			minLength = int.MaxValue;
			int maxLength = 0;
			int maxSharedCount = 0;
			int maxSharedIndex = 0;
			global::java.util.Iterator iterator = this.pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				if (page.GetOffset() < minOffset)
				{
					minOffset = page.GetOffset();
				}
				if (page.GetOffset() > maxOffset)
				{
					maxOffset = page.GetOffset();
				}
				if (page.getLength() < minLength)
				{
					minLength = page.getLength();
				}
				if (page.getLength() > maxLength)
				{
					maxLength = page.getLength();
				}
				int sharedCount = page.GetSharedIndices().size();
				if (sharedCount > maxSharedCount)
				{
					maxSharedCount = sharedCount;
				}
				global::java.util.Iterator indices = page.GetSharedIndices().iterator();
				while (indices.hasNext())
				{
					int index = ((global::java.lang.Integer)indices.next()).intValue();
					if (index > maxSharedIndex)
					{
						maxSharedIndex = index;
					}
				}
			}
			// Width is round(log2(range) + 1). For offsets 1000 to 6000, the range is 5000 and
			// log2 is about 12.29, so adding 1 and rounding gives 13 bits, which hold up to 8191.
			// For any range of at least 1, the result is never below floor(log2) + 1, so the
			// largest difference fits. For a range of 0, the log is negative infinity, Math.round
			// returns Long.MIN_VALUE, and the int cast keeps its low 32 bits, which are 0.
			offsetBits = (int)global::java.lang.Math.round(global::java.lang.Math.log(maxOffset - minOffset) / global::java.lang.Math.log(2d) + 1f);
			lengthBits = (int)global::java.lang.Math.round(global::java.lang.Math.log(maxLength - minLength) / global::java.lang.Math.log(2d) + 1f);
			sharedCountBits = (int)global::java.lang.Math.round(global::java.lang.Math.log(maxSharedCount) / global::java.lang.Math.log(2d) + 1f);
			sharedIndexBits = (int)global::java.lang.Math.round(global::java.lang.Math.log(maxSharedIndex) / global::java.lang.Math.log(2d) + 1f);
		}

		public virtual void Write(BitWriter writer)
		{
			WriteHeader(writer);
			global::java.util.Iterator iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				// Every column lists the pages in the same list order.
				writer.WriteBits(offsetBits, page.GetOffset() - minOffset);
			}
			writer.flush();
			iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				writer.WriteBits(lengthBits, page.getLength() - minLength);
			}
			writer.flush();
			iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				// This count tells a reader how many sharedIndexBits entries below belong to each
				// page. A page with order index 1 writes 0, because ComputeSharedIndices leaves
				// its list empty.
				writer.WriteBits(sharedCountBits, page.GetSharedIndices().size());
			}
			writer.flush();
			iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				global::java.util.Iterator indices = page.GetSharedIndices().iterator();
				while (indices.hasNext())
				{
					int index = ((global::java.lang.Integer)indices.next()).intValue();
					writer.WriteBits(sharedIndexBits, index);
				}
			}
			writer.flush();
			// numeratorBits is never assigned, so the header declares no numerator column; with
			// assertions enabled, this check throws AssertionError if that ever changes.
			if (!AssertionsDisabled && numeratorBits != 0)
			{
				throw new global::java.lang.AssertionError();
			}
			iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				// Page lengths are written a second time as the content stream length column; the
				// header gives it the same minimum, minLength, and lengthBits.
				writer.WriteBits(lengthBits, page.getLength() - minLength);
			}
		}

		private void WriteHeader(BitWriter writer)
		{
			// Header is 32-bit and 16-bit fields in a fixed order; the zero entries are the
			// minimum content offset and its bit width.
			writer.WriteInt32(minOffset);
			writer.WriteInt32(firstPageOffset);
			writer.WriteInt16(offsetBits);
			writer.WriteInt32(minLength);
			writer.WriteInt16(lengthBits);
			writer.WriteInt32(0);
			writer.WriteInt16(0);
			writer.WriteInt32(minLength);
			writer.WriteInt16(lengthBits);
			writer.WriteInt16(sharedCountBits);
			writer.WriteInt16(sharedIndexBits);
			writer.WriteInt16(numeratorBits);
			writer.WriteInt16(denominator);
		}

		static PageHintTable()
		{
			// Set once when the class loads; Write skips the numerator check when it is true.
			AssertionsDisabled = !ikvm.@internal.ClassLiteral<PageHintTable>.Value.desiredAssertionStatus();
		}
	}
}
