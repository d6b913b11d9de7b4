/*
 * Turns a binary report definition into the renderer's object model: areas, sections, elements,
 * fields, groups, charts, cross-tabs and subreports. The constructor walks the stream block by
 * block through ReadBlock. ReadBlock reads a header, unmasks the payload and passes it to a
 * handler chosen by the block code. Many handlers parse a block nested in their own payload
 * through ReadNested, then consume their child blocks with ReadBlocksUntil up to a closing code.
 * Fields such as currentElement, currentSection, currentContainer and currentCrossTab tell later
 * blocks which object to configure, so the handlers rely on the stream's block order. After the
 * walk, the constructor prunes the field list and the group fields.
 */
using System;

namespace cytanor.report
{
	/// <summary>
	/// All parsing happens inside the constructor. The instance fields carry the read cursor and
	/// the objects under construction from one handler call to the next, so an instance is used
	/// once and then dropped.
	/// </summary>
	internal class ReportBlockReader : java.lang.Object
	{
		/// <summary>
		/// The body is empty, so calling this changes no state.
		/// </summary>
		public static void InitializeStatics()
		{
		}

		/// <summary>
		/// Returns the field it is given. ReadDatabaseField sends every field through here except
		/// when the first datasource has a single table source with SQL text.
		/// </summary>
		internal static DatabaseField PassThroughField(DatabaseTables dt, DatabaseField df)
		{
			return df;
		}

		/// <summary>
		/// Drops every group field whose group is null or lacks a header or footer area, replacing
		/// the array with a shorter copy each time. A null array is left as it is.
		/// </summary>
		internal static void ApplyGroupFields(ReportRendererBase report)
		{
			if (report.groupFields == null)
			{
				return;
			}
			int index = 0;
			for (;;)
			{
				if (index >= report.groupFields.Length)
				{
					break;
				}
				GroupField groupField = report.groupFields[index];
				// A group gets its Header and Footer from ReadAreaPair, so a group field pointing
				// at a group built without both areas cannot take part in grouping and is removed.
				if (groupField.getGroup() == null || groupField.getGroup().Header == null || groupField.getGroup().Footer == null)
				{
					// The last remaining element is being removed, so the result is an empty array
					// and the scan stops.
					if (report.groupFields.Length == 1)
					{
						report.groupFields = new GroupField[0];
						return;
					}
					GroupField[] remaining = new GroupField[report.groupFields.Length - 1];
					Array.Copy(report.groupFields, 0, remaining, 0, index);
					Array.Copy(report.groupFields, index + 1, remaining, index, remaining.Length - index);
					report.groupFields = remaining;
					// The elements after the removed one have shifted down by one, so the index
					// steps back before the increment below. For example, [A, B, C] with B invalid
					// becomes [A, C], and C is checked next at index 1.
					index--;
				}
				index++;
			}
		}

		/// <summary>
		/// Builds a Subreport element and makes it current. The common element header is parsed
		/// first as a nested block. The 32-bit subreport id follows it, and the on-demand flag sits
		/// six bytes later.
		/// </summary>
		private object ReadSubreport(byte[] barr)
		{
			Subreport.InitSubreportStatics();
			Subreport subreport = new Subreport(renderer, currentSection, false);
			currentElement = subreport;
			int[] offset = new int[1];
			ReadNested(barr, 0, offset);
			subreport.SubreportId = GetInt32(barr, offset[0]);
			subreport.OnDemand = (GetInt16(barr, offset[0] + 6) == 1);
			// Skips the 8-byte fixed part so the offset lands on the two formula references, the
			// link label first and the tab label second.
			offset[0] += 8;
			subreport.OnDemandLinkLabelFormula = (FormulaField)ReadFieldReference(barr, offset);
			subreport.OnDemandTabLabelFormula = (FormulaField)ReadFieldReference(barr, offset);
			// Reads the subreport's child blocks, such as format and link blocks, up to the
			// closing code 14500. currentElement stays on this subreport while they are read.
			ReadBlocksUntil(14500);
			// Set only after the child blocks are read. ReadSection looks at it, together with
			// renderer.subreportId, to decide whether a section spans the full paper width.
			currentSubreport = subreport;
			return subreport;
		}

		/// <summary>
		/// Rebuilds the record list from the database fields whose sourceField is null.
		/// ResolveField already redirects references from the other fields to their sourceField, so
		/// those fields are left out of the new list.
		/// </summary>
		internal static void BuildFieldList(ReportRendererBase report)
		{
			cytanor.report.list.DatabaseFieldList list = new cytanor.report.list.DatabaseFieldList();
			int index = 0;
			for (;;)
			{
				if (index >= report.GetRecordList().Size())
				{
					break;
				}
				DatabaseField field = report.GetRecordList().GetField(index);
				if (field.sourceField == null)
				{
					list.Add(field);
				}
				index++;
			}
			report.SetRecordList(list);
		}

		/// <summary>
		/// Reads the link table of the current subreport. The nested payload starts with a 16-bit
		/// link count, and every link then arrives as its own block.
		/// </summary>
		private object ReadSubreportLinks(byte[] barr)
		{
			byte[] data = (byte[])ReadNested(barr, 0);
			// currentElement must still be the Subreport built by ReadSubreport; the cast throws
			// otherwise.
			Subreport subreport = (Subreport)currentElement;
			SubreportLink[] links = new SubreportLink[GetInt16(data, 0)];
			subreport.SubreportLinks = links;
			int index = 0;
			while (true)
			{
				if (index >= links.Length)
				{
					break;
				}
				// Each link block is handled by ReadSubreportLink, which also reads currentElement
				// as its owning subreport.
				links[index] = (SubreportLink)ReadNextBlock();
				index++;
			}
			// Consumes the remaining blocks up to and including the closing code 14597.
			ReadBlocksUntil(14597);
			return links;
		}

		/// <summary>
		/// Consumes one length-prefixed string and returns null, so the block leaves no trace in
		/// the model.
		/// </summary>
		private object SkipStringBlock(byte[] barr)
		{
			int[] offset = new int[1];
			ReadString(barr, offset);
			return null;
		}

		/// <summary>
		/// Reads a 16-bit prompt index and then a field reference from the main report. An optional
		/// field type and field index sit at the very end of the payload.
		/// </summary>
		private SubreportLink ReadSubreportLink(byte[] barr)
		{
			SubreportLink link = new SubreportLink((Subreport)currentElement);
			int[] offset = new int[]
			{
				0
			};
			int promptIndex = ReadInt16(barr, offset);
			Field mainField = ReadFieldReference(barr, offset);
			java.lang.Integer fieldIndex = null;
			int fieldType = 0;
			// The trailing pair is present only when exactly five bytes remain. The byte before
			// the last four is skipped. Otherwise the type stays 0, which MapLinkFieldType turns
			// into 14, and the index stays null.
			if (barr.Length - offset[0] == 5)
			{
				offset[0] = barr.Length - 4;
				fieldType = ReadInt16(barr, offset);
				fieldIndex = new java.lang.Integer(ReadInt16(barr, offset));
			}
			// A failure in any setter is printed rather than thrown, so a damaged link still
			// returns an object and the parse goes on.
			try
			{
				link.SetPendingPromptIndex(promptIndex);
				link.setMainField(mainField, false);
				link.SetPendingFieldIndex(fieldIndex);
				link.SetPendingFieldType(MapLinkFieldType(fieldType));
			}
			catch (Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return link;
		}

		/// <summary>
		/// Builds a Text element and makes it current. It reads the common element header nested,
		/// skips six bytes, and then reads the can-grow count and the paragraph count. The
		/// paragraph array is sized here and filled by ReadParagraphs.
		/// </summary>
		private object ReadText(byte[] barr)
		{
			int[] offset = new int[1];
			Text.InitializeStatics6();
			Text text = new Text(renderer, currentSection);
			currentElement = text;
			ReadNested(barr, 0, offset);
			offset[0] += 6;
			text.CanGrowCount = ReadInt16(barr, offset);
			int count = ReadInt16(barr, offset);
			text.paragraphs = new Paragraph[count];
			// When this Text is parsed through ReadNested, as ReadNestedText does for code 14503,
			// the nested payload ends right after the fixed part. position then equals
			// buffer.Length, so the paragraphs are left for the caller to read from the outer
			// stream.
			if (buffer.Length == position)
			{
				return text;
			}
			ReadParagraphs(text);
			ReadBlocksUntil(14502);
			return text;
		}

		/// <summary>
		/// Builds a Paragraph inside the current Text. The 32-bit left, right and first-line
		/// indents sit at offsets 0, 4 and 8, the 16-bit alignment at 11, the tab count at 13 and
		/// the part count at 15.
		/// </summary>
		private object ReadParagraph(byte[] barr)
		{
			// Saved so that currentElement can be set back to the owning Text once the paragraph's
			// child blocks are read; later format blocks then configure the Text again.
			Element previous = currentElement;
			Paragraph.ResetStaticFields();
			Paragraph paragraph = new Paragraph((Text)currentElement);
			currentElement = paragraph;
			paragraph.ParentSection = currentSection;
			paragraph.setLeftIndent(GetInt32(barr, 0));
			paragraph.setRightIndent(GetInt32(barr, 4));
			paragraph.setFirstLineIndent(GetInt32(barr, 8));
			paragraph.HorAlign = GetInt16(barr, 11);
			int tabCount = GetInt16(barr, 13);
			int index = 0;
			while (true)
			{
				if (index >= tabCount)
				{
					break;
				}
				// Tab-stop blocks are read only to move past them; their results are discarded.
				ReadNextBlock();
				index++;
			}
			int partCount = GetInt16(barr, 15);
			paragraph.Elements = new AbstractFontElement[partCount];
			int part = 0;
			while (true)
			{
				if (part >= partCount)
				{
					break;
				}
				// Each part block (text part or field part) reads currentElement as its Paragraph
				// parent, which is why currentElement is switched above.
				paragraph.Elements[part] = (AbstractFontElement)ReadNextBlock();
				part++;
			}
			// Line spacing is optional. Byte 17 selects the kind: 1 means an absolute 16-bit value
			// at 20, anything else a relative value at 18. Each value is read only when the
			// payload is long enough to hold it.
			if (barr.Length > 17)
			{
				int spacingType = (sbyte)barr[17];
				if (spacingType == 1)
				{
					if (barr.Length > 20)
					{
						paragraph.setLineSpacingAbsolute(GetInt16(barr, 20));
					}
				}
				else if (barr.Length > 18)
				{
					paragraph.setLineSpacingRelative(GetInt16(barr, 18));
				}
			}
			ReadBlocksUntil(14529);
			currentElement = previous;
			return paragraph;
		}

		/// <summary>
		/// Builds a TextPart inside the current Paragraph and decodes its label.
		/// </summary>
		private object ReadTextPart(byte[] barr)
		{
			Element previous = currentElement;
			TextPart.InitializeStatics7();
			TextPart textPart = new TextPart((Paragraph)currentElement, renderer);
			currentElement = textPart;
			// The child blocks are read before the label. The font block among them lets ReadFont
			// store the charset byte in this part's MinWidth, and DecodeText then uses it to pick
			// the code page. For example, a charset of 204 makes the label decode with code page
			// 1251.
			ReadBlocksUntil(14531);
			// The label is a 32-bit length followed by the text bytes, starting at offset 4.
			int length = GetInt32(barr, 0);
			textPart.Label = DecodeText(barr, 4, length, currentElement.MinWidth);
			currentElement = previous;
			return textPart;
		}

		/// <summary>
		/// Builds a FieldPart inside the current Paragraph, binds its field from the reference at
		/// the start of the payload, and reads its child blocks up to 14533.
		/// </summary>
		private object ReadFieldPart(byte[] barr)
		{
			Element previous = currentElement;
			FieldPart.InitStatics();
			FieldPart fieldPart = new FieldPart((Paragraph)currentElement, renderer);
			currentElement = fieldPart;
			// Set before the child blocks are read, because ReadNumberFormat tests PendingUpdate
			// when it decides whether to apply a number format that equals the default.
			fieldPart.PendingUpdate = true;
			int[] offset = new int[]
			{
				0
			};
			fieldPart.BoundField = ReadFieldReference(barr, offset);
			ReadBlocksUntil(14533);
			currentElement = previous;
			return fieldPart;
		}

		/// <summary>
		/// Builds a static Picture and makes it current. The common header is nested, and the child
		/// blocks up to 14512 set cropping, id and format.
		/// </summary>
		private object ReadPicture(byte[] barr)
		{
			Picture.InitializeStatics5();
			Picture picture = new Picture(renderer, currentSection);
			currentElement = picture;
			ReadNested(barr, 0);
			ReadBlocksUntil(14512);
			return picture;
		}

		/// <summary>
		/// Crop and scale values apply only when the current element is a Picture or
		/// DatabasePicture; for any other element the block is ignored.
		/// </summary>
		private object ReadPictureCropping(byte[] barr)
		{
			if (currentElement is Picture || currentElement is DatabasePicture)
			{
				int left = GetInt16(barr, 0);
				int top = GetInt16(barr, 2);
				int right = GetInt16(barr, 4);
				int bottom = GetInt16(barr, 6);
				// A payload longer than 16 bytes also carries 32-bit crop values at 16, 20, 24 and
				// 28, and these replace the 16-bit ones read above.
				if (barr.Length > 16)
				{
					left = GetInt32(barr, 16);
					top = GetInt32(barr, 20);
					right = GetInt32(barr, 24);
					bottom = GetInt32(barr, 28);
				}
				// Scales are stored as 32-bit values and divided by 10 and then by 100. For
				// example, 1000 gives 100.0 and then a factor of 1.0.
				double widthScale = GetInt32(barr, 8) / 10d;
				double heightScale = GetInt32(barr, 12) / 10d;
				((AbstractPictureElement)currentElement).setLeftCropping(left);
				((AbstractPictureElement)currentElement).setTopCropping(top);
				((AbstractPictureElement)currentElement).setRightCropping(right);
				((AbstractPictureElement)currentElement).setBottomCropping(bottom);
				((AbstractPictureElement)currentElement).setWidthScalingFactor(widthScale / 100.0);
				((AbstractPictureElement)currentElement).setHeightScalingFactor(heightScale / 100.0);
			}
			return null;
		}

		/// <summary>
		/// Stores the 16-bit value at offset 2 as the image id. currentElement must be a Picture;
		/// the cast throws otherwise.
		/// </summary>
		private object ReadPictureId(byte[] barr)
		{
			((Picture)currentElement).ImageId = GetInt16(barr, 2);
			return null;
		}

		/// <summary>
		/// Builds a DatabasePicture and makes it current. Its field reference follows the nested
		/// header, and its child blocks run up to 14514.
		/// </summary>
		private object ReadDatabasePicture(byte[] barr)
		{
			DatabasePicture.InitStatics();
			DatabasePicture databasePicture = new DatabasePicture(renderer, currentSection);
			currentElement = databasePicture;
			int[] offset = new int[1];
			ReadNested(barr, 0, offset);
			databasePicture.BoundField = ReadFieldReference(barr, offset);
			ReadBlocksUntil(14514);
			return databasePicture;
		}

		/// <summary>
		/// Applies common element formatting to currentElement. Flags come from the nested payload,
		/// and the formula references that follow it are read in a fixed order.
		/// </summary>
		private object ReadElementFormat(byte[] barr)
		{
			int[] offset = new int[1];
			byte[] flags = (byte[])ReadNested(barr, 0, offset);
			currentElement.SuppressFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.HorAlignFormula = (FormulaField)ReadFieldReference(barr, offset);
			// This reference, and the optional ninth one below, are read only to keep the offset
			// in step.
			ReadFieldReference(barr, offset);
			currentElement.KeepTogetherFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.CloseBorderOnPageBreakFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.CanGrowFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.ToolTipsTextFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.HyperlinkUrlFormula = (FormulaField)ReadFieldReference(barr, offset);
			if (barr.Length > offset[0])
			{
				ReadFieldReference(barr, offset);
			}
			// The stored flag is inverted: Suppress becomes true when the 16-bit value at offset 0
			// is zero.
			currentElement.Suppress = ((GetInt16(flags, 0) != 0) ? false : true);
			// The alignment is the byte at offset 2. Keep-together, suppress-if-duplicated and
			// can-grow are 16-bit flags at 4, 6 and 8.
			currentElement.HorAlign = (sbyte)flags[2];
			currentElement.KeepTogether = ((GetInt16(flags, 4) != 0) ? true : false);
			currentElement.SuppressIfDuplicated = ((GetInt16(flags, 6) != 0) ? true : false);
			currentElement.CanGrow = ((GetInt16(flags, 8) != 0) ? true : false);
			// The strings start at offset 10 of the flags payload. The first is read and
			// discarded. The second becomes the hyperlink URL, but only for elements that
			// implement HyperlinkProperties.
			offset[0] = 10;
			ReadString(flags, offset);
			if (currentElement is HyperlinkProperties)
			{
				currentElement.setHyperlinkUrl(ReadString(flags, offset));
			}
			// The text rotation is optional and is applied only to elements that implement
			// TextProperties.
			if (flags.Length > offset[0])
			{
				int rotation = ReadInt16(flags, offset);
				if (currentElement is TextProperties)
				{
					((TextProperties)currentElement).setTextRotation(rotation);
				}
			}
			return null;
		}

		/// <summary>
		/// Builds a ChartElement and registers it with the renderer before its children are read.
		/// </summary>
		private object ReadChart(byte[] barr)
		{
			ChartElement.InitializeChartElementStatics();
			ChartElement chart = new ChartElement(currentSection, renderer.getEngine());
			currentElement = chart;
			renderer.AddItem(chart);
			ReadNested(barr, 0, null);
			// While the chart's children are read, currentContainer points at the chart, so
			// ReadGroupOptions, ReadSortField, ReadSpecifiedOrder and ReadChartSummaryOrder attach
			// their data to it. The previous container is restored afterwards.
			object previousContainer = currentContainer;
			currentContainer = chart;
			ReadBlocksUntil(14517);
			currentContainer = previousContainer;
			return chart;
		}

		/// <summary>
		/// Reads the chart's summary fields; each one follows as its own block.
		/// </summary>
		private object ReadChartSummaries(byte[] barr)
		{
			int count = GetInt32(barr, 0);
			// The count is checked for plausibility: it may not be negative or exceed one summary
			// per four remaining bytes. For example, 40 remaining bytes allow at most 10; a larger
			// count throws.
			if (count < 0 || count > (buffer.Length - position) / 4)
			{
				throw new java.lang.RuntimeException("Invalid Summary Count:" + count);
			}
			ChartElement chart = (ChartElement)currentElement;
			// Data type 44 marks a chart driven by summaries; ReadChartField uses 43.
			chart.SetDataType(44);
			chart.SetSummaryFields(new SummaryField[count]);
			int index = 0;
			for (;;)
			{
				if (index >= count)
				{
					break;
				}
				// The summary's field is still a PlaceholderField that carries only a kind and a
				// name. It is looked up by name here, and a failed lookup is logged as a warning.
				SummaryField summaryField = (SummaryField)ReadBlock(null);
				chart.GetSummaryFields()[index] = summaryField;
				PlaceholderField placeholder = (PlaceholderField)summaryField.getField();
				try
				{
					Field field = renderer.FindField(false, MapFieldKind((sbyte)placeholder.Kind), placeholder.getName());
					summaryField.setField(field);
				}
				catch (ReportException ex)
				{
					BaseUtils.warning(ex);
				}
				// The selection criteria depend only on the payload, so every pass sets the same
				// value. A last byte of 1 gives 0; otherwise byte 9 equal to 1 gives 1, byte 7
				// equal to 1 gives 2, and anything else gives 0.
				int dataType = 0;
				if (((sbyte)barr[barr.Length - 1]) == 1)
				{
					dataType = 0;
				}
				else if (((sbyte)barr[9]) == 1)
				{
					dataType = 1;
				}
				else if (((sbyte)barr[7]) == 1)
				{
					dataType = 2;
				}
				chart.SetGroupSelectionCriteria(dataType);
				// Each summary has its own flag at byte 17 + 4 × index; summary 2, for example,
				// uses byte 25. A flag of 1 sets operation code 20.
				if (barr.Length > 17 && ((sbyte)barr[17 + 4 * index]) == 1)
				{
					summaryField.SummaryOperationCode = 20;
				}
				chart.GetSummaryFields()[index].setSummaryFieldType(3);
				index++;
			}
			ReadBlocksUntil(14631);
			return chart.GetSummaryFields();
		}

		/// <summary>
		/// Adds one field to the current chart and marks the chart as field-driven (data type 43).
		/// </summary>
		private object ReadChartField(byte[] barr)
		{
			ChartElement chart = (ChartElement)currentElement;
			chart.SetDataType(43);
			int[] offset = new int[1];
			// The string at offset 6 is trimmed and discarded. The offset is then set back to 6 so
			// that the same bytes are read again as the start of a field reference.
			offset[0] = 6;
			java.lang.String.instancehelper_trim(ReadString(barr, offset));
			offset[0] = 6;
			chart.AddField(ReadFieldReference(barr, offset));
			offset[0] += 3;
			// The byte three positions past the reference holds 2 when the chart has summary
			// fields.
			chart.SetHasSummaryFields(((sbyte)barr[offset[0]]) == 2);
			ReadBlocksUntil(14624);
			return null;
		}

		/// <summary>
		/// Reads the chart's fixed-layout options block. The offset starts at 2, just past the
		/// style value, and every field after it is found by counting bytes, so the skips below
		/// must match the layout exactly.
		/// </summary>
		private object ReadChartOptions(byte[] barr)
		{
			ChartElement chart = (ChartElement)currentElement;
			int[] offset = new int[1]
			{
				2
			};
			int legacy = 0;
			int style;
			// Bytes 1 and 2 holding these values select the legacy layout. In that layout the
			// style byte at 0 is mapped through the table below, and a style not listed leaves the
			// chart's style unchanged.
			if ((sbyte)barr[1] == -125 && (sbyte)barr[2] == -24)
			{
				legacy = 1;
				style = (sbyte)barr[0];
				switch (style)
				{
				case 0:
					chart.SetStyle(0, false);
					break;
				case 1:
					chart.SetStyle(266, false);
					break;
				case 2:
					chart.SetStyle(532, false);
					break;
				case 3:
					chart.SetStyle(798, false);
					break;
				case 4:
					chart.SetStyle(1064, false);
					break;
				case 5:
					chart.SetStyle(1330, false);
					break;
				case 6:
					chart.SetStyle(1596, false);
					break;
				case 7:
					chart.SetStyle(1862, false);
					break;
				case 8:
					chart.SetStyle(2129, false);
					break;
				case 9:
					chart.SetStyle(2394, false);
					break;
				case 10:
					chart.SetStyle(2660, false);
					break;
				case 50:
					chart.SetStyle(266, false);
					break;
				}
				// In this branch byte 1 is -125, whose high bit is set, so the strings start at
				// offset 3.
				if ((((sbyte)barr[1]) & 128) > 0)
				{
					offset[0]++;
				}
			}
			else
			{
				// The newer layout stores the style as a 16-bit value at 0, while style keeps only
				// byte 0 for the layout decisions further down.
				style = (sbyte)barr[0];
				chart.SetStyle(GetInt16(barr, 0), false);
			}
			// A fixed sequence of length-prefixed strings follows. Those without a setter are read
			// only to advance the offset.
			chart.setTitle(ReadString(barr, offset));
			chart.SetSubtitle(ReadString(barr, offset));
			chart.SetFootnote(ReadString(barr, offset));
			ReadString(barr, offset);
			ReadString(barr, offset);
			chart.SetGroupAxisTitleText(ReadString(barr, offset));
			chart.SetSeriesValueAxisTitleText(ReadString(barr, offset));
			ReadString(barr, offset);
			chart.PutText(ReadString(barr, offset), 389);
			chart.PutText(ReadString(barr, offset), 390);
			chart.PutText(ReadString(barr, offset), 391);
			chart.PutText(ReadString(barr, offset), 394);
			chart.PutText(ReadString(barr, offset), 395);
			ReadString(barr, offset);
			chart.PutText(ReadString(barr, offset), 393);
			ReadString(barr, offset);
			offset[0]++;
			chart.SetSeriesLabelsDisplayedFlag(((sbyte)barr[offset[0]++]) != 0);
			chart.SetLegendPlacement((sbyte)barr[offset[0]++]);
			// Files with major version 8 that are not in CC format use other legend-placement
			// codes: 0 becomes 3, 1 becomes 4, 2 becomes 1, and any other value becomes 0.
			if (renderer.getReportProperties().GetMajorVersion() == 8 && !renderer.getReportProperties().isCCFormat())
			{
				switch (chart.GetLegendPlacement())
				{
				case 0:
					chart.SetLegendPlacement(3);
					break;
				case 1:
					chart.SetLegendPlacement(4);
					break;
				case 2:
					chart.SetLegendPlacement(1);
					break;
				default:
					chart.SetLegendPlacement(0);
					break;
				}
			}
			offset[0]++;
			// The axes are swapped when the stored byte is zero.
			chart.SetSwapAxes(((sbyte)barr[offset[0]++]) == 0);
			offset[0]++;
			// Styles 3 and 4 carry two extra bytes here, and styles 5 and 6 carry one extra byte
			// further on; both are skipped so the later offsets stay aligned.
			if (style == 3 || style == 4)
			{
				offset[0]++;
				offset[0]++;
			}
			chart.SetTextDisplayType((sbyte)barr[offset[0]++]);
			chart.SetDataTextType(false, (sbyte)barr[offset[0]++]);
			chart.SetSeriesValueAxisGridLines(((sbyte)barr[offset[0]++]) != 0);
			offset[0]++;
			chart.SetGroupAxisGridLines(((sbyte)barr[offset[0]++]) != 0);
			offset[0]++;
			// The range minimum and maximum are stored as big-endian 64-bit IEEE double bit
			// patterns.
			chart.SetRangeMin(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)));
			chart.SetRangeMax(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)));
			offset[0] += 32;
			chart.SetNumberOfDivisions(false, (sbyte)barr[offset[0]++]);
			offset[0] += 2;
			chart.setAutoRange(((sbyte)barr[offset[0]++]) != 0);
			offset[0] += 2;
			chart.SetAutomaticScale(((sbyte)barr[offset[0]++]) != 0);
			offset[0] += 5;
			chart.SetShapeChoice((sbyte)barr[offset[0]++]);
			offset[0] += 8;
			chart.SetColorSeriesTransparently(((sbyte)barr[offset[0]++]) != 0);
			chart.SetShapeSize(false, (sbyte)barr[offset[0]++]);
			chart.SetPieLegendLayout(false, (sbyte)barr[offset[0]++]);
			if (style == 5 || style == 6)
			{
				offset[0]++;
			}
			offset[0] += 26;
			// The legacy layout ends after this fixed part, so the auto-title and label fields are
			// read only for newer files.
			if (legacy != 0)
			{
				return null;
			}
			ReadString(barr, offset);
			ReadString(barr, offset);
			offset[0] += 73;
			// The auto-title flags are optional and are read at relative positions 0, 2, 4, 10 and
			// 12.
			if (offset[0] < barr.Length)
			{
				chart.SetAutoTitleFlag(((sbyte)barr[offset[0]]) == 1);
				chart.SetAutoSubtitleFlag(((sbyte)barr[offset[0] + 2]) == 1);
				chart.SetAutoFootnoteFlag(((sbyte)barr[offset[0] + 4]) == 1);
				chart.SetGroupAutoTitleFlag(((sbyte)barr[offset[0] + 10]) == 1);
				chart.SetSeriesValueAutoTitleFlag(((sbyte)barr[offset[0] + 12]) == 1);
			}
			offset[0] += 17;
			// The label type is also optional. The draw-connected-lines flag, when present, is the
			// fifth byte from the end of the payload.
			if (offset[0] < barr.Length)
			{
				chart.SetLabelType(false, (sbyte)barr[offset[0]++]);
				offset[0] += 4;
				if (offset[0] < barr.Length)
				{
					offset[0]++;
					chart.SetDrawConnectedLines(((sbyte)barr[barr.Length - 5]) == 1);
				}
			}
			return null;
		}

		/// <summary>
		/// Attaches a summary-based sort order to the chart group at chartGroupIndex. The payload
		/// is a 16-bit count followed by that many 16-bit summary indexes.
		/// </summary>
		private object ReadChartSummaryOrder(byte[] barr)
		{
			int[] offset = new int[1];
			offset[0] = 0;
			int count = ReadInt16(barr, offset);
			ChartElement chart;
			// Without a chart container, or with no indexes, the block still uses up a group slot:
			// chartGroupIndex advances so the next group's blocks line up.
			if (count != 0 && currentContainer != null && currentContainer is ChartElement)
			{
				chart = (ChartElement)currentContainer;
			}
			else
			{
				chartGroupIndex++;
				return null;
			}
			// A raw sort of 4 selects sorting by summary. A missing BySummaryOrder is created with
			// sort type 51 and N of 0.
			Group group = chart.getGroup(chartGroupIndex);
			BySummaryOrder bySummaryOrder;
			if (group != null)
			{
				group.setRawSort(4);
				bySummaryOrder = group.bySummaryOrder;
				if (bySummaryOrder == null)
				{
					bySummaryOrder = new BySummaryOrder();
					bySummaryOrder.setSortType(51);
					bySummaryOrder.setN(0);
				}
			}
			else
			{
				chartGroupIndex++;
				return null;
			}
			int index = 0;
			for (;;)
			{
				if (index >= count)
				{
					break;
				}
				int summaryIndex = ReadInt16(barr, offset);
				// An index outside the chart's summary array is skipped.
				if (chart.GetSummaryFields() != null && summaryIndex < chart.GetSummaryFields().Length)
				{
					SummaryField summaryField = chart.GetSummaryFields()[summaryIndex];
					summaryField.setGroup(group);
					if (summaryField != null)
					{
						bySummaryOrder.addSummaryField(summaryField);
					}
				}
				index++;
			}
			// The group is written back at the same index, and chartGroupIndex is not advanced
			// here; ReadSortField advances it after applying the direction.
			group.setBySummaryOrder(bySummaryOrder);
			chart.SetGroup(group, chartGroupIndex);
			return null;
		}

		/// <summary>
		/// Reads font settings into the current element, which must be an AbstractFontElement. The
		/// color is the first four bytes of the nested payload, and the color formula reference
		/// follows it.
		/// </summary>
		private object ReadFont(byte[] barr)
		{
			int[] offset = new int[1];
			byte[] buf = (byte[])ReadNested(barr, 0, offset);
			AbstractFontElement fontElement = (AbstractFontElement)currentElement;
			fontElement.fontColor = GetInt32(buf, 0);
			fontElement.fontColorFormula = (FormulaField)ReadFieldReference(barr, offset);
			// The other five formula references appear only when bytes remain after the color
			// formula.
			if (barr.Length > offset[0])
			{
				fontElement.fontSizeFormula = (FormulaField)ReadFieldReference(barr, offset);
				fontElement.strikeoutFormula = (FormulaField)ReadFieldReference(barr, offset);
				fontElement.underlineFormula = (FormulaField)ReadFieldReference(barr, offset);
				fontElement.fontStyleFormula = (FormulaField)ReadFieldReference(barr, offset);
				fontElement.fontNameFormula = (FormulaField)ReadFieldReference(barr, offset);
			}
			// The next block holds the raw font record: a 32-bit name length, the UTF-8 name, then
			// the style, charset and size bytes.
			byte[] fontData = (byte[])ReadNextBlock();
			int pos = 0;
			int nameLength = GetInt32(fontData, pos);
			pos += 4;
			fontElement.fontName = DecodeUtf8(fontData, pos, nameLength);
			pos += nameLength;
			int first = (sbyte)fontData[pos++];
			int flags = first | (int)((sbyte)fontData[pos++]);
			// When the byte at the current position has its high bit set, one extra byte is
			// skipped before the charset byte.
			if ((((sbyte)fontData[pos]) & 128) > 0)
			{
				pos++;
			}
			int charset = flags | ((sbyte)fontData[pos++]) << 8;
			int size = GetInt16(fontData, pos) & 65535;
			// The size is in points and is stored in twips by multiplying by 20; a 10-point font
			// gives 200.
			fontElement.fontSizeTwips = size * 20;
			pos += 2;
			pos++;
			fontElement.italic = (((sbyte)fontData[pos++]) != 0);
			pos++;
			fontElement.underline = (((sbyte)fontData[pos++]) != 0);
			pos++;
			fontElement.strikeout = (((sbyte)fontData[pos++]) != 0);
			int weight = GetInt16(fontData, pos);
			// Bold is set when the weight divided by 700 is not zero, so 400 gives false and 700
			// gives true.
			fontElement.bold = (weight / 700 != 0);
			pos += 2;
			// MinWidth receives bits 8–15 of the combined value, which is the charset byte.
			// ReadTextPart later passes it to DecodeText to pick a code page.
			fontElement.MinWidth = (charset & 65280) >> 8;
			// Consumes one more trailing block after the font record.
			ReadNextBlock();
			return null;
		}

		/// <summary>
		/// Reads the X and then the Y position as variable-length values of 2 or 4 bytes each (see
		/// ReadVarInt16).
		/// </summary>
		private object ReadPosition(byte[] barr)
		{
			int[] offset = new int[1];
			currentElement.XPosition = ReadVarInt16(barr, offset);
			currentElement.YPosition = ReadVarInt16(barr, offset);
			return null;
		}

		/// <summary>
		/// Reads the width and the height as 32-bit values at offsets 0 and 4.
		/// </summary>
		private object ReadSize(byte[] barr)
		{
			currentElement.width = GetInt32(barr, 0);
			currentElement.Height = GetInt32(barr, 4);
			return null;
		}

		/// <summary>
		/// Applies border settings to currentElement. Line and box elements take one line style;
		/// every other element takes four side styles.
		/// </summary>
		private object ReadBorder(byte[] barr)
		{
			int[] offset = new int[1];
			byte[] data = (byte[])ReadNested(barr, 0, offset);
			// Type 37 is a Line. A line for which IsPlainLine holds takes its style from byte 0;
			// any other line takes it from byte 2.
			if (currentElement.type == 37)
			{
				Line line = (Line)currentElement;
				int lineStyle;
				if (IsPlainLine(line))
				{
					lineStyle = (sbyte)data[0];
				}
				else
				{
					lineStyle = (sbyte)data[2];
				}
				// A style of 0 is stored as 1 and the line is suppressed instead, so the line
				// still has a drawable style.
				if (lineStyle == 0)
				{
					lineStyle = 1;
					line.setSuppress(true);
				}
				line.setLineStyle(lineStyle);
			}
			else if (currentElement.type == 38)
			{
				// Type 38 is a Box, which takes the single style byte at offset 2.
				Box box = (Box)currentElement;
				box.setLineStyle((sbyte)data[2]);
			}
			else
			{
				currentElement.LeftLineStyle = (sbyte)data[0];
				currentElement.RightLineStyle = (sbyte)data[1];
				currentElement.TopLineStyle = (sbyte)data[2];
				currentElement.BottomLineStyle = (sbyte)data[3];
			}
			// The three 16-bit flags sit at 4, 6 and 8, the foreground and background colors at 10
			// and 14, and the indent width at 20.
			currentElement.TightHorizontal = ((GetInt16(data, 4) != 0) ? true : false);
			currentElement.IsSpecial = ((GetInt16(data, 6) != 0) ? true : false);
			currentElement.DropShadow = ((GetInt16(data, 8) != 0) ? true : false);
			currentElement.ForeColor = GetInt32(data, 10);
			currentElement.setBackColor(GetInt32(data, 14));
			currentElement.IndentWidth = GetInt16(data, 20);
			// The sort order and sort index exist only in longer payloads.
			if (data.Length > 26)
			{
				currentElement.SortOrder = GetInt16(data, 26);
			}
			if (data.Length > 28)
			{
				currentElement.SortIndex = GetInt16(data, 28);
			}
			// Eleven formula references follow; the sixth, tenth and eleventh are read only to
			// keep the offset in step.
			currentElement.LeftLineStyleFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.RightLineStyleFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.TopLineStyleFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.BottomLineStyleFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.TightHorizontalFormula = (FormulaField)ReadFieldReference(barr, offset);
			ReadFieldReference(barr, offset);
			currentElement.DropShadowFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.ForeColorFormula = (FormulaField)ReadFieldReference(barr, offset);
			currentElement.BackColorFormula = (FormulaField)ReadFieldReference(barr, offset);
			ReadFieldReference(barr, offset);
			ReadFieldReference(barr, offset);
			return null;
		}

		/// <summary>
		/// The nested payload is a 14520 block handled by CreateCrossTab, which builds the
		/// cross-tab. Setting currentCrossTab here lets the header, cell and grid-line blocks that
		/// follow find it.
		/// </summary>
		private object ReadCrossTab(byte[] barr)
		{
			int[] offset = new int[1];
			CrossTab crossTab = (CrossTab)ReadNested(barr, 0, offset);
			currentCrossTab = crossTab;
			currentElement = crossTab;
			// Five fixed child blocks come first; the rest run up to the closing code 14522.
			ReadNextBlock();
			ReadNextBlock();
			ReadNextBlock();
			ReadNextBlock();
			ReadNextBlock();
			ReadBlocksUntil(14522);
			// The row and column grand-total suppression flags sit right after the nested block.
			// They are applied after the children have built the row and column lists.
			currentCrossTab.getRows().getGrandTotal().setSuppressTotal(GetInt16(barr, offset[0]) != 0);
			currentCrossTab.getColumns().getGrandTotal().setSuppressTotal(GetInt16(barr, offset[0] + 2) != 0);
			crossTab.ApplyGrandTotalFormulas();
			return crossTab;
		}

		/// <summary>
		/// Builds the CrossTab and reads its options after the nested element header.
		/// </summary>
		private object CreateCrossTab(byte[] barr)
		{
			CrossTab.ResetStatics();
			CrossTab crossTab = new CrossTab(renderer, currentSection);
			currentElement = crossTab;
			int[] offset = new int[1];
			ReadNested(barr, 0, offset);
			CrossTabOptions options = crossTab.getOptions();
			options.setShowGrid(GetInt16(barr, offset[0]) != 0);
			// The 16 bytes after the show-grid flag are skipped before the 16-bit X and Y
			// positions.
			offset[0] += 16;
			crossTab.XPosition = ReadInt16(barr, offset);
			crossTab.YPosition = ReadInt16(barr, offset);
			offset[0] += 4;
			options.setRepeatRowLabels(((sbyte)barr[offset[0]]) == 1);
			offset[0] += 2;
			CrossTabHeaderList columns = crossTab.getColumns();
			columns.setSuppressEmptyLines(((sbyte)barr[offset[0]]) == 1);
			offset[0] += 2;
			CrossTabHeaderList rows = crossTab.getRows();
			rows.setSuppressEmptyLines(((sbyte)barr[offset[0]]) == 1);
			offset[0]++;
			// Three 16-bit values are read only to advance the offset.
			ReadInt16(barr, offset);
			ReadInt16(barr, offset);
			ReadInt16(barr, offset);
			// Total-on-start and the label indent exist only in longer payloads; each part is read
			// only if enough bytes remain.
			if (barr.Length >= offset[0] + 4)
			{
				rows.setTotalOnStart(ReadInt16(barr, offset) != 0);
				columns.setTotalOnStart(ReadInt16(barr, offset) != 0);
			}
			if (barr.Length >= offset[0] + 5)
			{
				rows.setIndentLabel(ReadInt16(barr, offset) != 0);
				rows.setIndentLabelSize(ReadInt32(barr, offset));
			}
			return crossTab;
		}

		/// <summary>
		/// Appends an empty column header to the current cross-tab and makes its render element
		/// both current element and container, so the group options block among its children
		/// configures it.
		/// </summary>
		private object ReadColumnHeader(byte[] barr)
		{
			CrossTabHeaderElement header = (CrossTabHeaderElement)currentCrossTab.getColumns().AddEmptyHeader().GetOrCreateRenderElement();
			currentElement = header;
			object previousContainer = currentContainer;
			currentContainer = header;
			ReadNested(barr, 0);
			// Three fixed blocks are read and discarded before the label block.
			ReadNextBlock();
			ReadNextBlock();
			ReadNextBlock();
			// The fourth block is either a Text (type 35) used as the label, or a FieldElement
			// (type 36) followed by a Text label.
			Element element = (Element)ReadNextBlock();
			if (element.type == 35)
			{
				header.AddText((Text)element);
			}
			else if (element.type == 36)
			{
				header.AddFieldElement((FieldElement)element);
				// When the header's field already has a group, the element's field joins that
				// group, and the group points back at the header's field.
				if (header.getField().getGroup() != null)
				{
					element.getField().setGroup(header.getField().getGroup());
					element.getField().getGroup().setField(header.getField());
				}
				header.AddText((Text)ReadNextBlock());
			}
			ReadBlocksUntil(14543);
			currentContainer = previousContainer;
			return header;
		}

		/// <summary>
		/// Parses the nested block for its side effects only and returns null.
		/// </summary>
		private object SkipNestedBlock(byte[] barr)
		{
			ReadNested(barr, 0);
			return null;
		}

		/// <summary>
		/// Copies length bytes from the stream into a new array, XOR-ing each byte with the key.
		/// The key is the second header byte, given as a signed value, so only its low eight bits
		/// affect each result byte. For example, with key 0x01 a stored 0x41 becomes 0x40.
		/// </summary>
		private byte[] DecodeBytes(int length, byte key)
		{
			int mask = (sbyte)key;
			byte[] result = new byte[length];
			int index = 0;
			for (;;)
			{
				if (index >= length)
				{
					break;
				}
				result[index] = (byte)(((sbyte)buffer[position++]) ^ mask);
				index++;
			}
			return result;
		}

		/// <summary>
		/// Maps a field kind and an index to an entry in the renderer's field tables. A negative
		/// index, or a kind with no case here, gives null.
		/// </summary>
		private static Field ResolveField(int kind, int index, ReportRendererBase report, int summaryOffset)
		{
			if (index < 0)
			{
				return null;
			}
			switch (kind)
			{
			// For a database field that has a sourceField, the reference is redirected to that
			// source.
			case 0:
			{
				DatabaseField databaseField = report.GetRecordList().GetField(index);
				if (databaseField.sourceField != null)
				{
					return databaseField.sourceField;
				}
				return databaseField;
			}
			case 1:
				return report.formulaFields[index];
			case 2:
				return report.summaryFields[index];
			case 3:
				return report.specialFields[index];
			case 4:
				return report.groupFields[index];
			case 5:
				return report.GetPromptFields()[index];
			// Kind 9 indexes past the summaries, because ReadFieldDefinitions stores running
			// totals after them. With summaryOffset 4, index 1 resolves to summaryFields[5].
			case 9:
				return report.summaryFields[index + summaryOffset];
			case 10:
				return report.sqlFields[index];
			default:
				return null;
			}
		}

		/// <summary>
		/// True when the line has no horizontal extent but some vertical extent: zero width with
		/// nonzero height, or equal start and end X with differing Y.
		/// </summary>
		internal static bool IsPlainLine(Line l)
		{
			return l.getWidth() == 0 && l.Height != 0 || l.XPosition - l.getX2() == 0 && l.YPosition - l.getY2() != 0;
		}

		/// <summary>
		/// Decodes length bytes from start using the code page for charset. A length of 0 gives
		/// null.
		/// </summary>
		private string DecodeText(byte[] barr, int start, int length, int charset)
		{
			if (length == 0)
			{
				return null;
			}
			// A trailing NUL byte is dropped, so a stored "abc\0" decodes to "abc".
			if (((sbyte)barr[start + length - 1]) == 0)
			{
				length--;
			}
			string text;
			try
			{
				// If decoding fails, the bytes are decoded with the platform default and the
				// exception is printed.
				text = DecodeCharset(barr, start, length, charset);
			}
			catch (Exception ex)
			{
				text = java.lang.String.newhelper(barr, start, length);
				BaseUtils.printStackTrace(ex);
			}
			return text;
		}

		/// <summary>
		/// Decodes text stored in the Windows code page of a font charset (the LOGFONT charset
		/// byte); an unknown charset is read as Windows-1252.
		/// </summary>
		private static string DecodeCharset(byte[] barr, int start, int length, int charset)
		{
			int codePage;
			switch (charset)
			{
			case 128: codePage = 932; break;
			case 129: codePage = 949; break;
			case 130: codePage = 1361; break;
			case 134: codePage = 936; break;
			case 136: codePage = 950; break;
			case 161: codePage = 1253; break;
			case 162: codePage = 1254; break;
			case 163: codePage = 1258; break;
			case 177: codePage = 1255; break;
			case 178: codePage = 1256; break;
			case 186: codePage = 1257; break;
			case 204: codePage = 1251; break;
			case 222: codePage = 874; break;
			case 238: codePage = 1250; break;
			default: codePage = 1252; break;
			}
			// Registering the code-pages provider makes Windows code pages such as 932 or 1252
			// available to Encoding.GetEncoding on modern .NET; without it those lookups throw.
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
			return System.Text.Encoding.GetEncoding(codePage).GetString(barr, start, length);
		}

		/// <summary>
		/// Points the reader at barr from start, parses one block, and then restores the outer
		/// buffer and position. Any blocks that the inner handler reads with ReadNextBlock also
		/// come from barr.
		/// </summary>
		private object ReadNested(byte[] barr, int start, int[] endOffset)
		{
			byte[] savedBuffer = buffer;
			int savedPosition = position;
			buffer = barr;
			position = start;
			object result = ReadBlock(null);
			buffer = savedBuffer;
			if (endOffset != null)
			{
				// endOffset receives the position in barr just after the inner block, which is
				// where callers find the data that follows it.
				endOffset[0] = position;
			}
			position = savedPosition;
			return result;
		}

		/// <summary>
		/// Applies a number format block to the current value element. format holds the settings,
		/// formulas holds the block with formula references starting at formulaOffset, and
		/// stringOffset is a scratch cursor into format.
		/// </summary>
		private void ReadNumberFormat(byte[] format, byte[] formulas, int[] formulaOffset, int[] stringOffset)
		{
			int matchesDefault = 1;
			// Compares the settings with the stored default table byte by byte, stopping at the
			// first difference.
			for (int i = 0; i < format.Length; i++)
			{
				if (format[i] != defaultNumberFormat[i])
				{
					matchesDefault = 0;
					break;
				}
			}
			// The formula area is compared in 8-byte chunks with the default reference pattern.
			// For example, 40 remaining bytes give 5 chunks, and any differing byte clears the
			// match.
			int formulaCount = (formulas.Length - formulaOffset[0]) / 8;
			for (int j = 0; j < formulaCount; j++)
			{
				int start = j * 8 + formulaOffset[0];
				for (int k = 0; k < 8; k++)
				{
					if (formulas[k + start] != defaultNumberFormulas[k])
					{
						matchesDefault = 0;
					}
				}
			}
			// A format that differs from the default is always applied. A default format is
			// applied only when no common format block was read just before it and the element is
			// not marked PendingUpdate.
			if (matchesDefault == 0 || (matchesDefault != 0 && !commonFormatRead && !currentElement.PendingUpdate))
			{
				AbstractValueElement valueElement = (AbstractValueElement)currentElement;
				bool suppressIfZero = format[1] != 0;
				valueElement.setSuppressIfZero(suppressIfZero);
				if (suppressIfZero)
				{
					valueElement.setNumberFormatType(2);
				}
				valueElement.setNegativeType((sbyte)format[2]);
				valueElement.setUseThousandsSeparator((((sbyte)format[4]) != 0) ? true : false);
				valueElement.setUseLeadingZero((((sbyte)format[6]) != 0) ? true : false);
				valueElement.setNDecimalPlaces((sbyte)format[8]);
				// The rounding byte is stored offset by 11, so a stored 9 becomes -2.
				valueElement.setRounding(((sbyte)format[9]) - 11);
				valueElement.setCurrencySymbolType((sbyte)format[10]);
				valueElement.setUseOneCurrencySymbolPerPage((((sbyte)format[12]) != 0) ? true : false);
				valueElement.setCurrencyPosition((sbyte)format[13]);
				// The three separator and symbol strings start at offset 14 of format.
				stringOffset[0] = 14;
				valueElement.setThousandsSeparatorSymbol(ReadString(format, stringOffset));
				valueElement.setDecimalSeparatorSymbol(ReadString(format, stringOffset));
				valueElement.setCurrencySymbol(ReadString(format, stringOffset));
				// One byte is skipped after the strings. Field clipping and reverse sign are each
				// read only if format extends that far.
				stringOffset[0]++;
				if (format.Length > stringOffset[0])
				{
					valueElement.setAllowFieldClipping((((sbyte)format[stringOffset[0]]) != 0) ? true : false);
				}
				stringOffset[0] += 4;
				valueElement.setReverseSignForDisplay(false);
				if (format.Length > stringOffset[0])
				{
					valueElement.setReverseSignForDisplay((((sbyte)format[stringOffset[0]]) != 0) ? true : false);
				}
				stringOffset[0]++;
				// The zero-value string defaults to a marker text. Whether it is left at the
				// marker or read from the block, the marker is turned into null below, so null
				// means that no zero-value string is set.
				valueElement.setZeroValueString("<Default Format>");
				if (stringOffset[0] < format.Length)
				{
					valueElement.setZeroValueString(ReadString(format, stringOffset));
				}
				if (valueElement.getZeroValueString().Equals("<Default Format>"))
				{
					valueElement.setZeroValueString(null);
				}
				// The formula references follow in the same order as the settings. The
				// reverse-sign formula is optional.
				valueElement.setSuppressIfZeroFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setNegativeTypeFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setUseThousandsSeparatorFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setUseLeadingZeroFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setNDecimalPlacesFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setRoundingFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setCurrencySymbolTypeFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setUseOneCurrencySymbolPerPageFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setCurrencyPositionFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setThousandsSeparatorSymbolFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setDecimalSeparatorSymbolFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setCurrencySymbolFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setAllowFieldClippingFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				valueElement.setReverseSignForDisplayFormula(null);
				if (formulas.Length > formulaOffset[0])
				{
					valueElement.setReverseSignForDisplayFormula((FormulaField)ReadFieldReference(formulas, formulaOffset));
				}
				// Marks the element as updated once a format has been applied.
				valueElement.PendingUpdate = true;
			}
			// Cleared on every call, so a common format block only affects the one number format
			// block that follows it.
			commonFormatRead = false;
		}

		/// <summary>
		/// A field reference is a length-prefixed name, a kind byte and a 16-bit index. The name is
		/// read and ignored; the field is resolved by position, so the field tables and
		/// summaryCount must already be filled by ReadFieldDefinitions.
		/// </summary>
		private Field ReadFieldReference(byte[] barr, int[] iarr)
		{
			ReadString(barr, iarr);
			int kind = (sbyte)barr[iarr[0]++];
			int index = ReadInt16(barr, iarr);
			return ResolveField(kind, index, renderer, summaryCount);
		}

		/// <summary>
		/// Mirrors ReadColumnHeader for row headers, with CrossTabHeaderElement2 elements that are
		/// marked PendingUpdate, and a closing code of 14547.
		/// </summary>
		private object ReadRowHeader(byte[] barr)
		{
			CrossTabHeaderElement2 header = (CrossTabHeaderElement2)currentCrossTab.getRows().AddEmptyHeader().GetOrCreateRenderElement();
			header.PendingUpdate = true;
			currentElement = header;
			object previousContainer = currentContainer;
			currentContainer = header;
			ReadNested(barr, 0);
			ReadNextBlock();
			ReadNextBlock();
			ReadNextBlock();
			Element element = (Element)ReadNextBlock();
			if (element.type == 35)
			{
				header.AddText((Text)element);
			}
			else if (element.type == 36)
			{
				header.AddFieldElement((FieldElement)element);
				if (header.getField().getGroup() != null)
				{
					element.getField().setGroup(header.getField().getGroup());
					element.getField().getGroup().setField(header.getField());
				}
				header.AddText((Text)ReadNextBlock());
			}
			ReadBlocksUntil(14547);
			currentContainer = previousContainer;
			return header;
		}

		/// <summary>
		/// Same as SkipNestedBlock; parses the nested block for its side effects and returns null.
		/// </summary>
		private object SkipNestedBlockAlt(byte[] barr)
		{
			ReadNested(barr, 0);
			return null;
		}

		/// <summary>
		/// The nested payload is the cell layout block, whose handler appends a blank cell to the
		/// cross-tab body and returns its element.
		/// </summary>
		private object ReadCrossTabCell(byte[] barr)
		{
			CrossTabCellElement cell = (CrossTabCellElement)ReadNested(barr, 0);
			currentElement = cell;
			ReadNextBlock();
			// The number of field elements comes from cellFieldCount, which the most recent
			// ReadCellFieldCount call set; that block has to come before this point in the stream.
			int count = cellFieldCount;
			int index = 0;
			while (true)
			{
				if (index >= count)
				{
					break;
				}
				FieldElement fieldElement = (FieldElement)ReadNextBlock();
				fieldElement.OwnerElement = cell;
				cell.AddFieldElement(fieldElement);
				index++;
			}
			((SummaryField)cell.getFieldElement(0).getField()).CachedValue = currentCrossTab;
			// The first field's summary gets the cross-tab as its CachedValue.
			// ReadReportDefinition later removes every summary with a CachedValue from the
			// report's summary list, so cell summaries do not count as report summaries.
			ReadBlocksUntil(14552);
			return cell;
		}

		/// <summary>
		/// Appends a blank cell to the cross-tab body and makes it current. The 16-bit margins sit
		/// at 2 and 6, and four 16-bit field indexes follow from offset 8.
		/// </summary>
		private object ReadCrossTabCellLayout(byte[] barr)
		{
			CrossTabCellElement cell;
			currentElement = (cell = currentCrossTab.getBody().AddBlankCell().GetLazyWorker());
			cell.SetCellMarginX(GetInt16(barr, 2));
			cell.SetCellMarginY(GetInt16(barr, 6));
			cell.SetFieldIndexes(new int[]
			{
				GetInt16(barr, 8),
				GetInt16(barr, 10),
				GetInt16(barr, 12),
				GetInt16(barr, 14)
			});
			return cell;
		}

		/// <summary>
		/// Only records the 16-bit count at offset 8 for the next ReadCrossTabCell; the cell itself
		/// is not changed.
		/// </summary>
		private object ReadCellFieldCount(byte[] barr)
		{
			CrossTabCellElement cell = (CrossTabCellElement)currentElement;
			cellFieldCount = GetInt16(barr, 8);
			return null;
		}

		/// <summary>
		/// The inner Text block stops after its fixed part (see ReadText), so its paragraphs are
		/// read here from the outer stream, followed by the blocks up to 14504.
		/// </summary>
		private object ReadNestedText(byte[] barr)
		{
			Text text = (Text)ReadNested(barr, 0);
			ReadParagraphs(text);
			ReadBlocksUntil(14504);
			return text;
		}

		/// <summary>
		/// The inner element, for example a FieldElement, returns before reading children when its
		/// nested payload ends. Its child blocks are therefore read here from the outer stream, up
		/// to 14498.
		/// </summary>
		private object ReadNestedElement(byte[] barr)
		{
			Element element = (Element)ReadNested(barr, 0);
			ReadBlocksUntil(14498);
			return element;
		}

		/// <summary>
		/// Reads a cross-tab header's background color and bounds. The 16-bit width, height, X and
		/// Y sit at 4, 6, 8 and 10.
		/// </summary>
		private object ReadHeaderBounds(byte[] barr)
		{
			currentElement.setBackColor(GetInt32(barr, 0));
			int width = GetInt16(barr, 4);
			int height = GetInt16(barr, 6);
			int x = GetInt16(barr, 8);
			int y = GetInt16(barr, 10);
			int left = currentElement.XPosition;
			int top = currentElement.YPosition;
			// Inside a cross-tab, the cross-tab's position is the origin for the extents computed
			// below.
			if (currentCrossTab != null)
			{
				left = currentCrossTab.XPosition;
				top = currentCrossTab.YPosition;
			}
			// A row header (type 51) spans from the cross-tab's left edge to X. With the cross-tab
			// at X 100 and the header at X 400, the width is 300. A column header spans from the
			// cross-tab's top edge to Y instead.
			if (currentElement.type == 51)
			{
				((CrossTabHeaderElement2)currentElement).SetValues(new int[]
				{
					left,
					y,
					x - left,
					height
				});
			}
			else
			{
				((CrossTabHeaderElement)currentElement).SetIndexes(new int[]
				{
					x,
					top,
					width,
					y - top
				});
			}
			// Payloads longer than 32 bytes carry a prefix string at offset 27; otherwise the
			// prefix is an empty string.
			string prefix = "";
			if (barr.Length > 32)
			{
				int[] offset = new int[1];
				offset[0] = 27;
				prefix = ReadString(barr, offset);
			}
			currentElement.Prefix = prefix;
			return null;
		}

		/// <summary>
		/// Reads the mailing-label settings: a name and a description as length-prefixed UTF-8
		/// strings, four 32-bit values, an across-then-down flag and one boolean byte.
		/// </summary>
		private object ReadPaperLabel(byte[] barr)
		{
			int pos = 0;
			int length = GetInt32(barr, pos);
			pos += 4;
			renderer.getReportProperties().labelName = DecodeUtf8(barr, pos, length);
			int pos2 = pos + length;
			int length2 = GetInt32(barr, pos2);
			pos2 += 4;
			renderer.getReportProperties().labelDescription = DecodeUtf8(barr, pos2, length2);
			// When both strings are empty, the label name is set to "User-Defined Label".
			if (renderer.getReportProperties().labelName.Length == 0 && renderer.getReportProperties().labelDescription.Length == 0)
			{
				renderer.getReportProperties().labelName = "User-Defined Label";
			}
			int pos3 = pos2 + length2;
			renderer.getReportProperties().Ou = GetInt32(barr, pos3);
			pos3 += 4;
			renderer.getReportProperties().XC = GetInt32(barr, pos3);
			pos3 += 4;
			renderer.getReportProperties().XD = GetInt32(barr, pos3);
			pos3 += 4;
			renderer.getReportProperties().XE = GetInt32(barr, pos3);
			pos3 += 4;
			renderer.getReportProperties().labelAcrossThenDown = false;
			// A stored 0 means across then down, and any other value means down then across.
			if (GetInt16(barr, pos3) == 0)
			{
				renderer.getReportProperties().labelAcrossThenDown = true;
			}
			pos3 += 2;
			renderer.getReportProperties().XG = (((sbyte)barr[pos3]) != 0);
			return null;
		}

		/// <summary>
		/// Consumes the next block and everything up to 14441, and contributes nothing to the
		/// model.
		/// </summary>
		private object SkipVersionBlock(byte[] barr)
		{
			ReadNextBlock();
			ReadBlocksUntil(14441);
			return null;
		}

		/// <summary>
		/// Walks past five length-prefixed strings and two 4-byte gaps, and keeps nothing.
		/// </summary>
		private object SkipPrinterNames(byte[] barr)
		{
			int[] offset = new int[1];
			ReadString(barr, offset);
			offset[0] += 4;
			ReadString(barr, offset);
			ReadString(barr, offset);
			ReadString(barr, offset);
			offset[0] += 4;
			ReadString(barr, offset);
			return null;
		}

		/// <summary>
		/// Returns the nested block's result and consumes the string that follows it.
		/// </summary>
		private object ReadNestedWithString(byte[] barr)
		{
			int[] offset = new int[1];
			object result = ReadNested(barr, 0, offset);
			ReadString(barr, offset);
			return result;
		}

		/// <summary>
		/// Returns whatever the nested block's handler produced.
		/// </summary>
		private object ReadWrappedBlockA(byte[] barr)
		{
			int[] offset = new int[1];
			return ReadNested(barr, 0, offset);
		}

		private object ReadWrappedBlockB(byte[] barr)
		{
			int[] offset = new int[1];
			return ReadNested(barr, 0, offset);
		}

		private object ReadWrappedBlockC(byte[] barr)
		{
			int[] offset = new int[1];
			return ReadNested(barr, 0, offset);
		}

		/// <summary>
		/// Returns the nested block's result after reading the child blocks up to 14549.
		/// </summary>
		private object ReadCrossTabFont(byte[] barr)
		{
			int[] offset = new int[1];
			object result = ReadNested(barr, 0, offset);
			ReadBlocksUntil(14549);
			return result;
		}

		/// <summary>
		/// Consumes a string, one byte and a 16-bit value, then the blocks up to 14558, and keeps
		/// nothing.
		/// </summary>
		private object SkipCellBlock(byte[] barr)
		{
			int[] offset = new int[1];
			ReadString(barr, offset);
			offset[0]++;
			ReadInt16(barr, offset);
			ReadBlocksUntil(14558);
			return null;
		}

		/// <summary>
		/// Consumes a string and one child block, then the blocks up to 14562.
		/// </summary>
		private object SkipStringAndBlock(byte[] barr)
		{
			int[] offset = new int[1];
			ReadString(barr, offset);
			ReadNextBlock();
			ReadBlocksUntil(14562);
			return null;
		}

		/// <summary>
		/// Reads a 16-bit count and then that many length-prefixed strings, each followed by one
		/// skipped byte.
		/// </summary>
		private object ReadStringArray(byte[] barr)
		{
			int[] offset = new int[1];
			int count = ReadInt16(barr, offset);
			string[] values = new string[count];
			for (int i = 0; i < count; i++)
			{
				values[i] = ReadString(barr, offset);
				offset[0]++;
			}
			return values;
		}

		/// <summary>
		/// Consumes a string, a 5-byte gap and a second string.
		/// </summary>
		private object SkipTwoStrings(byte[] barr)
		{
			int[] offset = new int[1];
			ReadString(barr, offset);
			offset[0] += 5;
			ReadString(barr, offset);
			return null;
		}

		private object SkipShortValue(byte[] barr)
		{
			int[] offset = new int[1];
			offset[0] = 0;
			ReadInt16(barr, offset);
			return null;
		}

		/// <summary>
		/// Reads one cross-tab grid-line format. The width is the 16-bit value at 2, raised to at
		/// least 10, so a stored 5 becomes 10. The style byte and the 32-bit color follow.
		/// </summary>
		private object ReadGridLine(byte[] barr)
		{
			CrossTabGridLineFormat gridLineFormat = new CrossTabGridLineFormat();
			int[] offset = new int[1];
			offset[0] = 2;
			gridLineFormat.width = java.lang.Math.max(ReadInt16(barr, offset), 10);
			gridLineFormat.style = (sbyte)barr[offset[0]];
			offset[0]++;
			gridLineFormat.color = ReadInt32(barr, offset);
			// A following 16-bit value other than 1 sets the style to 0.
			if (ReadInt16(barr, offset) != 1)
			{
				gridLineFormat.style = 0;
			}
			// The format is added only while a cross-tab is being read.
			if (currentCrossTab != null)
			{
				currentCrossTab.AddGridLine(gridLineFormat);
			}
			return null;
		}

		/// <summary>
		/// Returns the nested result and reads past four fixed values, then reads the blocks up to
		/// 14663.
		/// </summary>
		private object ReadChartGridLines(byte[] barr)
		{
			int[] offset = new int[1];
			object result = ReadNested(barr, 0, offset);
			offset[0]++;
			ReadInt32(barr, offset);
			ReadInt32(barr, offset);
			offset[0] += 6;
			ReadInt32(barr, offset);
			ReadBlocksUntil(14663);
			return result;
		}

		/// <summary>
		/// Fills the specified sort order of the current group, or of the current chart group when
		/// the container is a chart. An existing order is reused, and a new one is created
		/// otherwise.
		/// </summary>
		private object ReadSpecifiedOrder(byte[] barr)
		{
			int[] offset = new int[1];
			SpecifiedOrder specifiedOrder = null;
			if (currentContainer is Group)
			{
				if (((Group)currentContainer).specifiedOrder != null)
				{
					specifiedOrder = ((Group)currentContainer).specifiedOrder;
				}
			}
			else if (currentContainer is ChartElement && currentChartGroup != null && currentChartGroup.specifiedOrder != null)
			{
				specifiedOrder = currentChartGroup.specifiedOrder;
			}
			if (specifiedOrder == null)
			{
				specifiedOrder = new SpecifiedOrder();
			}
			specifiedOrder.SetFieldSource(renderer);
			// Byte 0 is the other-type and a 16-bit entry count follows. Each entry is a
			// string-pair block from ReadStringPair.
			specifiedOrder.setOtherType((sbyte)barr[offset[0]]);
			offset[0]++;
			int count = ReadInt16(barr, offset);
			for (int i = 0; i < count; i++)
			{
				string[] pair = (string[])ReadNextBlock();
				try
				{
					// An entry that add rejects is logged and skipped, so the other entries are
					// still read.
					specifiedOrder.add(pair[0], pair[1]);
				}
				catch (ReportException ex)
				{
					BaseUtils.error(ex);
				}
			}
			// The order is stored back on the group or chart group it was read for.
			if (currentContainer != null)
			{
				if (currentContainer is Group)
				{
					((Group)currentContainer).specifiedOrder = specifiedOrder;
				}
				else if (currentContainer is ChartElement && currentChartGroup != null)
				{
					currentChartGroup.specifiedOrder = specifiedOrder;
				}
			}
			ReadBlocksUntil(14568);
			return specifiedOrder;
		}

		/// <summary>
		/// Two consecutive length-prefixed strings; ReadSpecifiedOrder uses element 0 and element 1
		/// as one entry.
		/// </summary>
		private object ReadStringPair(byte[] barr)
		{
			int[] offset = new int[1];
			return new string[]
			{
				ReadString(barr, offset),
				ReadString(barr, offset)
			};
		}

		/// <summary>
		/// Reads a field reference but keeps only the name and kind, skipping the index. The real
		/// field is looked up by name later, in ReadReportDefinition or ReadChartSummaries.
		/// </summary>
		private PlaceholderField ReadPlaceholderField(byte[] barr, int[] iarr)
		{
			string name = ReadString(barr, iarr);
			PlaceholderField placeholder = new PlaceholderField();
			placeholder.Kind = barr[iarr[0]++];
			placeholder.setName(name);
			ReadInt16(barr, iarr);
			return placeholder;
		}

		/// <summary>
		/// The first three blocks are consumed before the paragraph blocks, whose number was fixed
		/// by ReadText.
		/// </summary>
		private void ReadParagraphs(Text t)
		{
			ReadNextBlock();
			ReadNextBlock();
			int count = t.paragraphs.Length;
			ReadNextBlock();
			int index = 0;
			for (;;)
			{
				if (index >= count)
				{
					break;
				}
				Paragraph paragraph = (Paragraph)ReadNextBlock();
				t.paragraphs[index] = paragraph;
				int part = 0;
				for (;;)
				{
					if (part >= paragraph.Elements.Length)
					{
						break;
					}
					// A part of type 60 marks the Text as locked, and the scan of that paragraph's
					// parts stops there.
					if (paragraph.Elements[part].type == 60)
					{
						t.IsLocked = true;
						break;
					}
					part++;
				}
				index++;
			}
		}

		private object ReadNested(byte[] barr, int start)
		{
			return ReadNested(barr, start, null);
		}

		/// <summary>
		/// Builds a Group for a header/footer area pair and makes it the current container. The
		/// blocks are read until the code after endCode.
		/// </summary>
		private object ReadAreaPair(byte[] barr, int endCode, int areaPairType)
		{
			int[] codes = new int[1];
			Group g = new Group(renderer);
			currentContainer = g;
			g.setAreaPairType(areaPairType);
			int first = 1;
			do
			{
				object obj = ReadBlock(codes);
				// The first Area becomes the header and every later Area becomes the footer. Other
				// blocks, such as group options, are read for their effect on the group.
				if (obj is Area)
				{
					if (first != 0)
					{
						g.Header = (Area)obj;
					}
					else
					{
						g.Footer = (Area)obj;
					}
					first = 0;
				}
			}
			while (codes[0] != endCode + 1);
			// The closing code tells which pair this was: 14468 is the page pair, 14466 the report
			// pair, 14470 the detail area (header only), and 14472 a group.
			switch (endCode)
			{
			case 14468:
				renderer.pageHeaderArea = g.Header;
				renderer.pageFooterArea = g.Footer;
				break;
			case 14466:
				renderer.reportHeaderArea = g.Header;
				renderer.reportFooterArea = g.Footer;
				break;
			case 14470:
				renderer.detailArea = g.Header;
				break;
			case 14472:
			{
				g.repeatGroupHeader = (GetInt16(barr, 0) != 0);
				int keepTogether = 0;
				if (GetInt16(barr, 2) != 0)
				{
					// The group's keep-together becomes -1 when the flag is set and 0 otherwise.
					keepTogether = -1;
				}
				g.setKeepTogether(keepTogether);
				// The indentation at offset 6 is read only when the payload is longer than 4
				// bytes.
				if (barr.Length > 4)
				{
					g.indentation = GetInt16(barr, 6);
				}
				break;
			}
			}
			return g;
		}

		/// <summary>
		/// Reads a big-endian signed 16-bit value at iarr[0] and advances the offset by 2. Bytes FF
		/// FE give -2.
		/// </summary>
		private int ReadInt16(byte[] barr, int[] iarr)
		{
			int pos = iarr[0];
			int value = barr[pos + 1] + ((sbyte)barr[pos] << 8);
			iarr[0] += 2;
			return value;
		}

		/// <summary>
		/// Reads one block at position and dispatches it. The header is a flags byte and a second
		/// byte, then two skipped bytes, then a length whose size the top two bits of the flags
		/// byte select: none, 1 byte, 2 bytes unsigned, or 4 bytes.
		/// </summary>
		private object ReadBlock(int[] iarr)
		{
			int first = (sbyte)buffer[position++];
			int second = (sbyte)buffer[position++];
			position += 2;
			int length;
			switch (first & 192)
			{
			case 0:
				length = 0;
				break;
			case 64:
				length = buffer[position++];
				break;
			case 128:
				length = GetInt16(buffer, position) & 65535;
				position += 2;
				break;
			case 192:
				length = GetInt32(buffer, position);
				position += 4;
				break;
			default:
				throw new java.lang.RuntimeException("Unknown Block Coding:" + first + " " + second);
			}
			// The length has to fit in the bytes that remain, so a damaged header throws instead
			// of reading past the buffer.
			if (length < 0 || length > buffer.Length - position)
			{
				throw new java.lang.RuntimeException("Invalid Block Length:" + length);
			}
			byte[] data = DecodeBytes(length, (byte)second);
			// The block code is the flags byte's low six bits followed by the second byte. For
			// example, 0x78 0x01 gives 56 × 256 + 1 = 14337, with a one-byte length.
			int code = ((first & 63) << 8) + (second & 255);
			if (iarr != null)
			{
				// The caller's array receives the code, so loops such as ReadBlocksUntil can see
				// which block was just read.
				iarr[0] = code;
			}
			// Opening codes go to handlers that build objects. Cases that return null mostly mark
			// the end of a structure, and cases that return data pass the unmasked payload back
			// for the parent handler to parse.
			switch (code)
			{
			case 14337:
				ApplyDefaultPaperSize(data);
				ReadBlocksUntil(14338);
				return null;
			case 14338:
				return null;
			case 14339:
				ReadBlocksUntil(code + 1);
				return null;
			case 14340:
				return null;
			case 14341:
				ApplyDefaultPaperSize(data);
				ReadBlocksUntil(14342);
				return null;
			case 14342:
				return null;
			case 14343:
				return ReadPaperSize(data);
			case 14344:
				return data;
			case 14345:
				return ReadPictureCropping(data);
			case 14377:
				return ReadSortField(data);
			case 14436:
				return ReadReportInfo(data);
			case 14437:
				return null;
			case 14438:
				return ReadReportDefinition(data);
			case 14439:
				return null;
			case 14440:
				return SkipVersionBlock(data);
			case 14441:
				return null;
			case 14442:
				return SkipPrinterNames(data);
			case 14444:
				return ReadPaperLabel(data);
			case 14446:
				return ReadFieldCounts(data);
			case 14447:
				return ReadFieldDefinitions(data);
			case 14448:
				return null;
			case 14449:
				return ReadFieldName(data);
			case 14450:
				return ReadWrappedField(data);
			case 14451:
				return ReadDatabaseField(data);
			case 14454:
				return data;
			case 14455:
				return ReadFormulaField(data);
			case 14456:
				return ReadSpecialField(data);
			case 14457:
				return ReadGroupField(data);
			case 14458:
				return ReadPromptField(data);
			case 14459:
				return ReadNestedWithString(data);
			case 14460:
				return ReadWrappedBlockA(data);
			case 14461:
				return ReadWrappedBlockB(data);
			case 14462:
				return data;
			case 14463:
			case 14464:
				return ReadSummaryField(data);
			case 14465:
				return ReadSqlField(data);
			case 14466:
				return ReadAreaPair(data, code, 27);
			case 14467:
				return null;
			case 14468:
				return ReadAreaPair(data, code, 24);
			case 14469:
				return null;
			case 14470:
				return ReadAreaPair(data, code, 33);
			case 14471:
				return null;
			case 14472:
				return ReadAreaPair(data, code, 30);
			case 14473:
				return null;
			case 14474:
				return ReadArea(data);
			case 14475:
				return null;
			case 14476:
				return data;
			case 14477:
				return ReadSection(data, code, 28);
			case 14478:
				return null;
			case 14479:
				return ReadSection(data, code, 29);
			case 14480:
				return null;
			case 14481:
				return ReadSection(data, code, 25);
			case 14482:
				return null;
			case 14483:
				return ReadSection(data, code, 26);
			case 14484:
				return null;
			case 14485:
				return ReadSection(data, code, 34);
			case 14486:
				return null;
			case 14487:
				return ReadSection(data, code, 31);
			case 14488:
				return null;
			case 14489:
				return ReadSection(data, code, 32);
			case 14490:
				return null;
			case 14491:
				return CreateVersionInfo(data);
			case 14492:
				return ReadVersionMinor(data);
			case 14493:
				return ReadVersionBuild(data);
			case 14494:
				return ReadSize(data);
			case 14495:
				return ReadFieldElement(data);
			case 14496:
				return null;
			case 14497:
				return ReadNestedElement(data);
			case 14498:
				return null;
			case 14499:
				return ReadSubreport(data);
			case 14500:
				return null;
			case 14501:
				return ReadText(data);
			case 14502:
				return null;
			case 14503:
				return ReadNestedText(data);
			case 14504:
				return null;
			case 14505:
				return data;
			case 14506:
				return ReadLineElement(data, code);
			case 14507:
				return null;
			case 14508:
				return ReadLineElement(data, code);
			case 14509:
				return null;
			case 14510:
				return ReadNested(data, 0, null);
			case 14511:
				return ReadPicture(data);
			case 14512:
				return null;
			case 14513:
				return ReadDatabasePicture(data);
			case 14514:
				return null;
			case 14515:
				return ReadNested(data, 0, null);
			case 14516:
				return ReadChart(data);
			case 14517:
				return null;
			case 14518:
				// Map elements are skipped whole with SkipBlocksUntil, which does not dispatch the
				// blocks inside.
				if (BaseUtils.isWarning())
				{
					BaseUtils.warning("Map is not supported");
				}
				SkipBlocksUntil(14519);
				return null;
			case 14519:
				return null;
			case 14520:
				return CreateCrossTab(data);
			case 14521:
				return ReadCrossTab(data);
			case 14522:
				return null;
			case 14525:
				return ReadPictureId(data);
			case 14526:
				return ReadPosition(data);
			case 14528:
				return ReadParagraph(data);
			case 14529:
				return null;
			case 14530:
				return ReadTextPart(data);
			case 14531:
				return null;
			case 14532:
				return ReadFieldPart(data);
			case 14533:
				return null;
			case 14539:
				return ReadHeaderBounds(data);
			case 14540:
				return SkipNestedBlock(data);
			case 14541:
				return SkipNestedBlockAlt(data);
			case 14542:
				return ReadColumnHeader(data);
			case 14543:
				return null;
			case 14544:
				return ReadWrappedBlockC(data);
			case 14546:
				return ReadRowHeader(data);
			case 14547:
				return null;
			case 14548:
				return ReadCrossTabFont(data);
			case 14549:
				return null;
			case 14550:
				return ReadCrossTabCellLayout(data);
			case 14551:
				return ReadCrossTabCell(data);
			case 14552:
				return null;
			case 14555:
				return ReadCellFieldCount(data);
			case 14556:
				return null;
			case 14557:
				return SkipCellBlock(data);
			case 14558:
				return null;
			case 14561:
				return SkipStringAndBlock(data);
			case 14562:
				return null;
			case 14563:
				return ReadStringArray(data);
			case 14564:
				return SkipTwoStrings(data);
			case 14565:
				return ReadGroupOptions(data);
			case 14566:
				return null;
			case 14567:
				return ReadSpecifiedOrder(data);
			case 14568:
				return null;
			case 14569:
				return ReadStringPair(data);
			case 14570:
				return ReadValueFormats();
			case 14571:
				return null;
			case 14572:
				return data;
			case 14573:
				return ReadBorder(data);
			case 14574:
			case 14575:
			case 14576:
			case 14577:
			case 14578:
			case 14579:
			case 14580:
			case 14581:
			case 14582:
			case 14583:
			case 14584:
			case 14585:
			case 14586:
			case 14587:
			case 14588:
				return data;
			case 14589:
				return ReadElementFormat(data);
			case 14590:
				return data;
			case 14591:
				return data;
			case 14592:
				return data;
			case 14593:
				return ReadFont(data);
			case 14594:
				return null;
			case 14595:
				return data;
			case 14596:
				return ReadSubreportLinks(data);
			case 14597:
				return null;
			case 14598:
				return ReadSubreportLink(data);
			case 14603:
				return null;
			case 14606:
				return null;
			case 14623:
				return ReadChartField(data);
			case 14624:
				return null;
			case 14625:
				return ReadChartOptions(data);
			case 14626:
				return null;
			case 14630:
				return ReadChartSummaries(data);
			case 14631:
				return null;
			case 14658:
				return SkipStringBlock(data);
			case 14659:
				return SkipShortValue(data);
			case 14661:
				return ReadGridLine(data);
			case 14662:
				return ReadChartGridLines(data);
			case 14663:
				return null;
			case 14669:
				return SkipStringAndBlock(data);
			case 14655:
				return ReadChartSummaryOrder(data);
			default:
				return null;
			}
		}

		/// <summary>
		/// Steps over blocks by their header lengths without unmasking or dispatching them, up to
		/// and including the first block whose code equals endCode, whatever its depth.
		/// </summary>
		private void SkipBlocksUntil(int endCode)
		{
			int code;
			do
			{
				int first = (sbyte)buffer[position++];
				int second = (sbyte)buffer[position++];
				position += 2;
				int length = 0;
				switch (first & 192)
				{
				case 0:
					break;
				case 64:
					length = buffer[position++];
					break;
				case 128:
					length = GetInt16(buffer, position) & 65535;
					position += 2;
					break;
				case 192:
					length = GetInt32(buffer, position);
					position += 4;
					break;
				}
				if (length < 0 || length > buffer.Length - position)
				{
					throw new java.lang.RuntimeException("Invalid Block Length:" + length);
				}
				position += length;
				code = ((first & 63) << 8) + (second & 255);
			}
			while (code != endCode);
		}

		/// <summary>
		/// Dispatches blocks in turn until one with endCode has been read, so the closing block is
		/// consumed as well.
		/// </summary>
		private void ReadBlocksUntil(int endCode)
		{
			int[] codes = new int[1];
			do
			{
				ReadBlock(codes);
			}
			while (codes[0] != endCode);
		}

		/// <summary>
		/// Maps a link's stored field type to the code passed to the link. Types 0, 1, 2, 4, 9 and
		/// 10 become 14, 13, 12, 16, 11 and 17; any other type gives -1.
		/// </summary>
		private int MapLinkFieldType(int type)
		{
			switch (type)
			{
			case 0:
				return 14;
			case 1:
				return 13;
			case 2:
				return 12;
			case 4:
				return 16;
			case 9:
				return 11;
			case 10:
				return 17;
			default:
				return -1;
			}
		}

		/// <summary>
		/// Maps a stored field kind to the kind code used by FindField. Kinds 2 and 9 both map to
		/// 11; an unknown kind gives 0.
		/// </summary>
		private int MapFieldKind(int kind)
		{
			switch (kind)
			{
			case 0:
				return 14;
			case 1:
				return 13;
			case 2:
				return 11;
			case 3:
				return 10;
			case 4:
				return 12;
			case 5:
				return 16;
			case 9:
				return 11;
			case 10:
				return 17;
			default:
				return 0;
			}
		}

		/// <summary>
		/// Code 14508 builds a Box and any other code builds a Line. The element is made current
		/// before its nested data is parsed.
		/// </summary>
		private object ReadLineElement(byte[] barr, int code)
		{
			int[] offset = new int[1];
			AbstractLineElement lineElement;
			if (code == 14508)
			{
				Box.fbu();
				Box box = new Box(renderer, currentSection);
				lineElement = box;
				currentElement = box;
			}
			else
			{
				Line.InitializeLineStatics();
				Line line = new Line(renderer, currentSection);
				lineElement = line;
				currentElement = line;
			}
			// The payload holds a nested block whose own payload starts with the element header,
			// followed by the weight, the end X and Y as variable-length values, and the
			// extend-to-bottom flag.
			byte[] data = (byte[])ReadNested(barr, 0);
			ReadNested(data, 0, offset);
			// The value stored in Weight is used by ReadReportDefinition as the index of the end
			// section in its print-order section list.
			lineElement.Weight = ReadInt16(data, offset);
			lineElement.setX2(ReadVarInt16(data, offset));
			lineElement.setY2(ReadVarInt16(data, offset));
			lineElement.setExtendToBottomOfSectionWhenPrinting(ReadInt16(data, offset) == 1);
			ReadNested(data, 0);
			int[] codes = new int[1];
			// The child blocks are read until the code after the opening one.
			code++;
			do
			{
				ReadBlock(codes);
			}
			while (codes[0] != code);
			// A line whose end X differs from its start X, and whose end Y also differs or whose
			// height is negative, is made horizontal: its end Y is set to its start Y and its
			// height to 0. Its Weight becomes -99, which means it has no end section.
			if (lineElement.type == 37 && lineElement.XPosition != lineElement.getX2() && (lineElement.YPosition != lineElement.getY2() || lineElement.Height < 0))
			{
				lineElement.setY2(lineElement.YPosition);
				lineElement.Height = 0;
				lineElement.Weight = -99;
			}
			return lineElement;
		}

		/// <summary>
		/// Builds a Section of the given type and makes it current, so the elements read afterwards
		/// attach to it. The height is the 32-bit value at the start of the nested data.
		/// </summary>
		private object ReadSection(byte[] barr, int endCode, int sectionType)
		{
			Section.InitializeSectionStatics();
			Section section = new Section(sectionType, renderer);
			currentSection = section;
			int[] codes = new int[1];
			byte[] data = (byte[])ReadNested(barr, 0);
			// A section of an embedded subreport that is not on demand spans the full paper width;
			// every other section spans the paper width minus the left and right margins.
			if (renderer.subreportId != 0 && currentSubreport != null && !currentSubreport.OnDemand)
			{
				section.width = renderer.getReportProperties().getPaperWidth();
			}
			else
			{
				section.width = renderer.getReportProperties().getPaperWidth() - renderer.getReportProperties().getMarginLeft() - renderer.getReportProperties().getMarginRight();
			}
			section.Height = GetInt32(data, 0);
			endCode++;
			ReadNextBlock();
			byte[] formatBlock = (byte[])ReadNextBlock();
			int[] offset = new int[1];
			byte[] flags = (byte[])ReadNested(formatBlock, 0, offset);
			// Both stored flags are inverted, so a zero byte gives a true value.
			int suppressFlag = (((sbyte)flags[6]) != 0) ? 0 : 1;
			int drillDownFlag = (((sbyte)flags[8]) != 0) ? 0 : 1;
			section.UpdateSuppressOnDrillDown(suppressFlag != 0, drillDownFlag != 0);
			section.SetKeepTogetherFlag(suppressFlag != 0, drillDownFlag != 0);
			// The remaining boolean flags sit at even offsets 10 to 22, and the background color
			// is the 32-bit value at 23.
			section.setNewPageBefore((((sbyte)flags[10]) != 0) ? true : false);
			section.setNewPageAfter((((sbyte)flags[12]) != 0) ? true : false);
			section.KeepTogether = ((((sbyte)flags[14]) != 0) ? true : false);
			section.setSuppressIfBlank((((sbyte)flags[16]) != 0) ? true : false);
			section.setResetPageNumber((((sbyte)flags[18]) != 0) ? true : false);
			section.setAtBottomOfPage((((sbyte)flags[20]) != 0) ? true : false);
			section.setUnderlayFollow((((sbyte)flags[22]) != 0) ? true : false);
			section.setBackColor(GetInt32(flags, 23));
			// The formula references follow in a fixed order. The second one, and an optional last
			// one, are read only to keep the offset in step.
			section.SuppressFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			ReportRuntimeSupport.SetDrillDownFormula(section, renderer.getEngine());
			ReadFieldReference(formatBlock, offset);
			section.setNewPageBeforeFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.setNewPageAfterFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.KeepTogetherFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			section.setSuppressIfBlankFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.setResetPageNumberFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.setAtBottomOfPageFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.setUnderlayFollowFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			section.BackColorFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			if (formatBlock.Length > offset[0])
			{
				ReadFieldReference(formatBlock, offset);
			}
			// Every Element returned before the closing code is attached to this section in stream
			// order.
			do
			{
				object obj = ReadBlock(codes);
				if (obj is Element)
				{
					Element element = (Element)obj;
					section.AttachElement(element);
				}
			}
			while (codes[0] != endCode);
			return section;
		}

		/// <summary>
		/// Reads a big-endian signed 32-bit value at iarr[0] and advances the offset by 4.
		/// </summary>
		private int ReadInt32(byte[] barr, int[] iarr)
		{
			int pos = iarr[0];
			int value = barr[pos + 3] + (barr[pos + 2] << 8) + (barr[pos + 1] << 16) + ((sbyte)barr[pos] << 24);
			iarr[0] += 4;
			return value;
		}

		/// <summary>
		/// Stores the major and minor version. A main report then skips a 32-bit length-prefixed
		/// area, while a subreport reads its report title string from the same place.
		/// </summary>
		private object ReadReportInfo(byte[] barr)
		{
			int[] offset = new int[1];
			renderer.getReportProperties().SetMajorVersion(ReadInt16(barr, offset));
			renderer.getReportProperties().SetLoadedFromXml(false);
			renderer.getReportProperties().XH = true;
			offset[0]++;
			renderer.getReportProperties().SetMinorVersion(ReadInt16(barr, offset));
			offset[0] += 2;
			if (renderer.subreportId == 0)
			{
				offset[0] += ReadInt32(barr, offset);
			}
			else
			{
				renderer.getSummaryInfo().setReportTitle(ReadString(barr, offset));
			}
			ReadBlocksUntil(14437);
			return null;
		}

		/// <summary>
		/// Reads a big-endian signed 16-bit value without moving any offset. The high byte is
		/// signed and the low byte unsigned, so 01 FF gives 511.
		/// </summary>
		private int GetInt16(byte[] barr, int i)
		{
			return barr[i + 1] + ((sbyte)barr[i] << 8);
		}

		/// <summary>
		/// Decodes UTF-8 text. A length of 0 gives null, a trailing NUL is dropped, and the
		/// platform default is used if UTF-8 decoding fails.
		/// </summary>
		private string DecodeUtf8(byte[] barr, int start, int length)
		{
			if (length == 0)
			{
				return null;
			}
			if (((sbyte)barr[start + length - 1]) == 0)
			{
				length--;
			}
			string text;
			try
			{
				text = java.lang.String.newhelper(barr, start, length, "UTF8");
			}
			catch (Exception)
			{
				text = java.lang.String.newhelper(barr, start, length);
			}
			return text;
		}

		/// <summary>
		/// Reads 2 bytes, or 4 when the first 16-bit value is negative. In the 4-byte form, the low
		/// 15 bits of the first pair are the high half and the next pair is the low half. For
		/// example, 80 01 00 02 gives 1 × 65536 + 2 = 65538.
		/// </summary>
		internal virtual int ReadVarInt16(byte[] barr, int[] iarr)
		{
			int pos = iarr[0];
			int value = barr[pos + 1] + ((sbyte)barr[pos] << 8);
			iarr[0] += 2;
			if (value < 0)
			{
				int high = (value & 32767) << 16;
				value = high + (barr[pos + 3] + (barr[pos + 2] << 8));
				iarr[0] += 2;
			}
			return value;
		}

		/// <summary>
		/// Reads the report definition: margins, nested field definitions, selection formulas, sort
		/// fields and groups. It then links the objects read so far. A ReportException is rethrown
		/// as a RuntimeException with the same message.
		/// </summary>
		private object ReadReportDefinition(byte[] barr)
		{
			try
			{
				renderer.getReportProperties().Xz = (((sbyte)barr[0]) != 0);
				int left = GetInt32(barr, 3);
				int right = GetInt32(barr, 7);
				int top = GetInt32(barr, 11);
				int bottom = GetInt32(barr, 15);
				renderer.getReportProperties().setSuppressIfNoRows((((sbyte)barr[46]) != 0) ? true : false);
				if (renderer.subreportId == 0)
				{
					// A negative margin means not set. A main report then uses 360, while a
					// subreport inherits the margin from its parent's properties.
					renderer.getReportProperties().setMarginLeft((left >= 0) ? left : 360);
					renderer.getReportProperties().setMarginRight((right >= 0) ? right : 360);
					renderer.getReportProperties().setMarginTop((top >= 0) ? top : 360);
					renderer.getReportProperties().setMarginBottom((bottom >= 0) ? bottom : 360);
				}
				else
				{
					ReportProperties reportProperties = renderer.GetParentRenderer().getReportProperties();
					renderer.getReportProperties().setMarginLeft((left >= 0) ? left : reportProperties.getMarginLeft());
					renderer.getReportProperties().setMarginRight((right >= 0) ? right : reportProperties.getMarginRight());
					renderer.getReportProperties().setMarginTop((top >= 0) ? top : reportProperties.getMarginTop());
					renderer.getReportProperties().setMarginBottom((bottom >= 0) ? bottom : reportProperties.getMarginBottom());
				}
				// Only a main report has the extra block here; the field definitions (14447) come
				// next in both cases.
				if (renderer.subreportId == 0)
				{
					ReadNextBlock();
				}
				ReadBlocksUntil(14447);
				ReadNextBlock();
				FormulaField formulaField = (FormulaField)ReadNextBlock();
				string text = formulaField.getFormula();
				int valueType = formulaField.valueType;
				// A formula that is blank after trimming is treated as null.
				if (text != null)
				{
					text = java.lang.String.instancehelper_trim(text);
					if (text.Length == 0)
					{
						text = null;
					}
				}
				formulaField.setFormula(text);
				// Merges the formula with a selection formula already held by the renderer. An
				// empty formula takes the existing one's text, or is joined to it with a newline.
				// A non-empty one is joined with AND, so "a > 1" and "b = 2" become "a > 1\nAND\nb
				// = 2".
				if (renderer.GetPrimaryFormula() != null)
				{
					try
					{
						if (FormulaField.isEmpty(formulaField.getFormula(), formulaField.getSyntax() == 1002, renderer.getEngine()))
						{
							if (formulaField.getFormula() == null)
							{
								formulaField.setFormula(renderer.GetPrimaryFormula().getFormula());
							}
							else
							{
								formulaField.setFormula(formulaField.getFormula() + "\n" + renderer.GetPrimaryFormula().getFormula());
							}
						}
						else
						{
							formulaField.setFormula(formulaField.getFormula() + "\nAND\n" + renderer.GetPrimaryFormula().getFormula());
						}
					}
					catch (ReportException)
					{
						formulaField.setFormula(formulaField.getFormula() + "\nAND\n" + renderer.GetPrimaryFormula().getFormula());
					}
				}
				formulaField.name = "Record_Selection";
				renderer.SetPrimaryFormula(formulaField);
				FormulaField formulaField2 = (FormulaField)ReadNextBlock();
				string text2 = formulaField2.getFormula();
				if (text2 != null)
				{
					text2 = java.lang.String.instancehelper_trim(text2);
					if (text2.Length == 0)
					{
						text2 = null;
					}
				}
				formulaField2.setFormula(text2);
				// The second formula takes the value type of the first, read before the merge.
				formulaField2.valueType = valueType;
				renderer.SetSecondaryFormula(formulaField2);
				int existingSortCount = 0;
				if (renderer.sortFields != null)
				{
					existingSortCount = renderer.sortFields.Length;
				}
				// The sort count sits at 37, the summary-sort count at 39 and the group count at
				// 41. New sort fields come first, then any sort fields the renderer already had.
				int sortCount = GetInt16(barr, 37);
				SortField[] sortFields = new SortField[sortCount + existingSortCount];
				for (int i = 0; i < sortCount; i++)
				{
					sortFields[i] = (SortField)ReadBlock(null);
				}
				if (existingSortCount > 0)
				{
					Array.Copy(renderer.sortFields, 0, sortFields, sortCount, existingSortCount);
				}
				renderer.sortFields = sortFields;
				SortField[] summarySorts = new SortField[GetInt16(barr, 39)];
				for (int j = 0; j < summarySorts.Length; j++)
				{
					summarySorts[j] = (SortField)ReadBlock(null);
				}
				renderer.SetGroups(new Group[GetInt16(barr, 41)]);
				for (int k = 0; k < renderer.GetGroups().Length; k++)
				{
					// Each group is the Group returned by ReadAreaPair for a 14472 block.
					Group group = (Group)ReadBlock(null);
					renderer.GetGroups()[k] = group;
				}
				ReadBlocksUntil(14439);
				renderer.ClearSectionCache();
				// Collects the sections in print order: report header, page header, each group
				// header, detail, group footers from the innermost group out, report footer and
				// page footer.
				java.util.ArrayList sections = new java.util.ArrayList();
				if (renderer.reportHeaderArea != null)
				{
					Section[] areaSections = renderer.reportHeaderArea.Sections;
					for (int l = 0; l < areaSections.Length; l++)
					{
						sections.add(areaSections[l]);
					}
				}
				if (renderer.pageHeaderArea != null)
				{
					Section[] areaSections2 = renderer.pageHeaderArea.Sections;
					for (int m = 0; m < areaSections2.Length; m++)
					{
						sections.add(areaSections2[m]);
					}
				}
				for (int n = 0; n < renderer.GetGroups().Length; n++)
				{
					Group group2 = renderer.GetGroups()[n];
					if (group2.getAreaPairType() == 30 && group2.Header != null)
					{
						Section[] areaSections3 = group2.Header.Sections;
						for (int i2 = 0; i2 < areaSections3.Length; i2++)
						{
							sections.add(areaSections3[i2]);
						}
					}
				}
				if (renderer.detailArea != null)
				{
					Section[] areaSections4 = renderer.detailArea.Sections;
					for (int i3 = 0; i3 < areaSections4.Length; i3++)
					{
						sections.add(areaSections4[i3]);
					}
				}
				for (int i4 = renderer.GetGroups().Length - 1; i4 >= 0; i4--)
				{
					Group group3 = renderer.GetGroups()[i4];
					if (group3.getAreaPairType() == 30 && group3.Footer != null)
					{
						Section[] areaSections5 = group3.Footer.Sections;
						for (int i5 = 0; i5 < areaSections5.Length; i5++)
						{
							sections.add(areaSections5[i5]);
						}
					}
				}
				if (renderer.reportFooterArea != null)
				{
					Section[] areaSections6 = renderer.reportFooterArea.Sections;
					for (int i6 = 0; i6 < areaSections6.Length; i6++)
					{
						sections.add(areaSections6[i6]);
					}
				}
				if (renderer.pageFooterArea != null)
				{
					Section[] areaSections7 = renderer.pageFooterArea.Sections;
					for (int i7 = 0; i7 < areaSections7.Length; i7++)
					{
						sections.add(areaSections7[i7]);
					}
				}
				// Line and box elements use their Weight as an index into this list to find their
				// end section; -99 marks lines made horizontal, which get none. With one
				// report-header and one page-header section, index 1 is the page header section.
				for (int i8 = 0; i8 < sections.size(); i8++)
				{
					Section section = (Section)sections.get(i8);
					Element[] elements = section.getElements();
					for (int i9 = 0; i9 < elements.Length; i9++)
					{
						Element element = elements[i9];
						switch (element.type)
						{
						case 37:
						case 38:
							if (element.Weight != -99)
							{
								((AbstractLineElement)element).setEndSection((Section)sections.get(element.Weight));
							}
							break;
						}
					}
				}
				// Summaries and running totals still holding a PlaceholderField are looked up by
				// kind and name. A failed lookup is logged and the placeholder stays in place.
				for (int i10 = 0; i10 < summaryCount + runningTotalCount; i10++)
				{
					SummaryField summaryField = renderer.summaryFields[i10];
					if (summaryField.getField() is PlaceholderField)
					{
						PlaceholderField placeholder = (PlaceholderField)summaryField.getField();
						try
						{
							Field field = renderer.FindField(false, MapFieldKind((sbyte)placeholder.Kind), placeholder.getName());
							summaryField.setField(field);
							summaryField.GetOrCreateName();
						}
						catch (ReportException ex)
						{
							BaseUtils.warning(ex);
						}
					}
				}
				ReportRuntimeSupport.UpdateSummaryCounters(renderer);
				// Each sort field takes the name of the field it sorts on.
				for (int i11 = 0; i11 < renderer.sortFields.Length; i11++)
				{
					SortField sortField = renderer.sortFields[i11];
					Field sortedField = sortField.getField();
					if (sortedField != null)
					{
						sortField.name = sortedField.name;
					}
				}
				// A summary sort switches the summary's group to sorting by summary (raw sort 4).
				// A new BySummaryOrder gets type 51 and the direction. An existing one gets type
				// 53 for ascending or 52 for descending.
				for (int i12 = 0; i12 < summarySorts.Length; i12++)
				{
					SortField summarySort = summarySorts[i12];
					SummaryField sortedSummary = (SummaryField)summarySort.getField();
					Group summaryGroup = sortedSummary.getGroup();
					BySummaryOrder bySummaryOrder = summaryGroup.bySummaryOrder;
					int direction;
					if (summarySort.SortOrder != 0)
					{
						direction = 2;
					}
					else
					{
						direction = 1;
					}
					summaryGroup.setRawSort(4);
					if (bySummaryOrder == null)
					{
						summaryGroup.setBySummaryOrder(bySummaryOrder = new BySummaryOrder());
						bySummaryOrder.setSortType(51);
						bySummaryOrder.setSortDirection(direction);
					}
					else if (direction == 1)
					{
						bySummaryOrder.setSortType(53);
					}
					else
					{
						bySummaryOrder.setSortType(52);
					}
					if (sortedSummary != null)
					{
						bySummaryOrder.addSummaryField(sortedSummary);
					}
				}
				// Summaries with a CachedValue, which ReadCrossTabCell sets for cross-tab cells,
				// are removed from the report's summary list.
				java.util.ArrayList remainingSummaries = new java.util.ArrayList();
				for (int i13 = 0; i13 < renderer.summaryFields.Length; i13++)
				{
					SummaryField summaryField3 = renderer.summaryFields[i13];
					if (summaryField3.CachedValue == null)
					{
						remainingSummaries.add(summaryField3);
					}
				}
				renderer.summaryFields = (SummaryField[])remainingSummaries.toArray(new SummaryField[remainingSummaries.size()]);
				return null;
			}
			catch (ReportException ex)
			{
				throw new java.lang.RuntimeException(java.lang.Throwable.instancehelper_getMessage(ex), ex);
			}
		}

		/// <summary>
		/// Reads a big-endian signed 32-bit value without moving any offset; only the top byte is
		/// signed.
		/// </summary>
		private int GetInt32(byte[] barr, int i)
		{
			return barr[i + 3] + (barr[i + 2] << 8) + (barr[i + 1] << 16) + ((sbyte)barr[i] << 24);
		}

		/// <summary>
		/// Reads a big-endian signed 64-bit value and advances the offset by 8.
		/// </summary>
		private long ReadInt64(byte[] barr, int[] iarr)
		{
			int pos = iarr[0];
			long value = barr[pos + 7] + (barr[pos + 6] << 8) + (barr[pos + 5] << 16) + ((long)barr[pos + 4] << 24) + ((long)barr[pos + 3] << 32) + ((long)barr[pos + 2] << 40) + ((long)barr[pos + 1] << 48) + ((long)(sbyte)barr[pos] << 56);
			iarr[0] += 8;
			return value;
		}

		private object ReadPaperSize(byte[] barr)
		{
			// The 16-bit values at 4 and 6 are passed to setPaperSize. A size it rejects is logged
			// at info level and leaves the settings as they were.
			int num = GetInt16(barr, 4);
			int num2 = GetInt16(barr, 6);
			try
			{
				renderer.getReportProperties().setPaperSize(num, num2);
			}
			catch (ReportException ex)
			{
				BaseUtils.info(java.lang.Throwable.instancehelper_getMessage(ex));
			}
			return null;
		}

		/// <summary>
		/// A string is a 32-bit byte count followed by UTF-8 bytes. The offset moves past all of
		/// them, including any trailing NUL, so "abc\0" advances it by 8.
		/// </summary>
		private string ReadString(byte[] barr, int[] iarr)
		{
			int length = ReadInt32(barr, iarr);
			string text = DecodeUtf8(barr, iarr[0], length);
			iarr[0] += length;
			return text;
		}

		/// <summary>
		/// Acts only when the payload starts with a zero 16-bit value. The paper size then comes
		/// from the configured default height and width, passed as width first.
		/// </summary>
		private void ApplyDefaultPaperSize(byte[] barr)
		{
			if (barr.Length >= 2 && GetInt16(barr, 0) == 0)
			{
				try
				{
					int num = ((java.lang.Integer)ReportProperties.DefaultPaperHeight.get()).intValue();
					int num2 = ((java.lang.Integer)ReportProperties.DefaultPaperWidth.get()).intValue();
					try
					{
						renderer.getReportProperties().setPaperSize(num2, num);
					}
					catch (ReportException ex)
					{
						BaseUtils.info(java.lang.Throwable.instancehelper_getMessage(ex));
					}
				}
				catch (Exception ex2)
				{
					// If reading the defaults fails, a 1 × 1 size is set and the problem is logged
					// with its stack trace.
					try
					{
						renderer.getReportProperties().setPaperSize(1, 1);
					}
					catch (ReportException ex3)
					{
						BaseUtils.info(java.lang.Throwable.instancehelper_getMessage(ex3));
					}
					BaseUtils.info("printer properties in Fabrikam Clear Reports configuration misconfigured:" + java.lang.String.valueOf(ex2));
					BaseUtils.printStackTrace(ex2);
				}
			}
		}

		/// <summary>
		/// Reads a 32-bit day number. Subtracting 2440587 gives days since the Java epoch in GMT,
		/// so a stored 2440590 gives three days after the epoch. Only the year, month and day are
		/// kept.
		/// </summary>
		private java.sql.Date ReadDate(byte[] barr, int[] iarr)
		{
			java.util.Calendar calendar = java.util.Calendar.getInstance(java.util.TimeZone.getTimeZone("GMT"));
			calendar.setTime(new java.util.Date((ReadInt32(barr, iarr) - 2440587L) * 86400000L));
			return new java.sql.Date(calendar.get(java.util.Calendar.YEAR) - 1900, calendar.get(java.util.Calendar.MONTH), calendar.get(java.util.Calendar.DAY_OF_MONTH));
		}

		/// <summary>
		/// Reads the field tables in stream order: database fields, formulas, special fields,
		/// summaries, group fields, prompts, running totals and SQL fields. The counts come from
		/// the nested 14446 block.
		/// </summary>
		private object ReadFieldDefinitions(byte[] barr)
		{
			int[] counts = (int[])ReadNested(barr, 0);
			int existing = 0;
			if (renderer.GetRecordList() != null)
			{
				existing = renderer.GetRecordList().Size();
			}
			int databaseFieldCount = counts[1];
			cytanor.report.list.DatabaseFieldList fieldList = new cytanor.report.list.DatabaseFieldList(databaseFieldCount + existing);
			for (int i = 0; i < databaseFieldCount; i++)
			{
				DatabaseField databaseField = (DatabaseField)ReadNextBlock();
				fieldList.Add(databaseField);
				string text = databaseField.name;
				// When the first table source is aliased "Query", a name without the "Query."
				// prefix has its table part replaced, so "Orders.Amount" becomes "Query.Amount".
				if (!text.StartsWith("Query.", StringComparison.Ordinal) && renderer.GetDatabaseTables().GetTableSourceCount() > 0)
				{
					try
					{
						TableSource tableSource = renderer.GetDatabaseTables().getDatasource(0).getTableSource(0);
						if (tableSource.getAlias().Equals("Query"))
						{
							string text2 = "Query" + text.Substring(text.IndexOf('.'));
							databaseField.name = text2;
							text = text2;
						}
					}
					catch (Exception)
					{
					}
				}
				// The table name is the part before the first dot. A table not found is created in
				// the first datasource, and a datasource is added first if there is none.
				if (text != null)
				{
					if (text.IndexOf('.') != -1)
					{
						text = text.Substring(0, text.IndexOf('.'));
					}
					TableSource tableSource2 = null;
					try
					{
						tableSource2 = renderer.GetDatabaseTables().getTablesource(text);
					}
					catch (ReportException)
					{
						try
						{
							DatabaseTables databaseTables = renderer.GetDatabaseTables();
							Datasource datasource = ((databaseTables.getDatasourceCount() <= 0) ? databaseTables.AddDatasourceWithConnection(null, null, null, null, null, null) : databaseTables.getDatasource(0));
							tableSource2 = datasource.GetOrCreateTableSource(text, text);
						}
						catch (ReportException ex)
						{
							BaseUtils.printStackTrace(ex);
						}
					}
					string shortName = databaseField.shortName;
					// The field takes the place of a table field with the same short name, or is
					// adopted when there is none.
					int exists = (tableSource2.getDatabaseField(shortName) != null) ? 1 : 0;
					if (exists == 0)
					{
						tableSource2.AdoptField(databaseField);
					}
					else
					{
						tableSource2.ReplaceField(databaseField);
					}
				}
			}
			// Fields of the earlier record list whose names are missing from the new list are
			// appended after the new fields, but only when this block added fields.
			if (fieldList.Size() > 0)
			{
				for (int j = 0; renderer.GetRecordList() != null && j < renderer.GetRecordList().Size(); j++)
				{
					DatabaseField databaseField3 = renderer.GetRecordList().GetField(j);
					if (fieldList.IndexOfName(databaseField3.getName()) == -1)
					{
						fieldList.Add(databaseField3);
					}
				}
				renderer.SetRecordList(fieldList);
			}
			int formulaCount = counts[2];
			renderer.formulaFields = new FormulaField[formulaCount];
			for (int k = 0; k < formulaCount; k++)
			{
				renderer.formulaFields[k] = (FormulaField)ReadNextBlock();
			}
			int specialCount = counts[3];
			renderer.specialFields = new SpecialField[specialCount];
			for (int l = 0; l < specialCount; l++)
			{
				renderer.specialFields[l] = (SpecialField)ReadNextBlock();
			}
			int existingSummaries = 0;
			if (renderer.summaryFields != null)
			{
				existingSummaries = renderer.summaryFields.Length;
			}
			// Kept in fields because ResolveField offsets kind 9 by summaryCount, and
			// ReadReportDefinition walks summaries and running totals together.
			summaryCount = counts[4];
			runningTotalCount = counts[7];
			// Layout: new summaries, then slots for the running totals (filled further down, in
			// stream order), then any summaries the renderer already had.
			SummaryField[] summaries = new SummaryField[summaryCount + runningTotalCount + existingSummaries];
			for (int m = 0; m < summaryCount; m++)
			{
				summaries[m] = (SummaryField)ReadNextBlock();
			}
			if (existingSummaries > 0)
			{
				Array.Copy(renderer.summaryFields, 0, summaries, summaryCount + runningTotalCount, existingSummaries);
			}
			renderer.summaryFields = summaries;
			int groupFieldCount = counts[5];
			renderer.groupFields = new GroupField[groupFieldCount];
			for (int n = 0; n < groupFieldCount; n++)
			{
				renderer.groupFields[n] = (GroupField)ReadNextBlock();
			}
			int promptCount = counts[6];
			PromptField[] previousPrompts = renderer.GetPromptFields();
			renderer.SetPromptFields(new PromptField[promptCount]);
			for (int i2 = 0; i2 < promptCount; i2++)
			{
				PromptField promptField = (PromptField)ReadNextBlock();
				renderer.GetPromptFields()[i2] = promptField;
				// A new prompt keeps the table source of an earlier prompt with the same
				// stored-procedure parameter name. Otherwise its parameter name and table source
				// are cleared.
				bool matched = false;
				if (previousPrompts != null)
				{
					for (int i3 = 0; i3 < previousPrompts.Length; i3++)
					{
						if (previousPrompts[i3].storedProcParameterName.Equals(promptField.storedProcParameterName))
						{
							promptField.tableSource = previousPrompts[i3].tableSource;
							matched = true;
							break;
						}
					}
				}
				if (!matched)
				{
					promptField.storedProcParameterName = null;
					promptField.tableSource = null;
				}
			}
			for (int i4 = summaryCount; i4 < summaryCount + runningTotalCount; i4++)
			{
				renderer.summaryFields[i4] = (SummaryField)ReadNextBlock();
			}
			int existingSql = 0;
			if (renderer.sqlFields != null)
			{
				existingSql = renderer.sqlFields.Length;
			}
			int sqlCount = counts[8];
			SQLField[] sqlFields = new SQLField[sqlCount + existingSql];
			for (int i5 = 0; i5 < sqlCount; i5++)
			{
				sqlFields[i5] = (SQLField)ReadNextBlock();
			}
			if (existingSql > 0)
			{
				Array.Copy(renderer.sqlFields, 0, sqlFields, sqlCount, existingSql);
			}
			renderer.sqlFields = sqlFields;
			ReadBlocksUntil(14448);
			return null;
		}

		/// <summary>
		/// Reads a 32-bit count of seconds from midnight GMT and keeps the hour, minute and second;
		/// 3661 gives 01:01:01.
		/// </summary>
		private java.sql.Time ReadTime(byte[] barr, int[] iarr)
		{
			java.util.Calendar calendar = java.util.Calendar.getInstance(java.util.TimeZone.getTimeZone("GMT"));
			calendar.setTime(new java.util.Date(ReadInt32(barr, iarr) * 1000L));
			return new java.sql.Time(calendar.get(java.util.Calendar.HOUR_OF_DAY), calendar.get(java.util.Calendar.MINUTE), calendar.get(java.util.Calendar.SECOND));
		}

		/// <summary>
		/// Nine 16-bit counts at even offsets. ReadFieldDefinitions uses entries 1 to 8 as the
		/// sizes of its field tables.
		/// </summary>
		private object ReadFieldCounts(byte[] barr)
		{
			int[] counts = new int[9];
			for (int i = 0; i < 9; i++)
			{
				counts[i] = GetInt16(barr, 2 * i);
			}
			return counts;
		}

		/// <summary>
		/// A timestamp is a date followed by a time, 8 bytes in all, with nanoseconds set to 0.
		/// </summary>
		private java.sql.Timestamp ReadTimestamp(byte[] barr, int[] iarr)
		{
			java.sql.Date date = ReadDate(barr, iarr);
			java.sql.Time time = ReadTime(barr, iarr);
			return new java.sql.Timestamp(date.getYear(), date.getMonth(), date.getDate(), time.getHours(), time.getMinutes(), time.getSeconds(), 0);
		}

		/// <summary>
		/// Reads and dispatches the next block of the active buffer, and is also the entry point
		/// the constructor's loop uses.
		/// </summary>
		internal virtual object ReadNextBlock()
		{
			return ReadBlock(null);
		}

		/// <summary>
		/// Reads the value-format sub-blocks of the current value element until the closing code
		/// 14571. Each sub-block's payload holds a nested settings block, which becomes buf,
		/// followed by formula references starting at formulaOffset.
		/// </summary>
		private object ReadValueFormats()
		{
			int[] codes = new int[1];
			int[] stringOffset = new int[1];
			int[] formulaOffset = new int[1];
			byte[] buf = null;
			AbstractValueElement valueElement = (AbstractValueElement)currentElement;
			int dateFormatFlag = 0;
			do
			{
				byte[] block = (byte[])ReadBlock(codes);
				if (block != null)
				{
					buf = (byte[])ReadNested(block, 0, formulaOffset);
				}
				switch (codes[0])
				{
				// The common block also decides whether the date block below may set the date
				// format type, and it tells ReadNumberFormat that a common format was read.
				case 14577:
					valueElement.SuppressIfDuplicated = ((GetInt16(buf, 0) != 0) ? true : false);
					dateFormatFlag = (GetInt16(buf, 2) != 0) ? 1 : 0;
					valueElement.SetUsesSystemDateFormat(dateFormatFlag != 0);
					valueElement.SuppressIfDuplicatedFormula = (FormulaField)ReadFieldReference(block, formulaOffset);
					valueElement.PendingUpdate = false;
					commonFormatRead = true;
					break;
				case 14579:
				{
					// Four zero bytes at the start mean that no date settings are stored, and the
					// whole block is skipped.
					if (((sbyte)buf[0]) == 0 && ((sbyte)buf[1]) == 0 && ((sbyte)buf[2]) == 0 && ((sbyte)buf[3]) == 0)
					{
						break;
					}
					valueElement.setDateOrder((sbyte)buf[0]);
					valueElement.setYearType((sbyte)buf[1]);
					valueElement.setMonthType((sbyte)buf[2]);
					valueElement.setDayType((sbyte)buf[3]);
					valueElement.setDayOfWeekType((sbyte)buf[4]);
					if (dateFormatFlag != 0)
					{
						valueElement.setDateFormatType((sbyte)buf[5]);
					}
					valueElement.setDateEraType((sbyte)buf[6]);
					valueElement.setDateCalendarType((sbyte)buf[7]);
					stringOffset[0] = 8;
					valueElement.setDatePrefixSeparator(ReadString(buf, stringOffset));
					valueElement.setDateFirstSeparator(ReadString(buf, stringOffset));
					valueElement.setDateSecondSeparator(ReadString(buf, stringOffset));
					valueElement.setDateSuffixSeparator(ReadString(buf, stringOffset));
					valueElement.setDayOfWeekSeparator(ReadString(buf, stringOffset));
					// When more than 3 bytes remain after the strings, 2 extra bytes come before
					// the day-of-week position. The enclosure byte is read only when more than 1
					// byte remained.
					int remaining = buf.Length - stringOffset[0];
					if (remaining > 3)
					{
						stringOffset[0] += 2;
					}
					valueElement.setDayOfWeekPosition((sbyte)buf[stringOffset[0]++]);
					if (remaining > 1)
					{
						valueElement.setDayOfWeekEnclosure((sbyte)buf[stringOffset[0]]);
					}
					valueElement.setDateOrderFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setYearTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setMonthTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDayTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDayOfWeekTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateFormatTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateEraTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateCalendarTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDatePrefixSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateFirstSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateSecondSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateSuffixSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDayOfWeekSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDayOfWeekPositionFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					if (block.Length > formulaOffset[0])
					{
						valueElement.setDayOfWeekEnclosureFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					}
					break;
				}
				case 14581:
				{
					// The nested block is read again only to set formulaOffset. The separator is a
					// 32-bit length at 1 followed by text from offset 5.
					ReadNested(block, 0, formulaOffset);
					valueElement.setDateTimeOrderFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateTimeSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setDateTimeOrder((sbyte)buf[0]);
					int separatorLength = GetInt32(buf, 1);
					valueElement.setDateTimeSeparator(DecodeUtf8(buf, 5, separatorLength));
					break;
				}
				case 14583:
				{
					valueElement.setTimeBase((sbyte)buf[0]);
					valueElement.setAmPmOrder((sbyte)buf[1]);
					valueElement.setHourType((sbyte)buf[2]);
					valueElement.setMinuteType((sbyte)buf[3]);
					valueElement.setSecondType((sbyte)buf[4]);
					stringOffset[0] = 5;
					valueElement.setAmString(ReadString(buf, stringOffset));
					valueElement.setPmString(ReadString(buf, stringOffset));
					valueElement.setHourMinuteSeparator(ReadString(buf, stringOffset));
					valueElement.setMinuteSecondSeparator(ReadString(buf, stringOffset));
					valueElement.setTimeBaseFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setAmPmOrderFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setHourTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setMinuteTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setSecondTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setHourMinuteSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setMinuteSecondSeparatorFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setAmStringFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					valueElement.setPmStringFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					break;
				}
				case 14585:
					ReadNumberFormat(buf, block, formulaOffset, stringOffset);
					break;
				case 14587:
				{
					// The paragraph indents are 32-bit values at 1, 5 and 9, and the can-grow
					// count is at 13. The column index and the line spacing are optional, as in
					// ReadParagraph, but sit one byte earlier.
					int firstLineIndent = GetInt32(buf, 1);
					int leftIndent = GetInt32(buf, 5);
					int rightIndent = GetInt32(buf, 9);
					if (valueElement is ParagraphProperties)
					{
						((ParagraphProperties)valueElement).setFirstLineIndent(firstLineIndent);
						((ParagraphProperties)valueElement).setLeftIndent(leftIndent);
						((ParagraphProperties)valueElement).setRightIndent(rightIndent);
					}
					valueElement.CanGrowCount = GetInt16(buf, 13);
					if (buf.Length > 15)
					{
						valueElement.ColumnIndex = (sbyte)buf[15];
						if (buf.Length > 16)
						{
							int spacingType = (sbyte)buf[16];
							if (spacingType == 1)
							{
								int lineSpacingAbsolute = GetInt16(buf, 19);
								if (valueElement is ParagraphProperties)
								{
									((ParagraphProperties)valueElement).setLineSpacingAbsolute(lineSpacingAbsolute);
								}
							}
							else
							{
								int lineSpacingRelative = GetInt16(buf, 17);
								if (valueElement is ParagraphProperties)
								{
									((ParagraphProperties)valueElement).setLineSpacingRelative(lineSpacingRelative);
								}
							}
						}
					}
					// Five formula references are read only to reach the optional data formula.
					ReadFieldReference(block, formulaOffset);
					ReadFieldReference(block, formulaOffset);
					ReadFieldReference(block, formulaOffset);
					ReadFieldReference(block, formulaOffset);
					ReadFieldReference(block, formulaOffset);
					if (block.Length > formulaOffset[0])
					{
						valueElement.DataFormula = (FormulaField)ReadFieldReference(block, formulaOffset);
					}
					break;
				}
				case 14575:
					valueElement.setBooleanFormatOutputType((sbyte)buf[0]);
					ReadNested(block, 0, formulaOffset);
					valueElement.setBooleanFormatOutputTypeFormula((FormulaField)ReadFieldReference(block, formulaOffset));
					break;
				}
			}
			while (codes[0] != 14571);
			return null;
		}

		/// <summary>
		/// Builds a FormulaField and makes it current. From the second ReadNested on, offset
		/// indexes the inner data, not barr.
		/// </summary>
		private Field ReadFormulaField(byte[] barr)
		{
			FormulaField.InitializeFormulaFieldStatics();
			FormulaField formulaField = new FormulaField(renderer);
			currentField = formulaField;
			int[] offset = new int[1];
			byte[] data = (byte[])ReadNested(barr, 0, offset);
			formulaField.name = (string)ReadNested(data, 0, offset);
			int count = ReadInt16(data, offset);
			// A counted list of references is read only to move past it.
			for (int i = 0; i < count; i++)
			{
				ReadString(data, offset);
				offset[0]++;
				ReadInt16(data, offset);
			}
			formulaField.SetFormulaText(ReadString(data, offset));
			int type = (sbyte)data[offset[0]];
			// Types above 3 are capped at 3, so a stored 5 becomes 3.
			formulaField.formulaType = ((type < 3) ? type : 3);
			// The syntax byte sits 16 bytes after the type byte: 1 selects 1002 and any other
			// value 1001. A payload too short for it also gives 1001.
			int syntaxIndex = offset[0] + 16;
			if (data.Length > syntaxIndex)
			{
				formulaField.setSyntax((((sbyte)data[syntaxIndex]) != 1) ? 1001 : 1002);
			}
			else
			{
				formulaField.setSyntax(1001);
			}
			return formulaField;
		}

		/// <summary>
		/// Builds a DatabaseField and makes it current. The cursor is swapped to the payload so the
		/// short-name block at its start is read, and that block's handler also sets the value type
		/// on currentField.
		/// </summary>
		private DatabaseField ReadDatabaseField(byte[] barr)
		{
			DatabaseField databaseField = new DatabaseField(renderer);
			currentField = databaseField;
			byte[] savedBuffer = buffer;
			int savedPosition = position;
			buffer = barr;
			position = 0;
			databaseField.shortName = (string)ReadNextBlock();
			// A 16-bit name length sits two bytes past the short-name block, and the name starts
			// four bytes past it.
			int length = GetInt16(barr, position + 2);
			position += 4;
			// Leading bytes below 32, including bytes 128–255, which read as negative, are
			// skipped. The run of printable bytes after them is measured, and length is set to the
			// run plus one so that length - 1 below covers the run exactly.
			if ((sbyte)barr[position] < 32)
			{
				int end = position + length;
				while (position < end && (sbyte)barr[position] < 32)
				{
					position++;
				}
				int remaining = end - position;
				int scan = position;
				while (scan < position + remaining && (sbyte)barr[scan] >= 32)
				{
					scan++;
				}
				length = scan - position + 1;
			}
			string name;
			try
			{
				// length - 1 leaves out the final byte. The name is decoded as Windows-1252, with
				// the platform default as fallback.
				name = java.lang.String.newhelper(barr, position, length - 1, "Cp1252");
			}
			catch (Exception)
			{
				name = java.lang.String.newhelper(barr, position, length - 1);
			}
			try
			{
				// If setName rejects the name, it is assigned directly.
				databaseField.setName(name);
			}
			catch (Exception)
			{
				databaseField.name = name;
			}
			buffer = savedBuffer;
			position = savedPosition;
			// When the first datasource has a single table source with SQL text, the field is
			// returned directly.
			if (renderer.GetDatabaseTables().getDatasourceCount() > 0)
			{
				Datasource datasource = renderer.GetDatabaseTables().getDatasource(0);
				if (datasource.getTableSourceCount() == 1)
				{
					TableSource tableSource = datasource.getTableSource(0);
					if (tableSource.getSql() != null && tableSource.getSql().Length > 0)
					{
						return databaseField;
					}
				}
			}
			return PassThroughField(renderer.GetDatabaseTables(), databaseField);
		}

		private object ReadWrappedField(byte[] barr)
		{
			return ReadNested(barr, 0);
		}

		/// <summary>
		/// Returns the UTF-8 name at offset 4 and sets the value type of currentField from the
		/// 16-bit value at length + 3. The field handler must have set currentField before this
		/// block is read.
		/// </summary>
		private object ReadFieldName(byte[] barr)
		{
			int length = GetInt32(barr, 0);
			string text = DecodeUtf8(barr, 4, length);
			currentField.valueType = cytanor.report.util.ReportLoaderHelper.NormalizeCode(GetInt16(barr, length + 3));
			return text;
		}

		/// <summary>
		/// The special type is the last byte of the payload.
		/// </summary>
		private Field ReadSpecialField(byte[] barr)
		{
			int[] offset = new int[1];
			SpecialField specialField = new SpecialField(renderer);
			currentField = specialField;
			ReadNested(barr, 0, offset);
			specialField.SpecialType = (sbyte)barr[barr.Length - 1];
			return specialField;
		}

		/// <summary>
		/// The field id and the group index are the bytes at 0 and 2 past the nested header.
		/// </summary>
		private Field ReadGroupField(byte[] barr)
		{
			GroupField groupField = new GroupField(renderer);
			currentField = groupField;
			int[] offset = new int[1];
			ReadNested(barr, 0, offset);
			groupField.FieldId = (sbyte)barr[offset[0]];
			groupField.SetGroupIndex((sbyte)barr[offset[0] + 2]);
			return groupField;
		}

		/// <summary>
		/// Builds a PromptField from a long fixed-order record: name, link id, prompt text, value
		/// type, default values, range limits, flags, stored-procedure parameter name and optional
		/// descriptions.
		/// </summary>
		private object ReadPromptField(byte[] barr)
		{
			PromptField promptField = new PromptField(renderer);
			currentField = promptField;
			int[] offset = new int[1];
			promptField.name = (string)ReadNested(barr, 0, offset);
			int linkId = ReadInt16(barr, offset);
			promptField.linkId = new java.lang.Integer(linkId);
			promptField.promptText = ReadString(barr, offset);
			offset[0] += 2;
			ReadString(barr, offset);
			offset[0] += 3;
			// The value-type byte is normalized before use, and the cases below switch on the
			// normalized code.
			promptField.valueType = cytanor.report.util.ReportLoaderHelper.NormalizeCode((sbyte)barr[offset[0]]);
			offset[0]++;
			int count = ReadInt16(barr, offset);
			if (count > 0)
			{
				object[] values = new object[count];
				for (int i = 0; i < count; i++)
				{
					// Every default value has a 16-bit size. For unknown types that size is
					// skipped and an info message is logged.
					int size = ReadInt16(barr, offset);
					switch (promptField.valueType)
					{
					case 6:
						// Types 6 and 7 store doubles scaled by 100, so 12345.0 becomes 123.45.
						values[i] = new java.lang.Double(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)) / 100.0);
						break;
					case 7:
						values[i] = new java.lang.Double(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)) / 100.0);
						break;
					case 8:
						values[i] = java.lang.Boolean.valueOf(ReadInt16(barr, offset) != 0);
						break;
					case 9:
						values[i] = ReadDate(barr, offset);
						break;
					case 10:
						values[i] = ReadTime(barr, offset);
						break;
					case 11:
						values[i] = ReadString(barr, offset);
						break;
					case 15:
						values[i] = ReadTimestamp(barr, offset);
						break;
					default:
					{
						offset[0] += size;
						string key = "UnknownDatatype";
						object[] args = new object[2];
						args[0] = new java.lang.Integer(promptField.valueType);
						args[1] = new java.lang.Integer(size);
						BaseUtils.info(cytanor.report.i18n.Msg.getMsg(key, args));
						break;
					}
					}
				}
				// If a default value is rejected, the whole default list is dropped and the error
				// logged.
				try
				{
					DefaultValue[] defaultValues = new DefaultValue[values.Length];
					for (int j = 0; j < defaultValues.Length; j++)
					{
						defaultValues[j] = new DefaultValue(values[j], null, promptField.getValueType());
					}
					promptField.setDefaultValues(defaultValues);
				}
				catch (java.lang.IllegalArgumentException ex)
				{
					BaseUtils.error("Default values had to be ignored");
					BaseUtils.printStackTrace(ex);
				}
			}
			// The maximum is stored before the minimum. All limit kinds are always read to keep
			// the offset aligned, and only the pair matching the value type is kept when range is
			// set.
			promptField.range = (ReadInt16(barr, offset) == 1);
			java.lang.Double maxValue = new java.lang.Double(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)));
			java.lang.Double minValue = new java.lang.Double(BitConverter.Int64BitsToDouble(ReadInt64(barr, offset)));
			ReadString(barr, offset);
			java.sql.Date startDate = ReadDate(barr, offset);
			java.sql.Date endDate = ReadDate(barr, offset);
			java.sql.Time startTime = ReadTime(barr, offset);
			java.sql.Time endTime = ReadTime(barr, offset);
			java.sql.Timestamp startTimestamp = ReadTimestamp(barr, offset);
			java.sql.Timestamp endTimestamp = ReadTimestamp(barr, offset);
			if (promptField.range)
			{
				switch (promptField.valueType)
				{
				case 6:
				case 7:
				case 11:
					promptField.minRangeValue = minValue;
					promptField.maxRangeValue = maxValue;
					break;
				case 9:
					promptField.minRangeValue = startDate;
					promptField.maxRangeValue = endDate;
					break;
				case 10:
					promptField.minRangeValue = startTime;
					promptField.maxRangeValue = endTime;
					break;
				case 15:
					promptField.minRangeValue = startTimestamp;
					promptField.maxRangeValue = endTimestamp;
					break;
				}
			}
			offset[0] += 3;
			promptField.setEditable(ReadInt16(barr, offset) != 1);
			promptField.allowMultipleValues = (ReadInt16(barr, offset) == 1);
			// Discrete-or-range type becomes 0 or 1 from two flags, the second overriding the
			// first. The optional tail below can set it to 2.
			if (ReadInt16(barr, offset) == 1)
			{
				promptField.discreteOrRangeType = 0;
			}
			if (ReadInt16(barr, offset) == 1)
			{
				promptField.discreteOrRangeType = 1;
			}
			promptField.isRequired = (ReadInt16(barr, offset) == 1);
			promptField.layoutOrder = ReadInt16(barr, offset);
			promptField.isNew = (ReadInt16(barr, offset) == 1);
			promptField.storedProcParameterName = ReadString(barr, offset);
			// The tail holds one description per default value, which is why count is reused.
			if (barr.Length > offset[0])
			{
				if (ReadInt16(barr, offset) == 1)
				{
					promptField.discreteOrRangeType = 2;
				}
				offset[0] += 2;
				promptField.isDirty = (((sbyte)barr[offset[0]]) == 1);
				offset[0] += 4;
				string[] descriptions = new string[count];
				for (int k = 0; k < count; k++)
				{
					descriptions[k] = ReadString(barr, offset);
				}
				promptField.setPromptValueDescriptions(descriptions);
			}
			try
			{
				// Prompts of subreports, or all prompts when PromptBehavior is set, have their
				// current value reset.
				if (renderer.subreportId > 0 || ((java.lang.Boolean)PromptRefresh.PromptBehavior.get()).booleanValue())
				{
					promptField.resetPromptValue();
				}
			}
			catch (ReportException ex2)
			{
				BaseUtils.error(ex2);
			}
			return promptField;
		}

		/// <summary>
		/// Builds a SortField from a field reference and a direction byte; non-zero means 2, zero
		/// means 1.
		/// </summary>
		private object ReadSortField(byte[] barr)
		{
			SortField sortField = new SortField(renderer);
			currentField = sortField;
			int[] offset = new int[1];
			Field field = ReadFieldReference(barr, offset);
			sortField.setField(field);
			sortField.SortOrder = (sbyte)barr[offset[0]];
			int direction = ((sortField.SortOrder != 0) ? 2 : 1);
			// Inside a chart, the direction goes to the BySummaryOrder of the chart group at
			// chartGroupIndex. With N above 0 the type becomes 52 or 53, and chartGroupIndex then
			// moves to the next group.
			if (currentContainer != null && currentContainer is ChartElement)
			{
				Group group = ((ChartElement)currentContainer).getGroup(chartGroupIndex);
				BySummaryOrder bySummaryOrder = group.bySummaryOrder;
				bySummaryOrder.setSortDirection(direction);
				if (bySummaryOrder.getN() > 0)
				{
					if (bySummaryOrder.getSortDirection() == 2)
					{
						bySummaryOrder.setSortType(52);
					}
					else if (bySummaryOrder.getSortDirection() == 1)
					{
						bySummaryOrder.setSortType(53);
					}
				}
				group.setBySummaryOrder(bySummaryOrder);
				((ChartElement)currentContainer).SetGroup(group, chartGroupIndex);
				chartGroupIndex++;
			}
			return sortField;
		}

		/// <summary>
		/// Stores the high byte of the first 16-bit value as the major version, so 0x0A00 gives 10.
		/// Minor and build are filled by the enclosing blocks.
		/// </summary>
		private object CreateVersionInfo(byte[] barr)
		{
			int[] version = new int[3];
			version[0] = GetInt16(barr, 0) / 256;
			return version;
		}

		/// <summary>
		/// The nested block returns the version array, and this block adds the minor version after
		/// it.
		/// </summary>
		private object ReadVersionMinor(byte[] barr)
		{
			int[] offset = new int[1];
			int[] version = (int[])ReadNested(barr, 0, offset);
			version[1] = ReadInt16(barr, offset);
			return version;
		}

		private object ReadVersionBuild(byte[] barr)
		{
			int[] offset = new int[1];
			int[] version = (int[])ReadNested(barr, 0, offset);
			version[2] = ReadInt16(barr, offset);
			return version;
		}

		/// <summary>
		/// Builds a SummaryField, makes it current and adds it to the renderer's summary list. The
		/// reset and change modes follow the nested payload in barr, and the summary details are in
		/// the nested data.
		/// </summary>
		private Field ReadSummaryField(byte[] barr)
		{
			SummaryField.InitializeType();
			SummaryField summaryField = new SummaryField(renderer);
			currentField = summaryField;
			int[] offset = new int[1];
			byte[] data = (byte[])ReadNested(barr, 0, offset);
			int resetMode = (sbyte)barr[offset[0]++];
			// Mode 0 has no data. Mode 1 holds a field reference when at least 4 bytes remain and
			// a 16-bit value otherwise. Mode 2 is always a 16-bit value, and mode 3 always a
			// reference.
			switch (resetMode)
			{
			case 0:
				break;
			case 1:
			{
				int remaining = barr.Length - offset[0];
				if (remaining >= 4)
				{
					summaryField.ResetField = FormulaField.MakeNameUnique(ReadFieldReference(barr, offset));
				}
				else
				{
					summaryField.AuxiliaryIndex = ReadInt16(barr, offset);
				}
				break;
			}
			case 2:
				summaryField.AuxiliaryIndex = ReadInt16(barr, offset);
				break;
			case 3:
				summaryField.ResetField = FormulaField.MakeNameUnique(ReadFieldReference(barr, offset));
				break;
			}
			int changeMode = (sbyte)barr[offset[0]++];
			// Both modes are packed into one value; reset 1 and change 3 give 259.
			summaryField.PackedModes = (resetMode << 8 | changeMode);
			switch (changeMode)
			{
			case 0:
				break;
			case 1:
			{
				int remaining2 = barr.Length - offset[0];
				if (remaining2 >= 4)
				{
					summaryField.ChangeField = FormulaField.MakeNameUnique(ReadFieldReference(barr, offset));
				}
				else
				{
					summaryField.NumericOption = ReadInt16(barr, offset);
				}
				break;
			}
			case 2:
				summaryField.NumericOption = ReadInt16(barr, offset);
				break;
			case 3:
				summaryField.ChangeField = FormulaField.MakeNameUnique(ReadFieldReference(barr, offset));
				break;
			}
			// From here on, offset indexes the nested data, not barr.
			summaryField.name = (string)ReadNested(data, 0, offset);
			if (renderer.summaryFields == null)
			{
				renderer.summaryFields = new SummaryField[1];
				renderer.summaryFields[0] = summaryField;
			}
			else
			{
				Fields.AppendField(renderer.summaryFields, summaryField);
			}
			if (summaryField.name == null || summaryField.name.Length == 0)
			{
				summaryField.GetOrCreateName();
			}
			// The operation code is the high byte of a 16-bit value, so 0x0500 gives 5.
			summaryField.SummaryOperationCode = ReadInt16(data, offset) >> 8;
			summaryField.SummaryNthValue = ReadInt16(data, offset);
			summaryField.setField(ReadPlaceholderField(data, offset));
			summaryField.SecondField = ReadFieldReference(data, offset);
			if (offset[0] < data.Length)
			{
				summaryField.setShowPercentVal(((sbyte)data[offset[0]]) == 1);
			}
			// Whenever the data is longer than 4 bytes, the byte at Length - 4 decides the percent
			// flag, replacing the value set just above.
			if (data.Length - 4 > 0)
			{
				summaryField.setShowPercentVal(((sbyte)data[data.Length - 4]) == 1);
			}
			return summaryField;
		}

		/// <summary>
		/// Builds an SQLField with its name from the nested header and a trimmed SQL expression
		/// string.
		/// </summary>
		private Field ReadSqlField(byte[] barr)
		{
			SQLField sqlField = new SQLField(renderer);
			currentField = sqlField;
			int[] offset = new int[1];
			sqlField.name = (string)ReadNested(barr, 0, offset);
			sqlField.SqlExpression = ReadString(barr, offset);
			if (sqlField.SqlExpression != null)
			{
				sqlField.SqlExpression = java.lang.String.instancehelper_trim(sqlField.SqlExpression);
			}
			return sqlField;
		}

		/// <summary>
		/// Applies group options to currentContainer, which may be a Group, a chart, or a cross-tab
		/// header element.
		/// </summary>
		private object ReadGroupOptions(byte[] barr)
		{
			int[] offset = new int[1];
			if (currentContainer is Group)
			{
				Group group = (Group)currentContainer;
				group.setField(ReadFieldReference(barr, offset));
				// A group without a field stops here; for a report group (area pair type 30) an
				// error is recorded first.
				if (group.getField() == null)
				{
					if (group.getAreaPairType() == 30)
					{
						renderer.AddError(ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fsl, new object[]
						{
							"Group without grupping field."
						}));
					}
					return null;
				}
				group.setSectionWillBePrinted((sbyte)barr[offset[0]]);
				group.getField().setGroup(group);
				offset[0]++;
				group.setRawSort((sbyte)barr[offset[0]]);
				offset[0] += 2;
				string otherName = ReadString(barr, offset);
				// Sort type 3 keeps the other-name in the group's specified order, which is
				// created if needed.
				if (group.getSort() == 3)
				{
					if (group.specifiedOrder == null)
					{
						group.specifiedOrder = new SpecifiedOrder();
					}
					group.specifiedOrder.setOtherName(otherName);
				}
				int topCount = ReadInt16(barr, offset);
				int other = (ReadInt16(barr, offset) != 0) ? 1 : 0;
				string text2 = ReadString(barr, offset);
				// A positive top count gives the group a new BySummaryOrder with that N and an
				// other-name, which defaults to "Other".
				if (topCount > 0)
				{
					group.setBySummaryOrder(new BySummaryOrder());
					if (text2 == null || text2.Length == 0)
					{
						text2 = "Other";
					}
					group.bySummaryOrder.setOtherName(text2);
					group.bySummaryOrder.setN((topCount >= 0) ? topCount : 0);
					group.bySummaryOrder.setOther(other);
				}
				group.groupNameField = (GroupField)ReadFieldReference(barr, offset);
				if (group.groupNameField != null)
				{
					group.groupNameField.setField(group.getField());
					group.groupNameField.setGroup(group);
					group.groupNameField.valueType = group.getField().valueType;
				}
				ReadFieldReference(barr, offset);
				offset[0] += 12;
				// Group-name formula, hierarchy, parent field and customization exist only in
				// longer payloads.
				if (barr.Length > offset[0])
				{
					group.setGroupNameFormula((FormulaField)ReadFieldReference(barr, offset));
					group.hierarchicalGrouping = ((ReadInt16(barr, offset) != 0) ? true : false);
					group.parentField = ReadFieldReference(barr, offset);
					ReadFieldReference(barr, offset);
					group.customizeGroupNameField = (sbyte)barr[barr.Length - 1];
				}
			}
			else if (currentContainer is ChartElement)
			{
				ChartElement chart = (ChartElement)currentContainer;
				Field field = ReadFieldReference(barr, offset);
				chart.AddField(field);
				// For a non-summary field, the chart group holding it becomes current, and
				// chartGroupIndex restarts at 0 for the sort and summary-order blocks that follow.
				if (!(field is SummaryField))
				{
					Group group2 = chart.GetGroupOfField(field);
					chartGroupIndex = 0;
					if (group2 != null)
					{
						if (group2.isDate())
						{
							group2.setSectionWillBePrinted((sbyte)barr[offset[0]]);
						}
						offset[0]++;
						group2.setRawSort((sbyte)barr[offset[0]]);
						offset[0] += 2;
						string otherName2 = ReadString(barr, offset);
						if (group2.getSort() == 3)
						{
							if (group2.specifiedOrder == null)
							{
								group2.specifiedOrder = new SpecifiedOrder();
							}
							group2.specifiedOrder.setOtherName(otherName2);
						}
						currentChartGroup = group2;
						int topCount2 = ReadInt16(barr, offset);
						int other2 = (ReadInt16(barr, offset) != 0) ? 1 : 0;
						string text3 = ReadString(barr, offset);
						if (topCount2 > 0)
						{
							group2.setBySummaryOrder(new BySummaryOrder());
							if (text3 == null || text3.Length == 0)
							{
								text3 = "Other";
							}
							group2.bySummaryOrder.setOtherName(text3);
							group2.bySummaryOrder.setN((topCount2 >= 0) ? topCount2 : 0);
							group2.bySummaryOrder.setOther(other2);
						}
					}
				}
				ReadFieldReference(barr, offset);
				ReadFieldReference(barr, offset);
			}
			else
			{
				Field field2 = ReadFieldReference(barr, offset);
				if (field2 != null)
				{
					((Element)currentContainer).setField(field2);
				}
				Group group3 = null;
				switch (((Element)currentContainer).type)
				{
				// Suppress flags are read here from the end of the payload and again below from
				// offsets counted past the strings; the later reads are the ones that remain.
				case 51:
					((CrossTabHeaderElement2)currentContainer).setSuppressGroupLabel(((sbyte)barr[barr.Length - 30]) == 1);
					((CrossTabHeaderElement2)currentContainer).SetSuppressTotal(((sbyte)barr[barr.Length - 34]) == 1);
					group3 = ((CrossTabHeaderElement2)currentContainer).getGroup();
					break;
				case 52:
					((CrossTabHeaderElement)currentContainer).setSuppressGroupLabel(((sbyte)barr[barr.Length - 30]) == 1);
					((CrossTabHeaderElement)currentContainer).SetSuppressTotal(((sbyte)barr[barr.Length - 34]) == 1);
					group3 = ((CrossTabHeaderElement)currentContainer).getGroup();
					break;
				}
				// A cross-tab header without a group gets a new one, and its field is linked to
				// it.
				if (group3 == null)
				{
					group3 = new Group(renderer);
				}
				if (((Element)currentContainer).getField() != null)
				{
					((Element)currentContainer).getField().setGroup(group3);
				}
				group3.setSectionWillBePrinted((sbyte)barr[offset[0]]);
				offset[0]++;
				group3.setRawSort((sbyte)barr[offset[0]]);
				offset[0] += 2;
				ReadString(barr, offset);
				offset[0] += 4;
				ReadString(barr, offset);
				group3.groupNameField = (GroupField)ReadFieldReference(barr, offset);
				if (((Element)currentContainer).BoundField != null)
				{
					group3.groupNameField.setField(((Element)currentContainer).BoundField);
				}
				ReadFieldReference(barr, offset);
				offset[0] += 5;
				if (((Element)currentContainer).type == 52)
				{
					((CrossTabHeaderElement)currentContainer).SetSuppressTotal(((sbyte)barr[offset[0]]) == 1);
				}
				if (((Element)currentContainer).type == 51)
				{
					((CrossTabHeaderElement2)currentContainer).SetSuppressTotal(((sbyte)barr[offset[0]]) == 1);
				}
				offset[0] += 4;
				if (((Element)currentContainer).type == 52)
				{
					((CrossTabHeaderElement)currentContainer).setSuppressGroupLabel(((sbyte)barr[offset[0]]) == 1);
				}
				if (((Element)currentContainer).type == 51)
				{
					((CrossTabHeaderElement2)currentContainer).setSuppressGroupLabel(((sbyte)barr[offset[0]]) == 1);
				}
				offset[0] += 3;
				// The group-name formula is read only when the last byte is positive and bytes
				// remain.
				if ((sbyte)barr[barr.Length - 1] > 0 && barr.Length > offset[0])
				{
					group3.setGroupNameFormula((FormulaField)ReadFieldReference(barr, offset));
					group3.customizeGroupNameField = (sbyte)barr[barr.Length - 1];
				}
			}
			ReadBlocksUntil(14566);
			return null;
		}

		/// <summary>
		/// Builds an Area from a fixed format block and the Section blocks that follow up to 14475.
		/// </summary>
		private object ReadArea(byte[] barr)
		{
			int[] codes = new int[1];
			int sectionCount = GetInt32(barr, 2);
			// The section count may be at most one per four remaining bytes; for example, 100
			// remaining bytes allow 25. A count beyond that throws.
			if (sectionCount < 0 || sectionCount > (buffer.Length - position) / 4)
			{
				throw new java.lang.RuntimeException("Invalid Section Count:" + sectionCount);
			}
			ReadNextBlock();
			int[] offset = new int[1];
			byte[] formatBlock = (byte[])ReadNextBlock();
			byte[] flags = (byte[])ReadNested(formatBlock, 0, offset);
			Section[] sections = new Section[sectionCount];
			// Type and subtype are the high bytes of the 16-bit values at 0 and 2, so 0x0300 gives
			// 3.
			int areaType = GetInt16(flags, 0) / 256;
			int areaSubType = GetInt16(flags, 2) / 256;
			GetInt16(flags, 4);
			Area.InitializeTypes();
			Area area = new Area(cytanor.report.util.ReportLoaderHelper.ResolveRowCode(areaType, areaSubType), renderer);
			// An Area is no Element; the element of the blocks before it is no longer current.
			currentElement = null;
			area.Sections = sections;
			// As in ReadSection, both stored flags are inverted, so a zero value gives a true
			// flag.
			int suppressFlag = ((GetInt16(flags, 6) != 0) ? 0 : 1);
			int drillDownFlag = ((GetInt16(flags, 8) != 0) ? 0 : 1);
			area.UpdateSuppressOnDrillDown(suppressFlag != 0, drillDownFlag != 0);
			area.SetKeepTogetherFlag(suppressFlag != 0, drillDownFlag != 0);
			area.setNewPageBefore((GetInt16(flags, 10) != 0) ? true : false);
			area.setNewPageAfter((GetInt16(flags, 12) != 0) ? true : false);
			area.KeepTogether = ((GetInt16(flags, 14) != 0) ? true : false);
			area.setResetPageNumber((GetInt16(flags, 18) != 0) ? true : false);
			area.setAtBottomOfPage((GetInt16(flags, 20) != 0) ? true : false);
			area.setBackColor(GetInt32(flags, 24));
			area.SuppressFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			ReadFieldReference(formatBlock, offset);
			ReportRuntimeSupport.SetDrillDownFormula(area, renderer.getEngine());
			area.setNewPageBeforeFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			area.setNewPageAfterFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			area.KeepTogetherFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			ReadFieldReference(formatBlock, offset);
			area.setResetPageNumberFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			area.setAtBottomOfPageFormula((FormulaField)ReadFieldReference(formatBlock, offset));
			ReadFieldReference(formatBlock, offset);
			area.BackColorFormula = (FormulaField)ReadFieldReference(formatBlock, offset);
			if (formatBlock.Length > offset[0])
			{
				ReadFieldReference(formatBlock, offset);
			}
			int index = 0;
			do
			{
				object obj = ReadBlock(codes);
				if (obj is Section)
				{
					sections[index++] = (Section)obj;
				}
			}
			while (codes[0] != 14475);
			// With a single section, the area is suppressed on drill-down only if both the area
			// and the section are, and the new-page flags of both are combined with OR.
			if (area.Sections.Length == 1)
			{
				int notSuppressed = area.isSuppressOnDrillDown() ? 0 : 1;
				int combined = notSuppressed | (sections[0].isSuppressOnDrillDown() ? 0 : 1);
				area.setSuppressOnDrillDown(combined == 0);
				area.setNewPageBefore(area.isNewPageBefore() | sections[0].isNewPageBefore());
				area.setNewPageAfter(area.isNewPageAfter() | sections[0].isNewPageAfter());
			}
			return area;
		}

		/// <summary>
		/// Builds a FieldElement, makes it current, marks it PendingUpdate and binds its field from
		/// the reference after the nested header.
		/// </summary>
		private object ReadFieldElement(byte[] barr)
		{
			FieldElement.EnsureTypeInitialized();
			FieldElement fieldElement = new FieldElement(renderer, currentSection);
			currentElement = fieldElement;
			fieldElement.PendingUpdate = true;
			int[] offset = new int[1];
			ReadNested(barr, 0, offset);
			fieldElement.BoundField = ReadFieldReference(barr, offset);
			// Read as a nested block, the payload ends here, and the child blocks are left for
			// ReadNestedElement to read from the outer stream.
			if (buffer.Length == position)
			{
				return fieldElement;
			}
			ReadBlocksUntil(14496);
			return fieldElement;
		}

		internal ReportBlockReader(ReportRendererBase reportRenderer, byte[] data, int start)
		{
			chartGroupIndex = 0;
			renderer = reportRenderer;
			buffer = data;
			position = start;
			// Blocks are read while more than four bytes remain, since fewer cannot hold a block
			// header.
			while (position + 4 < buffer.Length)
			{
				ReadNextBlock();
			}
			// Runs after all blocks are read: special fields are ensured, shadowed database fields
			// removed, incomplete group fields removed, and the charts replaced.
			RenderDataCache.EnsureSpecialFields(reportRenderer.getEngine());
			BuildFieldList(reportRenderer);
			ApplyGroupFields(reportRenderer);
			reportRenderer.ReplaceCharts();
		}

		static ReportBlockReader()
		{
			// ReadNumberFormat compares number format blocks with these two tables. A block equal
			// to them counts as the default format.
			defaultNumberFormat = new byte[]
			{
				0, 0, 1, 0, 1, 0, 1, 0, 2, 9,
				0, 0, 0, 0, 0, 0, 0, 2, 44, 0,
				0, 0, 0, 2, 46, 0, 0, 0, 0, 2,
				36, 0, 0, 1, 0, 0, 0, 0, 0, 0,
				0, 17, 60, 68, 101, 102, 97, 117, 108, 116,
				32, 70, 111, 114, 109, 97, 116, 62, 0
			};
			defaultNumberFormulas = new byte[]
			{
				0,
				0,
				0,
				1,
				0,
				0,
				byte.MaxValue,
				byte.MaxValue
			};
		}

		/// <summary>
		/// The buffer being parsed and the read cursor into it. ReadNested and ReadDatabaseField
		/// swap both and restore them afterwards.
		/// </summary>
		private byte[] buffer;

		private int position;

		/// <summary>
		/// The Group, chart or cross-tab header that receives group, sort and specified-order
		/// blocks.
		/// </summary>
		private object currentContainer;

		/// <summary>
		/// Set by the chart branch of ReadGroupOptions and used by ReadSpecifiedOrder inside
		/// charts.
		/// </summary>
		private Group currentChartGroup;

		private ReportRendererBase renderer;

		/// <summary>
		/// The element that format, font, border, position and size blocks apply to; handlers that
		/// create elements set it.
		/// </summary>
		private Element currentElement;

		/// <summary>
		/// The section that new elements are created in; ReadSection sets it.
		/// </summary>
		private Section currentSection;

		/// <summary>
		/// The field last created; ReadFieldName sets its value type.
		/// </summary>
		private Field currentField;

		private Subreport currentSubreport;

		/// <summary>
		/// Counts from ReadFieldDefinitions; ResolveField offsets kind 9 by summaryCount.
		/// </summary>
		private int summaryCount;

		private int runningTotalCount;

		/// <summary>
		/// Index of the chart group being configured. ReadGroupOptions resets it, and
		/// ReadChartSummaryOrder and ReadSortField advance it.
		/// </summary>
		private int chartGroupIndex;

		private CrossTab currentCrossTab;

		/// <summary>
		/// Set by the common format block and cleared by the next ReadNumberFormat call.
		/// </summary>
		private bool commonFormatRead;

		private static byte[] defaultNumberFormat;

		private static byte[] defaultNumberFormulas;

		/// <summary>
		/// Field count of the next cross-tab cell; ReadCellFieldCount sets it and ReadCrossTabCell
		/// reads it.
		/// </summary>
		private int cellFieldCount;
	}
}
