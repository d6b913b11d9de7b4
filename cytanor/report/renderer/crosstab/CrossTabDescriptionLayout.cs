/*
 * Adapts a description section into a crosstab cell. Its width and height are the section's own
 * size plus the left or top line size taken from the base cell. It also carries column and row
 * level counts that start at 1 and can be changed only from inside the assembly.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.crosstab;

[SourceFile("SourceFile")]
public class CrossTabDescriptionLayout : CrossTabCell
{
	private CrossTabDescriptionSection descriptionSection;

	private int columnLevels;

	private int rowLevels;

	[LineNumberTable(52)]
	public virtual int GetColumnLevels()
	{
		return columnLevels;
	}

	[LineNumberTable(68)]
	public virtual int GetRowLevels()
	{
		return rowLevels;
	}

	[LineNumberTable(new byte[] { 159, 127, 66, 104 })]
	internal virtual void SetColumnLevels(int i)
	{
		columnLevels = i;
	}

	[LineNumberTable(new byte[] { 159, 123, 66, 104 })]
	internal virtual void SetRowLevels(int i)
	{
		rowLevels = i;
	}

	[LineNumberTable(44)]
	public virtual CrossTabDescriptionSection getDescriptionSection()
	{
		return descriptionSection;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(36)]
	internal virtual int getHeight()
	{
		return GetTopLineSize() + descriptionSection.getHeight();
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[] { 159, 138, 162, 233, 57, 104, 232, 71, 104 })]
	public CrossTabDescriptionLayout(CrossTabDescriptionSection ctds)
	{
		// Levels start at 1, so a layout that never calls the setters still reports one level in
		// each direction.
		columnLevels = 1;
		rowLevels = 1;
		descriptionSection = ctds;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(28)]
	internal virtual int getWidth()
	{
		return GetLeftLineSize() + descriptionSection.getWidth();
	}
}
