/*
 * Builds cell styles, run-formatted text entries and per-row cell chains for a crosstab export.
 * Style indexes come from a column style list: matching records are reused and new ones appended.
 * Text entries are appended to recordStream, split into chunks that fit the space left in the
 * current record. RenderElement lays out an element through CellPainter, then writes text, an
 * image, a hyperlink cell or a background/border block, and updates the border row and column
 * fields that later writes read. Font lookups and text writes go to the parent renderer when
 * subreportId is nonzero, so a nested renderer uses the root's lists.
 */
namespace cytanor.report {
	
	using System;
	using cytanor.lib.list;
	using cytanor.lib.util;
	using cytanor.report.renderer;
	using cytanor.report.renderer.crosstab;
	using cytanor.report.util;

	internal partial class CrossTabRenderer : ReportRendererBase, ICrossTabLayoutBuilder {

		/// <summary>
		/// Returns one style index per position of a span of width entries, each a position in the
		/// column style list plus 15. Left and right side lines apply to every position, the top
		/// line only to position 0, the bottom line only to position width-1. Example: width 3 with
		/// bt and bb set gives lineFlags {1,0,16} before side bits. width must be at least 1 when
		/// bb is set, since index width-1 is written.
		/// </summary>
		private int[] BuildStyleIndexes(int val, int r, int c, int style0, bool borders, bool l, bool right, int rs, int cs, int re, int ce, int height, int border, int bt, int bb, int width)
		{
			// A lookup result of 0 is replaced by 64, so 0 is never stored as the line colour.
			int paletteIndex = this.FontMetrics.FindPaletteIndex(re, true);
			if (paletteIndex == 0)
			{
				paletteIndex = 64;
			}
			// The colour shifted left 7 bits fills the second colour slot; e.g. 64 becomes 8192,
			// OR-ed into the right-side and bottom entries beside the unshifted left and top
			// values.
			int shiftedIndex = paletteIndex << 7;
			// This must run before ComputeStyleFlags reads style0.
			if (style0 == 0 && c == 6)
			{
				style0 = 3;
			}
			int styleFlags = StyleRecord.ComputeStyleFlags(style0, val, r, borders);
			int[] result = new int[width];
			int[] lineFlags = new int[width];
			int[] edgeColors = new int[width];
			int[] sideColors = new int[width];
			for (int i = 0; i < width; i++)
			{
				lineFlags[i] = 0;
				edgeColors[i] = 0;
				sideColors[i] = 0;
			}
			// The left line assigns values because it is the first writer, and the right line ORs
			// into them, so both sides can be present at once.
			if (height != 0 && l)
			{
				for (int i = 0; i < width; i++)
				{
					lineFlags[i] = 256;
					sideColors[i] = paletteIndex;
				}
			}
			if (border != 0 && right)
			{
				for (int i = 0; i < width; i++)
				{
					lineFlags[i] |= 4096;
					sideColors[i] |= shiftedIndex;
				}
			}
			if (bt != 0)
			{
				lineFlags[0] |= 1;
				edgeColors[0] = paletteIndex;
			}
			if (bb != 0)
			{
				lineFlags[width - 1] |= 16;
				edgeColors[width - 1] |= shiftedIndex;
			}
			// The list is appended to inside this loop, so a later position can match a record
			// added for an earlier one. Example: with no top or bottom line, every position has
			// identical flags, at most one record is added, and every entry gets the same index.
			for (int i = 0; i < width; i++)
			{
				java.util.ArrayList styles = this.GetColumnList();
				bool found = false;
				for (int j = 0; j < styles.size(); j++)
				{
					StyleRecord style = (StyleRecord)styles.get(j);
					if (style.MatchesCore(rs, cs, styleFlags, ce, lineFlags[i], edgeColors[i], sideColors[i]))
					{
						// The +15 offset is applied to both matched and new records, so every
						// result is list position plus 15.
						result[i] = j + 15;
						found = true;
						break;
					}
				}
				if (found)
				{
					continue;
				}
				StyleRecord newStyle = new StyleRecord(rs, cs, styleFlags, ce);
				newStyle.SetColor(lineFlags[i], edgeColors[i], sideColors[i]);
				styles.add(newStyle);
				result[i] = styles.size() - 1 + 15;
			}
			return result;
		}

		/// <summary>
		/// Creates a one-column cell for column val. When fmtr is given, fmtr.Owner is set to the
		/// new cell, so the two form a chain.
		/// </summary>
		private ExcelCell AppendNode(int val, int height, ExcelCell fmtr)
		{
			int value = GetFillFormat(height);
			ExcelCell cell = new ExcelCell(value);
			cell.Column = val;
			cell.RepeatCount = 1;
			if (fmtr != null)
			{
				fmtr.Owner = cell;
			}
			return cell;
		}

		/// <summary>
		/// Each row's cells form a singly linked list through Owner, sorted by Column ascending,
		/// with the head stored in PendingCrossTabs at that row. A smaller column is spliced in
		/// before the first larger node, and an equal column is either dropped or merged with
		/// AppendCell depending on cur's value type. A column larger than every node goes at the
		/// tail. Example: with list 2→5, inserting 4 sets 2.Owner to 4 and 4.Owner to 5.
		/// </summary>
		private void InsertRowNode(int row, ExcelCell cur)
		{
			ExcelCell cell = (ExcelCell)this.PendingCrossTabs.get(row);
			if (cell == null)
			{
				this.PendingCrossTabs.set(row, cur);
				return;
			}
			ExcelCell previous = null;
			// The old head's IsComplete is saved so a new head that replaces it inherits the flag.
			bool flag = cell.IsComplete;
			while (cell != null)
			{
				if (cur.Column < cell.Column)
				{
					if (previous == null)
					{
						this.PendingCrossTabs.set(row, cur);
						if (flag)
						{
							cur.IsComplete = true;
						}
					}
					else
					{
						previous.Owner = cur;
						if (cur.IsComplete)
						{
							previous.IsComplete = true;
						}
					}
					cur.Owner = cell;
					return;
				}
				if (cur.Column == cell.Column)
				{
					if (cur.getValueType() != -1731)
					{
						return;
					}
					cell.AppendCell(cur);
					return;
				}
				else
				{
					previous = cell;
					cell = cell.Owner;
				}
			}
			// Only reached when cur's column exceeds every node, so previous is the last node; it
			// is non-null because the head existed.
			previous.Owner = cur;
		}

		/// <summary>
		/// The option bits are unpacked: the bit with value 4 selects bold, 8 is passed as a flag,
		/// and the low two bits pass through. Example: option 13 gives bold 1, flag true and low
		/// bits 1.
		/// </summary>
		private int FindFontIndex(cytanor.font.layout.FontMetrics font, int family, int option)
		{
			if (subreportId != 0)
			{
				return ((CrossTabRenderer)GetParentRenderer()).FindFontIndex(font, family, option);
			}
			int bold = (option & 4) == 0 ? 0 : 1;
			return this.GetRootGrid().FindOrAddFont(family, font.getName(), bold, (option & 8) != 0, option & 3, font.GetSize());
		}

		/// <summary>
		/// Tabs become spaces, then NormalizeLineEnds runs. Its non-null result is stored;
		/// otherwise the tab-replaced text is stored only when a tab was found, so untouched
		/// strings are not rewritten.
		/// </summary>
		private void ReplaceTabs(StringList toString)
		{
			int count = toString.size();
			for (int i = 0; i < count; i++)
			{
				bool flag = false;
				string text = toString.elementAt(i);
				if (text.IndexOf('\t') != -1)
				{
					text = text.Replace('\t', ' ');
					flag = true;
				}
				string text2 = this.NormalizeLineEnds(text);
				if (text2 != null)
				{
					toString.setElementAt(text2, i);
				}
				else
				{
					if (flag)
					{
						toString.setElementAt(text, i);
					}
				}
			}
		}

		/// <summary>
		/// Writes one run-formatted text entry: sl holds text pieces and il one font per piece
		/// after the first, so there should be one more piece than fonts. It returns
		/// FindSharedString's index for the hash and fonts when that index is not -1; otherwise it
		/// returns the new entry's position in MergedRowList. b forces the wide character form.
		/// </summary>
		private int WriteSharedStrings(StringList sl, IntList il, bool b)
		{
			if (subreportId != 0)
			{
				return ((CrossTabRenderer)GetParentRenderer()).WriteSharedStrings(sl, il, b);
			}
			int index = -1;
			int textCount = sl.size();
			int fontCount = (il != null) ? il.size() : 0;
			// A mismatch is logged, and the counts used below are trimmed to a consistent size.
			// Examples: 5 texts with 2 fonts become 3 and 2; 2 texts with 4 fonts become 2 and 1.
			if (textCount != fontCount + 1 && textCount != 0)
			{
				BaseUtils.error("excel export: fonts count: " + fontCount + ";  texts count: " + textCount);
				textCount = Math.Min(textCount, fontCount + 1);
				fontCount = textCount - 1;
			}
			// Here the lists themselves are truncated, to 127 pieces and 126 fonts.
			if (textCount > 127)
			{
				textCount = 127;
				sl.setSize(textCount);
				fontCount = 126;
				if (il != null)
				{
					il.setSize(fontCount);
				}
			}
			this.ReplaceTabs(sl);
			bool wide = b;
			// BorderBuffer is reused across calls and cleared rather than reallocated; it holds
			// the joined text that both the hash and the character writes read.
			if (this.BorderBuffer == null)
			{
				this.BorderBuffer = new java.lang.StringBuilder();
			}
			else
			{
				this.BorderBuffer.setLength(0);
			}
			for (int i = 0; i < textCount; i++)
			{
				string value = sl.elementAt(i);
				this.BorderBuffer.append(value);
			}
			int hash = this.GetTextHash(this.BorderBuffer.toString());
			// The counter is raised before the duplicate check, so calls answered by an earlier
			// entry are counted too.
			this.MergeDepth++;
			// On an empty stream an initial record is written first and the duplicate lookup is
			// skipped.
			if (this.recordStream.size() == 0)
			{
				this.WriteEmptyRecord();
			}
			else
			{
				index = this.FindSharedString(hash, il);
				if (index != -1)
				{
					return index;
				}
			}
			// The wide form is used if b is set or any piece has a wide character; the loop stops
			// at the first such piece.
			for (int i = 0; i < textCount; i++)
			{
				if (wide)
				{
					break;
				}
				string value2 = sl.elementAt(i);
				wide = CrossTabRenderer.ContainsWideChar(value2);
			}
			// The option byte is 8 when there is more than one piece, plus 1 for wide characters.
			int options = textCount <= 1 ? 0 : 8;
			if (wide)
			{
				options++;
			}
			// Characters are written in chunks that fit the current record. BorderStartColumn is
			// the bytes already used, measured from BorderStartRow plus 4, and free space is 8224
			// minus that. BeginRecord opens a new record when needed bytes don't fit. The first
			// chunk is preceded by a length, the option byte and, with fonts, a run count. Later
			// chunks get only the wide bit. Wide characters take two bytes each; e.g. 24 free
			// bytes hold 12 of them. Empty text still writes its header once, then breaks.
			int remaining = this.BorderBuffer.length();
			int written = 0;
			while (remaining > 0 || written == 0)
			{
				int needed = 3;
				if (written == 0)
				{
					needed += 2 + ((fontCount <= 0) ? 0 : 2);
				}
				this.BorderStartColumn = this.recordStream.size() - this.BorderStartRow - 4;
				if (needed > 8224 - this.BorderStartColumn)
				{
					this.BeginRecord();
				}
				if (written == 0)
				{
					// The new entry's index is the current entry count. Every eighth entry (0, 8,
					// 16, …) records the stream position and the current record start.
					index = this.MergedRowList.size();
					if (index % 8 == 0)
					{
						this.BorderRowList.addElement(this.recordStream.size());
						this.BorderColumnList.addElement(this.BorderStartRow);
					}
					this.recordStream.writeInversShort(remaining);
					this.recordStream.write(options);
					if (remaining == 0)
					{
						break;
					}
					if (fontCount > 0)
					{
						this.recordStream.writeInversShort(fontCount);
					}
				}
				else
				{
					this.recordStream.write(options & 1);
				}
				this.BorderStartColumn = this.recordStream.size() - this.BorderStartRow - 4;
				int space = 8224 - this.BorderStartColumn;
				int maxChars = wide ? (space / 2) : space;
				int chunk = Math.Min(remaining, maxChars);
				this.WriteChars(this.recordStream, this.BorderBuffer, written, chunk, wide);
				written += chunk;
				remaining -= chunk;
			}
			// Each font run is a pair: the cumulative character offset where the next piece
			// starts, then its font. Runs are batched to fit the free bytes divided by 4, and a
			// new record begins while runs remain. Example: pieces "ab", "cde", "f" with fonts 7
			// and 9 write (2,7) then (5,9).
			int runsLeft = fontCount;
			int offset = 0;
			int done = 0;
			while (runsLeft > 0)
			{
				this.BorderStartColumn = this.recordStream.size() - this.BorderStartRow - 4;
				int fitting = (8224 - this.BorderStartColumn) / 4;
				int batch = Math.Min(runsLeft, fitting);
				for (int i = 0; i < batch; i++)
				{
					offset += sl.elementAt(i + done).Length;
					this.recordStream.writeInversShort(offset);
					this.recordStream.writeInversShort(il.elementAt(i + done));
				}
				this.BorderStartColumn = this.recordStream.size() - this.BorderStartRow - 4;
				if (runsLeft > batch)
				{
					this.BeginRecord();
				}
				done += batch;
				runsLeft -= batch;
			}
			// The hash and the font array (null when there are none) are appended in parallel, so
			// both lists share the returned index.
			this.MergedRowList.addElement(hash);
			if (il == null || il.size() == 0)
			{
				this.MergedIndexList.addElement((int[])null);
			}
			else
			{
				this.MergedIndexList.addElement(il.toArray());
			}
			this.BorderStartColumn = this.recordStream.size() - this.BorderStartRow - 4;
			return index;
		}

		/// <summary>
		/// Picks a format index by cell area: 6 uses the number format, 9, 10 and 15 use the date
		/// format, and every other area, 8 included, yields 0.
		/// </summary>
		private int ResolveValueType(AbstractValueElement value, int cellArea, int baseType)
		{
			int result = 0;
			switch (cellArea)
			{
			case 6:
				result = ElementValueHelper.GetNumberFormatIndex(this, value, baseType);
				break;
			case 9:
			case 10:
			case 15:
				result = ElementValueHelper.GetDateFormatIndex(this, value, cellArea);
				break;
			case 8:
				result = 0;
				break;
			}
			return result;
		}

		/// <summary>
		/// Evaluates decimals, rounding digits, rounding mode and format type from their formulas,
		/// stored values and field. It formats result in US locale, strips grouping commas and
		/// parses the text back: Float for valueType 1, BigDecimal for 3, otherwise Double. Type 5
		/// becomes type 4 with two extra digits in both counts; type 6 becomes type 4 unchanged.
		/// Example: "1,234.50" is parsed as 1234.50.
		/// </summary>
		private object FormatNumberValue(AbstractValueElement value, object result, int valueType)
		{
			int decimals = FormulaEvaluator.EvaluateInt(value.getNDecimalPlacesFormula(), value.getNDecimalPlaces(), value.getField());
			int fractionDigits = value.GetEvaluatedRounding(this);
			int mode = FormulaEvaluator.EvaluateInt(value.getRoundingModeFormula(), value.getRoundingMode(), value.getField());
			int formatType = FormulaEvaluator.EvaluateInt(value.getNumberFormatTypeFormula(), value.getNumberFormatType(), value.getField());
			if (formatType == 5)
			{
				decimals += 2;
				fractionDigits += 2;
				formatType = 4;
			}
			else
			{
				if (formatType == 6)
				{
					formatType = 4;
				}
			}
			java.text.Format numberFormat = FormatFactory.createNumberFormat(java.util.Locale.US, this.GetCurrency(), formatType, false, 1, false, true, decimals, fractionDigits, mode, 0, false, 0, "", ".", "", "", value.getField().valueType, "0", false, -1);
			string text = numberFormat.format(result);
			string s = text.Replace(",", "");
			switch (valueType)
			{
			case 1:
				return java.lang.Float.valueOf(s);
			case 3:
				return new java.math.BigDecimal(s);
			default:
				return java.lang.Double.valueOf(s);
			}
		}

		/// <summary>
		/// Splits span i into default-width columns starting at start. Example: i 1000, XPosition
		/// 100 and width 300 give count 3 and boundaries start, +300, +600, +900. If i is narrower
		/// than one width, only a warning is logged and the columns are left unchanged.
		/// </summary>
		private void LayoutColumns(CrossTab table, int i, CellArray cells, int start)
		{
			int width = this.GetDefaultWidth(table);
			if (i < width)
			{
				BaseUtils.warning("crosstab width > max width: " + width + " : " + i);
				return;
			}
			int count = (i - table.XPosition) / width;
			int[] array = new int[count + 1];
			for (int j = 0; j < count + 1; j++)
			{
				array[j] = start + width * j;
			}
			cells.SetColumns(array, true);
		}

		/// <summary>
		/// Resets per-element state, lays out e and returns the bottom Y it occupies. It returns 0
		/// when e has no custom data or its layout height is not positive. On later passes, unless
		/// e can grow with a count of 0, e is laid out as growable to count visible lines into
		/// HeaderRows. Its three can-grow settings are then restored.
		/// </summary>
		private int RenderElement(Element e, int rowType, int filter, bool contrast)
		{
			this.IsBold = false;
			this.HeaderRows = -1;
			this.FooterRows = -1;
			this.BorderFlags = -1;
			if (e.getCustomData() == null)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug("element " + e.getType() + " Pos: " + e.XPosition + " , " + e.YPosition + " , " + e.getWidth() + " , " + e.getHeight() + " is not positioned");
				}
				return 0;
			}
			this.SetCurrentElement(e);
			this.LoadBorderValues();
			this.CaptureCurrentSpan();
			this.HasPendingBorder = true;
			this.FirstColumnOffset = 0;
			this.FirstRowOffset = 0;
			this.IsCollecting = !this.HasFooter || contrast;
			if (this.SpanEndRow == -1)
			{
				this.SpanEndRow = this.LastSpanIndex;
			}
			this.BorderLeftColumn = 0;
			this.BorderBottomRow = 0;
			bool canGrow = e.isCanGrow();
			FormulaField canGrowFormula = e.getCanGrowFormula();
			int canGrowCount = e.getCanGrowCount();
			int height;
			if (this.IsFirstPass)
			{
				height = this.CellPainter.LayoutElement(e, rowType, true);
			}
			else
			{
				if (GeneralPropertyFormulas.CanGrow(e) && e.getCanGrowCount() == 0)
				{
					height = this.CellPainter.LayoutElement(e, rowType, true);
				}
				else
				{
					e.setCanGrow(true);
					e.setCanGrowFormula(null);
					e.setCanGrowCount(0);
					height = this.CellPainter.LayoutElement(e, rowType, true);
					cytanor.report.layout.ChunkFilter[] chain = this.CellPainter.layoutChain;
					cytanor.report.layout.LayoutList layoutList = null;
					// The last LayoutList in the chain is used, since later matches overwrite
					// earlier ones.
					for (int i = 0; i < chain.Length; i++)
					{
						if (chain[i] is cytanor.report.layout.LayoutList)
						{
							layoutList = (cytanor.report.layout.LayoutList)chain[i];
						}
					}
					if (layoutList != null)
					{
						this.HeaderRows = this.GetVisibleLineCount(canGrow, canGrowCount, layoutList, e.getHeight());
					}
					e.setCanGrow(canGrow);
					e.setCanGrowFormula(canGrowFormula);
					e.setCanGrowCount(canGrowCount);
				}
			}
			if (height > 0)
			{
				this.IsHidden = true;
				this.ResetTextBuffer();
				this.CellPainter.WriteTextElement(e);
			}
			else
			{
				// A blank or whitespace-only link is treated as none, so no cell is written for
				// it.
				string text = GeneralPropertyFormulas.GetHyperlinkUrl(e);
				if (text != null && text.Trim().Length == 0)
				{
					text = null;
				}
				if (text != null)
				{
					this.WriteElement(e.XPosition, e.YPosition, e.getWidth(), height, e, null);
				}
				return 0;
			}
			// When writing set neither border value, only a background or border block spanning
			// the element's height is made. A block whose bottom grid line is the same object as
			// its top is closed instead of added.
			if (!this.HasFooter && this.BorderLeftColumn == 0 && this.BorderBottomRow == 0)
			{
				CellRegionWriter region = this.CreateBorderBlock(e, this.RowHeightSum, 2);
				if (region != null)
				{
					region.BottomBound = this.GetOrCreateGridLine(this.RowHeightSum + e.getHeight(), 2);
					if ((object)region.BottomBound != (object)region.TopBound)
					{
						this.AddBlock((BlockElement)region);
					}
					else
					{
						this.CloseBlock((BlockElement)region, 2);
					}
				}
				return e.YPosition + e.getHeight();
			}
			// BorderBottomRow is only raised, to the element's bottom relative to BorderTopRow.
			// Without rotation the extent is BorderLeftColumn; with rotation it is the laid-out
			// height.
			int rotation = TextPropertiesCodec.ResolveTextRotation((TextProperties)this.GetRootElement());
			if (rotation == 0)
			{
				int bottom = this.ActiveSectionIndex + this.GetRootElement().YPosition + this.BorderLeftColumn - this.BorderTopRow;
				if (this.BorderBottomRow < bottom)
				{
					this.BorderBottomRow = bottom;
				}
			}
			else
			{
				int bottom = this.ActiveSectionIndex + this.GetRootElement().YPosition + height - this.BorderTopRow;
				if (this.BorderBottomRow < bottom)
				{
					this.BorderBottomRow = bottom;
				}
			}
			// A type-36 field interpreted as an image writes CachedImage instead of a cell, then
			// clears it so the next element cannot reuse it.
			if (e.type == 36 && TextInterpretationHelper.GetTextInterpretationType((FieldElement)e, this) == 3 && this.CachedImage != null)
			{
				this.WriteImage(this.CachedImage, e.XPosition, e.YPosition, e.getWidth(), height, e, (string)null, false, false);
				this.CachedImage = null;
				return e.YPosition + height;
			}
			this.WriteCell(this.BorderWidthIndex, true);
			if (rotation == 0)
			{
				// Without rotation the returned bottom uses the larger of BorderLeftColumn and the
				// element's own height.
				height = Math.Max(this.BorderLeftColumn, e.getHeight());
			}
			return e.YPosition + height;
		}

		/// <summary>
		/// Returns null unless the component has custom data and either an opaque back colour or a
		/// visible line colour with at least one side style. Alpha 0 maps to -1, and other colours
		/// keep their low 24 bits; e.g. 0xFF112233 becomes 0x112233. Non-element components get
		/// only a background. A created block takes its columns from the component's span and its
		/// top from grid line ix, and is added at level.
		/// </summary>
		private CellRegionWriter CreateBorderBlock(ReportComponent rc, int ix, int level)
		{
			CellRegionWriter region = null;
			if (rc.CustomData == null)
			{
				return null;
			}
			int backColor;
			int lineColor;
			int top;
			int bottom;
			int left;
			int right;
			int lineWidth;
			if (rc is Element)
			{
				BorderProperties element = (BorderProperties)rc;
				backColor = BorderFormulas.GetBackColor(element);
				int borderColor = BorderFormulas.GetForeColor(element);
				if (ColorUtils.getAlpha(borderColor) == 0)
				{
					lineColor = -1;
				}
				else
				{
					lineColor = borderColor & 16777215;
				}
				top = BorderFormulas.GetTopLineStyle(element);
				bottom = BorderFormulas.GetBottomLineStyle(element);
				left = BorderFormulas.GetLeftLineStyle(element);
				right = BorderFormulas.GetRightLineStyle(element);
				lineWidth = BorderFormulas.GetLineWidth(element);
			}
			else
			{
				backColor = rc.EvaluateBackColor(this);
				lineColor = -1;
				top = 0;
				bottom = 0;
				left = 0;
				right = 0;
				lineWidth = 0;
			}
			int fillColor;
			if (ColorUtils.getAlpha(backColor) == 0)
			{
				fillColor = -1;
			}
			else
			{
				fillColor = backColor & 16777215;
			}
			bool hasBorder = lineColor != -1 && (top != 0 || bottom != 0 || left != 0 || right != 0);
			if (fillColor != -1 || hasBorder)
			{
				region = new CellRegionWriter(this, (BlockOwner)null, fillColor, -1, -1, ix, -1);
				BlockStyle style = new BlockStyle(this, left, top, right, bottom, lineColor, lineWidth);
				region.SetStyle(style);
			}
			if (region != null)
			{
				this.TakeColumnsFromSpan((BlockElement)region, rc);
				region.TopBound = this.GetOrCreateGridLine(ix, 1);
				this.AddBlock((BlockElement)region, level);
			}
			return region;
		}

		private void RenderLine(Section section, AbstractLineElement element)
		{
			if (element.type != 38)
			{
				return;
			}
			// Only type-38 elements are drawn. The copy has both Y ends at 0, so it is drawn
			// horizontally, shifted down by the column index.
			Line line = new Line(this, section);
			line.XPosition = element.XPosition;
			line.setX2(element.getX2());
			line.setY(0);
			line.setY2(0);
			line.CustomData = new LayoutState2();
			line.IndentWidth = element.getLineWidth();
			line.setLineStyle(element.getLineStyle());
			line.ForeColor = BorderFormulas.GetForeColor(element);
			((LayoutState2)line.CustomData).CopyFrom((LayoutState2)element.CustomData);
			this.DrawLine(line.XPosition, line.YPosition + this.GetColumnIndex(), line.getX2(), line.getY2() + this.GetColumnIndex(), line, true);
		}

		protected internal override int WriteLabel(Text t, int i)
		{
			this.UpdateRowAnchor(t);
			// Clearing HasFooter makes RenderElement collect and lets it take the border-block
			// path.
			this.HasFooter = false;
			return this.RenderElement(t, i, 0, true);
		}

		/// <summary>
		/// Packs the four side line styles into nibbles and the side colours into alignment and
		/// mask values, with colour -1 meaning no fill. It then resolves the combined extended
		/// format index.
		/// </summary>
		private int ComputeBlockStyleIndex(BlockStyle style, int color)
		{
			int xfIndex = this.FontMetrics.GetXfIndex(color, -1, false);
			int lineStyles = StyleRecord.PackNibbles(BlockStyle.GetLeftStyle(style), BlockStyle.GetRightStyle(style), BlockStyle.GetTopStyle(style), BlockStyle.GetBottomStyle(style));
			int alignment = this.FontMetrics.BuildAlignmentFlags(BlockStyle.GetLeftColor(style), BlockStyle.GetRightColor(style), false, false);
			int mask = this.FontMetrics.BuildXfMask(BlockStyle.GetTopColor(style), BlockStyle.GetBottomColor(style), -1, 0, (color != -1) ? 1 : 0);
			return this.GetExtendedFormatIndex(0, 0, 1, 0, 0, lineStyles, alignment, mask, xfIndex);
		}

		private void WriteBlock(BlockStyle style, int column, int row, CellBounds from, CellBounds to, bool deg)
		{
			this.QueueBorderRegion(style, column, row, from, to, deg, true, true, false);
		}
	}

}
