/*
 * Exposes a cross-tab element through the model interface by reading its row and column header
 * lists, body summary fields and description section. It builds one header lookup per axis once,
 * at construction. The data grid comes from the renderer each time it is asked for.
 */
using cytanor.report.renderer.@base;
using cytanor.report.crosstab;

namespace cytanor.report.crosstab
{
	public class CrossTabAccessor : java.lang.Object, ICrossTabModel
	{
		private readonly cytanor.report.renderer.@base.CrossTabRenderer renderer;

		private readonly CrossTab crossTab;

		private readonly ICrossTabLookup rowLookup;

		private readonly ICrossTabLookup columnLookup;

		public CrossTabAccessor(cytanor.report.renderer.@base.CrossTabRenderer renderer)
		{
			this.renderer = renderer;
			// The renderer's element must be a CrossTab, or this cast throws.
			this.crossTab = (CrossTab)renderer.GetElement();
			this.rowLookup = new HeaderLookup(this.crossTab, CrossTabBuilder.AxisKind.Row);
			this.columnLookup = new HeaderLookup(this.crossTab, CrossTabBuilder.AxisKind.Column);
		}

		public virtual int GetRowGroupCount()
		{
			// The first header entry is not counted as a group. For example, three row headers
			// give two groups.
			return this.crossTab.getRows().size() - 1;
		}

		public virtual Group GetRowGroup(int i)
		{
			// Group index i reads header entry i + 1, which skips the first entry. For example,
			// GetRowGroup(0) reads entry 1.
			return this.crossTab.getRows().get(i + 1).getGroup();
		}

		public virtual int GetColumnGroupCount()
		{
			return this.crossTab.getColumns().size() - 1;
		}

		public virtual Group GetColumnGroup(int i)
		{
			return this.crossTab.getColumns().get(i + 1).getGroup();
		}

		public virtual int getSummaryFieldsCount()
		{
			return this.crossTab.getBody().getSummaryFieldsCount();
		}

		public virtual SummaryField getSummaryField(int i)
		{
			return this.crossTab.getBody().getSummaryField(i);
		}

		public virtual CrossTabDescriptionSection getDescriptionSection()
		{
			return this.crossTab.getDescriptionSection();
		}

		public virtual CrossTabRowSource GetDataGrid()
		{
			return this.renderer.GetCrossTabModel();
		}

		/// <summary>
		/// Any axis other than Row gets the column lookup.
		/// </summary>
		public virtual ICrossTabLookup GetAxis(CrossTabBuilder.AxisKind axis)
		{
			if (axis == CrossTabBuilder.AxisKind.Row)
			{
				return this.rowLookup;
			}
			return this.columnLookup;
		}
	}
}
