/*
 * Turns report drawing calls into queued spreadsheet cell operations laid out on row and column
 * grid lines. RenderBoxBorder and DrawLine turn each shape's y coordinates into grid lines with
 * GetOrCreateGridLine and resolve its column range. They then queue a write operation with
 * AddBlock in pass 1 (primary) or pass 2. FlushPendingLayout later settles the row band list,
 * renumbers bands, builds the cell grid, flushes pending cross tabs and clears the per-section
 * lists for the next section. Nested subreports (subreportId not 0) shift y coordinates by
 * ColumnShift and get their column width table from the parent renderer. StyleGrid and MergeGrid
 * hold per-cell BorderCache entries that the small accessor methods read, treating a null cell as
 * "no span".
 */
using System;
using IKVM.Attributes;

namespace cytanor.report
{
	
	[Implements(new string[] {
		"cytanor.report.renderer.crosstab.r"
	})]
	[Serializable]
	[SourceFile("SourceFile")]
	internal partial class CrossTabRenderer : ReportRendererBase, cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder
	{
		
		private static string CachedTag = null;

		
		// Layout mode string: it starts as "staticlayout", and FlushPendingLayout adds the
		// ApplySpanWidths step only when it equals "mergecells".
		private string CellMode;

		[Signature("Ljava/util/List<Lcom/solrivik/report/renderer/base/m;>;")]
		private java.util.List PendingRenderables;

		private bool IsGrouped;

		private bool shrinkToFit;

		private bool IsMerged;

		private string Label;

		private static bool HasWideChars = false;

		
		private bool IsFirstPass;

		private bool IsPaginated;

		private int CurrentRowIndex;

		internal bool ForceRowBreak = false;

		private int LastRowIndex;

		[NonSerialized]
		private string CachedLabel;

		private bool IsRowOpen;

		private int CurrentColumn;

		// Row band list: MergeAdjacentRows walks and renumbers it, FlushPendingLayout inserts
		// pending bands into it, and it is cleared after each flush.
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/CrossTab;>;")]
		private java.util.ArrayList CrossTabList;

		private cytanor.lib.list.IntArrayList RowIndexList;

		private int FirstRow;

		private int FirstColumn;

		private int LevelCount;

		private cytanor.lib.list.StringList CellTexts;

		private cytanor.lib.list.IntList CellFonts;

		private ExcelColumnLayout PageSetup;

		private XlsWorkbookWriter FontMetrics;

		private string CurrentText;

		private int PageCounter;

		private int GridThickness;

		private int GridStyle;

		internal static bool ShowGridLines = false;

		internal int ActiveIndex;

		private java.lang.StringBuilder RowBuffer;

		private int RowHeightSum;

		private int[] ColumnOffsets;

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/cg;>;")]
		private java.util.ArrayList PendingCrossTabs;

		private SpanTracker CellFormatter;

		// Positions of the surviving row bands, filled by MergeAdjacentRows when it is asked to
		// collect breaks. It is created on the first flush and cleared on later ones.
		private cytanor.lib.list.IntList RowBreakList;

		[Signature("Lcom/solrivik/lib/list/IntObjectMap<Lcom/solrivik/report/bh$l;>;")]
		private cytanor.lib.list.IntObjectMap LevelMap;

		private int[] ColumnWidths;

		private cytanor.shared.utils.MemoryStream recordStream;

		private cytanor.lib.list.IntList MergedRowList;

		private cytanor.lib.list.IntArrayList MergedIndexList;

		private int MergeDepth;

		private cytanor.lib.list.IntList BorderRowList;

		private cytanor.lib.list.IntList BorderColumnList;

		private int BorderStartRow;

		private int BorderStartColumn;

		private java.lang.StringBuilder BorderBuffer;

		private int OffsetBase;

		// Vertical offset added to both y coordinates of every line and box drawn while rendering
		// a nested subreport.
		private int ColumnShift;

		private int OffsetX;

		private bool IsReady;

		private int LastSpanIndex;

		private static java.lang.Integer CachedInteger = null;

		private int FirstRow2;

		private int ColumnCursor;

		[Signature("Ljava/util/Hashtable<Lcom/solrivik/report/ReportComponent;Lcom/solrivik/report/bh$j;>;")]
		private java.util.Hashtable RowStyleMap;

		[Signature("Ljava/util/Hashtable<Lcom/solrivik/report/ReportComponent;Lcom/solrivik/report/bh$j;>;")]
		private java.util.Hashtable ColumnStyleMap;

		private int CurrentColumn2;

		private int ColumnAdvance;

		[NonSerialized]
		private RichTextLayouter CellPainter;

		[NonSerialized]
		private int FirstSpanRow;

		[NonSerialized]
		private int FirstSpanColumn;

		[NonSerialized]
		private int SpanEndRow;

		private int[] LineStyleOffsets;

		[NonSerialized]
		internal bool IsCollecting;

		private cytanor.lib.list.StringList CollectedLines;

		[NonSerialized]
		private int CurrentSheetIndex;

		[NonSerialized]
		private bool HasPendingMerge;

		[NonSerialized]
		private bool HasPendingBorder;

		[NonSerialized]
		private int BorderTopRow;

		[NonSerialized]
		private int BorderBottomRow;

		[NonSerialized]
		private int BorderLeftColumn;

		[NonSerialized]
		private int BorderRightColumn;

		[NonSerialized]
		private int BorderThickness;

		[NonSerialized]
		private int BorderColor;

		[NonSerialized]
		private int BorderStyleIndex;

		[NonSerialized]
		private int BorderWidthIndex;

		[NonSerialized]
		private int BorderFlags;

		[NonSerialized]
		private bool HasPrefix;

		[NonSerialized]
		private string CurrentLabel;

		[NonSerialized]
		private bool HasHeader;

		[NonSerialized]
		private bool HasFooter;

		private int HeaderRows;

		private int FooterRows;

		[NonSerialized]
		private bool IsCellLocked;

		[NonSerialized]
		private int CellIndexCounter;

		[Signature("Ljava/util/List<Ljava/lang/Integer;>;")]
		private java.util.List MergeHeights;

		[NonSerialized]
		private int FirstRowOffset;

		[NonSerialized]
		private int FirstColumnOffset;

		[NonSerialized]
		private bool IsHidden;

		[NonSerialized]
		private bool IsBold;

		[NonSerialized]
		private java.lang.StringBuilder CellTextBuffer;

		[NonSerialized]
		private int CellTextLength;

		private static int DefaultRowHeight;

		private static int DefaultColumnWidth;

		private static int LINE_STYLE_DASHED;

		private static int MinRowHeight;

		private static int MinColumnWidth;

		private static int LINE_STYLE_DOUBLE;

		private static int LINE_STYLE_DOTTED;

		// Passed, together with CurrentTopRow and CurrentLeftColumn, to CellArray.Resolve when a
		// shape's column index comes from a span array.
		private static int ColumnSpanCounter;

		private int CurrentTopRow;

		private int CurrentLeftColumn;

		private int CurrentBottomRow;

		private int CurrentRightColumn;

		private int CurrentBorderWidth;

		[NonSerialized]
		private CellArray CurrentBorderInfo;

		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/bh$l;>;")]
		private java.util.ArrayList RowBandList;

		// Bands held back while grouped shrink-to-fit layout is active. They are merged into the
		// row band list at flush time, then cleared.
		[Signature("Ljava/util/ArrayList<Lcom/solrivik/report/bh$l;>;")]
		private java.util.ArrayList PendingRowBands;

		[Signature("Ljava/util/List<Lcom/solrivik/report/bh$e;>;")]
		private java.util.List RowEntries;

		[Signature("Ljava/util/List<Lcom/solrivik/report/bh$n;>;")]
		private java.util.List SectionEntries;

		[Signature("[Ljava/util/ArrayList<Lcom/solrivik/report/bh$e;>;")]
		private java.util.ArrayList[] RowBandArrays;

		[NonSerialized]
		private CellBounds LeftRowBand;

		[NonSerialized]
		private CellBounds RightRowBand;

		private int DefaultShade;

		private int MaxRowIndex;

		private int MaxColumnIndex;

		private int MaxSpanIndex;

		// Per-cell grids indexed [row][column]; a null entry means the cell has no span or style
		// data.
		[NonSerialized]
		private CellGridEntry[][] CellGrid;

		[NonSerialized]
		private BorderCache[][] StyleGrid;

		[NonSerialized]
		private BorderCache[][] MergeGrid;

		[NonSerialized]
		private BlockStyle BorderCellWriterState;

		[NonSerialized]
		private CellRegionWriter TopCellRegion;

		[NonSerialized]
		private CellRegionWriter BottomCellRegion;

		private int ActiveSectionIndex;

		private bool IsColumnLayoutDone;

		private int[] ColumnWidthBuffer;

		private int PageWidth;

		private int PageHeight;

		// Column width table, built lazily by BuildColumnWidths on the top-level renderer and
		// reused after that.
		private XlsImageWriter ColumnWidthTable;

		private bool HasPendingMergeOps;

		private bool HasPendingRowOps;

		private int ImageCount;

		[NonSerialized]
		private java.awt.Image CachedImage;

		[Signature("Ljava/util/HashMap<Ljava/lang/String;Ljava/awt/Image;>;")]
		private java.util.HashMap ImageCache;

		private bool IsSheetStarted;

		private int ReportSectionCount;

		private CrossTab CurrentCrossTab;

		[Signature("Ljava/util/Set<Lcom/solrivik/report/Section;>;")]
		private java.util.Set SectionSet;
        
		// Static array shared by every instance. Index 0 holds the serif mapping, 1 sans-serif and
		// 2 monospaced, and each constructor overwrites all three from the current configuration.
		internal static String[] FontMappings;

		[Signature("Ljava/util/Map<Ljava/lang/String;Ljava/lang/Integer;>;")]
		private static java.util.Map ConfigIndexMap;

		public static void ResetStatics()
		{
		}

		// Returns true as soon as any character has a code above 255, so anything outside Latin-1
		// counts; an empty string gives false. Example: "abc" gives false, while "a€" gives true
		// because '€' is U+20AC.
		internal static bool ContainsWideChar(string str)
		{
			int index = 0;
			for (;;)
			{
				bool result;
				if (index >= java.lang.String.instancehelper_length(str))
				{
					result = false;
				}
				else
				{
					bool wide = java.lang.String.instancehelper_charAt(str, index) > 255;
					if (!wide)
					{
						index++;
						continue;
					}
					result = true;
				}
				return result;
			}
		}

		// Sets the field defaults, refreshes the shared font mappings, initialises the currency
		// format and attaches the engine, and only then marks the renderer ready. After that it
		// allocates the pending cross tab list, the record stream and the merge and border lists.
		internal CrossTabRenderer(Engine engine)
		{
			CellMode = "staticlayout";
			Label = "Sheet";
			IsFirstPass = true;
			LastRowIndex = -1;
			IsRowOpen = false;
			FirstRow = -1;
			FirstColumn = -1;
			CurrentText = "";
			GridThickness = 3;
			GridStyle = 1;
			ActiveIndex = -1;
			PendingCrossTabs = null;
			MergeDepth = 0;
			OffsetBase = 0;
			LastSpanIndex = -1;
			FirstSpanColumn = 0;
			LineStyleOffsets = new int[9];
			CollectedLines = new cytanor.lib.list.StringList();
			CurrentSheetIndex = 0;
			CurrentLabel = "";
			MergeHeights = new java.util.ArrayList();
			FirstRowOffset = 0;
			FirstColumnOffset = 0;
			CurrentTopRow = -1;
			CurrentLeftColumn = -1;
			CurrentBottomRow = 0;
			CurrentRightColumn = 0;
			RowBandArrays = new java.util.ArrayList[3];
			DefaultShade = 255;
			MaxColumnIndex = 255;
			IsColumnLayoutDone = false;
			ColumnWidthBuffer = new int[3];
			IsSheetStarted = false;
			FontMappings[0] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF.getCurrent();
			FontMappings[1] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF.getCurrent();
			FontMappings[2] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED.getCurrent();
			InitCurrencyFormat();
			this.SetEngine(engine);
			IsReady = true;
			PendingCrossTabs = new java.util.ArrayList();
			recordStream = new cytanor.shared.utils.MemoryStream();
			MergedRowList = new cytanor.lib.list.IntList();
			MergedIndexList = new cytanor.lib.list.IntArrayList();
			BorderRowList = new cytanor.lib.list.IntList();
			BorderColumnList = new cytanor.lib.list.IntList();
			// Row heights and ColumnOffsets both get two slots; each offset starts at -1, the same
			// unset marker FirstRow and FirstColumn use.
			this.SetRowHeights(new int[2]);
			ColumnOffsets = new int[2];
			for (int index = 0; index < 2; index++)
			{
				ColumnOffsets[index] = -1;
			}
			// ConfigIndexMap is static, so building any renderer replaces the map every other
			// instance sees with an empty one.
			ConfigIndexMap = new java.util.HashMap();
		}

		// Hands the source to the base constructor, then sets this class's fields to the same
		// defaults as the engine constructor and refreshes the shared font mappings. None of the
		// collections that constructor allocates after SetEngine are created here.
		internal CrossTabRenderer(CrossTabRenderer source) : base(source)
		{
			CellMode = "staticlayout";
			Label = "Sheet";
			IsFirstPass = true;
			LastRowIndex = -1;
			IsRowOpen = false;
			FirstRow = -1;
			FirstColumn = -1;
			CurrentText = "";
			GridThickness = 3;
			GridStyle = 1;
			ActiveIndex = -1;
			PendingCrossTabs = null;
			MergeDepth = 0;
			OffsetBase = 0;
			LastSpanIndex = -1;
			FirstSpanColumn = 0;
			LineStyleOffsets = new int[9];
			CollectedLines = new cytanor.lib.list.StringList();
			CurrentSheetIndex = 0;
			CurrentLabel = "";
			MergeHeights = new java.util.ArrayList();
			FirstRowOffset = 0;
			FirstColumnOffset = 0;
			CurrentTopRow = -1;
			CurrentLeftColumn = -1;
			CurrentBottomRow = 0;
			CurrentRightColumn = 0;
			RowBandArrays = new java.util.ArrayList[3];
			DefaultShade = 255;
			MaxColumnIndex = 255;
			IsColumnLayoutDone = false;
			ColumnWidthBuffer = new int[3];
			IsSheetStarted = false;
			FontMappings[0] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_SERIF.getCurrent();
			FontMappings[1] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_SANSSERIF.getCurrent();
			FontMappings[2] = (string)cytanor.config.ConfigKey.FONTMAPPING_XLS_MONOSPACED.getCurrent();
		}

		// Read the merge grid at [row][column]: with no entry the origin is -1 and the extent is
		// 0, so callers can tell an empty cell from a span that starts at index 0.
		private int GetSpanOrigin(int row, int column)
		{
			return (MergeGrid[row][column] != null) ? BorderCache.GetLastIndex(MergeGrid[row][column]) : -1;
		}

		private int GetSpanExtent(int row, int column)
		{
			return (MergeGrid[row][column] != null) ? BorderCache.GetStep(MergeGrid[row][column]) : 0;
		}

		// Same lookups on the style grid; a missing entry yields span 0, origin -1 and extent 0.
		private int GetStyleSpan(int row, int column)
		{
			return (StyleGrid[row][column] != null) ? BorderCache.GetCursor(StyleGrid[row][column]) : 0;
		}

		private int GetStyleOrigin(int row, int column)
		{
			return (StyleGrid[row][column] != null) ? BorderCache.GetLastIndex(StyleGrid[row][column]) : -1;
		}

		private int GetStyleExtent(int row, int column)
		{
			return (StyleGrid[row][column] != null) ? BorderCache.GetStep(StyleGrid[row][column]) : 0;
		}

		// Marks the cell's BorderCache as done rather than removing it; a null cell is left as it
		// is.
		private void ClearStyleSpanFlag(int row, int column)
		{
			if (StyleGrid[row][column] != null)
			{
				BorderCache.AssignDone(StyleGrid[row][column], true);
			}
		}

		private void ClearMergeSpanFlag(int row, int column)
		{
			if (MergeGrid[row][column] != null)
			{
				BorderCache.AssignDone(MergeGrid[row][column], true);
			}
		}

		// Walks RowBandList in order. The index-- on removal, combined with the index++ at the
		// bottom of the loop, keeps the loop at the same position, so the element that slides down
		// is checked next against the same previous band. Each surviving band is numbered
		// consecutively and has its kind and open count reset to 0. When collectBreaks is true,
		// its position is recorded too. Example: surviving bands at positions 0, 400 and 900 get
		// indices 0, 1 and 2, and RowBreakList receives 0, 400 and 900.
		private void MergeAdjacentRows(bool collectBreaks)
		{
			int bandIndex = -1;
			CellBounds previous = null;
			int index = 0;
			while (index < RowBandList.size())
			{
				CellBounds current = (CellBounds)RowBandList.get(index);
				bool merge = index != 0 && CellBounds.GetKind(previous) == 2 && CellBounds.GetKind(current) == 1 && CellBounds.GetPosition(current) > CellBounds.GetPosition(previous) && CellBounds.GetPosition(current) - CellBounds.GetPosition(previous) < 150 && CanJoinLines(current, previous);
				if (merge)
				{
					RowBandList.remove(index--);
				}
				else
				{
					bandIndex++;
					if (collectBreaks)
					{
						RowBreakList.addElement(CellBounds.GetPosition(current));
					}
					// Surviving bands are renumbered consecutively from 0; the index is the band
					// number, while RowBreakList keeps the position.
					CellBounds.SetIndex(current, bandIndex);
					CellBounds.SetKind(current, 0);
					CellBounds.SetOpenCount(current, 0);
					previous = current;
				}
				index++;
			}
		}

		// With checkSingleColumn set and a single-column mark present, only IsColumnLayoutDone is
		// set. Otherwise the section rows are flushed, and the full layout runs only on the
		// top-level renderer, and only if that flush returned a nonzero row count.
		private void FlushPendingLayout(bool checkSingleColumn)
		{
			bool singleColumn = checkSingleColumn && HasSingleColumnMark();
			if (singleColumn)
			{
				IsColumnLayoutDone = true;
			}
			else
			{
				int rowCount = FlushSectionRows();
				bool flush = base.subreportId == 0 && rowCount != 0;
				if (flush)
				{
					// The break list is reused across flushes, so it is cleared to keep positions
					// from the previous section out of this one.
					bool noBreakList = RowBreakList == null;
					if (noBreakList)
					{
						RowBreakList = new cytanor.lib.list.IntList();
					}
					else
					{
						RowBreakList.clear();
					}
					LevelMap.clear();
					// Each pending band is placed relative to its anchor. If the band after the
					// anchor lies more than 80 units below the pending band and has nothing
					// attached, the pending band is inserted between them; otherwise it is
					// attached to that next band. A band whose anchor is last in the list is
					// appended. Example: with the anchor at 500 and the next band at 700, a
					// pending band at 600 is inserted (700 > 680). One at 650 is attached instead,
					// since 700 is not greater than 730.
					bool hasPendingBands = IsGrouped && shrinkToFit && PendingRowBands.size() != 0;
					if (hasPendingBands)
					{
						for (int i = 0; i < PendingRowBands.size(); i++)
						{
							CellBounds pending = (CellBounds)PendingRowBands.get(i);
							CellBounds anchor = pending.GetAnchor();
							int position = RowBandList.indexOf(anchor);
							bool hasNext = position < RowBandList.size() - 1;
							if (hasNext)
							{
								CellBounds next = (CellBounds)RowBandList.get(position + 1);
								bool insert = CellBounds.GetPosition(next) > CellBounds.GetPosition(pending) + 80 && CellBounds.GetAttached(next) == null;
								if (insert)
								{
									RowBandList.add(position + 1, pending);
								}
								else
								{
									pending.AttachTo(next);
								}
							}
							else
							{
								RowBandList.add(pending);
							}
						}
					}
					bool mergeCells = java.lang.String.instancehelper_equals("mergecells", CellMode);
					if (mergeCells)
					{
						ApplySpanWidths();
					}

					// Cell layout runs only when merge operations were queued since the last
					// flush; the flag is reset at the end of this flush.
					bool pendingMerges = HasPendingMergeOps;
					if (pendingMerges)
					{
						LayoutCells();
					}

					// These steps run in a fixed sequence, after the band list has its final
					// contents. The pending cross tabs are flushed only once the cell grid has
					// been built.
					AssignColumnIndices();
					EnsureCellGrid();
					ProcessRowSpans();
					ApplyCellLayout();
					BuildCellGrid();
					FlushPendingCrossTabs(PendingCrossTabs.size(), true);

					// Per-section lists are emptied and LeftRowBand is dropped, so the next flush
					// starts from nothing. PendingRowBands is cleared under the same grouped
					// shrink-to-fit condition that used it.
					RowEntries.clear();
                    if (SectionEntries != null)
                        SectionEntries.clear();
                    if (RowBandList != null)
                        RowBandList.clear();
					LeftRowBand = null;
					HasPendingMergeOps = false;
					bool clearPending = IsGrouped && shrinkToFit;
					if (clearPending)
					{
						PendingRowBands.clear();
					}
				}
			}
		}

		// A nested renderer always defers to its parent, so the whole report shares one table. On
		// the top level, the table is built once, and only when create is true; before that, a
		// call with create false returns null. Widths are the gaps between consecutive positions.
		// Example: positions 0, 120 and 300 give widths [120, 180]. One position gives an empty
		// array, and none gives a null array.
		internal virtual XlsImageWriter BuildColumnWidths(bool create)
		{
			XlsImageWriter result;
			if (base.subreportId != 0)
			{
				result = ((CrossTabRenderer)GetParentRenderer()).BuildColumnWidths(create);
			}
			else
			{
				bool build = ColumnWidthTable == null && create;
				if (build)
				{
					int size = GetWidths().size();
					int[] widths = null;
					bool hasWidths = size > 0;
					if (hasWidths)
					{
						int previous = GetWidths().GetPosition(0);
						widths = new int[size - 1];

						for (int i = 1; i < size; i++)
						{
							int position = GetWidths().GetPosition(i);
							widths[i - 1] = position - previous;
							previous = position;
						}
					}
					ColumnWidthTable = new XlsImageWriter(widths);
				}
				result = ColumnWidthTable;
			}
			return result;
		}

		// A value of 0 or a style of -1 means there is no edge to stamp. Otherwise the edge is
		// written into rowCount consecutive merge-grid rows of one column. Example: firstRow 3
		// with rowCount 2 stamps rows 3 and 4, and a rowCount of 0 or less stamps nothing.
		private void StampMergeColumn(int value, int style, int firstRow, int column, int rowCount)
		{
			bool skip = value == 0 || style == -1;
			if (!skip)
			{
				for (int row = firstRow; row < firstRow + rowCount; row++)
				{
					SetBorderEdge(MergeGrid, row, column, value, style);
				}
			}
		}

		// A box with x1 equal to x2 is skipped. The line style comes from the left side, falling
		// back to the top, and the same style is applied to all four sides. Nothing is drawn when
		// there is neither a style nor a back colour (-1). The column range comes from the shape's
		// span array via Resolve when one exists, and otherwise from the element's layout data.
		// Without a pending span entry, the end index is 0.
		private void RenderBoxBorder(int x1, int y1, int x2, int y2, BorderProperties borderProperties, bool first, bool last, bool primary)
		{
			bool empty = x1 == x2;
			if (!empty)
			{
				int lineStyle = cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(borderProperties);
				bool noLeftStyle = lineStyle == 0;
				if (noLeftStyle)
				{
					lineStyle = cytanor.report.renderer.BorderFormulas.GetTopLineStyle(borderProperties);
				}
				int backColor = cytanor.report.renderer.BorderFormulas.GetBackColor(borderProperties);
				int foreColor = cytanor.report.renderer.BorderFormulas.GetForeColor(borderProperties);
				bool nothingToDraw = lineStyle == 0 && backColor == -1;
				if (!nothingToDraw)
				{
					bool nested = base.subreportId != 0;
					if (nested)
					{
						y1 += ColumnShift;
						y2 += ColumnShift;
					}
					CellArray cells = GetSpanArray(borderProperties, true);
					int startIndex = (cells != null) ? CellArray.Resolve(cells, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth) : ((LayoutState2)((Element)borderProperties).CustomData).GetRightOffset();
					int endIndex;
					if (cells != null)
					{
						CellArray spanCells = (CellArray)GetPendingSpans().get(borderProperties);
						endIndex = (spanCells != null) ? CellArray.Resolve(spanCells, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth) : 0;
					}
					else
					{
						endIndex = ((LayoutState2)((Element)borderProperties).CustomData).GetSpanCount();
					}
					// Kind 1 marks the top grid line of the box and kind 2 the bottom. These are
					// the kinds MergeAdjacentRows compares before it resets them to 0.
					CellBounds start = GetOrCreateGridLine(y1, 1);
					CellBounds end = GetOrCreateGridLine(y2, 2);
					bool drawBorder = lineStyle != 0 && foreColor != -1;
					if (drawBorder)
					{
						BlockStyle.ApplyBorder(BorderCellWriterState, lineStyle, lineStyle, lineStyle, lineStyle, foreColor, cytanor.report.renderer.BorderFormulas.GetLineWidth(borderProperties));
						QueueBorderRegion(BorderCellWriterState, startIndex, endIndex, start, end, false, first, last, primary);
					}

					// A fill or hyperlink region needs rows between two distinct grid lines, so it
					// is skipped when both y values land on the same line. It is also added only
					// for a back colour or a hyperlink that is not blank after trimming.
					bool sameLine = start == end;
					if (!sameLine)
					{
						LayoutState2 format = (LayoutState2)((Element)borderProperties).CustomData;
						bool hasRegion = backColor != -1 || ((Element)borderProperties).HyperlinkUrl != null && java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(((Element)borderProperties).HyperlinkUrl)) != 0;
						if (hasRegion)
						{
							CellRegionWriter region = new CellRegionWriter(this, (BlockOwner)null, backColor, startIndex, endIndex, start, end, cytanor.report.renderer.GeneralPropertyFormulas.GetHyperlinkUrl((Element)borderProperties), format.IsExpanded());
							int pass = primary ? 1 : 2;
							AddBlock(region, pass);
						}
					}
				}	
			}
		}

		// Skips a line with no left or top style, or one with a fore colour of -1. A line of zero
		// length is also skipped, and a diagonal one gets a warning and is not drawn. A horizontal
		// line reuses its start grid line as its end. A vertical line gets a separate kind-2 line
		// at y2 and is pinned. The column range is resolved as in RenderBoxBorder, and the style
		// is mapped together with the line width before it is queued.
		protected internal override void DrawLine(int x1, int y1, int x2, int y2, Line line, bool primary)
		{
			int lineStyle = cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(line);
			bool noLeftStyle = lineStyle == 0;
			if (noLeftStyle)
			{
				lineStyle = cytanor.report.renderer.BorderFormulas.GetTopLineStyle(line);
				bool noTopStyle = lineStyle == 0;
				if (noTopStyle)
				{
					return;
				}
			}
			int lineWidth = cytanor.report.renderer.BorderFormulas.GetLineWidth(line);
			int mappedStyle = MapLineStyle(lineStyle, lineWidth);
			int foreColor = cytanor.report.renderer.BorderFormulas.GetForeColor(line);
			bool noColor = foreColor == -1;
			if (!noColor)
			{
				bool vertical = false;
				bool sameX = x1 == x2;
				if (sameX)
				{
					bool samePoint = y1 == y2;
					if (samePoint)
					{
						return;
					}
					vertical = true;
				}
				else
				{
					bool diagonal = y1 != y2;
					if (diagonal)
					{
						BaseUtils.warning("excel export writes  only horizontal or vertical lines");
						return;
					}
				}
				CellArray cells = GetSpanArray(line, true);
				int startIndex = (cells != null) ? CellArray.Resolve(cells, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth) : ((LayoutState2)line.CustomData).GetRightOffset();
				int endIndex;
				if (cells != null)
				{
					CellArray spanCells = (CellArray)GetPendingSpans().get(line);
					endIndex = (spanCells != null) ? CellArray.Resolve(spanCells, CurrentTopRow, CurrentLeftColumn, CurrentBorderWidth) : 0;
				}
				else
				{
					endIndex = ((LayoutState2)line.CustomData).GetSpanCount();
				}
				bool nested = base.subreportId != 0;
				if (nested)
				{
					y1 += ColumnShift;
					y2 += ColumnShift;
				}
				CellBounds start = GetOrCreateGridLine(y1, 1);
				CellBounds end = vertical ? GetOrCreateGridLine(y2, 2) : start;
				LineWriteOperation operation = new LineWriteOperation(this, foreColor, mappedStyle, startIndex, endIndex, start, end);
				LineWriteOperation.SetPinned(operation, vertical);
				int pass = primary ? 1 : 2;
				AddBlock(operation, pass);
			}		
		}
	}
}
