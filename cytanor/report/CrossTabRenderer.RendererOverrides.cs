/*
 * Turns report elements into spreadsheet cell blocks on a row/column grid, then packs the finished
 * workbook stream into a compound document. For each section, BeginSection sets the active column
 * offsets and opens a bottom border block. WriteField, ArrangeContent, MeasureElement and
 * MeasureChart place content relative to those offsets, and FinishSection closes the block against
 * a grid line. SetSubreportOffsets hands the parent's offsets and style maps to a child renderer
 * before it renders. WriteOutputFile acts only in the main report: it flushes pending layout and
 * cross-tabs, then wraps the workbook. WriteRowIndex appends a blocked position index after the
 * record stream.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report.encode;
using cytanor.shared.utils;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.report
{
	internal partial class CrossTabRenderer : ReportRendererBase, cytanor.report.renderer.crosstab.ICrossTabLayoutBuilder
	{
		/// <summary>
		/// Produces the final document for the main report only; renderers with a nonzero
		/// subreportId return without writing. Pending column layout and cross-tabs are flushed
		/// first so the workbook is complete before BuildWorkbook serialises it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			219,
			130,
			105,
			194,
			105,
			162,
			105,
			168,
			109,
			109,
			137,
			103,
			141,
			111,
			104,
			105,
			112,
			106,
			106,
			138,
			110,
			101,
			172,
			236,
			70
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal override void WriteOutputFile()
		{
			bool isSubreport = this.subreportId != 0;
			if (!isSubreport)
			{
				// With no FontMetrics object there is nothing to build, so no output is written.
				bool noWorkbook = this.FontMetrics == null;
				if (!noWorkbook)
				{
					bool columnLayoutDone = this.IsColumnLayoutDone;
					if (columnLayoutDone)
					{
						// Column layout is flushed before the cross-tabs so they see final column
						// positions.
						this.FlushPendingLayout(false);
					}
					int pendingCount = this.PendingCrossTabs.size();
					// IsSheetStarted is set by WriteState, so a started sheet forces a flush even
					// when the pending list is empty.
					bool hasPending = pendingCount > 0 || this.IsSheetStarted;
					if (hasPending)
					{
						this.FlushPendingCrossTabs(pendingCount, true);
					}
					java.util.ArrayList entries = new java.util.ArrayList();
					MemoryStream workbookStream = this.FontMetrics.BuildWorkbook();
					// Builds a two-entry compound-file directory: a root entry whose ChildId of 1
					// points at the Workbook stream stored at list index 1.
					DirectoryEntry rootEntry = new DirectoryEntry("Root Entry", null, 0, 5);
					rootEntry.ChildId = 1;
					entries.add(rootEntry);
					DirectoryEntry workbookEntry = new DirectoryEntry("Workbook", workbookStream, 1, 2);
					entries.add(workbookEntry);
					OleDocumentBuilder documentBuilder = new OleDocumentBuilder(1, entries);
					MemoryStream documentStream = documentBuilder.GetDocumentStream();
					// With no pages the document goes straight to the page stream at column 0;
					// otherwise it is stored as page data under index 1.
					int pageCount = this.GetDocumentOutput().getPageCount();
					bool noPages = pageCount == 0;
					if (noPages)
					{
						this.WritePageStream(documentStream, 0);
					}
					else
					{
						this.StorePageData(1, documentStream);
					}
				}
			}
		}

		/// <summary>
		/// Only subreport renderers act here, writing an empty stream at their own column index;
		/// the flag argument is not read.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			207,
			66,
			105,
			148
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal override void SetPrinting(bool b)
		{
			bool isSubreport = this.subreportId != 0;
			if (isSubreport)
			{
				this.WritePageStream(new MemoryStream(), this.GetColumnIndex());
			}
		}

		/// <summary>
		/// Appends the record stream to ms and follows it with an index of record positions split
		/// into blocks. Nothing happens when the record stream is empty. Header words at offsets 4
		/// and 8 are patched with MergeDepth and the merged-row count before the copy. Each index
		/// entry takes 8 bytes: an int absolute position, a short distance and a zero short.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			142,
			66,
			110,
			130,
			103,
			109,
			147,
			109,
			174,
			104,
			141,
			99,
			104,
			139,
			108,
			109,
			136,
			100,
			104,
			113,
			112,
			112,
			104,
			102,
			109,
			130,
			107,
			105,
			232,
			54,
			236,
			77,
			102,
			104,
			102,
			104,
			107,
			105,
			240,
			69
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void WriteRowIndex(MemoryStream ms)
		{
			bool isEmpty = this.recordStream.size() == 0;
			if (!isEmpty)
			{
				this.EndRecord();
				int rowCount = this.BorderRowList.size();
				this.recordStream.replaceDWord(this.MergeDepth, 4);
				int mergedCount = this.MergedRowList.size();
				this.recordStream.replaceDWord(mergedCount, 8);
				// The stream's starting offset in ms turns the relative positions in BorderRowList
				// into absolute positions.
				int streamStart = ms.size();
				this.recordStream.writeTo(ms);
				int remaining = rowCount;
				// The first block holds up to 1027 entries, and its length field adds 2 bytes for
				// the short 8 written after it. For example, 2000 rows give a first block of 1027
				// entries with length 1027*8+2 = 8218. A second block then follows with 973
				// entries and length 7784.
				int firstBlockSize = 1027;
				int blockSize = java.lang.Math.min(firstBlockSize, remaining);
				ms.writeInversShort(255);
				ms.writeInversShort(blockSize * 8 + 2);
				ms.writeInversShort(8);
				int blockStart = 0;
				while (remaining > 0)
				{
					int index = blockStart;
					while (index < blockStart + blockSize)
					{
						int position = this.BorderRowList.elementAt(index);
						int offset = this.BorderColumnList.elementAt(index);
						// The distance is the row position minus the matching BorderColumnList
						// value. For example, position 100, value 40 and stream start 5000 write
						// 5100 and 60.
						int distance = position - offset;
						bool invalidOffset = distance <= 0;
						if (invalidOffset)
						{
							// A non-positive distance logs an error and stops, leaving the index
							// written so far in ms.
							BaseUtils.error("XLS : offset loc<=0");
							return;
						}
						ms.writeInverseInt(position + streamStart);
						ms.writeInversShort(distance);
						ms.writeInversShort(0);
						index++;
					}
					bool lastBlock = blockSize >= remaining;
					if (lastBlock)
					{
						break;
					}
					// Later blocks hold up to 1028 entries and carry a 60 header with no extra 2
					// bytes in their length.
					int nextBlockSize = 1028;
					remaining -= blockSize;
					blockStart += blockSize;
					blockSize = java.lang.Math.min(nextBlockSize, remaining);
					ms.writeInversShort(60);
					ms.writeInversShort(blockSize * 8);
				}
			}
		}

		/// <summary>
		/// Writes one field as a typed spreadsheet cell or hands it to RenderElement as text. The
		/// return value is normally the field's bottom (YPosition plus height). It is 0 when the
		/// field is suppressed as zero or as a duplicate, or when it is too short to render.
		/// valueType starts at 11, the text path; the number, date, time and boolean branches
		/// replace it with 6, 15, 9, 10 or 8.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			158,
			54,
			162,
			136,
			99,
			99,
			100,
			111,
			99,
			105,
			100,
			99,
			164,
			105,
			112,
			116,
			100,
			169,
			100,
			105,
			111,
			181,
			204,
			125,
			138,
			113,
			137,
			101,
			108,
			134,
			164,
			163,
			108,
			105,
			106,
			100,
			103,
			134,
			106,
			100,
			115,
			169,
			135,
			166,
			131,
			102,
			108,
			105,
			106,
			100,
			103,
			132,
			106,
			100,
			111,
			169,
			135,
			166,
			131,
			99,
			105,
			163,
			104,
			180,
			105,
			105,
			105,
			105,
			105,
			102,
			105,
			133,
			137,
			171,
			171,
			106,
			101,
			255,
			8,
			76,
			227,
			59,
			99,
			136,
			111,
			174,
			104,
			171,
			105,
			105,
			123,
			163,
			112,
			227,
			69,
			136,
			255,
			23,
			72,
			109,
			136,
			139,
			101,
			190,
			179,
			101,
			116,
			191,
			6,
			179,
			111,
			105,
			100,
			110,
			106,
			137,
			124,
			169,
			103,
			104,
			159,
			2,
			163,
			112,
			105,
			171,
			159,
			13,
			113,
			169,
			105,
			106,
			105,
			110,
			136,
			116,
			56,
			166,
			159,
			1,
			195,
			117,
			132
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		protected internal override int WriteField(FieldElement fe, int i)
		{
			this.HasFooter = true;
			object value = null;
			int valueType = 11;
			int bottom = fe.YPosition + fe.getHeight();
			int numberKind = 0;
			int horizontalAlign = cytanor.report.renderer.GeneralPropertyFormulas.GetHorizontalAlign(fe);
			int textLength = 0;
			int formatIndex = 0;
			int result;
			try
			{
				Field field = fe.getField();
				// The raw value goes through the element's manual format formula before it is
				// classified.
				value = this.GetDataSource().GetFieldValue(false, field);
				value = FormulaEvaluator.EvaluateValue(fe.getManualFormatFormula(), value, fe.getField());
				bool isNull = value == null;
				if (isNull)
				{
					// A null value produces no cell, but the caller still receives the field
					// bottom.
					result = bottom;
					return result;
				}
				bool isNumber = value is java.lang.Number;
				if (isNumber)
				{
					double doubleValue = ((java.lang.Number)value).doubleValue();
					// Only -0.0 has a zero double value with nonzero bits, so negative zero is
					// stored as +0.0.
					bool isNegativeZero = doubleValue == 0.0 && java.lang.Double.doubleToLongBits(doubleValue) != 0L;
					if (isNegativeZero)
					{
						value = new java.lang.Double(0.0);
					}
				}
				// A non-Number value whose field has valueType 7 also takes the numeric branch
				// below.
				bool isNotNumeric = !(value is java.lang.Number) && (field == null || field.valueType != 7);
				if (isNotNumeric)
				{
					// java.sql.Date and java.sql.Time are tested before java.util.Date because
					// both derive from it.
					bool isSqlDate = value is java.sql.Date;
					if (isSqlDate)
					{
						valueType = 9;
					}
					else
					{
						bool isSqlTime = value is java.sql.Time;
						if (isSqlTime)
						{
							valueType = 10;
						}
						else
						{
							bool isDate = value is java.util.Date;
							if (isDate)
							{
								valueType = 15;
							}
							else
							{
								bool isBoolean = value is java.lang.Boolean;
								if (isBoolean)
								{
									valueType = 8;
								}
								else
								{
									string text;
									bool isString = value is string;
									if (isString)
									{
										text = (string)value;
									}
									else
									{
										text = ElementUtil.ResolveValue(fe, this, value);
									}
									textLength = java.lang.String.instancehelper_length(text);
									// Empty text writes nothing and returns the field bottom.
									bool isEmpty = textLength == 0;
									if (isEmpty)
									{
										int emptyResult = bottom;
										result = emptyResult;
										return result;
									}
								}
							}
						}
					}
				}
				else
				{
					int useNumberFormat = this.IsNumberFormatted(fe) ? 1 : 0;
					// Suppress-if-zero returns 0, so the caller treats the field as taking no
					// space.
					bool suppressZero = fe.getSuppressIfZero() && ExcelCell.IsZero(value);
					if (suppressZero)
					{
						result = 0;
						return result;
					}
					bool noAlign = horizontalAlign == 0;
					// With no explicit alignment, a field whose type is 12 gets alignment 1 and
					// every other field gets 3.
					if (noAlign)
					{
						bool isSpecialType = field.type == 12;
						if (isSpecialType)
						{
							horizontalAlign = 1;
						}
						else
						{
							horizontalAlign = 3;
						}
					}
					valueType = 6;
					bool isDouble = value is java.lang.Double;
					if (isDouble)
					{
						java.lang.Double d = (java.lang.Double)value;
						bool isNaN = d.isNaN();
						if (isNaN)
						{
							// NaN and infinities become text cells, with "?" or "-?" for infinity,
							// and number formatting is turned off for them.
							valueType = 11;
							value = "";
							useNumberFormat = 0;
						}
						else
						{
							bool isInfinite = d.isInfinite();
							if (isInfinite)
							{
								valueType = 11;
								bool notNegativeInfinity = d.doubleValue() != double.NegativeInfinity;
								if (notNegativeInfinity)
								{
									value = "?";
								}
								else
								{
									value = "-?";
								}
								useNumberFormat = 0;
							}
							else
							{
								numberKind = 2;
							}
						}
					}
					else
					{
						bool isFloat = value is java.lang.Float;
						if (isFloat)
						{
							java.lang.Float @float = (java.lang.Float)value;
							bool isNaN = @float.isNaN();
							// A NaN float also reaches the else of the infinity test and sets
							// numberKind 1, but that has no effect because valueType is already
							// 11.
							if (isNaN)
							{
								valueType = 11;
								value = "";
								useNumberFormat = 0;
							}
							bool isInfinite = @float.isInfinite();
							if (isInfinite)
							{
								valueType = 11;
								bool notNegativeInfinity = @float.floatValue() != float.NegativeInfinity;
								if (notNegativeInfinity)
								{
									value = "?";
								}
								else
								{
									value = "-?";
								}
								useNumberFormat = 0;
							}
							else
							{
								numberKind = 1;
							}
						}
						else
						{
							bool isBigDecimal = value is java.math.BigDecimal;
							if (isBigDecimal)
							{
								// Number subclasses other than Double, Float and BigDecimal keep
								// numberKind 0 and are not passed to FormatNumberValue.
								numberKind = 3;
							}
						}
					}
					bool formatNeeded = useNumberFormat != 0;
					if (formatNeeded)
					{
						formatIndex = this.GetNumberFormatIndex((java.lang.Number)value);
					}
				}
			}
			catch (Exception ex)
			{
				// Failures are logged and reported to the engine, and the method continues with
				// whatever value and valueType were set before the exception.
				BaseUtils.printStackTrace(ex);
				string message = java.lang.String.valueOf((object)java.lang.Throwable.instancehelper_getMessage(ex));
				this.getEngine().setErrorMsg(message);
			}
			bool formatNumber = valueType == 6 && numberKind != 0;
			if (formatNumber)
			{
				value = this.FormatNumberValue(fe, value, numberKind);
			}
			bool suppressDuplicates = cytanor.report.renderer.GeneralPropertyFormulas.IsSuppressIfDuplicated(fe);
			if (suppressDuplicates)
			{
				bool hasFormulaContext = this.GetFormulaContext() != null;
				if (hasFormulaContext)
				{
					// A duplicate is detected by comparing with the previous value held in
					// LayoutState. The formula context's comparer is used when one exists.
					bool isDuplicate = this.GetFormulaContext().GetAstFactory().compare(fe.LayoutState, value) == 0;
					if (isDuplicate)
					{
						result = 0;
						return result;
					}
				}
				else
				{
					bool isDuplicate = cytanor.report.formula.FormulaComparer.CompareValues(fe.LayoutState, value) == 0;
					if (isDuplicate)
					{
						result = 0;
						return result;
					}
				}
			}
			this.UpdateRowAnchor(fe);
			switch (valueType)
			{
			case 6:
			case 8:
			case 9:
			case 10:
			case 15:
			{
				// The previous value moves to RenderState and the current one becomes LayoutState,
				// the baseline for the next duplicate check. This happens even when the height
				// check below returns 0.
				fe.RenderState = fe.LayoutState;
				fe.LayoutState = value;
				CrossTabRenderer.CellArray cells = this.GetSpanArray((object)fe, true);
				int startCell;
				if (cells != null)
				{
					// Span arrays, when present, give the start and end cells from the current
					// row, column and border offsets; otherwise the layout state supplies them. A
					// missing pending span gives endCell 0.
					startCell = CrossTabRenderer.CellArray.Resolve(cells, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth);
				}
				else
				{
					startCell = ((LayoutState2)fe.CustomData).GetRightOffset();
				}
				int endCell;
				if (cells != null)
				{
					CrossTabRenderer.CellArray spanCells = (CrossTabRenderer.CellArray)this.GetPendingSpans().@get(fe);
					if ((object)spanCells != null)
					{
						endCell = CrossTabRenderer.CellArray.Resolve(spanCells, this.CurrentTopRow, this.CurrentLeftColumn, this.CurrentBorderWidth);
					}
					else
					{
						endCell = 0;
					}
				}
				else
				{
					endCell = ((LayoutState2)fe.CustomData).GetSpanCount();
				}
				CrossTabRenderer.BlockOwner owner = new CrossTabRenderer.BlockOwner(this, fe, valueType, horizontalAlign, formatIndex);
				int backColor = cytanor.report.renderer.BorderFormulas.GetBackColor(fe);
				int styleIndex = -1;
				LayoutState2 layoutState = (LayoutState2)fe.CustomData;
				bool isFrozen = layoutState.IsFrozen();
				int frozenFlag = isFrozen ? 1 : 0;
				int height = fe.getHeight();
				// A growable field that has grown at least once takes CellTextLength as its height
				// when that value is larger.
				bool growsToText = this.CellTextLength > height && cytanor.report.renderer.GeneralPropertyFormulas.CanGrow(fe) && fe.CanGrowCount >= 1;
				if (growsToText)
				{
					height = this.CellTextLength;
				}
				// Any height under 80 is skipped; the method returns 0 without adding a cell.
				bool tooSmall = height < 80;
				if (tooSmall)
				{
					bool debug = BaseUtils.isDebug();
					if (debug)
					{
						BaseUtils.debug("field can not be rendered: height is too small: " + height);
					}
					return 0;
				}
				bool isDateValue = valueType == 15 || valueType == 9 || valueType == 10;
				if (isDateValue)
				{
					java.util.Date date = (java.util.Date)value;
					value = this.ConvertDate(date, valueType);
				}
				CrossTabRenderer.CellBox cell = new CrossTabRenderer.CellBox(this, owner, value, valueType, styleIndex, backColor, startCell, endCell, this.RowHeightSum, height, cytanor.report.renderer.GeneralPropertyFormulas.GetHyperlinkUrl(fe), layoutState.IsExpanded(), frozenFlag != 0);
				bool shrink = this.IsGrouped && this.shrinkToFit;
				if (shrink)
				{
					cell.SetFitWidth(true);
				}
				this.AddBlock(cell);
				// The cell is registered twice, once with the default kind and once with kind 2.
				this.AddBlock(cell, 2);
				bool pageBreak = this.HasPageBreak();
				if (pageBreak)
				{
					// At a page break the accumulated image count is attached to this cell and
					// then reset.
					CrossTabRenderer.CellBox.SetImageCount(cell, this.ImageCount);
					this.ImageCount = 0;
				}
				CrossTabRenderer.BlockStyle.ApplyBorder(this.BorderCellWriterState, cytanor.report.renderer.BorderFormulas.GetLeftLineStyle(fe), cytanor.report.renderer.BorderFormulas.GetTopLineStyle(fe), cytanor.report.renderer.BorderFormulas.GetRightLineStyle(fe), cytanor.report.renderer.BorderFormulas.GetBottomLineStyle(fe), cytanor.report.renderer.BorderFormulas.GetForeColor(fe), cytanor.report.renderer.BorderFormulas.GetLineWidth(fe));
				// Borders go into the shared writer state before WriteBlock draws them over the
				// cell's start and end columns and its top and bottom bounds.
				this.WriteBlock(this.BorderCellWriterState, startCell, endCell, cell.TopBound, cell.BottomBound, false);
				result = bottom;
				break;
			}
			default:
			{
				// Text longer than 255 characters is flagged to RenderElement.
				int elementBottom = this.RenderElement(fe, i, 0, textLength > 255);
				result = elementBottom;
				break;
			}
			}
			return result;
		}

		/// <summary>
		/// Prepares per-section grid state before the base class lays out the section. For sections
		/// in SectionSet, a sheet is ensured for row height/255 (510 gives row 2). The base
		/// receives the section height in place of the index argument.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			252,
			162,
			104,
			104,
			127,
			2,
			100,
			105,
			205,
			105,
			105,
			105,
			137,
			105,
			167,
			116,
			137,
			107,
			109,
			200,
			123,
			202,
			104,
			200,
			116,
			182,
			109
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.permissions.AccessDeniedException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void BeginSection(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i)
		{
			Section section = sectionRenderer.GetSection();
			int height = section.getHeight();
			bool inSectionSet = this.SectionSet != null && this.SectionSet.contains(sectionRenderer.GetSection());
			if (inSectionSet)
			{
				int row = height / 255;
				this.FontMetrics.EnsureSheetForRow(row);
			}
			Section currentSection = sectionRenderer.GetSection();
			bool isMainReport = this.subreportId == 0;
			if (isMainReport)
			{
				bool forceRowBreak = this.ForceRowBreak;
				if (forceRowBreak)
				{
					this.UpdateGroupLevel(currentSection);
				}
				bool isPaginated = this.IsPaginated;
				if (isPaginated)
				{
					this.TrackRowChanges();
				}
			}
			// ActiveSectionIndex is offset by ColumnShift, which SetSubreportOffsets sets for
			// child renderers.
			this.ActiveSectionIndex = this.ColumnShift + this.GetColumnIndex();
			base.BeginSection(sectionRenderer, height);
			bool hasColumns = base.IsMultiColumnRegion(currentSection);
			if (hasColumns)
			{
				// In a multi-column region the left column comes from ComputeRatio and the right
				// column is 1. Outside one they are -1 and 0, and -1 marks "no column" for
				// children.
				this.CurrentLeftColumn = this.ComputeRatio();
				this.CurrentRightColumn = 1;
				bool flushLayout = this.CurrentLeftColumn == 0 && this.subreportId == 0 && this.IsSectionSuppressed(currentSection);
				if (flushLayout)
				{
					this.FlushPendingLayout(true);
				}
			}
			else
			{
				this.CurrentLeftColumn = -1;
				this.CurrentRightColumn = 0;
			}
			// For example, CurrentBottomRow 1 in a multi-column region gives a border width of 2,
			// and 1 outside it.
			this.CurrentBorderWidth = this.CurrentBottomRow + this.CurrentRightColumn;
			// This bottom block stays open until FinishSection assigns its lower bound.
			this.BottomCellRegion = this.CreateBorderBlock(currentSection, this.ActiveSectionIndex, 0);
			this.ColumnWidthBuffer = this.GetSectionSizes();
		}

		/// <summary>
		/// Sections need no extra arrangement in this renderer, so this override does nothing.
		/// </summary>
		[LineNumberTable(1876)]
		protected internal override void ArrangeSection(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i1, int i2)
		{
		}

		/// <summary>
		/// Closes the section's bottom border block against a horizontal grid line, after
		/// CompleteSection and before ReleaseSection.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			175,
			130,
			136,
			105,
			108,
			121,
			105,
			127,
			6,
			176,
			123,
			139,
			143,
			114,
			168,
			106
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void FinishSection(cytanor.report.renderer.@base.SectionRenderer sectionRenderer, int i)
		{
			Section section = sectionRenderer.GetSection();
			this.CompleteSection(sectionRenderer, i);
			bool hasBottomRegion = this.BottomCellRegion != null;
			if (hasBottomRegion)
			{
				// sectionBottom is the block's top position plus the section height; for example,
				// 1000 + 300 gives 1300.
				int sectionBottom = CrossTabRenderer.CellBounds.GetPosition(this.BottomCellRegion.TopBound) + section.getHeight();
				bool noRows = this.LeftRowBand == null;
				if (noRows)
				{
					BaseUtils.error("no rows found in the section id=" + this.subreportId);
					this.CloseBlock(this.BottomCellRegion, 0);
				}
				else
				{
					// A new grid line is taken when the band is still the block's own top, or when
					// the section ends more than 100 below it. With a band at 1150, 1300 > 1250
					// creates a line at 1300; a band at 1250 is reused.
					bool needsNewRow = this.LeftRowBand == this.BottomCellRegion.TopBound || sectionBottom > CrossTabRenderer.CellBounds.GetPosition(this.LeftRowBand) + 100;
					if (needsNewRow)
					{
						this.LeftRowBand = this.GetOrCreateGridLine(sectionBottom, 2);
					}
					this.BottomCellRegion.BottomBound = this.LeftRowBand;
					// Clearing the region makes a later FinishSection without a matching
					// BeginSection skip this step.
					this.BottomCellRegion = null;
				}
			}
			this.ReleaseSection(sectionRenderer);
		}

		/// <summary>
		/// Passes grid offsets from this renderer to a child subreport renderer, which must be a
		/// CrossTabRenderer. The child's top row is the parent's left column; -1 means the parent
		/// is outside a multi-column region.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			146,
			130,
			105,
			200,
			109,
			109,
			109,
			106,
			168,
			127,
			8,
			136,
			116,
			117,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void SetSubreportOffsets(ReportRendererBase renderer, Subreport s)
		{
			base.SetSubreportOffsets(renderer, s);
			CrossTabRenderer child = (CrossTabRenderer)renderer;
			child.CurrentTopRow = this.CurrentLeftColumn;
			child.SetStartCells(this.RowStyleMap);
			child.SetEndCells(this.ColumnStyleMap);
			bool hasTopRow = child.CurrentTopRow != -1;
			if (hasTopRow)
			{
				child.CurrentBottomRow = 1;
			}
			// The child is marked ready only for a growable subreport that has not yet grown, when
			// the parent has no multi-column layout or its column count is 0 or less.
			bool ready = s.CanGrow && s.CanGrowCount == 0 && (!this.hasMultiColumn || this.getReportProperties().ColumnCount <= 0);
			if (ready)
			{
				child.IsReady = true;
			}
			// The child's columns are shifted by the parent's active index plus the subreport's
			// YPosition, and a border block of kind 2 is opened on the parent at that shift.
			child.ColumnShift = this.ActiveSectionIndex + s.YPosition;
			this.TopCellRegion = this.CreateBorderBlock(s, child.ColumnShift, 2);
			child.CellMode = this.CellMode;
		}

		/// <summary>
		/// On-demand subreports become a placeholder text label that copies the subreport's right
		/// and bottom offsets and is marked expanded; others render their content through the child
		/// renderer.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			139,
			66,
			104,
			108,
			105,
			108,
			127,
			2,
			127,
			2,
			114,
			111,
			130,
			107
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void RenderSubreport(ReportRendererBase renderer, Subreport s, int i, bool b, byte[] barr)
		{
			CrossTabRenderer child = (CrossTabRenderer)renderer;
			bool onDemand = s.OnDemand;
			if (onDemand)
			{
				Text text = this.CreateSubreportText(s);
				text.CustomData = new LayoutState2();
				((LayoutState2)text.CustomData).SetRightOffset(((LayoutState2)s.CustomData).GetRightOffset());
				((LayoutState2)text.CustomData).SetBottomOffset(((LayoutState2)s.CustomData).GetBottomOffset());
				((LayoutState2)text.CustomData).SetExpanded(true);
				this.WriteLabel(text, s.getHeight());
			}
			else
			{
				this.RenderSubreportContent(child, s);
			}
		}

		/// <summary>
		/// Places a data-bound picture from its field value and returns PlaceImage's result, or 0
		/// when no decoder accepts the value. A ReportException while reading leaves the value
		/// null. Image size is the element size divided by 15, so 1500 by 750 requests 100 by 50.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			100,
			98,
			141,
			104,
			131,
			191,
			7,
			3,
			162,
			105,
			101,
			131,
			156,
			105,
			101,
			115,
			124,
			136
		})]
		[ThrowsAttribute(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int ArrangeContent(cytanor.report.renderer.@base.PictureElementState state, int i)
		{
			AbstractPictureElement abstractPictureElement = (AbstractPictureElement)state.GetElement();
			this.UpdateRowAnchor(abstractPictureElement);
			object value = null;
			try
			{
				value = this.GetDataSource().GetFieldValue(false, abstractPictureElement.getField());
			}
			catch (ReportException)
			{
			}
			IPictureData pictureData = DecoderFactory.getDecoder(value);
			bool noDecoder = pictureData == null;
			int result;
			if (noDecoder)
			{
				result = 0;
			}
			else
			{
				java.awt.Image image = pictureData.getImage(abstractPictureElement.getWidth() / 15, abstractPictureElement.getHeight() / 15);
				state.SetDecoder(pictureData);
				bool noImage = image == null;
				if (noImage)
				{
					// An undecodable value is replaced by an error image of the same size carrying
					// the localized message, which is also logged.
					string msg = cytanor.report.i18n.Msg.getMsg("UnknownBlobData", new object[0]);
					image = DecoderFactory.getErrorImage(msg, abstractPictureElement.getWidth() / 15, abstractPictureElement.getHeight() / 15);
					BaseUtils.error(msg);
				}
				result = this.PlaceImage(image, state);
			}
			return result;
		}

		/// <summary>
		/// Draws a border line. The line counts as inside the active section only when its parent
		/// section is ActiveSection, and the last flag is passed through.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			93,
			161,
			68,
			99,
			112,
			195,
			115
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void DrawLineElement(int i1, int i2, int i3, int i4, AbstractLineElement ale, bool b)
		{
			int lastFlag = b ? 1 : 0;
			int inActiveSection = 1;
			bool otherSection = this.ActiveSection != ale.ParentSection;
			if (otherSection)
			{
				inActiveSection = 0;
			}
			this.DrawBorderLine(i1, i2, i3, i4, ale, inActiveSection != 0, true, lastFlag != 0);
		}

		/// <summary>
		/// Loads a static picture's image and decoder and places it with the same PlaceImage path
		/// as data-bound pictures.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			71,
			162,
			141,
			104,
			109
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int MeasureElement(cytanor.report.renderer.@base.PictureElementState state, int i)
		{
			Picture picture = (Picture)state.GetElement();
			java.awt.Image image = PictureImageHelper.LoadPictureImage(picture);
			state.SetDecoder(PictureImageHelper.GetPictureDecoder(picture));
			return this.PlaceImage(image, state);
		}

		/// <summary>
		/// Renders the chart to an image and writes it when one is produced. The row anchor is
		/// updated either way, and the result is always the chart's bottom edge.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			68,
			162,
			105,
			136,
			100,
			159,
			11
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override int MeasureChart(Chart2 chart)
		{
			java.awt.Image image = this.RenderChartImage(chart);
			this.UpdateRowAnchor(chart);
			bool hasImage = image != null;
			if (hasImage)
			{
				this.WriteImage(image, chart.XPosition, chart.YPosition, chart.getWidth(), chart.getHeight(), chart, cytanor.report.renderer.GeneralPropertyFormulas.GetToolTipText(chart), false, true);
			}
			return chart.YPosition + chart.getHeight();
		}

		/// <summary>
		/// Scales a width into spreadsheet column units by 256/104, rounded to nearest because 52
		/// is half of 104. For example, 100 gives 25652/104 = 246 and 0 gives 0. A negative width
		/// is treated as 100.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			64,
			98,
			101,
			133
		})]
		internal static int ConvertToExcelWidth(int i)
		{
			bool isNegative = i < 0;
			if (isNegative)
			{
				i = 100;
			}
			return (i * 256 + 52) / 104;
		}

		/// <summary>
		/// Supplies the state object that ApplyRenderState and ApplyGroupState use to record and
		/// roll back the aux stream length.
		/// </summary>
		[LineNumberTable(2380)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override cytanor.report.renderer.@base.LineRenderState CreatePageStyle()
		{
			return new CrossTabRenderer.RenderState();
		}

		/// <summary>
		/// Records the current aux stream length so ApplyGroupState can truncate back to it.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			57,
			66,
			104,
			114
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyRenderState(cytanor.report.renderer.@base.LineRenderState state)
		{
			CrossTabRenderer.RenderState renderState = (CrossTabRenderer.RenderState)state;
			renderState.renderCount = this.auxStream.size();
		}

		/// <summary>
		/// Rolls the aux stream back to the recorded length, discarding later output; recorded 400
		/// with size 520 truncates to 400. A stream now shorter than the record cannot be restored
		/// and throws.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			55,
			98,
			104,
			116,
			145,
			116
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void ApplyGroupState(cytanor.report.renderer.@base.LineRenderState state)
		{
			CrossTabRenderer.RenderState renderState = (CrossTabRenderer.RenderState)state;
			bool dataLost = renderState.renderCount > this.auxStream.size();
			if (dataLost)
			{
				throw new java.lang.RuntimeException("restore impossible, data lost");
			}
			this.auxStream.setLength(renderState.renderCount);
		}

		/// <summary>
		/// Reports that this renderer does not support restoring.
		/// </summary>
		[LineNumberTable(2409)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override bool CanRestore()
		{
			return false;
		}

		/// <summary>
		/// Reports that this renderer has no group tree.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2417)]
		public override bool hasGroupTree()
		{
			return false;
		}

		/// <summary>
		/// Accepts every value element.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2425)]
		internal override bool CanRender(AbstractValueElement ave)
		{
			return true;
		}

		/// <summary>
		/// Page breaks are allowed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2433)]
		protected internal override bool AllowsPageBreak()
		{
			return true;
		}

		/// <summary>
		/// Marks the sheet as started so WriteOutputFile flushes cross-tabs even when none are
		/// pending; the stream argument is not used.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			157,
			45,
			162,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal override void WriteState(MemoryStream ms)
		{
			this.IsSheetStarted = true;
		}

		/// <summary>
		/// Writes nothing; output goes through WriteOutputFile.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(2443)]
		protected internal override void RenderToStream(MemoryStream ms)
		{
		}
	}
}
