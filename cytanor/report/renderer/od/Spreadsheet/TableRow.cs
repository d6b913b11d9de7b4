/*
 * Collects one spreadsheet row's cells and writes a table:table-row element. The element carries
 * the row's style name and holds each cell in insertion order, and row-group tags are opened or
 * closed right after it.
 */
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class TableRow : StyledElement
	{
		/// <summary>
		/// Cells in the order they were added, each written inside the row.
		/// </summary>
		private List cells;

		/// <summary>
		/// Row groups to start after this row. Each gets table:display true and is left open.
		/// </summary>
		private int groupsToOpen;

		private int groupsToClose;

		internal TableRow(OdsWriter writer, int styleIndex, int openGroups, int closeGroups) : base(writer, writer.CreateCellRef(styleIndex))
		{
			cells = new ArrayList();
			groupsToOpen = openGroups;
			groupsToClose = closeGroups;
		}

		internal override void WriteOpen()
		{
		}

		/// <summary>
		/// The whole row is written here, since WriteOpen does nothing. The group counters count
		/// down to zero, so a second call would write the row and cells again but no group tags.
		/// </summary>
		internal override void WriteAttributes()
		{
			OdsWriter writer = GetWriter();
			IStyleOwner style = GetStyle();
			writer.StartElement("table:table-row");
			writer.WriteAttribute("table:style-name", style.getName());
			Iterator iterator = cells.iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				TableCell cell = (TableCell)iterator.next();
				cell.WriteElement();
			}
			writer.EndElement();
			while (true)
			{
				if (groupsToOpen <= 0)
				{
					break;
				}
				writer.StartElement("table:table-row-group");
				writer.WriteAttribute("table:display", "true");
				groupsToOpen--;
			}
			while (true)
			{
				if (groupsToClose <= 0)
				{
					break;
				}
				writer.EndElement();
				groupsToClose--;
			}
		}

		internal virtual void AddCell(TableCell cell)
		{
			cells.add(cell);
		}
	}
}
