using java.lang;
using java.util;

namespace cytanor.report.renderer.doc.layout
{
	/// <summary>Helpers of the layout passes.</summary>
	public static class LayoutUtils
	{
		/// <summary>The set's Integer positions as an array in ascending order.</summary>
		public static int[] ToSortedArray(Set positions)
		{
			int[] result = new int[positions.size()];
			int i = 0;
			Iterator iterator = positions.iterator();
			while (iterator.hasNext())
				result[i++] = ((Integer)iterator.next()).intValue();
			Arrays.sort(result);
			return result;
		}
	}
}
