/*
 * Lets the user pick a report archive (.jra or .jar) in a Swing file dialog and hands the chosen
 * file to a LoadReportProgress to load. ResolveSaveDirectory picks the folder the dialog opens in.
 * It tries the stored "paths/savePath" preference first, then the viewer's default export
 * directory, then the user's home, then the working directory. Once a file is picked and exists,
 * its parent folder is written back to that same preference, so the next dialog opens where the
 * last archive was found.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;
using IKVM.Runtime;

using javax.swing;
using javax.swing.filechooser;

using java.awt;
using java.awt.@event;
using java.io;
using java.lang;

namespace cytanor.viewer
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class LoadArchiveAction : ViewerAction
    {   
        /// <summary>
        /// The viewer given to the constructor; it is the dialog's parent, the source of the
        /// default export directory and the owner of the load.
        /// </summary>
        private ReportViewer reportViewer;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 131, 162, 115, 104, 106})]
        public LoadArchiveAction(ReportViewer rv, string str1, string str2, int i, ActionPool ap) : base(rv, str1, str2, i, 4, 18, ap)
        {
            reportViewer = rv;
            // UpdateEnabledState below is empty, so nothing in this class later changes the
            // enabled state set here.
            ApplyEnabled(true);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 119, 130, 114, 103, 109, 100, 168, 254, 71, 227, 58, 130, 191, 6, 3, 99, 227, 69})]
        internal static string ResolveSaveDirectory(ReportViewer rv)
        {
            // A null result means no folder has been stored yet, which starts the chain of
            // fallbacks.
            string stringPref = ViewerUtils.getStringPref("paths", "savePath", null);
            if (stringPref == null)
            {
                // The cast means a ReportViewer that is not a SwingReportViewer throws
                // InvalidCastException here.
                string exportDirectory = ((SwingReportViewer) rv).getDefaultExportDirectory();
                if (exportDirectory != null)
                    stringPref = exportDirectory;
                else {
                    try
                    {
                        // Any exception from reading the property, such as a security refusal,
                        // moves on to the canonical working directory.
                        stringPref = java.lang.System.getProperty("user.home");
                    }
                    catch (System.Exception)
                    {
                        try
                        {
                            stringPref = new File(".").getCanonicalPath();
                        }
                        catch (IOException)
                        {
                            // With no usable folder, null tells actionPerformed to leave the
                            // chooser at its own default.
                            return null;
                        }
                    }
                }
            }
            return stringPref;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]{159, 129, 98, 103, 113, 109, 100, 104, 105, 138, 104, 168, 127, 4, 110, 105, 105, 104, 
                                    119, 105, 110, 110, 140, 106, 130, 106, 114, 112, 105, 138})]
        public override void actionPerformed(ActionEvent e)
        {
            JFileChooser jfileChooser = new JFileChooser();
            jfileChooser.setDialogTitle(cytanor.viewer.i18n.Messages.getMsg("actions.jra_load"));
            // The stored path may name a file or a missing folder, so only a real directory is
            // used as is and anything else falls back to its parent; a null parent leaves the
            // chooser on its default directory.
            string directory = LoadArchiveAction.ResolveSaveDirectory(this.reportViewer);
            if (directory != null)
            {
                File dir = new File(directory);
                if (dir.isDirectory())
                    jfileChooser.setCurrentDirectory(dir);
                else {
                    File parentFile = dir.getParentFile();
                    jfileChooser.setCurrentDirectory(parentFile);
                }
            }
            ExtensionFileFilter fileFilter = new ExtensionFileFilter(new string[] { "jra", "jar" }, " java report archive (*.jra,*.jar)");
            // Dropping the accept-all filter leaves the archive filter as the only choice in the
            // type list.
            jfileChooser.removeChoosableFileFilter(jfileChooser.getAcceptAllFileFilter());
            jfileChooser.addChoosableFileFilter(fileFilter);
            jfileChooser.setFileFilter(fileFilter);
            // 0 is JFileChooser.FILES_ONLY, so folders cannot be chosen; the showOpenDialog result
            // 0 below is APPROVE_OPTION.
            jfileChooser.setFileSelectionMode(0);
            if (jfileChooser.showOpenDialog((Component) this.reportViewer) == 0)
            {
                File file1 = jfileChooser.getSelectedFile();
                if (jfileChooser.getFileFilter() is ExtensionFileFilter)
                {
                    ExtensionFileFilter extensionFilter = (ExtensionFileFilter) jfileChooser.getFileFilter();
                    // The filter's result replaces the raw selection, and it is this file that is
                    // checked and loaded.
                    file1 = extensionFilter.FindExistingFile(file1);
                }
                // A missing file ends the action silently, and the stored folder is not updated.
                if (!file1.exists())
                	return;
                string str = file1.getParent();
                // ResolveSaveDirectory reads this value back on the next open.
                ViewerUtils.setStringPref("paths", "savePath", str);
                // Indeterminate mode is set before startProgress.
                LoadReportProgress loadThread = new LoadReportProgress(this.reportViewer, file1);
                loadThread.setIndeterminate(true);
                loadThread.startProgress();
            }
        }

        [LineNumberTable(91)]
        internal override void UpdateEnabledState()
        {
        }

        /// <summary>
        /// Deserialization constructor required by [Serializable]; it only runs the base
        /// constructor.
        /// </summary>
        [HideFromJava]
        protected LoadArchiveAction(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
        {
        }
    }
}
