/*
 * Holds the state of one spreadsheet cell during rendering. Row, column, span and a range segment
 * are fixed at construction. Style, borders, background colour, alignments, text, an optional
 * parent node and a list of children can change. Sheet positions are read through the segment
 * rather than stored. The parent link and the children list are set separately, and neither call
 * updates the other side.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using ikvm.@internal;
using java.lang;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	[SourceFile("SourceFile")]
	internal class RenderNode : Object
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int row;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int column;

		private TableCell cellStyle;

		private RenderNode parentElement;

		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/od/ods/z;>;")]
		private List children;

		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private int span;

		/// <summary>
		/// Supplies the sheet positions returned by GetSheetStartRow, GetSheetStartColumn and
		/// GetSheetEndRow.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private RangeSegment segment;

		/// <summary>
		/// Each border method replaces this value as a whole with what a CellBorders helper
		/// returns.
		/// </summary>
		private CellBorders borders;

		private int backgroundColor;

		private TableCellStyle.TextRotation horizontalAlign;

		private TableCellStyle.TextAlignment verticalAlign;

		private string text;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 133, 130, 233, 47, 204, 108, 108, 108, 236,
			75, 104, 104, 104, 105
		})]
		internal RenderNode(RangeSegment segment, int row, int column, int span)
		{
			// Defaults: no borders, background 16777215 (0xFFFFFF), default alignments, and no
			// text, style or parent.
			children = new ArrayList();
			borders = CellBorders.None;
			backgroundColor = 16777215;
			horizontalAlign = TableCellStyle.TextRotation.Default;
			verticalAlign = TableCellStyle.TextAlignment.Default;
			this.segment = segment;
			this.row = row;
			this.column = column;
			this.span = span;
		}

		[LineNumberTable(175)]
		internal virtual int GetBackgroundColor()
		{
			return backgroundColor;
		}

		[LineNumberTable(50)]
		internal virtual int GetRow()
		{
			return row;
		}

		[LineNumberTable(58)]
		internal virtual int GetColumn()
		{
			return column;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(66)]
		internal virtual int GetSheetStartRow()
		{
			return segment.GetStartIndex();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(74)]
		internal virtual int GetSheetStartColumn()
		{
			return segment.GetEndIndex();
		}

		[LineNumberTable(103)]
		internal virtual RenderNode GetParentElement()
		{
			return parentElement;
		}

		[LineNumberTable(119)]
		internal virtual TableCell GetCellStyle()
		{
			return cellStyle;
		}

		[Signature("()Ljava/util/List<Lcom/solrivik/report/renderer/od/ods/z;>;")]
		[LineNumberTable(143)]
		internal virtual List GetChildren()
		{
			// Returns the internal list itself, so changes the caller makes to it show up in this
			// node.
			return children;
		}

		[LineNumberTable(151)]
		internal virtual int GetSpan()
		{
			return span;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(159)]
		internal virtual int GetSheetEndRow()
		{
			return segment.GetIndex();
		}

		[LineNumberTable(231)]
		internal virtual CellBorders GetBorders()
		{
			return borders;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 94, 98, 117 })]
		internal virtual void AddBorderEdge(CellBorders.BorderStyle style, int width, int color)
		{
			// The add, remove, toggle and replace edge methods each pass the current borders value
			// to the matching CellBorders static helper and store what it returns.
			borders = CellBorders.AddEdge(borders, style, width, color);
		}

		[LineNumberTable(new byte[] { 159, 83, 162, 104 })]
		internal virtual void SetBorders(CellBorders borders)
		{
			// Overwrites any edges built up by the edge methods.
			this.borders = borders;
		}

		[LineNumberTable(new byte[] { 159, 75, 162, 104 })]
		internal virtual void SetVerticalAlign(TableCellStyle.TextAlignment align)
		{
			verticalAlign = align;
		}

		[LineNumberTable(new byte[] { 159, 81, 162, 104 })]
		internal virtual void SetHorizontalAlign(TableCellStyle.TextRotation align)
		{
			horizontalAlign = align;
		}

		[LineNumberTable(new byte[] { 159, 111, 162, 104 })]
		internal virtual void SetCellStyle(TableCell cellStyle)
		{
			this.cellStyle = cellStyle;
		}

		[LineNumberTable(new byte[] { 159, 115, 162, 104 })]
		internal virtual void SetParentElement(RenderNode parent)
		{
			// The parent's children list is left unchanged; adding this node there takes a
			// separate AddChild call on the parent.
			parentElement = parent;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 92, 162, 117 })]
		internal virtual void RemoveBorderEdge(CellBorders.BorderStyle style, int width, int color)
		{
			borders = CellBorders.RemoveEdge(borders, style, width, color);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 89, 98, 117 })]
		internal virtual void ToggleBorderEdge(CellBorders.BorderStyle style, int width, int color)
		{
			borders = CellBorders.ToggleEdge(borders, style, width, color);
		}

		[LineNumberTable(new byte[] { 159, 73, 162, 104 })]
		internal virtual void SetText(string text)
		{
			this.text = text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 87, 162, 117 })]
		internal virtual void ReplaceBorderEdge(CellBorders.BorderStyle style, int width, int color)
		{
			borders = CellBorders.ReplaceEdge(borders, style, width, color);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 109, 162, 110 })]
		internal virtual void AddChild(HyperlinkGroup child)
		{
			// Appends with no duplicate check, so the same group can be added twice.
			children.add(child);
		}

		[LineNumberTable(new byte[] { 159, 97, 162, 104 })]
		internal virtual void SetBackgroundColor(int color)
		{
			backgroundColor = color;
		}

		[LineNumberTable(255)]
		internal virtual TableCellStyle.TextRotation GetHorizontalAlign()
		{
			return horizontalAlign;
		}

		[LineNumberTable(263)]
		internal virtual TableCellStyle.TextAlignment GetVerticalAlign()
		{
			return verticalAlign;
		}

		[LineNumberTable(287)]
		internal virtual string GetText()
		{
			return text;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 162, 103, 105, 137, 167, 105, 137, 141
		})]
		public override string toString()
		{
			string text2;
			// "O" marks a node with a parent and "F" one without.
			if (parentElement != null)
			{
				text2 = "O";
			}
			else
			{
				text2 = "F";
			}
			string text3;
			if (cellStyle == null)
			{
				text3 = "0";
			}
			else
			{
				text3 = global::java.lang.Object.instancehelper_toString(cellStyle);
			}
			// For a node with no style, two children and no parent, the result is "[OV:0|AO:2|F]".
			return new StringBuilder().append("[OV:").append(text3).append("|AO:")
				.append(children.size())
				.append("|")
				.append(text2)
				.append("]")
				.toString();
		}
	}
}
