/*
 * Sums fixed weights from an int code and a flag in one static method; instances hold no state.
 */
using System;
using IKVM.Attributes;
using java.lang;
using Object = java.lang.Object;

namespace cytanor.report
{
	[SourceFile("SourceFile")]
	[LineNumberTable(new byte[]
	{
		159, 137, 129, 67, 99, 100, 134, 103, 134, 100, 
		101, 135, 101, 135, 100, 134
	})]
	public class MetricCalculator : Object
	{
		internal MetricCalculator()
		{
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 147, 134, 133, 118, 120, 2, 115, 2, 
			122, 2, 122, 3
		})]
		public static int ComputeMetric(int i, bool b)
		{
			bool flag = b;
			int result = 0;
			if (i != 0)
			{
				result += 35;
			}
			if (i == 0 && flag)
			{
				result += 15;
			}
			// Nonzero i gives 35 and then the half-of-20 bonus, so 45; i == 2 adds 40 more (85);
			// the flag adds 75. For example, i = 0 with the flag gives 15 + 10 + 75 = 100, and i =
			// 0 without it gives 0.
			int num = 20;
			if (result > 0)
			{
				result += num / 2;
			}
			if (i == 2)
			{
				result += 2 * num;
			}
			if (flag)
			{
				result += 75;
			}
			return result;
		}
	}
}
