using System;
using cytanor.lib.list;
using cytanor.report.renderer;
using cytanor.report.renderer.doc;

namespace cytanor.report
{
	// The XLS writer's grid model: row lines (CellBounds), the blocks placed between them (cells,
	// fills and borders, lines), the border style of a block, the per-cell grid entries and the
	// multi-column position arrays. Written from what the other pieces of this class call.
	internal partial class CrossTabRenderer
	{
		// State read through the accessors of CrossTabRenderer.8 that no other field holds.
		private int[] Mj;

		private int Mq;

		private int Mr;

		private int[] Rw;

		private java.util.ArrayList Rx;

		private int Rp;

		private int Rq;

		private int Rr;

		private bool QX;

		private int Tc;

		// Default back colour of a rendered cross-tab range; -1 means none.
		private int RN = -1;

		// The next worksheet row that FlushPendingCrossTabs writes.
		private int nextSheetRow;

		// The group name the current sheet was started for, and the report row it starts at.
		private string sheetLabel;

		private int sheetFirstRow;

		// Whether the unlicensed watermark row was written.
		private bool watermarkWritten;

		// ---------------------------------------------------------------- grid lines

		/// <summary>
		/// A horizontal grid line at a vertical position. Kind flags: 1 = a block starts here,
		/// 2 = a block ends here. The index is the worksheet row the line starts.
		/// </summary>
		internal class CellBounds : java.lang.Object
		{
			private int position;

			private int kind;

			private int index;

			private int used;

			private int openCount;

			private object attached;

			private CellBounds anchor;

			private bool forcedStart;

			internal CellBounds(int position)
			{
				this.position = position;
			}

			internal virtual int getY()
			{
				return this.position;
			}

			internal static int GetPosition(CellBounds cb)
			{
				return cb.position;
			}

			internal static void SetPosition(CellBounds cb, int position)
			{
				cb.position = position;
			}

			internal static int GetKind(CellBounds cb)
			{
				return cb.kind;
			}

			internal static void SetKind(CellBounds cb, int kind)
			{
				cb.kind = kind;
			}

			internal static void e(CellBounds cb, int kind)
			{
				cb.kind = kind;
			}

			internal static int GetIndex(CellBounds cb)
			{
				return cb.index;
			}

			internal static void SetIndex(CellBounds cb, int index)
			{
				cb.index = index;
			}

			internal static void SetUsed(CellBounds cb, int used)
			{
				cb.used = used;
			}

			internal static void SetOpenCount(CellBounds cb, int count)
			{
				cb.openCount = count;
			}

			internal static void MarkStart(CellBounds cb)
			{
				cb.used |= 1;
			}

			internal static void MarkEnd(CellBounds cb)
			{
				cb.used |= 2;
			}

			/// <summary>A line used by any block starts one new row.</summary>
			internal static int GetUsedCount(CellBounds cb)
			{
				return cb.used != 0 ? 1 : 0;
			}

			/// <summary>Blocks starting here minus blocks ending here.</summary>
			internal static int GetOpenCount(CellBounds cb)
			{
				return cb.openCount;
			}

			internal static void AddOpen(CellBounds cb, int delta)
			{
				cb.openCount += delta;
			}

			internal static object GetAttached(CellBounds cb)
			{
				return cb.attached;
			}

			internal virtual CellBounds GetAnchor()
			{
				return this.anchor;
			}

			internal virtual void SetAnchor(CellBounds anchor)
			{
				this.anchor = anchor;
			}

			/// <summary>Attaches this pending line to the following line.</summary>
			internal virtual void AttachTo(CellBounds next)
			{
				next.attached = this;
			}

			/// <summary>Marks the line as the start of a cross-tab grid.</summary>
			internal virtual void MarkGridStart()
			{
				this.forcedStart = true;
				this.kind |= 1;
			}

			/// <summary>Marks the line as the end of a cross-tab grid.</summary>
			internal virtual void MarkGridEnd()
			{
				this.kind |= 2;
			}

			internal static bool IsForcedStart(CellBounds cb)
			{
				return cb.forcedStart;
			}
		}

		/// <summary>One row segment of a band: two neighbouring lines and the splits it takes.</summary>
		internal class MergeCell : java.lang.Object
		{
			private int start;

			private int end;

			private int index;

			private int splitCount;

			internal MergeCell(int start, int end, int index)
			{
				this.start = start;
				this.end = end;
				this.index = index;
			}

			internal static int GetStart(MergeCell mc)
			{
				return mc.start;
			}

			internal static int GetEnd(MergeCell mc)
			{
				return mc.end;
			}

			internal static int GetIndex(MergeCell mc)
			{
				return mc.index;
			}

			internal static int GetSplitCount(MergeCell mc)
			{
				return mc.splitCount;
			}

			internal static void SetSplitCount(MergeCell mc, int count)
			{
				mc.splitCount = count;
			}

			internal static void IncrementSplitCount(MergeCell mc)
			{
				mc.splitCount++;
			}
		}

		// ---------------------------------------------------------------- blocks

		/// <summary>The cell format of a block: alignment, rotation, font, number format.</summary>
		internal class BlockOwner : java.lang.Object
		{
			internal int alignment;

			internal int rotation;

			internal int fontIndex;

			internal int formatIndex;

			internal bool wrap;

			// Cross-tab cells that span rows (headers) are centred vertically.
			internal bool verticalCenter;

			internal BlockOwner(CrossTabRenderer ct, int alignment, int rotation, int fontIndex, int formatIndex)
			{
				this.alignment = alignment;
				this.rotation = rotation;
				this.fontIndex = fontIndex;
				this.formatIndex = formatIndex;
			}

			internal BlockOwner(CrossTabRenderer ct, FieldElement fe, int valueType, int alignment, int formatIndex)
			{
				this.alignment = alignment;
				this.rotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)fe);
				this.fontIndex = MeasureFont(ct, (AbstractFontElement)(object)fe);
				this.formatIndex = formatIndex;
			}

			internal static void SetWrap(BlockOwner owner, bool wrap)
			{
				owner.wrap = wrap;
			}

			internal static void SetVerticalCenter(BlockOwner owner, bool center)
			{
				owner.verticalCenter = center;
			}
		}

		/// <summary>
		/// A block between two grid lines over a column range. Kind 1: a cell with a value, 2: a
		/// fill or border region, 3: a line.
		/// </summary>
		internal class BlockElement : java.lang.Object
		{
			internal CrossTabRenderer Renderer;

			internal BlockOwner owner;

			internal int color;

			internal int Left;

			internal int Right;

			internal CellBounds TopBound;

			internal CellBounds BottomBound;

			internal int TopRow;

			internal int BottomRow;

			internal int Height;

			internal string url;

			internal bool expanded;

			internal bool Ud;

			internal BlockStyle style;

			private int kind;

			private int placedRow = -1;

			private int placedColumn = -1;

			private int placedEndColumn = -1;

			private int placedEndRow = -1;

			private SpanInfo spanInfo;

			internal BlockElement(CrossTabRenderer ct, BlockOwner owner, int color, int left, int right, CellBounds top, CellBounds bottom, int kind, string url, bool expanded)
			{
				this.Renderer = ct;
				this.owner = owner;
				this.color = color;
				this.Left = left;
				this.Right = right;
				this.TopBound = top;
				this.BottomBound = bottom;
				this.kind = kind;
				this.url = url;
				this.expanded = expanded;
				if (top != null && bottom != null)
				{
					this.Height = CellBounds.GetPosition(bottom) - CellBounds.GetPosition(top);
				}
			}

			internal virtual string GetUrl()
			{
				return this.url;
			}

			internal virtual bool IsExpanded()
			{
				return this.expanded;
			}

			internal virtual void SetStyle(BlockStyle style)
			{
				this.style = style;
			}

			internal static int GetKind(BlockElement be)
			{
				return be.kind;
			}

			internal static int GetPlacedRow(BlockElement be)
			{
				return be.placedRow;
			}

			internal static int GetPlacedColumn(BlockElement be)
			{
				return be.placedColumn;
			}

			internal static int GetPlacedEndColumn(BlockElement be)
			{
				return be.placedEndColumn;
			}

			internal static int GetPlacedEndRow(BlockElement be)
			{
				return be.placedEndRow;
			}

			internal static SpanInfo GetSpanInfo(BlockElement be)
			{
				return be.spanInfo;
			}

			internal static BlockOwner GetOwner(BlockElement be)
			{
				return be.owner;
			}

			internal static void SetSpanInfo(BlockElement be, SpanInfo si)
			{
				be.spanInfo = si;
			}

			internal static void SetPlacement(BlockElement be, int column, int endColumn, int row, int endRow)
			{
				be.placedColumn = column;
				be.placedEndColumn = endColumn;
				be.placedRow = row;
				be.placedEndRow = endRow;
			}

			internal static void ClearPlacement(BlockElement be)
			{
				be.placedColumn = -1;
				be.placedEndColumn = -1;
				be.placedRow = -1;
				be.placedEndRow = -1;
			}

			/// <summary>
			/// Registers the block on the grid. A cell takes its anchor entry and returns true when
			/// it covers at least one grid cell; a fill region stamps its fill style into the
			/// entries it covers and is not placed itself.
			/// </summary>
			internal static bool RegisterOnGrid(BlockElement be, CellGridEntry[][] cells, BorderCache[][] mergeGrid, BorderCache[][] styleGrid)
			{
				CrossTabRenderer ct = be.Renderer;
				if (be.TopRow >= be.BottomRow || be.Left >= be.Right || be.TopRow < 0)
				{
					return false;
				}
				int firstColumn = ct.cE(be.Left);
				int lastColumn = ct.cE(be.Right);
				if (firstColumn < 0 || be.TopRow >= cells.Length || lastColumn > cells[be.TopRow].Length)
				{
					return false;
				}
				if (be.kind == 2)
				{
					if (be.color != -1)
					{
						for (int row = be.TopRow; row < be.BottomRow && row < cells.Length; row++)
						{
							for (int column = firstColumn; column < lastColumn; column++)
							{
								CellGridEntry.SetStyle(ct.EntryAt(row, column), be.color);
							}
						}
					}
					return false;
				}
				SetPlacement(be, be.Left, be.Right, be.TopRow, be.BottomRow);
				CellGridEntry anchor = ct.EntryAt(be.TopRow, firstColumn);
				if (CellGridEntry.GetElement(anchor) == null)
				{
					CellGridEntry.SetElement(anchor, be, true);
				}
				return true;
			}
		}

		/// <summary>A cell with a value (kind 1); an image when its value type is -1731.</summary>
		internal partial class CellBox
		{
			internal int UT;

			internal int UV;

			internal int UW;

			internal int UX;

			internal int AdjustedHeight;

			internal bool CK;

			private int baseHeight;

			private int mergedHeight;

			private bool spansRows;

			private bool fitWidth;

			private int imageCount;

			internal CellBox(CrossTabRenderer ct, BlockOwner owner, object value, int valueType, int stringIndex, int backColor, int left, int right, int y, int height, string url, bool expanded, bool frozen) : this(ct, owner, value, valueType, stringIndex, backColor, left, right, ct.GetOrCreateGridLine(y, 1), ct.GetOrCreateGridLine(y + height, 2), url, expanded)
			{
				this.CK = frozen;
				this.Height = height;
			}

			internal CellBox(CrossTabRenderer ct, BlockOwner owner, object value, int valueType, int stringIndex, int backColor, int left, int right, CellBounds top, CellBounds bottom, string url, bool expanded) : base(ct, owner, backColor, left, right, top, bottom, 1, url, expanded)
			{
				this.Owner = ct;
				this.value = value;
				this.valueType = valueType;
				this.UT = stringIndex;
				this.AdjustedHeight = this.Height;
			}

			internal virtual void SetFitWidth(bool b)
			{
				this.fitWidth = b;
			}

			internal static bool IsFitWidth(CellBox cb)
			{
				return cb.fitWidth;
			}

			internal static void SetBaseHeight(CellBox cb, int height)
			{
				cb.baseHeight = height;
			}

			internal static int GetBaseHeight(CellBox cb)
			{
				return cb.baseHeight;
			}

			internal static void SetMergedHeight(CellBox cb, int height)
			{
				cb.mergedHeight = height;
			}

			internal static int GetMergedHeight(CellBox cb)
			{
				return cb.mergedHeight;
			}

			internal static void SetSpansRows(CellBox cb, bool b)
			{
				cb.spansRows = b;
			}

			internal static bool SpansRows(CellBox cb)
			{
				return cb.spansRows;
			}

			internal static void SetImageCount(CellBox cb, int count)
			{
				cb.imageCount = count;
			}

			internal static int GetImageCount(CellBox cb)
			{
				return cb.imageCount;
			}
		}

		/// <summary>A fill colour and/or border region (kind 2).</summary>
		internal class CellRegionWriter : BlockElement
		{
			internal CellRegionWriter(CrossTabRenderer ct, BlockOwner owner, int color, int left, int right, CellBounds top, CellBounds bottom, string url, bool expanded) : base(ct, owner, color, left, right, top, bottom, 2, url, expanded)
			{
			}

			/// <summary>A region whose lines are set later: only its top position is known.</summary>
			internal CellRegionWriter(CrossTabRenderer ct, BlockOwner owner, int color, int left, int right, int y, int height) : base(ct, owner, color, left, right, null, null, 2, null, false)
			{
				this.Height = height;
			}
		}

		/// <summary>Four border line styles, colours and widths (left, right, top, bottom).</summary>
		internal class BlockStyle : java.lang.Object
		{
			private int leftStyle;

			private int rightStyle;

			private int topStyle;

			private int bottomStyle;

			private int leftColor = -1;

			private int rightColor = -1;

			private int topColor = -1;

			private int bottomColor = -1;

			private int leftWidth;

			private int rightWidth;

			private int topWidth;

			private int bottomWidth;

			private CrossTabRenderer renderer;

			internal BlockStyle(CrossTabRenderer ct)
			{
				this.renderer = ct;
			}

			/// <summary>The borders of a cross-tab cell; a side without a line gets no colour.</summary>
			internal BlockStyle(CrossTabRenderer ct, Adornment adornment) : this(ct)
			{
				if (adornment != null)
				{
					int left = CalculateSpan(ct, adornment.getLeftStyle(), adornment.getLeftLineWidth());
					int top = CalculateSpan(ct, adornment.getTopStyle(), adornment.getTopLineWidth());
					int right = CalculateSpan(ct, adornment.getRightStyle(), adornment.getRightLineWidth());
					int bottom = CalculateSpan(ct, adornment.getBottomStyle(), adornment.getBottomLineWidth());
					ApplyBorder(this, left, top, right, bottom, (left != 0) ? adornment.getLeftBorderColor() : -1, (top != 0) ? adornment.getTopBorderColor() : -1, (right != 0) ? adornment.getRightBorderColor() : -1, (bottom != 0) ? adornment.getBottomBorderColor() : -1, adornment.getLeftLineWidth(), adornment.getTopLineWidth(), adornment.getRightLineWidth(), adornment.getBottomLineWidth());
				}
			}

			internal BlockStyle(CrossTabRenderer ct, int left, int top, int right, int bottom, int color, int width) : this(ct)
			{
				ApplyBorder(this, left, top, right, bottom, color, width);
			}

			internal virtual BlockStyle Copy()
			{
				BlockStyle copy = new BlockStyle(this.renderer);
				ApplyBorder(copy, this.leftStyle, this.topStyle, this.rightStyle, this.bottomStyle, this.leftColor, this.topColor, this.rightColor, this.bottomColor, this.leftWidth, this.topWidth, this.rightWidth, this.bottomWidth);
				return copy;
			}

			/// <summary>
			/// Report line styles with one colour and width for all sides, turned into sheet border
			/// styles; a side with style 0 gets no colour.
			/// </summary>
			internal static void ApplyBorder(BlockStyle bs, int left, int top, int right, int bottom, int color, int width)
			{
				CrossTabRenderer ct = bs.renderer;
				ApplyBorder(bs, CalculateSpan(ct, left, width), CalculateSpan(ct, top, width), CalculateSpan(ct, right, width), CalculateSpan(ct, bottom, width), (left != 0) ? color : -1, (top != 0) ? color : -1, (right != 0) ? color : -1, (bottom != 0) ? color : -1, width, width, width, width);
			}

			internal static void ApplyBorder(BlockStyle bs, int left, int top, int right, int bottom, int leftColor, int topColor, int rightColor, int bottomColor, int leftWidth, int topWidth, int rightWidth, int bottomWidth)
			{
				bs.leftStyle = left;
				bs.topStyle = top;
				bs.rightStyle = right;
				bs.bottomStyle = bottom;
				bs.leftColor = leftColor;
				bs.topColor = topColor;
				bs.rightColor = rightColor;
				bs.bottomColor = bottomColor;
				bs.leftWidth = leftWidth;
				bs.topWidth = topWidth;
				bs.rightWidth = rightWidth;
				bs.bottomWidth = bottomWidth;
			}

			internal static void SetTopLine(BlockStyle bs, int style)
			{
				bs.topStyle = style;
			}

			internal static void SetBottomLine(BlockStyle bs, int style)
			{
				bs.bottomStyle = style;
			}

			internal static int GetLeftStyle(BlockStyle bs)
			{
				return bs.leftStyle;
			}

			internal static int GetRightStyle(BlockStyle bs)
			{
				return bs.rightStyle;
			}

			internal static int GetTopStyle(BlockStyle bs)
			{
				return bs.topStyle;
			}

			internal static int GetBottomStyle(BlockStyle bs)
			{
				return bs.bottomStyle;
			}

			internal static int GetLeftColor(BlockStyle bs)
			{
				return bs.leftColor;
			}

			internal static int GetRightColor(BlockStyle bs)
			{
				return bs.rightColor;
			}

			internal static int GetTopColor(BlockStyle bs)
			{
				return bs.topColor;
			}

			internal static int GetBottomColor(BlockStyle bs)
			{
				return bs.bottomColor;
			}

			internal static int LeftWidth(BlockStyle bs)
			{
				return bs.leftWidth;
			}

			internal static int RightWidth(BlockStyle bs)
			{
				return bs.rightWidth;
			}

			internal static int TopWidth(BlockStyle bs)
			{
				return bs.topWidth;
			}

			internal static int BottomWidth(BlockStyle bs)
			{
				return bs.bottomWidth;
			}
		}

		/// <summary>One cell of the layout grid: the block written there, images anchored there
		/// and the fill colour of the cell (-1 for none).</summary>
		internal class CellGridEntry : java.lang.Object
		{
			private BlockElement element;

			private java.util.ArrayList images;

			private bool owned;

			private int style = -1;

			private bool hasContent;

			internal static void Clear(CellGridEntry entry)
			{
				entry.element = null;
				entry.images = null;
				entry.owned = false;
				entry.style = -1;
				entry.hasContent = false;
			}

			internal static BlockElement GetElement(CellGridEntry entry)
			{
				return entry.element;
			}

			internal static java.util.ArrayList GetImages(CellGridEntry entry)
			{
				return entry.images;
			}

			internal static bool IsOwned(CellGridEntry entry)
			{
				return entry.owned;
			}

			internal static int GetStyle(CellGridEntry entry)
			{
				return entry.style;
			}

			internal static bool HasContent(CellGridEntry entry)
			{
				return entry.hasContent;
			}

			internal static void SetElement(CellGridEntry entry, BlockElement element, bool hasContent)
			{
				entry.element = element;
				entry.owned = true;
				entry.hasContent = hasContent;
			}

			internal static void SetStyle(CellGridEntry entry, int style)
			{
				entry.style = style;
			}

			internal static void AddImage(CellGridEntry entry, CellBox image)
			{
				if (entry.images == null)
				{
					entry.images = new java.util.ArrayList();
				}
				entry.images.add(image);
			}
		}

		/// <summary>
		/// Horizontal positions of an element inside nested multi-column layouts. Depth 0 holds
		/// one position; every multi-column (a) or cross-tab (b) level adds one array dimension.
		/// </summary>
		internal class CellArray : java.lang.Object
		{
			private int columnDepth;

			private int crossTabDepth;

			private int single;

			private int[] one;

			private int[][] two;

			private int[][][] three;

			private int columnIndex = -1;

			private bool resolved;

			internal CellArray(int position)
			{
				this.single = position;
			}

			internal static int GetColumnDepth(CellArray ca)
			{
				return ca.columnDepth;
			}

			internal static int GetCrossTabDepth(CellArray ca)
			{
				return ca.crossTabDepth;
			}

			internal static int GetSingle(CellArray ca)
			{
				return ca.single;
			}

			internal static int[] GetOne(CellArray ca)
			{
				return ca.one;
			}

			internal static int[][] GetTwo(CellArray ca)
			{
				return ca.two;
			}

			internal static int[][][] GetThree(CellArray ca)
			{
				return ca.three;
			}

			private int Depth()
			{
				return this.columnDepth + this.crossTabDepth;
			}

			/// <summary>A deep copy, so the positions can be rewritten as column indexes.</summary>
			internal virtual CellArray DeepCopy()
			{
				CellArray copy = new CellArray(this.single);
				copy.columnDepth = this.columnDepth;
				copy.crossTabDepth = this.crossTabDepth;
				if (this.one != null)
				{
					copy.one = (int[])this.one.Clone();
				}
				if (this.two != null)
				{
					copy.two = new int[this.two.Length][];
					for (int i = 0; i < this.two.Length; i++)
					{
						copy.two[i] = (int[])this.two[i].Clone();
					}
				}
				if (this.three != null)
				{
					copy.three = new int[this.three.Length][][];
					for (int i = 0; i < this.three.Length; i++)
					{
						copy.three[i] = new int[this.three[i].Length][];
						for (int j = 0; j < this.three[i].Length; j++)
						{
							copy.three[i][j] = (int[])this.three[i][j].Clone();
						}
					}
				}
				return copy;
			}

			/// <summary>
			/// Adds one level: every position so far becomes one position per column start.
			/// A cross-tab level (crossTab true) counts apart from the multi-column levels.
			/// </summary>
			internal virtual void SetColumns(int[] starts, bool crossTab)
			{
				switch (this.Depth())
				{
				case 0:
					this.one = new int[starts.Length];
					for (int i = 0; i < starts.Length; i++)
					{
						this.one[i] = this.single + starts[i];
					}
					break;
				case 1:
					this.two = new int[this.one.Length][];
					for (int i = 0; i < this.one.Length; i++)
					{
						this.two[i] = new int[starts.Length];
						for (int j = 0; j < starts.Length; j++)
						{
							this.two[i][j] = this.one[i] + starts[j];
						}
					}
					break;
				case 2:
					this.three = new int[this.two.Length][][];
					for (int i = 0; i < this.two.Length; i++)
					{
						this.three[i] = new int[this.two[i].Length][];
						for (int j = 0; j < this.two[i].Length; j++)
						{
							this.three[i][j] = new int[starts.Length];
							for (int k = 0; k < starts.Length; k++)
							{
								this.three[i][j][k] = this.two[i][j] + starts[k];
							}
						}
					}
					break;
				default:
					throw new java.lang.RuntimeException("depth not supported: " + this.Depth());
				}
				if (crossTab)
				{
					this.crossTabDepth++;
				}
				else
				{
					this.columnDepth++;
				}
			}

			/// <summary>
			/// Turns the (snapped) positions into the columns of the tracker, in place, once: one
			/// array can be the end of one element and the start of the next.
			/// </summary>
			internal virtual void Resolve(SpanTracker columns)
			{
				if (this.resolved)
				{
					return;
				}
				this.resolved = true;
				this.single = columns.IndexOf(this.single);
				if (this.one != null)
				{
					for (int i = 0; i < this.one.Length; i++)
					{
						this.one[i] = columns.IndexOf(this.one[i]);
					}
				}
				if (this.two != null)
				{
					for (int i = 0; i < this.two.Length; i++)
					{
						for (int j = 0; j < this.two[i].Length; j++)
						{
							this.two[i][j] = columns.IndexOf(this.two[i][j]);
						}
					}
				}
				if (this.three != null)
				{
					for (int i = 0; i < this.three.Length; i++)
					{
						for (int j = 0; j < this.three[i].Length; j++)
						{
							for (int k = 0; k < this.three[i][j].Length; k++)
							{
								this.three[i][j][k] = columns.IndexOf(this.three[i][j][k]);
							}
						}
					}
				}
				switch (this.Depth())
				{
				case 0:
					this.columnIndex = this.single;
					break;
				case 1:
					this.columnIndex = this.one[0];
					break;
				case 2:
					this.columnIndex = this.two[0][0];
					break;
				default:
					this.columnIndex = this.three[0][0][0];
					break;
				}
			}

			internal virtual int GetColumnIndex()
			{
				return this.columnIndex;
			}

			/// <summary>
			/// The value for the current place: the outer column index (outer, -1 for none), the
			/// inner column index (inner, -1 for none) and the number of active levels.
			/// </summary>
			internal static int Resolve(CellArray ca, int outer, int inner, int levels)
			{
				int first = (outer != -1) ? outer : ((inner != -1) ? inner : 0);
				int second = (inner != -1) ? inner : 0;
				switch (ca.Depth())
				{
				case 0:
					return ca.single;
				case 1:
					return ca.one[Math.Min(first, ca.one.Length - 1)];
				case 2:
				{
					int[] row = ca.two[Math.Min(first, ca.two.Length - 1)];
					return row[Math.Min(levels > 1 ? second : 0, row.Length - 1)];
				}
				default:
				{
					int[][] plane = ca.three[Math.Min(first, ca.three.Length - 1)];
					int[] row = plane[Math.Min(levels > 1 ? second : 0, plane.Length - 1)];
					return row[0];
				}
				}
			}
		}

		/// <summary>
		/// What the cross-tab layout asks of this format: cells can hold rotated text, there is no
		/// table renderer, and sizes are measured like the other export formats.
		/// </summary>
		internal class CrossRefResolver : java.lang.Object, cytanor.report.renderer.crosstab.ICrossTabMetrics
		{
			private CrossTabRenderer renderer;

			internal CrossRefResolver(CrossTabRenderer renderer)
			{
				this.renderer = renderer;
			}

			public virtual bool HasRowTotals()
			{
				return true;
			}

			public virtual bool HasColumnTotals()
			{
				return false;
			}

			public virtual int ComputeSpan(int value, bool flag)
			{
				return MetricCalculator.ComputeMetric(value, flag);
			}
		}
	}
}
