namespace cytanor.report.config.datasource.swing
{
	/// <summary>
	/// Opens the editor of a data source configuration: the form of the driver stylesheet that
	/// fits the configuration's driver and URL, or of the default stylesheet for any other driver.
	/// </summary>
	public class ConfigurationEditorDialog : java.lang.Object
	{
		/// <summary>
		/// Shows the modal editor; returns the saved configuration, or null when it was closed
		/// without saving.
		/// </summary>
		public static DataSourceConfiguration ShowDialog(java.awt.Window owner, DataSourceConfiguration dsc, int storage, bool editable)
		{
			cytanor.report.config.datasource.widget.DriverStyleSheetFactory factory = cytanor.report.config.datasource.widget.DriverStyleSheetFactory.getInstance(java.util.Locale.getDefault());
			cytanor.report.config.datasource.widget.DriverStyleSheet styleSheet = factory.getDriverStylesheetByDataSourceConfiguration(dsc);
			if (styleSheet == null)
			{
				styleSheet = factory.getDefaultDriverStyleSheet();
			}
			return CustomizedDataSourceDialog.ShowDialog(owner, dsc, storage, styleSheet, editable);
		}
	}
}
