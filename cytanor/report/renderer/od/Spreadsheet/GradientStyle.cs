/*
 * Gradient style element whose numbered naming sets both the element name inherited from
 * ElementBase and a separate display name kept in this class.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.od;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal abstract class GradientStyle : ElementBase
	{
		private string displayName;

		[LineNumberTable(new byte[] { 159, 132, 162, 104 })]
		internal virtual void setDisplayName(string displayName)
		{
			this.displayName = displayName;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 138, 66, 106 })]
		internal GradientStyle(OdsWriter writer)
			: base(writer)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 136, 98, 159, 2, 127, 15 })]
		internal override void SetNumberedName(int index)
		{
			// For index 3 the element name becomes "Gradient_3" and the display name "Gradient 3":
			// the underscore form is the name and the spaced form is the display name.
			setName(new StringBuilder().append("Gradient_").append(index).toString());
			string text = (displayName = new StringBuilder().append("Gradient ").append(index).toString());
			setDisplayName(text);
		}

		[LineNumberTable(35)]
		internal virtual string getDisplayName()
		{
			return displayName;
		}
	}
}
