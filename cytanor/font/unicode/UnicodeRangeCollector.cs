using java.lang;
using java.util;

namespace cytanor.font.unicode
{
	/// <summary>
	/// Turns the OS/2 range bits a font declares into the Unicode blocks it really covers: each
	/// block of a declared bit is kept when the filter accepts it (UnmappedRangeChecker: the font's
	/// character map has a glyph in the block). A filter without a character map (IsDefault false)
	/// cannot test, so then every block of a declared bit is kept.
	/// </summary>
	public class UnicodeRangeCollector : java.lang.Object
	{
		private readonly UnicodeCharBlockGroupList groupList;

		private readonly IUnicodeFilter filter;

		public UnicodeRangeCollector(UnicodeCharBlockGroupList groupList, IUnicodeFilter filter)
		{
			this.groupList = groupList;
			this.filter = filter;
		}

		/// <summary>Adds to result the accepted blocks of every bit in the given list.</summary>
		public virtual void CollectGroupCharacters(UnicodeCharBlockGroupList groups, List result)
		{
			UnicodeBlock[] blocks = UnicodeBlock.values();
			Iterator it = groups.getListOfUnicodeRanges().iterator();
			while (it.hasNext())
			{
				int id = ((Integer)it.next()).intValue();
				foreach (UnicodeBlock block in blocks)
				{
					if (block.GetBit() == id && (!filter.IsDefault() || filter.Accepts(block)) && !result.contains(block))
					{
						result.add(block);
					}
				}
			}
		}
	}
}
