/*
 * Static integer-array helpers for crosstab sizing: summing a range, finding how many entries fit
 * in an available extent, concatenating, collapsing a fine-grained array into group sums, and
 * reconciling entries between a longer array and a shorter one whose length divides it. The two
 * Max methods change both arguments in place, and SumIntoGroups writes into its target.
 * ConcatArrays may hand back one of its inputs instead of a new array.
 */
using java.lang;
using java.util;
using Throwable = java.lang.Throwable;

namespace cytanor.report.renderer.crosstab
{
	public class ArrayUtil : Object
	{
		/// <summary>
		/// Sums values from start up to but not including end; a null or empty array gives 0. For
		/// example, {2,3,5} with 0..2 gives 5.
		/// </summary>
		public static int SumRange(int[] values, int start, int end)
		{
			if (values == null || values.Length == 0)
			{
				return 0;
			}
			int sum = 0;
			for (int i = start; i < end; i++)
			{
				sum += values[i];
			}
			return sum;
		}
		/// <summary>
		/// Adds sizes from start onward and returns the first index at which the running sum plus
		/// reserve exceeds available, or sizes.Length if all of them fit; a null array or a start
		/// past the end gives 0. The start entry loses firstOffset if it is index 0 and
		/// continuedOffset otherwise, then gains startAddition, and the last entry loses endOffset.
		/// Example: sizes {10,10,10}, start 0, available 25, other values 0: sums 10, 20, 30, so it
		/// returns 2.
		/// </summary>
		internal static int FindBreakIndex(int[] sizes, int start, int available, int firstOffset, int continuedOffset, int endOffset, int startAddition, int reserve)
		{
			if (sizes == null || start >= sizes.Length)
			{
				return 0;
			}
			int sum = 0;
			int i;
			for (i = start; i < sizes.Length; i++)
			{
				int size = sizes[i];
				if (i == start)
				{
					int reduced;
					if (i == 0)
					{
						reduced = size - firstOffset;
					}
					else
					{
						reduced = size - continuedOffset;
					}
					size = reduced + startAddition;
				}
				if (i == sizes.Length - 1)
				{
					size -= endOffset;
				}
				sum += size;
				if (sum + reserve > available)
				{
					break;
				}
			}
			return i;
		}
		/// <summary>
		/// When exactly one side is null, the other array itself is returned, not a copy.
		/// </summary>
		internal static int[] ConcatArrays(int[] first, int[] second)
		{
			if (first == null && second == null)
			{
				return null;
			}
			if (first == null)
			{
				return second;
			}
			if (second == null)
			{
				return first;
			}
			int firstLength = first.Length;
			int secondLength = second.Length;
			int[] result = new int[firstLength + secondLength];
			int i;
			for (i = 0; i < firstLength; i++)
			{
				result[i] = first[i];
			}
			for (i = 0; i < secondLength; i++)
			{
				result[i + firstLength] = second[i];
			}
			return result;
		}
		/// <summary>
		/// Splits source into target.Length runs of equal size and writes each run's sum into
		/// target. Source length must be a multiple of target length, or IllegalArgumentException
		/// is thrown. Example: source {1,2,3,4,5,6} and target length 2 give {6,15}.
		/// </summary>
		internal static void SumIntoGroups(int[] source, int[] target)
		{
			if (source == null || target == null)
			{
				Throwable t = new IllegalArgumentException("src or dest array is null");
				throw t;
			}
			int sourceLength = source.Length;
			int targetLength = target.Length;
			if (sourceLength % targetLength != 0)
			{
				Throwable t2 = new IllegalArgumentException("src or dest array has the wrong dimension!");
				throw t2;
			}
			int groupSize = sourceLength / targetLength;
			for (int i = 0; i < targetLength; i++)
			{
				int sum = 0;
				for (int j = 0; j < groupSize; j++)
				{
					sum += source[i * groupSize + j];
				}
				target[i] = sum;
			}
		}
		/// <summary>
		/// Pairs each shorter-array entry with the first entry of its group in the longer array and
		/// sets both to their maximum. Example: longer {1,5,7,2}, shorter {4,3}: group size 2,
		/// pairs (4,1) and (3,7), giving shorter {4,7} and longer {4,5,7,2}. With equal lengths,
		/// entries pair index by index.
		/// </summary>
		internal static void MaxEachAligned(int[] first, int[] second)
		{
			if (first == null || second == null)
			{
				Throwable t = new IllegalArgumentException("First or second array is null");
				throw t;
			}
			int[] longer;
			int[] shorter;
			if (first.Length >= second.Length)
			{
				longer = first;
				shorter = second;
			}
			else
			{
				longer = second;
				shorter = first;
			}
			int longLength = longer.Length;
			int shortLength = shorter.Length;
			if (longLength % shortLength != 0)
			{
				Throwable t2 = new IllegalArgumentException("First or second array has the wrong dimension!");
				throw t2;
			}
			int groupSize = longLength / shortLength;
			for (int i = 0; i < shortLength; i++)
			{
				int shortValue = shorter[i];
				int longValue = longer[i * groupSize];
				int max = Math.max(shortValue, longValue);
				shorter[i] = max;
				longer[i * groupSize] = max;
			}
		}
		/// <summary>
		/// Like MaxEachAligned, but pairs with the last entry of each group, at (i+1)*groupSize-1.
		/// With longer {1,5,7,2} and shorter {4,3} the pairs are (4,5) and (3,2), giving shorter
		/// {5,3} and longer {1,5,7,3}.
		/// </summary>
		internal static void MaxEachReversed(int[] first, int[] second)
		{
			if (first == null || second == null)
			{
				Throwable t = new IllegalArgumentException("First or second array is null");
				throw t;
			}
			int[] longer;
			int[] shorter;
			if (first.Length >= second.Length)
			{
				longer = first;
				shorter = second;
			}
			else
			{
				longer = second;
				shorter = first;
			}
			int longLength = longer.Length;
			int shortLength = shorter.Length;
			if (longLength % shortLength != 0)
			{
				Throwable t2 = new IllegalArgumentException("First or second array has the wrong dimension!");
				throw t2;
			}
			int groupSize = longLength / shortLength;
			for (int i = 0; i < shortLength; i++)
			{
				int shortValue = shorter[i];
				int lastIndex = (i + 1) * groupSize - 1;
				int longValue = longer[lastIndex];
				int max = Math.max(shortValue, longValue);
				shorter[i] = max;
				longer[lastIndex] = max;
			}
		}
		/// <summary>
		/// Copies values[start..end). The first entry loses startInset and gains startAddition only
		/// when start is past 0, and the last entry always gains endAddition.
		/// </summary>
		internal static int[] SliceWithOffsets(int[] values, int start, int end, int startAddition, int startInset, int endAddition)
		{
			if (values == null)
			{
				return null;
			}
			int[] slice = Arrays.copyOfRange(values, start, end);
			if (start > 0)
			{
				slice[0] -= startInset;
				slice[0] += startAddition;
			}
			slice[end - start - 1] += endAddition;
			return slice;
		}
	}
}
