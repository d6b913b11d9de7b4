/*
 * Holds the CrossTabCell3 parts that make up one crosstab body cell.
 */
using java.lang;

namespace cytanor.report.renderer.crosstab
{
	public class CrossTabCell2 : Object
	{
		public virtual CrossTabCell3[] GetCells()
		{
			return this.cells;
		}
		public CrossTabCell2(CrossTabCell3[] cells)
		{
			this.cells = cells;
		}
		private CrossTabCell3[] cells;
	}
}
