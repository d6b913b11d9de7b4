/*
 * Declares the viewer's callbacks for errors, info, status text, printing and exporting a view
 * with progress, URLs, prompts and help. showUrl may throw MalformedURLException.
 */
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public interface ViewerContext
	{
		void showError(global::System.Exception t, object obj);
		
		void showInfo();
		
		void showStatusMessage(ReportView rv, global::System.String str, bool b);
		
		Progress print(ReportView rv);
		
		ExportProgress export(ReportView rv);
		
		[Throws(new string[] { "java.net.MalformedURLException" })]
		void showUrl(global::System.String str, global::java.util.Properties p);
		
		bool showPrompts(PromptData[] pdarr, RenderData rd);
		
		void showHelp(global::System.String str, global::java.awt.Component c);
	}
}
