/*
 * Declares the host of a page, which exchanges raw data as bytes, reports errors, exposes render
 * data and the page number, answers capability checks, takes prompts and supplies fonts.
 */
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public interface IPageHost
	{
		void LoadData(byte[] barr);
		
		byte[] GetData();
		
		void showError(global::System.Exception t);
		
		RenderData getReportData();
		
		int getPage();
		
		bool CanRenderElement(ViewerSettings p0);
		
		bool CanRenderItem(LayoutMetrics p0);
		
		bool HasMorePages();
		
		void SetPrompts(PromptData[] pdarr);
		
		global::java.awt.Font GetFont(int i1, int i2);
		
		void Refresh();
	}
}
