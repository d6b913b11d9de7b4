/*
 * Exposes the AWT component behind a viewer part.
 */
using IKVM.Attributes;
using IKVM.Runtime;


#pragma warning disable 1591

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public interface ViewerComponent
	{
		global::java.awt.Component getComponent();
	}
}
