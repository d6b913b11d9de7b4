/*
 * Declares the main viewer component, which holds a set of report views with one current view. It
 * also has a toolbar, an optional group tree and status bar, and listeners. A ViewerContext
 * handles its user-facing actions.
 */
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	[Implements(new string[] { "cytanor.viewer.ViewerComponent" })]
	[SourceFile("SourceFile")]
	public interface ReportViewer : ViewerComponent
	{
		[HideFromJava]
		public static class __Fields
		{
			/// <summary>
			/// __Fields holds two string constants: a property name for status messages and a UI
			/// key for the scroll pane background.
			/// </summary>
			public const global::System.String PROP_STATUS_MESSAGE = "StatusMessage";
			public const global::System.String UIPROP_SCROLLPANE_BACKGROUND = "Viewer.scrollPaneBackground";
		}
		
		ProgressPool getProgressPool();
		
		ViewerContext getViewerContext();
		
		ReportView getCurrentReportView();
		
		int getReportViewCount();
		
		ReportView getReportView(int i);
		
		void setCurrentReportView(ReportView rv);
		
		ToolBar getToolBar();
		
		// Views can be added as built objects or created from RenderData, each with or without a
		// bool flag.
		void addReportView(ReportView rv, bool b);
		
		ReportView addNewReportView(RenderData rd, bool b);
		
		void addReportView(ReportView rv);
		
		ReportView addNewReportView(RenderData rd);
		
		// Views close by index, by reference, or all at once.
		void closeReportView(int i);
		
		void closeReportView(ReportView rv);
		
		void closeAllReportViews();
		
		void addReportViewChangeListener(ReportViewChangeListener rvcl);
		
		void removeReportViewChangeListener(ReportViewChangeListener rvcl);
		
		void setHasGroupTree(bool b);
		
		bool hasGroupTree();
		
		void setHasStatusBar(bool b);
		
		bool hasStatusBar();
		
		void addStateChangeListener(global::java.beans.PropertyChangeListener pcl);
		
		void removeStateChangeListener(global::java.beans.PropertyChangeListener pcl);
		
		void setViewerContext(ViewerContext vc);
		
		void setCustomPromptEditor(global::System.String str, int i, CustomPromptEditor cpe);
	}
}
