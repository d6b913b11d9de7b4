/*
 * Hosts one report in a Swing panel: a scrolling content pane, an optional navigation pane beside
 * it in a split pane, and a status bar below it, all arranged with GridBagLayout. Paging, zoom,
 * reload and print/export requests are passed to the content pane, which also supplies the report
 * data for exports and print jobs. Print attributes are built from the current page's layout
 * metrics and the report settings. These are only added where the attribute set has no value of
 * that kind yet, so values the caller supplies take precedence. Divider moves and navigation
 * show/hide are queued on the Swing event thread as small runnables that hold a reference back to
 * this view. A Swing timer reloads the report periodically once a nonzero interval is set.
 */
using cytanor.viewer;
using cytanor.viewer.exportdlg;
using cytanor.viewer.i18n;
using cytanor.viewer.print;
using cytanor.viewer.props;
using ikvm.@internal;
using java.awt;
using java.awt.@event;
using java.awt.print;
using java.lang;
using java.util;
using javax.print;
using javax.print.attribute;
using javax.print.attribute.standard;
using javax.swing;

namespace cytanor.viewer {
	[System.Serializable]
	public class SwingReportView : JPanel, ReportView, ViewerComponent {
		// Class-initialisation trigger the converted callers issue; the static constructor does the work.
		internal static void InitializeStatics()
		{
		}

		/// <summary>
		/// Navigation pane; it goes on the left of the split pane unless it has been extracted or
		/// replaced.
		/// </summary>
		private SwingNavigationView @nav;

		/// <summary>
		/// Report content pane, the target of paging, zoom, reload and data requests. It is either
		/// a direct child of this panel or the right side of the split pane, never both.
		/// </summary>
		private ReportScrollPane @rcv;

		private SwingStatusBar @statusBar;

		private SwingReportViewer @reportViewer;

		/// <summary>
		/// Recreated on every rebuildViewer call, so code that cached an earlier instance would be
		/// holding a pane that is no longer shown.
		/// </summary>
		private JSplitPane @splitPane;

		/// <summary>
		/// True while the split pane, rather than the bare content pane, is meant to fill the
		/// content area.
		/// </summary>
		private bool @useNavigationView = true;

		/// <summary>
		/// Set by extractNavigationView. While set, SetSplitPaneEnabled(true) does not put the
		/// navigation pane back; only replaceNavigationView with the original navigation view
		/// clears it.
		/// </summary>
		private bool @extracted;

		private bool @exportEnabled;

		private bool @drilldownEnabled = true;

		/// <summary>
		/// Handed to every export dialog this view opens.
		/// </summary>
		private Properties @exportDefaultSettings;

		private bool @navVisible;

		/// <summary>
		/// Null until setHasGroupTree is called. hasGroupTree treats null as allowed.
		/// </summary>
		private Boolean @groupTreeFlag;

		private GridBagConstraints @statusBarConstraints;

		private GridBagConstraints @reportContentConstraints;

		/// <summary>
		/// Queued after layout changes. It resets the split pane and then applies dividerLocation.
		/// </summary>
		private Runnable @calculateDividerLocationRunnable;

		/// <summary>
		/// Target divider position in pixels, computed by UpdateDividerLocation. It stays 0 until
		/// that runs.
		/// </summary>
		private int @dividerLocation;

		private ActionListener @autoRefreshListener;

		/// <summary>
		/// Created with a 0 delay and left stopped. setAutoRefresh starts it and sets its interval.
		/// </summary>
		private javax.swing.Timer @autoRefreshTimer;

		/// <summary>
		/// Static, so the printer chosen in any view's print dialog becomes the preselected printer
		/// for every view.
		/// </summary>
		private static PrintService @lastPrinter;

		private bool @pageLimitExceeded;

		private bool @reportSuppressed;

		internal SwingReportView(SwingReportViewer viewer, ISettingResolver defaultSettings,
			ViewerContext viewerContext) {
			this.@exportDefaultSettings = new Properties();
			// Status bar goes in row 1 across both columns and stretches only horizontally; report
			// content goes in row 0 and takes all extra space.
			this.@statusBarConstraints = new GridBagConstraints(0, 1, 2, 1, 0.0, 0.0, GridBagConstraints.EAST,
				GridBagConstraints.HORIZONTAL, new Insets(0, 0, 0, 0), 0, 0);
			this.@reportContentConstraints = new GridBagConstraints(0, 0, 2, 1, 1.0, 1.0, GridBagConstraints.WEST,
				GridBagConstraints.BOTH, new Insets(0, 0, 0, 0), 0, 0);
			this.@calculateDividerLocationRunnable = new DividerRestorer(this);
			this.@dividerLocation = 0;
			this.@autoRefreshListener = new AutoRefreshListener(this);
			this.@autoRefreshTimer = new javax.swing.Timer(0, this.@autoRefreshListener);
			this.@reportViewer = viewer;
			// Drilldown is on unless the setting equals the disabled value exactly, so a missing
			// or different value leaves it enabled.
			this.@drilldownEnabled = defaultSettings.GetSetting(DefaultSetting.DrilldownEnabledKey)
				!= DefaultSetting.DrilldownDisabledValue;
			this.setLayout(new GridBagLayout());
			this.setPreferredSize(SwingReportViewer.defaultSize);
			this.@nav = new SwingNavigationView(this);
			this.@rcv = new ReportScrollPane(this, defaultSettings, viewerContext);
			this.@statusBar = new SwingStatusBar(this);
			// Adding the content pane to this panel next takes it out of the new split pane,
			// because a Swing component has one parent. The view therefore starts without the
			// navigation side shown.
			this.rebuildViewer(this.@nav, this.@rcv);
			this.add(this.@rcv, this.@reportContentConstraints);
			if (this.@reportViewer.hasStatusBar())
				this.add(this.@statusBar, this.@statusBarConstraints);
			PrintDialogHelper.Initialize();
		}

		internal virtual IPropertyNotifier GetViewerBase() {
			return this.@rcv;
		}

		internal virtual bool IsNavigationShown() {
			return this.@navVisible;
		}

		internal virtual SwingReportViewer GetSwingViewer() {
			return this.@reportViewer;
		}

		internal virtual SwingNavigationView GetSwingNavigationView() {
			return this.@nav;
		}

		internal virtual void InitNavigationView(RenderData rd) {
			this.@nav.init(rd);
		}

		private void rebuildViewer(Component navigation, Component viewer) {
			// Orientation 1 is a horizontal split, so navigation sits left of the report. A fresh
			// pane is needed because both components are moved into it.
			this.@splitPane = new JSplitPane(1, navigation, viewer);
			this.@splitPane.setOneTouchExpandable(true);
			this.@splitPane.setDividerSize(6);
			// Pulls the divider to 10 pixels once queued events run. Callers that queue the
			// restorer afterwards get the final position, since invokeLater runs tasks in order.
			SwingUtilities.invokeLater(new DividerCollapser(this));
		}

		internal virtual void SetSplitPaneEnabled(bool b) {
			this.@useNavigationView = b;
			// Enabling only re-embeds the navigation pane if it has not been extracted. Otherwise,
			// and when disabling, the content pane goes directly into the content area.
			if (b && !this.@extracted) {
				this.remove(this.@rcv);
				this.rebuildViewer(this.@nav, this.@rcv);
				this.add(this.@splitPane, this.@reportContentConstraints);
			}
			else {
				this.remove(this.@splitPane);
				this.add(this.@rcv, this.@reportContentConstraints);
			}
			SwingUtilities.invokeLater(this.@calculateDividerLocationRunnable);
			this.revalidate();
			this.repaint();
		}

		/// <summary>
		/// Hides navigation when asked to, or when no group tree is allowed, and only if it is
		/// currently visible. It shows navigation only when asked, a group tree is allowed, and it
		/// is hidden. Both actions are deferred to the event thread.
		/// </summary>
		internal virtual void SetNavigationVisible(bool b) {
			this.@navVisible = b;
			if (this.getNavigationView() != null) {
				if ((!b || !this.hasGroupTree()) && this.getNavigationView().isVisible()) {
					SwingUtilities.invokeLater(new NavigationTabRemover(this));
				}
				else if (b && this.hasGroupTree() && !this.getNavigationView().isVisible()) {
					SwingUtilities.invokeLater(new NavigationShower(this));
				}
			}
		}

		internal virtual void SetReportSuppressed(bool b) {
			this.@reportSuppressed = b;
		}

		/// <summary>
		/// Metric values are divided by 1440 and passed with the inch unit (25400), so the metrics
		/// are in 1/1440 inch. A padding value of 2 selects landscape; anything else is portrait.
		/// The printable area uses a different order of metric values for each orientation.
		/// </summary>
		internal static void ApplyPageAttributes(LayoutMetrics metrics, PrintRequestAttributeSet attributeSet) {
			if (metrics == null)
				return;
			bool portrait = metrics.GetPadding() != 2;
			if (attributeSet.get(ClassLiteral<OrientationRequested>.Value) == null) {
				attributeSet.add(portrait ? OrientationRequested.PORTRAIT : OrientationRequested.LANDSCAPE);
			}
			if (attributeSet.get(ClassLiteral<MediaPrintableArea>.Value) == null) {
				if (portrait) {
					attributeSet.add(new MediaPrintableArea(metrics.GetRight() / 1440f,
						metrics.GetBottom() / 1440f, metrics.GetLeft() / 1440f, metrics.GetTop() / 1440f, 25400));
				}
				else {
					attributeSet.add(new MediaPrintableArea(metrics.GetBottom() / 1440f,
						metrics.GetMargin() / 1440f, metrics.GetTop() / 1440f, metrics.GetLeft() / 1440f, 25400));
				}
			}
			if (attributeSet.get(ClassLiteral<Media>.Value) == null) {
				// Example: right 1440, margin 9360, left 1440 gives 12240/1440 = 8.5 inches wide.
				// Bottom 1440, spacing 12960, top 1440 gives 11 inches high. Landscape swaps the
				// two before the media lookup.
				float pageWidth = (metrics.GetRight() + metrics.GetMargin() + metrics.GetLeft()) / 1440f;
				float pageHeight = (metrics.GetBottom() + metrics.GetSpacing() + metrics.GetTop()) / 1440f;
				if (!portrait) {
					float temp = pageWidth;
					pageWidth = pageHeight;
					pageHeight = temp;
				}
				// findMedia returns the nearest standard size. That match is kept only when both
				// sides are within 1% (isSameSize); otherwise a custom media size with the exact
				// dimensions is used.
				MediaSizeName media = MediaSize.findMedia(pageWidth, pageHeight, 25400);
				MediaSize lookup = MediaSize.getMediaSizeForName(media);
				if (media == null || lookup == null || !isSameSize(pageWidth, pageHeight, lookup))
					media = new CustomMediaSize(pageWidth, pageHeight, 25400);
				attributeSet.add(media);
			}
		}

		/// <summary>
		/// The job name is set only if absent, but FormPrint is added whenever IsOptionC is true,
		/// replacing any FormPrint already in the set.
		/// </summary>
		internal static void ApplyJobAttributes(ViewerSettings settings, PrintRequestAttributeSet attributeSet) {
			if (settings == null)
				return;
			if (attributeSet.get(ClassLiteral<JobName>.Value) == null) {
				attributeSet.add(new JobName(String.valueOf(settings.Caption), null));
			}
			if (settings.IsOptionC)
				attributeSet.add(new FormPrint());
		}

		public virtual NavigationView getNavigationView() {
			return this.@nav;
		}

		public virtual StatusBar getStatusBar() {
			return this.@statusBar;
		}

		/// <summary>
		/// True unless the view's own flag or the viewer's group tree setting is explicitly false.
		/// If both are null the result is true.
		/// </summary>
		public virtual bool hasGroupTree() {
			return (this.@groupTreeFlag == null || this.@groupTreeFlag.booleanValue())
				&& (this.GetSwingViewer().GetGroupTreeSetting() == null
				|| this.GetSwingViewer().GetGroupTreeSetting().booleanValue());
		}

		internal virtual void setExportEnabled(bool exportEnabled) {
			this.@exportEnabled = exportEnabled;
		}

		public virtual void showError(System.Exception th) {
			this.GetSwingViewer().showError(th, this);
		}

		internal virtual ReportScrollPane GetReportPanel() {
			return this.@rcv;
		}

		public virtual ReportViewer getReportViewer() {
			return this.GetSwingViewer();
		}

		internal virtual void RefreshComponents() {
			this.@statusBar.AttachListeners();
			this.@rcv.RefreshPageState();
		}

		/// <summary>
		/// Checks actual containment rather than a flag, so repeated calls with the same value
		/// change nothing.
		/// </summary>
		internal virtual void SetStatusBarAttached(bool b) {
			if (!b && this.isAncestorOf(this.@statusBar)) {
				this.extractStatusBar();
			}
			else if (b && !this.isAncestorOf(this.@statusBar)) {
				this.replaceStatusBar(this.@statusBar);
			}
		}

		public virtual Component getComponent() {
			return this;
		}

		/// <summary>
		/// Initialises the content pane, then queues the divider restore so it runs after pending
		/// layout work.
		/// </summary>
		internal virtual void init(RenderData rd) {
			this.@rcv.Initialize(rd);
			SwingUtilities.invokeLater(this.@calculateDividerLocationRunnable);
		}

		/// <summary>
		/// Records the flag before SetNavigationVisible, because that method reads it back through
		/// hasGroupTree.
		/// </summary>
		public virtual void setHasGroupTree(bool hasGroupTree) {
			this.@groupTreeFlag = hasGroupTree ? Boolean.TRUE : Boolean.FALSE;
			this.SetNavigationVisible(hasGroupTree);
		}

		/// <summary>
		/// Stops the auto-refresh timer along with detaching the status bar and content pane, so no
		/// timed reload fires after the view is released.
		/// </summary>
		internal virtual void unregister() {
			this.@statusBar.unregister();
			this.@rcv.unregister();
			this.autoRefreshTimer.stop();
			this.@statusBar.clearInfoMessage();
			this.@statusBar.clearStatusMessage();
		}

		/// <summary>
		/// Widens the divider to fit the widest navigation tab plus 10 pixels, capped at 40% of the
		/// viewer width. Example: divider at 150, tab widths 200 and 0 gives 210. A viewer 400 wide
		/// caps that at 160. Tabs with zero preferred width and a nonpositive viewer width are
		/// ignored.
		/// </summary>
		internal virtual void UpdateDividerLocation() {
			if (this.@nav == null || !this.@useNavigationView)
				return;
			// Starting from the current divider position means this calculation never narrows the
			// navigation pane below where it is now, except through the 40% cap.
			double maxWidth = this.@splitPane.getDividerLocation();
			int ndx = 0;
			while (ndx < this.@nav.getNavigationTabsCount()) {
				NavigationTab tab = this.@nav.getNavigationTab(ndx);
				double width = (double)tab.getComponent().getPreferredSize().getWidth();
				if (width > (0.0f))
					maxWidth = Math.max(maxWidth, width + 10.0);
				ndx++;
			}
			double dividerLimit = this.@reportViewer.getWidth() * 0.4;
			if (dividerLimit > (0.0f))
				maxWidth = Math.min(dividerLimit, maxWidth);
			this.@dividerLocation = (int)maxWidth;
			SwingUtilities.invokeLater(this.@calculateDividerLocationRunnable);
		}

		internal virtual void SetLoadingState(bool b) {
			this.@rcv.ApplyZoomStep(b);
		}

		public virtual int getLoadingStatus() {
			return this.@rcv.getLoadingStatus();
		}

		public virtual void setPageLimitExceeded(bool pageLimitExceeded) {
			this.@pageLimitExceeded = pageLimitExceeded;
		}

		internal static JSplitPane GetDividerPane(SwingReportView view) {
			return view.@splitPane;
		}

		internal static int GetDividerLocation(SwingReportView view) {
			return view.@dividerLocation;
		}

		internal virtual JSplitPane GetSplitPane() {
			return this.@splitPane;
		}

		/// <summary>
		/// Accepts sizes within 1% on each axis, compared in inches. Example: 8.6 against 8.5 gives
		/// a ratio of 1.0118, so a custom size is used instead.
		/// </summary>
		private static bool isSameSize(float width, float height, MediaSize mediaSize) {
			float ratioX = (width / mediaSize.getX(25400));
			if (ratioX < 0.99 || 1.01 < ratioX) {
				return false;
			}
			float ratioY = (height / mediaSize.getY(25400));
			if (ratioY < 0.99 || 1.01 < ratioY) {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Maps the numeric format code to an export_fmt string plus the target file name and hands
		/// it to the property-based overload. Unknown codes throw a ViewerException carrying the
		/// code.
		/// </summary>
		public virtual ExportProgress export(int format, string filename) {
			Properties exportProperties = new Properties();
			exportProperties.setProperty("file", filename);
			switch (format) {
				case 4: {
					exportProperties.setProperty("export_fmt", "csv");
					break;
				}
				case 5: {
					exportProperties.setProperty("export_fmt", "data");
					break;
				}
				case 2: {
					// The HTML format carries the file's base name: the part after the last '/'
					// or '\' and before the last '.'. When there is neither (or it is at index 0),
					// the part before the first '.' is used instead. A missing '.' gives -1 and
					// makes substring throw.
					int lastSlash = Math.max(String.instancehelper_lastIndexOf(filename, 47), String.instancehelper_lastIndexOf(filename, 92));
					string name;
					if (lastSlash > 0)
						name = String.instancehelper_substring(filename, lastSlash + 1,
							String.instancehelper_lastIndexOf(filename, 46));
					else
						name = String.instancehelper_substring(filename, 0, String.instancehelper_indexOf
							(filename, 46));
					// The base name is appended straight after "htm". The property overload
					// recognises it by the "htm" prefix alone.
					exportProperties.setProperty("export_fmt", "htm" + name);
					break;
				}
				case 1: {
					exportProperties.setProperty("export_fmt", "pdf");
					break;
				}
				case 6: {
					exportProperties.setProperty("export_fmt", "ps");
					break;
				}
				case 7: {
					exportProperties.setProperty("export_fmt", "ps2");
					break;
				}
				case 8: {
					exportProperties.setProperty("export_fmt", "ps3");
					break;
				}
				case 10: {
					exportProperties.setProperty("export_fmt", "svg");
					break;
				}
				case 9: {
					exportProperties.setProperty("export_fmt", "txt");
					break;
				}
				case 3: {
					exportProperties.setProperty("export_fmt", "xls");
					break;
				}
				case 11: {
					exportProperties.setProperty("export_fmt", "xml");
					break;
				}
				case 12: {
					exportProperties.setProperty("export_fmt", "rtf");
					break;
				}
				default: {
					string msg = Messages.getMsg("error.export.unsupported_export_format") + " " + format;
					throw new ViewerException(msg);
				}
			}
			return this.export(exportProperties);
		}

		/// <summary>
		/// The format is lower-cased and collapsed to a family before the enabled check. Examples:
		/// "data" is checked as "csv", "ps2" or "PS3" as "ps", and "htmreport" as "htm". The
		/// unchanged properties go to the export job.
		/// </summary>
		public virtual ExportProgress export(Properties exportProperties) {
			string exportFormat = String.instancehelper_toLowerCase((string)exportProperties.get("export_fmt"));
			if (String.instancehelper_equals(exportFormat, "data")) {
				exportFormat = "csv";
			}
			else if (String.instancehelper_startsWith(exportFormat, "ps")) {
				exportFormat = "ps";
			}
			else if (String.instancehelper_startsWith(exportFormat, "htm")) {
				exportFormat = "htm";
			}
			ViewerSettings rp = this.@rcv.GetDocument();
			// An empty enabled-format list means all formats are allowed. A format that is not
			// listed raises an error message, and no export is started.
			if (rp != null && rp.Items.size() > 0 && !this.@rcv.GetDocument().Items.contains(exportFormat)) {
				this.showError(new ViewerException(Messages.getMsg("export.ExportFormat_not_enabled")));
				return null;
			}
			// The export runs through ExportProgress, which is started here and returned so
			// callers can follow it. A rejected format returns null.
			ExportProgress exportProgress = new ExportProgress(this, this.@rcv.getReportData(), exportProperties);
			exportProgress.startProgress();
			return exportProgress;
		}

		/// <summary>
		/// Takes the navigation pane out of the split layout and marks it extracted so the caller
		/// can place it elsewhere.
		/// </summary>
		public virtual NavigationView extractNavigationView() {
			if (this.@useNavigationView == true)
				this.SetSplitPaneEnabled(false);
			this.@extracted = true;
			return this.getNavigationView();
		}

		/// <summary>
		/// Removes the status bar from this panel and returns it for the caller to host.
		/// </summary>
		public virtual StatusBar extractStatusBar() {
			this.remove(this.@statusBar);
			this.revalidate();
			this.repaint();
			return this.getStatusBar();
		}

		/// <summary>
		/// A toPage of 0 or less, or int.MaxValue, means through the last page. Example: (1, 0)
		/// with 12 pages gives range 1–12. If toPage still ends up below fromPage, no page range is
		/// set.
		/// </summary>
		public virtual HashPrintRequestAttributeSet getDefaultAttributeSet(int fromPage, int toPage) {
			HashPrintRequestAttributeSet attributeSet = new HashPrintRequestAttributeSet();
			ViewerSettings reportData = this.@rcv.WaitForPage();
			SwingPageView pageView = this.@rcv.GetCurrentPageView();
			LayoutMetrics metrics = pageView.GetPageInfo();
			if (toPage <= 0 || toPage == int.MaxValue)
				toPage = this.getTotalPages();
			if (toPage >= fromPage)
				attributeSet.add(new PageRanges(fromPage, toPage));
			ApplyJobAttributes(reportData, attributeSet);
			ApplyPageAttributes(metrics, attributeSet);
			return attributeSet;
		}

		public virtual int getTotalPages() {
			return this.@rcv.GetLastPage2();
		}

		/// <summary>
		/// Builds the default attributes for the range, then starts the job without showing a
		/// dialog.
		/// </summary>
		public virtual PrinterJobProgress print(int fromPage, int toPage, PrinterJob pjob) {
			return this.print(pjob, this.getDefaultAttributeSet(fromPage, toPage));
		}

		/// <summary>
		/// Starts a PrinterJobProgress over the current report data and returns it while printing
		/// proceeds.
		/// </summary>
		public virtual PrinterJobProgress print(PrinterJob printerJob, PrintRequestAttributeSet attributeSet) {
			PrinterJobProgress printProgress = new PrinterJobProgress(this, printerJob, attributeSet, this.@rcv.getReportData());
			printProgress.startProgress();
			return printProgress;
		}

		/// <summary>
		/// A null component just removes the status bar, leaving the area empty.
		/// </summary>
		public virtual void replaceStatusBar(Component component) {
			this.remove(this.@statusBar);
			if (component != null)
				this.add(component, this.@statusBarConstraints);
			this.revalidate();
			this.repaint();
		}

		/// <summary>
		/// Walks every ancestor, so if viewers are nested the outermost viewer's default format
		/// handling wins. With no viewer ancestor it stays 0. Returns false when the dialog yields
		/// no print job.
		/// </summary>
		public static bool showPrintDialog(Component parentComponent, PrinterJob printerJob,
			HashPrintRequestAttributeSet attributeSet) {
			Component _parent = parentComponent;
			int defaultFormatHandling = 0;
			while ((_parent is Container)) {
				if ((_parent is SwingReportViewer)) {
					defaultFormatHandling = ((SwingReportViewer)_parent).getPrinterDefaultFormatHandling();
				}
				_parent = ((Container)_parent).getParent();
			}
			PrintDialogHelper dialog = PrintDialogHelper.showDialog(parentComponent, printerJob, attributeSet,
				defaultFormatHandling);
			return dialog.getPrintJob() != null;
		}

		/// <summary>
		/// Restarts a running auto-refresh interval, so the next timed reload comes a full period
		/// after this manual one. A delay of 0 means auto refresh is off, and the timer is left
		/// alone.
		/// </summary>
		public virtual void reload() {
			if (this.@autoRefreshTimer.getDelay() != 0) {
				this.@autoRefreshTimer.restart();
			}
			this.@rcv.reload();
			this.@nav.reload();
		}

		public virtual void refresh() {
			if (this.@autoRefreshTimer.getDelay() != 0) {
				this.@autoRefreshTimer.restart();
			}
			this.@rcv.refresh();
			this.@nav.reload();
		}

		public virtual void cancel() {
			if (this.@autoRefreshTimer.getDelay() != 0) {
				this.@autoRefreshTimer.restart();
			}
			this.@rcv.cancel();
			this.@nav.reload();
		}

		public virtual void nextPage() {
			this.@rcv.nextPage();
		}

		public virtual void prevPage() {
			this.@rcv.prevPage();
		}

		public virtual void goToPage(int pageNumber) {
			this.@rcv.goToPage(pageNumber);
		}

		public virtual void goToLastPage() {
			this.@rcv.goToLastPage();
		}

		public virtual void setViewMode(int i) {
			this.@rcv.setViewMode(i);
		}

		/// <summary>
		/// With the dialog, the last chosen printer is preselected, and a failure to set it is only
		/// logged. Cancelling returns null. The printer is remembered only after the dialog is
		/// confirmed.
		/// </summary>
		public virtual Progress print(int fromPage, int toPage, bool showPrintDialog) {
			bool call_PrintDialog = showPrintDialog;
			HashPrintRequestAttributeSet attributeSet = this.getDefaultAttributeSet(fromPage, toPage);
			PrinterJob printerJob = PrinterJob.getPrinterJob();
			if (call_PrintDialog) {
				if (SwingReportView.@lastPrinter != null) {
					try {
						printerJob.setPrintService(SwingReportView.@lastPrinter);
					}
					catch (PrinterException e) {
						ViewerUtils.debug("PrintService: '" + String.valueOf(SwingReportView.@lastPrinter) + "'");
						ViewerUtils.printStackTrace(e);
					}
				}
				if (!SwingReportView.showPrintDialog(this, printerJob, attributeSet))
					return null;
				SwingReportView.@lastPrinter = printerJob.getPrintService();
			}
			return this.print(printerJob, attributeSet);
		}

		/// <summary>
		/// A settings list holding only "java" (any case) means no export format is enabled, so an
		/// error is shown instead of a dialog.
		/// </summary>
		public virtual ExportProgress export() {
			Window parent = ViewerHelpers.GetOwnerWindow(this);
			ViewerSettings reportData = this.@rcv.WaitForPage();
			if (reportData.Items.size() == 1 && String.instancehelper_equalsIgnoreCase((string)reportData.Items.get(0),
				"java")) {
				this.showError(new ViewerException(Messages.getMsg("export.No_ExportFormat_enabled")));
				return null;
			}
			ExportDialog dialog;
			if ((parent is Frame)) {
				dialog = new ExportDialog((Frame)parent, this.GetSwingViewer().getViewerContext(),
					reportData, this.GetSwingViewer().ReadExportDirectory(), this.@exportDefaultSettings,
					this.getTotalPages());
			}
			else {
				dialog = new ExportDialog((Dialog)parent, this.GetSwingViewer().getViewerContext(),
					reportData, this.GetSwingViewer().ReadExportDirectory(), this.@exportDefaultSettings,
					this.getTotalPages());
			}
			dialog.setVisible(true);
			// A dialog status of 200 returns null without exporting. Any other status exports with
			// the properties the dialog collected.
			if (dialog.getStatus() == 200) {
				return null;
			}
			else {
				return this.export(dialog.GetProperties());
			}
		}

		public virtual bool isExportEnabled() {
			return this.@exportEnabled;
		}

		public virtual void setMouseActionMode(int hand) {
			this.@rcv.SetMouseActionMode(hand);
		}

		public virtual void setZoomFactor(float factor) {
			this.@rcv.setZoomFactor(factor);
		}

		public virtual void setAutomaticZoomType(int type) {
			this.@rcv.setAutomaticZoomType(type);
		}

		public virtual float getZoomFactor() {
			return this.@rcv.getZoomFactor();
		}

		public virtual int getCurrentPage() {
			return this.@rcv.getCurrentPage();
		}

		/// <summary>
		/// A null component extracts the navigation view. Otherwise the given component becomes the
		/// left side of a rebuilt split pane. Passing the original navigation view also clears the
		/// extracted mark.
		/// </summary>
		public virtual void replaceNavigationView(Component component) {
			if (component == null) {
				this.extractNavigationView();
				return;
			}
			if (this.@useNavigationView == true)
				this.remove(this.@splitPane);
			else
				this.remove(this.@rcv);
			this.rebuildViewer(component, this.@rcv);
			this.@useNavigationView = true;
			if (component == this.@nav)
				this.@extracted = false;
			this.add(this.@splitPane, this.@reportContentConstraints);
			SwingUtilities.invokeLater(this.@calculateDividerLocationRunnable);
			this.revalidate();
			this.repaint();
		}

		public virtual int getViewMode() {
			return this.@rcv.getViewMode();
		}

		public virtual int getAutomaticZoomType() {
			return this.@rcv.getAutomaticZoomType();
		}

		public virtual int getMouseActionMode() {
			return this.@rcv.GetMouseActionMode();
		}

		public virtual RenderData getReportData() {
			return this.@rcv.getReportData();
		}

		public virtual string getReportTitle() {
			return this.getName();
		}

		/// <summary>
		/// A null title is stored as an empty string. The viewer is told first, then the component
		/// name, which getReportTitle returns.
		/// </summary>
		internal virtual void setReportTitle(string title) {
			if (title == null) {
				title = "";
			}
			this.@reportViewer.SetReportTitle(this, title);
			this.setName(title);
		}

		internal virtual SwingStatusBar getSwingStatusBar() {
			return this.@statusBar;
		}

		/// <summary>
		/// The same value is used for the first delay and the repeat interval. 0 stops the timer;
		/// any other value starts it if it is not already running. The new interval applies to a
		/// timer that is already running.
		/// </summary>
		public virtual void setAutoRefresh(int millis) {
			this.@autoRefreshTimer.setInitialDelay(millis);
			this.@autoRefreshTimer.setDelay(millis);
			if (millis == 0) {
				this.@autoRefreshTimer.stop();
			}
			else {
				if (!this.@autoRefreshTimer.isRunning()) {
					this.@autoRefreshTimer.start();
				}
			}
		}

		public virtual bool isDrilldownEnabled() {
			return this.@drilldownEnabled;
		}

		public virtual void setDrilldownEnabled(bool enabled) {
			this.@drilldownEnabled = enabled;
		}

		public virtual bool isPageLimitExceeded() {
			return this.@pageLimitExceeded;
		}

		public virtual bool isReportSuppressed() {
			return this.@reportSuppressed;
		}

		public virtual Progress ExportLegacy(Properties p) {
			return this.export(p);
		}

		public virtual Progress ExportLegacy(int i, string str) {
			return this.export(i, str);
		}

		public virtual Progress PrintLegacy(PrinterJob pj, PrintRequestAttributeSet pras) {
			return this.print(pj, pras);
		}

		public virtual Progress PrintLegacy(int i1, int i2, PrinterJob pj) {
			return this.print(i1, i2, pj);
		}

		/// <summary>
		/// Static accessors let the nested runnables and listener reach private state through the
		/// view they hold.
		/// </summary>
		internal static ReportScrollPane GetContentPanel(SwingReportView view) {
			return view.@rcv;
		}

		/// <summary>
		/// Interface calls for ReportView go through the Legacy wrappers to the public print and
		/// export overloads.
		/// </summary>
		Progress ReportView.print(int i1, int i2, PrinterJob pj) => PrintLegacy(i1, i2, pj);

		Progress ReportView.print(PrinterJob pj, PrintRequestAttributeSet pras) => PrintLegacy(pj, pras);

		Progress ReportView.export(int i, string str) => ExportLegacy(i, str);

		Progress ReportView.export(Properties p) => ExportLegacy(p);

		/// <summary>
		/// Applies the stored divider target after resetToPreferredSizes. Because it runs after any
		/// queued collapse, it settles the final divider position.
		/// </summary>
		internal class DividerRestorer : Object, Runnable {
			internal SwingReportView outer;

			internal DividerRestorer(SwingReportView view) {
				this.outer = view;
			}

			public virtual void run() {
				SwingReportView.GetDividerPane(this.outer).resetToPreferredSizes();
				SwingReportView.GetDividerPane(this.outer).setDividerLocation(SwingReportView.GetDividerLocation(this.outer));
			}
		}

		internal class NavigationTabRemover : Object, Runnable {
			internal SwingReportView outer;

			internal NavigationTabRemover(SwingReportView view) {
				this.outer = view;
			}

			public virtual void run() {
				// Removes only the tab titled IReportPage.Title and hides the navigation view once
				// no tabs remain, so other tabs keep it visible.
				int index = this.outer.getNavigationView().getNavigationTabIndex(IReportPage.Title);
				if (index > (-1)) {
					this.outer.getNavigationView().removeNavigationTab(index);
				}
				if (this.outer.getNavigationView().getNavigationTabsCount() == 0) {
					this.outer.getNavigationView().setVisible(false);
				}
			}
		}

		internal class DividerCollapser : Object, Runnable {
			internal SwingReportView outer;

			internal DividerCollapser(SwingReportView view) {
				this.outer = view;
			}

			/// <summary>
			/// Pulls the divider to 10 pixels right after a split pane is rebuilt.
			/// </summary>
			public virtual void run() {
				SwingReportView.GetDividerPane(this.outer).setDividerLocation(10);
			}
		}

		internal class NavigationShower : Object, Runnable {
			internal SwingReportView outer;

			internal NavigationShower(SwingReportView view) {
				this.outer = view;
			}

			public virtual void run() {
				this.outer.getNavigationView().setVisible(true);
			}
		}

		internal class AutoRefreshListener : Object, ActionListener {
			internal SwingReportView outer;

			internal AutoRefreshListener(SwingReportView view) {
				this.outer = view;
			}

			/// <summary>
			/// Each timer tick asks the content pane to refresh the report. This runs on the event
			/// thread, as Swing timers do.
			/// </summary>
			public virtual void actionPerformed(ActionEvent e) {
				SwingReportView.GetContentPanel(this.outer).RefreshReport();
			}
		}
	}
}
