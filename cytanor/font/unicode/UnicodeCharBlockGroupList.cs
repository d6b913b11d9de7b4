/*
 * Builds and compares sets of Unicode block IDs, either from the blocks that a string's code
 * points fall into or from bitmask intervals where each set bit marks one block ID. Both factories
 * scan text the same way, pairing a high surrogate with the next char into one code point before
 * looking up its block. The ID list is held by reference: addID appends to it,
 * getListOfUnicodeRanges hands it out, and equals, hashCode and contains all read it. The string
 * factory also records which block occurred most often.
 */
using System.Runtime.CompilerServices;
using cytanor.annotations;
using ikvm.@internal;
using ikvm.runtime;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.font.unicode
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class UnicodeCharBlockGroupList : Object, IUnicodeRange
	{
		/// <summary>
		/// Width of one interval element; the interval factory writes the literal 32 rather than
		/// using this constant.
		/// </summary>
		private const int INTERVAL_SIZE_BITS = 32;

		[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
		private List blockGroupList;

		private int groupIDWithMaxFrequentOccurence;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			106,
			98,
			103,
			104,
			99,
			106,
			106,
			112,
			151,
			133,
			106,
			234,
			56,
			234,
			74
		})]
		[Signature("(Ljava/lang/String;)Ljava/util/List<Lcom/solrivik/font/unicode/e;>;")]
		public static List getUnicodeCharBlocksWithDuplicates(string text)
		{
			// Walks the text one code point at a time and returns one block per code point, in
			// text order with repeats kept, so "aa" yields the same block twice. A high surrogate
			// in the last position has no partner and is looked up on its own.
			ArrayList blocks = new ArrayList();
			int length = text.Length;
			int i = 0;
			while (i < length)
			{
				int ch = text[i];
				int codePoint;
				if (i < length - 1 && Character.isHighSurrogate((char)ch))
				{
					i++;
					codePoint = Character.toCodePoint((char)ch, text[i]);
				}
				else
				{
					codePoint = ch;
				}
				UnicodeBlock block = UnicodeBlock.ForCodePoint(codePoint);
				blocks.add(block);
				i++;
			}
			return blocks;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			127,
			130,
			135,
			99,
			104,
			101,
			100,
			100,
			103,
			145,
			101,
			137,
			230,
			54,
			231,
			77
		})]
		[DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		public static UnicodeCharBlockGroupList getUnicodeCharBlockGroupList([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] int[] unicodeIntervals)
		{
			ArrayList ids = new ArrayList();
			int offset = 0;
			// Element k contributes ID k*32+b for each set bit b, so {5, 1} gives IDs 0, 2 and 32,
			// in ascending order. An empty array gives an empty list, and the most-frequent ID
			// stays 0.
			foreach (int interval in unicodeIntervals)
			{
				int bits = interval;
				int bit = 0;
				while (bits != 0)
				{
					if ((bits & 1) == 1)
					{
						ids.add(Integer.valueOf(offset + bit));
					}
					// The unsigned shift pulls in zeros, so a negative element with its top bit
					// set still reaches 0 and the loop ends after at most 32 steps.
					bits = (int)((uint)bits >> 1);
					bit++;
				}
				offset += 32;
			}
			return new UnicodeCharBlockGroupList(ids);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			134,
			162,
			105,
			104
		})]
		[Signature("(Ljava/util/List<Ljava/lang/Integer;>;)V")]
		private UnicodeCharBlockGroupList([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] List blockGroupList)
		{
			this.blockGroupList = blockGroupList;
		}

		[LineNumberTable(new byte[]
		{
			159,
			131,
			66,
			104
		})]
		private void setGroupIdWithMaxFrequentOccurence(int groupId)
		{
			this.groupIDWithMaxFrequentOccurence = groupId;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			136,
			162,
			105
		})]
		private UnicodeCharBlockGroupList()
		{
		}

		[LineNumberTable(52)]
		public virtual int getGroupIdWithMaxFrequentOccurence()
		{
			return this.groupIDWithMaxFrequentOccurence;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			120,
			130,
			105,
			127,
			0,
			105,
			154
		})]
		public virtual bool contains(IUnicodeRange unicodeRange)
		{
			// A single block matches when its bit is in the list, and another group matches when
			// every one of its IDs is present, so an empty group is always contained. Any other
			// range type gives false.
			UnicodeBlock block = unicodeRange as UnicodeBlock;
			bool result;
			if (block != null)
			{
				result = this.blockGroupList.contains(Integer.valueOf(block.GetBit()));
			}
			else
			{
				UnicodeCharBlockGroupList other = unicodeRange as UnicodeCharBlockGroupList;
				if (other != null)
				{
					result = this.blockGroupList.containsAll(other.blockGroupList);
				}
				else
				{
					result = false;
				}
			}
			return result;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			116,
			98,
			108,
			99,
			99,
			103,
			105,
			100,
			109,
			107,
			114,
			154,
			133,
			106,
			106,
			111,
			112,
			143,
			244,
			51,
			236,
			80,
			109,
			104,
			100,
			230,
			61,
			233,
			70,
			105,
			105
		})]
		public static UnicodeCharBlockGroupList getUnicodeCharBlockGroupList(string text)
		{
			// Counts are indexed directly by block bit.
			int[] counts = new int[128];
			int mostFrequentId = 0;
			int maxCount = 0;
			ArrayList ids = new ArrayList();
			int length = text.Length;
			int i = 0;
			while (i < length)
			{
				int ch = text[i];
				int codePoint;
				if (i < length - 1 && Character.isHighSurrogate((char)ch))
				{
					i++;
					codePoint = Character.toCodePoint((char)ch, text[i]);
				}
				else
				{
					codePoint = ch;
				}
				UnicodeBlock block = UnicodeBlock.ForCodePoint(codePoint);
				int id = block.GetBit();
				// Blocks whose bit is at or above Unassigned's bit are neither recorded nor
				// counted, so the IDs hold only those below it, in order of first appearance.
				if (id < UnicodeBlock.Unassigned.GetBit())
				{
					if (!ids.contains(Integer.valueOf(id)))
					{
						ids.add(Integer.valueOf(id));
					}
					counts[id]++;
				}
				i++;
			}
			// Scanning upward with a strict comparison makes ties go to the lower ID: if IDs 3 and
			// 5 each occur twice, 3 wins. Empty text leaves the result at 0.
			for (int j = 0; j < 128; j++)
			{
				if (counts[j] > maxCount)
				{
					mostFrequentId = j;
					maxCount = counts[j];
				}
			}
			return new UnicodeCharBlockGroupList(ids)
			{
				groupIDWithMaxFrequentOccurence = mostFrequentId
			};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(166)]
		public override int hashCode()
		{
			// Equality and hash depend only on the ID list, and List equality is order-sensitive,
			// so the same IDs in a different order compare unequal.
			return this.blockGroupList.hashCode();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			99,
			130,
			101,
			163,
			105,
			163
		})]
		public override bool equals(object obj)
		{
			return this == obj || (obj is UnicodeCharBlockGroupList && ((UnicodeCharBlockGroupList)obj).blockGroupList.equals(this.blockGroupList));
		}

		[Signature("()Ljava/util/List<Ljava/lang/Integer;>;")]
		[LineNumberTable(190)]
		public virtual List getListOfUnicodeRanges()
		{
			return this.blockGroupList;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			93,
			130,
			115
		})]
		public virtual void addID(int id)
		{
			// Appends without checking for duplicates.
			this.blockGroupList.add(Integer.valueOf(id));
		}
	}
}
