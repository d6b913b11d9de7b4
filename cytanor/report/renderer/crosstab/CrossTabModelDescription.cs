/*
 * Presents a single description section as a one-row, one-column crosstab layout whose only cell
 * sits at (0, 0). The constructor wraps the section and sizes the row and column to it. In
 * transposed layouts it also blends the value from GetDataLevel into the section's back color. The
 * other cell lookups return null, and ResetSizes and ComputeSizes do nothing, so the sizes fixed
 * at construction stay.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.report.renderer.crosstab;
using java.awt;
using System.Runtime.CompilerServices;
using cytanor.report.renderer.od;
using java.io;
using java.lang;

namespace cytanor.report.renderer.crosstab;

[SourceFile("SourceFile")]
public class CrossTabModelDescription : CrossTabLayout
{
	private CrossTabDescriptionLayout descriptionLayout;

	[LineNumberTable(new byte[] { 159, 123, 98, 103, 136 })]
	internal virtual CrossTabDescriptionLayout GetSectionAt(int i1, int i2)
	{
		if (i1 == 0 && i2 == 0)
		{
			return descriptionLayout;
		}
		return null;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 125, 66, 105, 106 })]
	internal virtual void setHeight(int height)
	{
		// Content is updated to the new height before the stored row height at index 0 is
		// replaced.
		UpdateRowContent(height, 0);
		GetRowHeights()[0] = height;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 128, 162, 105, 106 })]
	internal virtual void setWidth(int width)
	{
		UpdateColumnContent(width, 0);
		GetColumnWidths()[0] = width;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]
	{
		159, 136, 66, 139, 109, 141, 104, 136,
		100, 109, 106, 174, 104, 114, 104, 116
	})]
	public CrossTabModelDescription(CrossTabDescriptionSection ctds, CrossTabCellBorders borders, CrossTabLayout2 parentLayout)
		: base(borders, parentLayout)
	{
		descriptionLayout = new CrossTabDescriptionLayout(ctds);
		descriptionLayout.SetLayout(this);
		bool transposed = IsTransposed();
		int backColor = GetDataLevel();
		if (transposed)
		{
			int sectionColor = descriptionLayout.getBackColor();
			// Both values are passed as ARGB colors to OdFormatter.BlendArgbColors, and the result
			// replaces the section's back color.
			int blendedColor = OdFormatter.BlendArgbColors(backColor, sectionColor);
			descriptionLayout.setBackColor(blendedColor);
		}
		// Columns and rows are allocated before setWidth and setHeight because those methods write
		// index 0 of the width and height arrays.
		AllocateColumns(1);
		setWidth(descriptionLayout.getWidth());
		AllocateRows(1);
		setHeight(descriptionLayout.getHeight());
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 130, 98, 108, 127, 7, 127, 9 })]
	internal virtual void PrintDescription(PrintStream ps)
	{
		ps.println("CrosstabModelDescriptionSection");
		ps.println(new StringBuilder().append("\twidth: ").append(getWidth()).toString());
		ps.println(new StringBuilder().append("\theight: ").append(getHeight()).toString());
	}

	[LineNumberTable(88)]
	internal override CrossTabCell GetSpanCell(int i1, int i2)
	{
		return null;
	}

	[LineNumberTable(96)]
	internal override CrossTabCell FindCell(int i1, int i2)
	{
		return null;
	}

	[LineNumberTable(104)]
	internal override CrossTabCell FindSpanCell(int i1, int i2)
	{
		return null;
	}

	[LineNumberTable(112)]
	internal override void ResetSizes()
	{
	}

	[LineNumberTable(119)]
	internal override void ComputeSizes()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(12)]
	[Modifiers(Modifiers.Synthetic)]
	internal override CrossTabCell GetCell(int i1, int i2)
	{
		// Any coordinate other than (0, 0) yields null.
		return GetSectionAt(i1, i2);
	}
}
