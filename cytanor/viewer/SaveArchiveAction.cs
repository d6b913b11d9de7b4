/*
 * Lets the user save the current report as an archive through a save dialog, and decides when that
 * action is enabled. actionPerformed seeds the chooser from the remembered save location and
 * offers .jra and/or .jar filters according to the document's Items list. It then confirms
 * overwrites, stores the chosen folder under paths/savePath and starts an indeterminate
 * SaveReportProgress for the current view. UpdateEnabledState turns the action on only for a
 * non-archive report whose document allows an archive format.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.viewer.archive;
using cytanor.viewer.i18n;
using java.awt;
using java.awt.@event;
using java.io;
using javax.swing;

namespace cytanor.viewer {
	[Serializable]
	public class SaveArchiveAction : ViewerAction
	{

		private ReportViewer viewer;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SaveArchiveAction(ReportViewer viewer, string label, string command, int index, ActionPool actionPool)
			: 
			base(viewer, label, command, index, 4, 18, actionPool)
		{
			this.viewer = viewer;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void actionPerformed(ActionEvent e)
		{
			var chooser = new JFileChooser();
			chooser.setDialogTitle(Messages.getMsg("actions.jra_save"));
			
			// If the remembered path is a file, the dialog opens in its folder and suggests its
			// name without the extension. For example, /reports/q1.jra gives the folder /reports
			// and the name q1.
			var savePath = LoadArchiveAction.ResolveSaveDirectory(viewer);
			if (savePath != null) {
				var saveFile = new File(savePath);
				if (saveFile.isDirectory()) {
					chooser.setCurrentDirectory(saveFile);
				} else {
					var directory = saveFile.getParentFile();
					chooser.setCurrentDirectory(directory);
					var fileName = saveFile.getName();
					var extensionIndex = fileName.LastIndexOf('.');
					if (extensionIndex != -1) {
						fileName = fileName.Substring(0, extensionIndex);
					}
					chooser.setSelectedFile(new File(directory, fileName));
				}
			}
			var jraFilter = new ExtensionFileFilter("jra", "java report archive (*.jra)");
			var jarFilter = new ExtensionFileFilter("jar", "java report archive with viewer (*.jar)");
			
			chooser.removeChoosableFileFilter(chooser.getAcceptAllFileFilter());
			var settings = ((SwingReportView)CurrentView).GetReportPanel().GetDocument();
			
			ExtensionFileFilter defaultFilter = jarFilter;
			// An empty Items list allows both formats. .jra is the default filter whenever it is
			// allowed, otherwise .jar is.
			if (settings.Items.size() == 0 || settings.Items.contains("jra")) {
				chooser.addChoosableFileFilter(jraFilter);
				defaultFilter = jraFilter;
			}
			if (settings.Items.size() == 0 || settings.Items.contains("jar")) {
				chooser.addChoosableFileFilter(jarFilter);
			}
			chooser.setFileFilter(defaultFilter);
			
			// FILES_ONLY is 0, and showSaveDialog returning 0 means APPROVE_OPTION.
			chooser.setFileSelectionMode(0);
			if (chooser.showSaveDialog((Component)viewer) == 0) {
				var selectedFile = chooser.getSelectedFile();
				if (chooser.getFileFilter() is ExtensionFileFilter) {
					var selectedFilter = (ExtensionFileFilter)chooser.getFileFilter();
					selectedFile = selectedFilter.AppendExtension(selectedFile);
				}
				if (selectedFile.exists()) {
					int answer = JOptionPane.showConfirmDialog((SwingReportViewer)viewer, Messages.getMsg("export.File_exists_overwrite", selectedFile.getName()),
						Messages.getMsg("export.File_exists_Title"), 0);
					// Any answer other than YES (0) in the yes/no dialog aborts the save.
					if (answer != 0) {
						return;
					}
				}
				var parentPath = selectedFile.getParent();
				ViewerUtils.setStringPref("paths", "savePath", parentPath);
				var saveProgress = new SaveReportProgress(viewer.getCurrentReportView(), selectedFile);
				saveProgress.setIndeterminate(true);
				saveProgress.startProgress();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void UpdateEnabledState()
		{
			if (CurrentView == null) {
				setEnabled(false);
			} else {
				var settings = ((SwingReportView)CurrentView).GetReportPanel().GetDocument();
				if (settings == null) {
					setEnabled(false);
				} else if (CurrentView != null && !(CurrentView.getReportData() is ArchiveRenderData)) {
					if (settings.IsOptionF && !settings.IsOptionI
						 && (settings.Items.size() == 0 || settings.Items.contains("jra") || settings.Items.contains("jar"))) {
						setEnabled(true);
					} else {
						setEnabled(false);
					}
				} else {
					setEnabled(false);
				}
			}
		}

		protected SaveArchiveAction(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
