/*
 * Supplies a Swing panel together with its title.
 */
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.viewer
{
	[SourceFile("SourceFile")]
	public interface IPanelProvider
	{
		string GetTitle();
		
		javax.swing.JPanel GetPanel();
	}
}
