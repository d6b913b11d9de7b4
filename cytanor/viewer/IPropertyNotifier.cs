/*
 * Lets java.beans property change listeners be added and removed.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public interface IPropertyNotifier
	{
		void addPropertyChangeListener(java.beans.PropertyChangeListener pcl);
		
		void removePropertyChangeListener(java.beans.PropertyChangeListener pcl);
	}
}
