using cytanor.shared.utils;
using java.util;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// The lists (numbering and bullets) of one RTF document: the list writers in the order they
	/// were started, and the two header tables they are written into, the list table and the list
	/// override table. The tables are started on first use; RtfWriter closes and writes them into
	/// the document header.
	/// </summary>
	public class RenderState : java.lang.Object
	{
		private static readonly byte[] ListTableStart = BaseUtils.getBytes("{\\*\\listtable\n");

		private static readonly byte[] ListOverrideTableStart = BaseUtils.getBytes("{\\*\\listoverridetable\n");

		private readonly ArrayList lists = new ArrayList();

		private MemoryStream listTable;

		private MemoryStream listOverrideTable;

		/// <summary>The list table the list definitions are written into, started on first use.</summary>
		internal virtual MemoryStream GetOrCreateListTable()
		{
			if (listTable == null)
			{
				listTable = new MemoryStream();
				listTable.write(ListTableStart);
			}
			return listTable;
		}

		/// <summary>The list table, or null while the document has no list.</summary>
		internal virtual MemoryStream GetListTable()
		{
			return listTable;
		}

		/// <summary>The list override table, started on first use.</summary>
		internal virtual MemoryStream GetListOverrideTable()
		{
			if (listOverrideTable == null)
			{
				listOverrideTable = new MemoryStream();
				listOverrideTable.write(ListOverrideTableStart);
			}
			return listOverrideTable;
		}

		/// <summary>True while no list override has been written.</summary>
		internal virtual bool IsListOverrideTableEmpty()
		{
			return listOverrideTable == null || listOverrideTable.size() <= ListOverrideTableStart.Length;
		}

		internal virtual ArrayList GetLists()
		{
			return lists;
		}

		internal virtual RtfListWriter GetList(int i)
		{
			return (RtfListWriter)lists.get(i);
		}

		/// <summary>Starts a list with its style number and the x position its levels are measured from.</summary>
		internal virtual RtfListWriter StartList(int styleId, int baseX, FontTableWriter fonts)
		{
			RtfListWriter list = new RtfListWriter(styleId, baseX, fonts);
			lists.add(list);
			return list;
		}

		/// <summary>The list most recently started at x (a list continued on a new page), or null.</summary>
		internal virtual RtfListWriter FindList(int baseX)
		{
			for (int i = lists.size() - 1; i >= 0; i--)
			{
				RtfListWriter list = (RtfListWriter)lists.get(i);
				if (list.GetBasePositionX() == baseX)
				{
					return list;
				}
			}
			return null;
		}
	}
}
