/*
 * Declares a status bar with two separate texts, a status message set with a flag and an info
 * message, each clearable. It also has visibility and state-change listeners.
 */
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	[Implements(new string[] { "cytanor.viewer.ViewerComponent" })]
	[SourceFile("SourceFile")]
	public interface StatusBar : ViewerComponent
	{
		void setStatusMessage(global::System.String str, bool b);
		
		void clearInfoMessage();
		
		void clearStatusMessage();
		
		void setInfoMessage(global::System.String str);
		
		void addStateChangeListener(global::java.beans.PropertyChangeListener pcl);
		
		void removeStateChangeListener(global::java.beans.PropertyChangeListener pcl);
		
		global::System.String getStatusMessage();
		
		global::System.String getInfoMessage();
		
		void setVisible(bool b);
		
		bool isVisible();
	}
}
