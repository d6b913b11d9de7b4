using java.awt;
using java.util;

namespace cytanor.viewer
{
	/// <summary>
	/// One report shown in the viewer (a tab of SwingReportViewer): its pages, navigation and
	/// zoom, the group tree and status bar beside it, and printing and export of the report.
	/// </summary>
	public interface ReportView
	{
		ReportViewer getReportViewer();

		RenderData getReportData();

		string getReportTitle();

		Component getComponent();

		NavigationView getNavigationView();

		StatusBar getStatusBar();

		bool hasGroupTree();

		void setHasGroupTree(bool hasGroupTree);

		void showError(System.Exception th);

		int getLoadingStatus();

		int getCurrentPage();

		int getTotalPages();

		void nextPage();

		void prevPage();

		void goToPage(int pageNumber);

		void goToLastPage();

		int getViewMode();

		void setViewMode(int mode);

		float getZoomFactor();

		void setZoomFactor(float factor);

		int getAutomaticZoomType();

		void setAutomaticZoomType(int type);

		int getMouseActionMode();

		void setMouseActionMode(int mode);

		void reload();

		void refresh();

		void cancel();

		void setAutoRefresh(int millis);

		bool isDrilldownEnabled();

		void setDrilldownEnabled(bool enabled);

		bool isPageLimitExceeded();

		bool isReportSuppressed();

		bool isExportEnabled();

		ExportProgress export();

		Progress export(int format, string filename);

		Progress export(Properties exportProperties);

		Progress print(int fromPage, int toPage, bool showPrintDialog);

		Progress print(int fromPage, int toPage, java.awt.print.PrinterJob printerJob);

		Progress print(java.awt.print.PrinterJob printerJob, javax.print.attribute.PrintRequestAttributeSet attributeSet);
	}
}
