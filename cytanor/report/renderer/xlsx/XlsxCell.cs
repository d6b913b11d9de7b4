/*
 * Holds one layout element of a text body together with a row index, a column index and an integer
 * format, and keeps a link back to the owning XlsxTextBodyWriter.
 */
namespace cytanor.report.renderer.xlsx
{
	public class XlsxCell : object
	{
		//
		// Instance Fields
		//
		private global::cytanor.report.layout.LayoutElement element;

		private int columnIndex;

		private int rowIndex;

		/// <summary>
		/// TextCellDistribution reads this value as the alignment for a merged cell.
		/// </summary>
		private int format;

		internal global::cytanor.report.renderer.xlsx.XlsxTextBodyWriter owner;

		//
		// Constructors
		//
		public XlsxCell(global::cytanor.report.renderer.xlsx.XlsxTextBodyWriter owner)
		{
			this.owner = owner;
		}

		public virtual global::cytanor.report.layout.LayoutElement GetElement()
		{
			return this.element;
		}

		public virtual int GetFormat()
		{
			return this.format;
		}

		internal static global::cytanor.report.layout.LayoutElement GetCellElement(global::cytanor.report.renderer.xlsx.XlsxCell cell)
		{
			return cell.element;
		}

		internal static int GetCellColumnIndex(global::cytanor.report.renderer.xlsx.XlsxCell cell)
		{
			return cell.columnIndex;
		}

		internal static int GetCellRowIndex(global::cytanor.report.renderer.xlsx.XlsxCell cell)
		{
			return cell.rowIndex;
		}

		internal static int GetCellFormat(global::cytanor.report.renderer.xlsx.XlsxCell cell)
		{
			return cell.format;
		}

		/// <summary>
		/// The static setters assign the field and return the value passed in, so they can be used
		/// inside expressions; the static getters read the fields directly.
		/// </summary>
		internal static global::cytanor.report.layout.LayoutElement SetCellElement(global::cytanor.report.renderer.xlsx.XlsxCell cell, global::cytanor.report.layout.LayoutElement element)
		{
			cell.element = element;
			return element;
		}

		internal static int SetCellColumnIndex(global::cytanor.report.renderer.xlsx.XlsxCell cell, int i)
		{
			cell.columnIndex = i;
			return i;
		}

		internal static int SetCellRowIndex(global::cytanor.report.renderer.xlsx.XlsxCell cell, int i)
		{
			cell.rowIndex = i;
			return i;
		}

		internal static int SetCellFormat(global::cytanor.report.renderer.xlsx.XlsxCell cell, int i)
		{
			cell.format = i;
			return i;
		}
	}
}
