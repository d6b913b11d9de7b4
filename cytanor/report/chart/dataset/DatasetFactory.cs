namespace cytanor.report.chart.dataset
{
	/// <summary>
	/// Builds the summary fields of the chart datasets.
	/// </summary>
	public static class DatasetFactory
	{
		/// <summary>
		/// A new summary field for a chart dataset: the summary operation over field (field2nd for
		/// the two-field operations, nth for the n-th operations), shown as percentage when
		/// showPercent is set. It belongs to the renderer of the dataset's chart.
		/// </summary>
		public static SummaryField CreateSummaryField(BaseDataset dataset, int summaryOperation, Field field, Field field2nd, int nth, bool showPercent)
		{
			SummaryField.InitializeType();
			SummaryField summaryField = new SummaryField(dataset.getChart().Renderer);
			summaryField.setField(field);
			summaryField.setField2nd(field2nd);
			summaryField.setSummaryOperation(summaryOperation);
			summaryField.setSummaryNth(nth);
			summaryField.setShowPercentVal(showPercent);
			summaryField.GetOrCreateName();
			return summaryField;
		}

		/// <summary>
		/// Gives a summary field of a dataset its context: the dataset's chart becomes a holder of
		/// the field, so the field counts as used by a chart (SummaryField.HasChartDependents).
		/// </summary>
		public static void AttachToChart(BaseDataset dataset, SummaryField summaryField)
		{
			summaryField.addReferenceHolder(dataset.getChart());
		}
	}
}
