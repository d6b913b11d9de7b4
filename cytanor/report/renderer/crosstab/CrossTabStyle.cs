/*
 * Holds display options for a crosstab: titles, spacing, padding, a paging limit, grid line
 * formats and show/hide flags, with public setters and mostly internal getters. The only logic is
 * in SetGridLineFormats, which fills in unset grid line formats from their paired entries. Every
 * field keeps its language default (false, 0 or null) until its setter is called, since the
 * constructor sets nothing.
 */
using System;
using IKVM.Attributes;
using IKVM.Runtime;
using java.awt;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.renderer.crosstab;

[SourceFile("SourceFile")]
public class CrossTabStyle : java.lang.Object {
	private cytanor.report.renderer.doc.BoxStyle renderTarget;

	private string rowTitle;

	private string columnTitle;

	private bool summaryHorizontal;

	/// <summary>
	/// Holds the caller's array itself, and SetGridLineFormats also changes the format objects
	/// inside it.
	/// </summary>
	private CrossTabGridLineFormat[] gridLineFormats;

	private bool showGrid;

	private bool showBorders;

	private bool showRowBands;

	private bool showColumnBands;

	private bool wrapEnabled;

	private bool keepTogether;

	private int padding;

	private bool showSubtotals;

	private int maxRowsPerPage;

	private int rowSpacing;

	private int columnSpacing;

	private bool alignLabels;

	private bool showEmptyCells;

	private bool showRowHeaders;

	private bool showColumnHeaders;

	private bool showRowTotals;

	private bool showColumnTotals;

	[LineNumberTable(196)]
	internal virtual bool GetShowRowBands()
	{
		return showRowBands;
	}

	[LineNumberTable(341)]
	internal virtual bool GetShowColumnBands()
	{
		return showColumnBands;
	}

	[LineNumberTable(325)]
	internal virtual bool GetSummaryHorizontal()
	{
		return summaryHorizontal;
	}

	[LineNumberTable(349)]
	public virtual cytanor.report.renderer.doc.BoxStyle GetRenderTarget()
	{
		return renderTarget;
	}

	[LineNumberTable(429)]
	internal virtual bool GetShowRowHeaders()
	{
		return showRowHeaders;
	}

	[LineNumberTable(445)]
	internal virtual bool GetShowColumnHeaders()
	{
		return showColumnHeaders;
	}

	[LineNumberTable(461)]
	internal virtual bool GetShowRowTotals()
	{
		return showRowTotals;
	}

	[LineNumberTable(477)]
	internal virtual bool GetShowColumnTotals()
	{
		return showColumnTotals;
	}

	[LineNumberTable(84)]
	internal virtual int GetRowSpacing()
	{
		return rowSpacing;
	}

	[LineNumberTable(100)]
	internal virtual int GetColumnSpacing()
	{
		return columnSpacing;
	}

	[LineNumberTable(116)]
	internal virtual bool GetShowGrid()
	{
		return showGrid;
	}

	[LineNumberTable(132)]
	internal virtual bool GetShowBorders()
	{
		return showBorders;
	}

	[LineNumberTable(277)]
	internal virtual CrossTabGridLineFormat[] GetGridLineFormats()
	{
		return gridLineFormats;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(24)]
	public CrossTabStyle()
	{
	}

	[LineNumberTable(new byte[] { 159, 119, 66, 104 })]
	public virtual void SetRowSpacing(int i)
	{
		rowSpacing = i;
	}

	[LineNumberTable(new byte[] { 159, 115, 66, 104 })]
	public virtual void SetColumnSpacing(int i)
	{
		columnSpacing = i;
	}

	[LineNumberTable(new byte[] { 159, 111, 65, 67, 104 })]
	public virtual void setShowGrid(bool showGrid)
	{
		this.showGrid = showGrid;
	}

	[LineNumberTable(new byte[] { 159, 107, 65, 67, 104 })]
	public virtual void SetShowBorders(bool flag)
	{
		showBorders = flag;
	}

	[LineNumberTable(148)]
	internal virtual bool GetKeepTogether()
	{
		return keepTogether;
	}

	[LineNumberTable(new byte[] { 159, 103, 65, 67, 104 })]
	public virtual void SetKeepTogether(bool flag)
	{
		keepTogether = flag;
	}

	[LineNumberTable(164)]
	internal virtual int GetPadding()
	{
		return padding;
	}

	[LineNumberTable(new byte[] { 159, 99, 66, 104 })]
	public virtual void SetPadding(int i)
	{
		padding = i;
	}

	[LineNumberTable(new byte[] { 159, 95, 65, 67, 104 })]
	public virtual void setWrapEnabled(bool wrapEnabled)
	{
		this.wrapEnabled = wrapEnabled;
	}

	[LineNumberTable(new byte[] { 159, 91, 65, 67, 104 })]
	public virtual void SetShowRowBands(bool flag)
	{
		showRowBands = flag;
	}

	[LineNumberTable(new byte[]
	{
		159, 89, 66, 168, 107, 101, 140, 191,
		43, 99, 134, 99, 134, 99, 131, 100,
		131, 100, 131, 100, 195, 100, 131, 99,
		131, 100, 131, 100, 131, 100, 131, 99,
		131, 131, 101, 105, 104, 109, 237, 13,
		234, 119
	})]
	public virtual void SetGridLineFormats(CrossTabGridLineFormat[] ctglfarr)
	{
		// The array is stored before the pass, so the stored formats already show the changes made
		// below.
		gridLineFormats = ctglfarr;
		int i = 0;
		while (true)
		{
			// Because the pairs do not overlap, a filled-in value can only travel between the two
			// entries of one pair.
			if (i >= ctglfarr.Length)
			{
				break;
			}
			CrossTabGridLineFormat format = ctglfarr[i];
			// Only formats whose style is 0 are candidates for filling in; all others are left
			// untouched.
			if (format.style != 0)
			{
				i++;
				continue;
			}
			// Indexes come in symmetric pairs: 1 and 13, 2 and 9, 3 and 14, 5 and 10, 6 and 12, 11
			// and 15. Any other index gets -1 and is not filled. A paired index needs the array to
			// reach its partner, so an array of 16 entries covers every pair.
			int oppositeIndex = i switch
			{
				14 => 3, 
				13 => 1, 
				9 => 2, 
				3 => 14, 
				1 => 13, 
				2 => 9, 
				15 => 11, 
				12 => 6, 
				5 => 10, 
				11 => 15, 
				6 => 12, 
				10 => 5, 
				_ => -1, 
			};
			if (oppositeIndex != -1)
			{
				CrossTabGridLineFormat opposite = ctglfarr[oppositeIndex];
				// Copying happens only from a partner with a non-zero style, so when both are 0
				// both stay 0. Example: index 1 has style 0 and index 13 has style 2, width 1.
				// Index 1 gets style 2 and width 1 with color -1, and index 13 is skipped later
				// since its style is non-zero.
				if (opposite.style != 0)
				{
					format.color = -1;
					format.style = opposite.style;
					format.width = opposite.width;
				}
			}
			i++;
		}
	}

	[LineNumberTable(new byte[] { 159, 69, 98, 104 })]
	public virtual void SetRowTitle(string str)
	{
		rowTitle = str;
	}

	[LineNumberTable(new byte[] { 159, 65, 98, 104 })]
	public virtual void SetColumnTitle(string str)
	{
		columnTitle = str;
	}

	[LineNumberTable(new byte[] { 159, 63, 97, 67, 104 })]
	public virtual void setSummaryHorizontal(bool summaryHorizontal)
	{
		this.summaryHorizontal = summaryHorizontal;
	}

	[LineNumberTable(new byte[] { 159, 59, 97, 67, 104 })]
	public virtual void SetShowColumnBands(bool flag)
	{
		showColumnBands = flag;
	}

	/// <summary>
	/// Stores the BoxStyle reference as given, and GetRenderTarget returns that same object.
	/// </summary>
	[LineNumberTable(new byte[] { 159, 53, 98, 104 })]
	public virtual void SetRenderTarget(cytanor.report.renderer.doc.BoxStyle b)
	{
		renderTarget = b;
	}

	[LineNumberTable(365)]
	internal virtual bool GetAlignLabels()
	{
		return alignLabels;
	}

	[LineNumberTable(new byte[] { 159, 49, 97, 67, 104 })]
	public virtual void SetAlignLabels(bool flag)
	{
		alignLabels = flag;
	}

	[LineNumberTable(381)]
	internal virtual bool GetShowEmptyCells()
	{
		return showEmptyCells;
	}

	[LineNumberTable(new byte[] { 159, 45, 97, 67, 104 })]
	public virtual void SetShowEmptyCells(bool flag)
	{
		showEmptyCells = flag;
	}

	[LineNumberTable(397)]
	internal virtual bool GetShowSubtotals()
	{
		return showSubtotals;
	}

	[LineNumberTable(new byte[] { 159, 41, 97, 67, 104 })]
	public virtual void SetShowSubtotals(bool flag)
	{
		showSubtotals = flag;
	}

	[LineNumberTable(413)]
	internal virtual int GetMaxRowsPerPage()
	{
		return maxRowsPerPage;
	}

	[LineNumberTable(new byte[] { 159, 37, 98, 104 })]
	public virtual void SetMaxRowsPerPage(int i)
	{
		// Stored as given with no range check, so zero or a negative count is kept.
		maxRowsPerPage = i;
	}

	[LineNumberTable(new byte[] { 159, 33, 97, 67, 104 })]
	public virtual void SetShowRowHeaders(bool flag)
	{
		showRowHeaders = flag;
	}

	[LineNumberTable(new byte[] { 159, 29, 97, 67, 104 })]
	public virtual void SetShowColumnHeaders(bool flag)
	{
		showColumnHeaders = flag;
	}

	[LineNumberTable(new byte[] { 159, 25, 97, 67, 104 })]
	public virtual void SetShowRowTotals(bool flag)
	{
		showRowTotals = flag;
	}

	[LineNumberTable(new byte[] { 159, 21, 97, 67, 104 })]
	public virtual void SetShowColumnTotals(bool flag)
	{
		showColumnTotals = flag;
	}
}
