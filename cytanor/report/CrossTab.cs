/*
 * Models a crosstab report element made of a row header list, a column header list, a body of
 * cells, a description section, display options and a list of grid line formats. parseElement
 * loads it from XML: it creates headers, cells, summary fields and property formulas, and it holds
 * grand-total suppression values in a transient formula state. On the closing Element tag,
 * ApplyGrandTotalFormulas moves those values to the grand-total headers, links each body cell to
 * its row and column header, and enables the resizer. WriteElementXml writes the same structure
 * back and leaves out option values that equal the static defaults. After Java deserialization, a
 * registered validator re-adds the listeners.
 */
using cytanor.report.list;
using cytanor.report.parser;
using cytanor.report.util;
using ikvm.@internal;
using java.io;
using java.lang;
using java.util;
using org.xml.sax;

namespace cytanor.report
{
	/// <summary>
	/// Every part built in the constructor receives this crosstab as its owner, and the border,
	/// hyperlink and reference-holder contracts are met through the base element and those parts.
	/// </summary>
	[System.Serializable]
	public class CrossTab : Element, BorderProperties, HyperlinkProperties, ReferenceHolder
	{
		/// <summary>
		/// Its bounds come from the CrosstabSection tag. If loading leaves it without a positive
		/// width or height, LinkCellsToHeaders sizes it from the grand-total header text.
		/// </summary>
		private CrossTabDescriptionSection descriptionSection;

		/// <summary>
		/// The constructor registers it as a listener for this element's own property changes. It
		/// is enabled only at the end of loading or in the positioned constructor, and both layout
		/// passes run through it.
		/// </summary>
		private CrossTabResizer resizer;

		/// <summary>
		/// swapHeaders exchanges this reference with rows, so callers should read the field again
		/// after a swap rather than keep the old list.
		/// </summary>
		private CrossTabHeaderList columns;

		private CrossTabHeaderList rows;

		private CrossTabBody body;

		private CrossTabOptions options;

		/// <summary>
		/// This exists only while loading. GetFormulaState creates it when a grand-total
		/// suppression value or formula arrives, and ApplyGrandTotalFormulas empties it and sets it
		/// back to null. The field is not serialized.
		/// </summary>
		[System.NonSerialized]
		private CrossTabFormulaState formulaState;

		/// <summary>
		/// Holds grid line formats indexed by grid line id. ParseGridLine overwrites single slots,
		/// and setCrossTabGridLineFormat replaces the whole list with at most 16 clones.
		/// </summary>
		private ArrayList gridLines;

		/// <summary>
		/// Default values keyed by property token, filled in the static constructor.
		/// WriteCrossTabProperties omits any option whose value matches its entry here.
		/// </summary>
		private static TypedValueMap defaultValues;

		/// <summary>
		/// The body is empty, so a call does nothing beyond running this class's static constructor
		/// if it has not run yet.
		/// </summary>
		public static void ResetStatics()
		{
		}

		/// <summary>
		/// Returns the same resizer as ChangeHandlerOf, but as an instance member.
		/// </summary>
		internal virtual CrossTabResizer GetChangeHandler()
		{
			return resizer;
		}

		public virtual CrossTabDescriptionSection getDescriptionSection()
		{
			return descriptionSection;
		}

		public virtual CrossTabHeaderList getColumns()
		{
			return columns;
		}

		public virtual CrossTabHeaderList getRows()
		{
			return rows;
		}

		public virtual CrossTabBody getBody()
		{
			return body;
		}

		/// <summary>
		/// Builds each part with this crosstab as owner. The header lists start empty and the
		/// resizer is not enabled here, so loaded content gets linked and laid out only when
		/// ApplyGrandTotalFormulas runs.
		/// </summary>
		internal CrossTab(ReportRendererBase renderer, Section parentSection)
			: base(Element.CROSSTAB, renderer, parentSection)
		{
			resizer = new CrossTabResizer(this);
			descriptionSection = new CrossTabDescriptionSection(this);
			columns = new CrossTabHeaderList(this);
			rows = new CrossTabHeaderList(this);
			body = new CrossTabBody(this);
			options = new CrossTabOptions(this);
			gridLines = new java.util.ArrayList();
			// The deserialization validator repeats this registration on an object read back from
			// a stream.
			addPropertyChangeListener(resizer);
		}

		/// <summary>
		/// Appends to the end with no index or bound check, unlike ParseGridLine and the setter,
		/// which place formats by position.
		/// </summary>
		internal virtual void AddGridLine(CrossTabGridLineFormat gridLine)
		{
			gridLines.add(gridLine);
		}

		/// <summary>
		/// parseEndElement calls this on the closing Element tag. Buffered row values go to the row
		/// list's grand total and column values to the column list's. Clearing formulaState means a
		/// repeated call skips that copy.
		/// </summary>
		internal virtual void ApplyGrandTotalFormulas()
		{
			if (formulaState != null)
			{
				CrossTabHeader grandTotal = rows.getGrandTotal();
				grandTotal.setSuppressTotal(CrossTabFormulaState.GetRowSuppressTotal(formulaState));
				grandTotal.setSuppressTotalFormula(CrossTabFormulaState.GetRowSuppressFormula(formulaState));
				CrossTabHeader grandTotal2 = columns.getGrandTotal();
				grandTotal2.setSuppressTotal(CrossTabFormulaState.GetColumnSuppressTotal(formulaState));
				grandTotal2.setSuppressTotalFormula(CrossTabFormulaState.GetColumnSuppressFormula(formulaState));
				formulaState = null;
			}
			// Linking and enabling the resizer happen on every call, whether or not any formula
			// state was buffered.
			LinkCellsToHeaders();
			resizer.setEnabled(true);
		}

		public virtual CrossTabOptions getOptions()
		{
			return options;
		}

		/// <summary>
		/// These static accessors let the nested deserialization validator reach the private
		/// resizer, header lists and body.
		/// </summary>
		internal static CrossTabResizer ChangeHandlerOf(CrossTab crossTab)
		{
			return crossTab.resizer;
		}

		internal static CrossTabHeaderList RowHeadersOf(CrossTab crossTab)
		{
			return crossTab.rows;
		}

		internal static CrossTabHeaderList ColumnHeadersOf(CrossTab crossTab)
		{
			return crossTab.columns;
		}

		internal static CrossTabBody BodyOf(CrossTab crossTab)
		{
			return crossTab.body;
		}

		/// <summary>
		/// Turns off growth on each header's field element and skips headers that have none.
		/// </summary>
		private void DisableCanGrow(CrossTabHeaderList headerList)
		{
			int i = 0;
			while (i < headerList.size())
			{
				CrossTabHeader crossTabHeader = headerList.get(i);
				FieldElement fieldElement = crossTabHeader.getFieldElement();
				if (fieldElement != null)
				{
					fieldElement.setCanGrow(false);
				}
				i++;
			}
		}

		/// <summary>
		/// Maps a property tag to its setter by enum name, so the tag must equal a CrossTabProperty
		/// constant name, which is how WriteCrossTabProperties writes it. A tag without a value
		/// attribute is ignored.
		/// </summary>
		private void ParseProperty(string name, Attributes attributes)
		{
			string text = attributes.getValue("value");
			if (text == null)
			{
				return;
			}
			// An unknown name makes valueOf throw IllegalArgumentException, which is swallowed, so
			// the property stays DefaultAttribute. Its PropertyMap entry is 0, which matches no
			// case, so a tag "Foo" with value "true" changes nothing.
			CrossTabProperty property = CrossTabProperty.DefaultAttribute;
			try
			{
				property = CrossTabProperty.valueOf(name);
			}
			catch (IllegalArgumentException)
			{
			}
			// Constants without a mapping, such as BackgroundColor or the insets, also resolve to
			// 0 and are ignored. Boolean.parseBoolean gives false for any text other than a
			// case-insensitive "true". Integer.parseInt throws on a non-numeric size, and
			// parseElement catches and logs that.
			switch (CrossTabSwitchMaps.PropertyMap[property.ordinal()])
			{
			case 1:
				options.setShowGrid(java.lang.Boolean.parseBoolean(text));
				break;
			case 2:
				// These two grand-total flags are buffered in the formula state instead of being
				// set on the headers. ApplyGrandTotalFormulas copies them across when the element
				// closes.
				CrossTabFormulaState.SetRowSuppressTotal(GetFormulaState(), java.lang.Boolean.parseBoolean(text));
				break;
			case 3:
				CrossTabFormulaState.SetColumnSuppressTotal(GetFormulaState(), java.lang.Boolean.parseBoolean(text));
				break;
			case 4:
				options.setRepeatRowLabels(java.lang.Boolean.parseBoolean(text));
				break;
			case 5:
				options.setRepeatColumnLabels(java.lang.Boolean.parseBoolean(text));
				break;
			case 6:
				columns.setSuppressEmptyLines(java.lang.Boolean.parseBoolean(text));
				break;
			case 7:
				rows.setSuppressEmptyLines(java.lang.Boolean.parseBoolean(text));
				break;
			case 8:
				rows.setTotalOnStart(java.lang.Boolean.parseBoolean(text));
				break;
			case 9:
				columns.setTotalOnStart(java.lang.Boolean.parseBoolean(text));
				break;
			case 10:
				rows.setIndentLabel(java.lang.Boolean.parseBoolean(text));
				break;
			case 11:
				rows.setIndentLabelSize(java.lang.Integer.parseInt(text));
				break;
			case 12:
				columns.setIndentLabel(java.lang.Boolean.parseBoolean(text));
				break;
			case 13:
				columns.setIndentLabelSize(java.lang.Integer.parseInt(text));
				break;
			case 14:
				options.setWrapEnabled(java.lang.Boolean.parseBoolean(text));
				break;
			case 15:
				options.setSummaryHorizontal(java.lang.Boolean.parseBoolean(text));
				break;
			}
		}

		/// <summary>
		/// Reads one GridLineStyle tag into the slot named by its id attribute. A missing id drops
		/// the tag. The id is parsed before the try, so a non-numeric id throws out of this method.
		/// </summary>
		private void ParseGridLine(Attributes attributes)
		{
			string text = attributes.getValue(java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Id.name()));
			if (text == null)
			{
				return;
			}
			int value = java.lang.Integer.parseInt(text);
			CrossTabGridLineFormat crossTabGridLineFormat = new CrossTabGridLineFormat();
			// A parse failure in this block is swallowed. Fields set before the failure are kept,
			// and the remaining fields stay as the new format already holds them.
			try
			{
				string styleText = attributes.getValue(java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Style.name()));
				// A missing or blank style becomes 1, and a parsed style outside 0 to 4 also
				// becomes 1, so "7" gives 1 and "3" stays 3.
				if (styleText == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(styleText)) == 0)
				{
					crossTabGridLineFormat.style = 1;
				}
				else
				{
					crossTabGridLineFormat.style = java.lang.Integer.parseInt(styleText);
					if (crossTabGridLineFormat.style < 0 || crossTabGridLineFormat.style > 4)
					{
						crossTabGridLineFormat.style = 1;
					}
				}
				string widthText = attributes.getValue(java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.LineWidth.name()));
				// A missing width becomes 20, and a given width is raised to at least 10, so "5"
				// gives 10 and "30" stays 30.
				if (widthText == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(widthText)) == 0)
				{
					crossTabGridLineFormat.width = 20;
				}
				else
				{
					crossTabGridLineFormat.width = java.lang.Math.max(java.lang.Integer.parseInt(widthText), 10);
				}
				// A missing or blank color becomes 0. Any other text must parse as an integer, or
				// the catch below ends the attribute reading.
				string colorText = attributes.getValue(java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Color.name()));
				if (colorText == null || java.lang.String.instancehelper_length(java.lang.String.instancehelper_trim(colorText)) == 0)
				{
					crossTabGridLineFormat.color = 0;
				}
				else
				{
					crossTabGridLineFormat.color = java.lang.Integer.parseInt(colorText);
				}
			}
			catch (java.lang.Exception)
			{
			}
			// PopulateDefaultFormats runs before the bounds check, so the id is compared with the
			// list size after that call. An id outside the list, including a negative one, is
			// silently dropped.
			CrossTabGridLineFormat.PopulateDefaultFormats(gridLines);
			if (value >= 0 && value < gridLines.size())
			{
				gridLines.set(value, crossTabGridLineFormat);
			}
		}

		/// <summary>
		/// Returns true when either start lies inside the other half-open span. For example, (10,5)
		/// covers 10 to 14: start2 14 overlaps, start2 15 does not, and (12,1) against (10,5)
		/// overlaps because 10 ≤ 12 &lt; 15.
		/// </summary>
		private bool Overlaps(int start1, int length1, int start2, int length2)
		{
			if ((start1 > start2 || start2 >= start1 + length1) && (start2 > start1 || start1 >= start2 + length2))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs once loading ends, after header fields stop growing and summary fields are synced.
		/// It gives every body cell a row header and a column header, either by position in the
		/// cell list or by geometric overlap.
		/// </summary>
		private void LinkCellsToHeaders()
		{
			DisableCanGrow(rows);
			DisableCanGrow(columns);
			body.SyncSummaryFields();
			// Only a section missing a positive width or height is resized. It then gets both the
			// row grand total's text width and the column grand total's text height.
			if (descriptionSection.width <= 0 || descriptionSection.Height <= 0)
			{
				descriptionSection.width = rows.getGrandTotal().getText().getWidth();
				descriptionSection.Height = columns.getGrandTotal().getText().getHeight();
			}
			// With no summary fields, cells are assigned in order while walking columns from last
			// to first and rows from last to first. With 2 columns and 3 rows, cell 0 gets (column
			// 1, row 2), cell 2 gets (column 1, row 0) and cell 3 gets (column 0, row 2). The body
			// needs at least columns × rows cells.
			if (body.getSummaryFieldsCount() == 0)
			{
				int num = 0;
				for (int i = columns.size() - 1; i >= 0; i += -1)
				{
					CrossTabHeader crossTabHeader = columns.get(i);
					for (int j = rows.size() - 1; j >= 0; j += -1)
					{
						CrossTabHeader crossTabHeader2 = rows.get(j);
						CrossTabBodyCell cell = body.getCell(num++);
						cell.SetRow(crossTabHeader2);
						cell.SetColumn(crossTabHeader);
					}
				}
			}
			else
			{
				// Otherwise only links still null are filled, by overlap with each header's span.
				// The first overlapping header in list order wins, and a cell that overlaps none
				// keeps a null link.
				for (int k = 0; k < body.getCellCount(); k++)
				{
					CrossTabBodyCell bodyCell = body.getCell(k);
					if (bodyCell.getRow() == null)
					{
						// Rows are matched on vertical position, comparing Y and height.
						for (int l = 0; l < rows.size(); l++)
						{
							CrossTabHeader crossTabHeader3 = rows.get(l);
							if (Overlaps(bodyCell.getY(), bodyCell.getHeight(), crossTabHeader3.getY(), crossTabHeader3.getHeight()))
							{
								bodyCell.SetRow(crossTabHeader3);
								break;
							}
						}
					}
					if (bodyCell.getColumn() == null)
					{
						// Columns are matched on horizontal position, comparing X and width.
						for (int n = 0; n < columns.size(); n++)
						{
							CrossTabHeader crossTabHeader4 = columns.get(n);
							if (Overlaps(bodyCell.getX(), bodyCell.getWidth(), crossTabHeader4.getX(), crossTabHeader4.getWidth()))
							{
								bodyCell.SetColumn(crossTabHeader4);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Creates the loading buffer on first use so that both ParseProperty and StoreFormulaField
		/// write into the same instance.
		/// </summary>
		private CrossTabFormulaState GetFormulaState()
		{
			if (formulaState == null)
			{
				formulaState = new CrossTabFormulaState(null);
			}
			return formulaState;
		}

		/// <summary>
		/// Writes a CrossTabProperties block. Each option is compared with defaultValues by token
		/// and written only when it differs, and any formula follows its property under its own tag
		/// name. The opening and closing tags are always written, even when nothing differs.
		/// </summary>
		private void WriteCrossTabProperties(PrintWriter writer, int depth)
		{
			string str = BaseUtils.getIndent(depth);
			depth++;
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			// ShowGrid defaults to true under token 448, so a crosstab that shows the grid writes
			// nothing here, and one that hides it writes ShowGrid as false.
			if (!defaultValues.MatchesBool(448, options.getShowGrid()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.ShowGrid.name(), XmlHelper.BoolToString(options.getShowGrid()));
			}
			// The row list's grand total is written under the SuppressColumnGrandTotals name.
			// ParseProperty maps that name back to the row suppress flag, so the value
			// round-trips.
			CrossTabHeader grandTotal = rows.getGrandTotal();
			if (!defaultValues.MatchesBool(449, grandTotal.getSuppressTotal()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.SuppressColumnGrandTotals.name(), XmlHelper.BoolToString(grandTotal.getSuppressTotal()));
			}
			if (grandTotal.getSuppressTotalFormula() != null)
			{
				grandTotal.getSuppressTotalFormula().WriteXml(stringBuilder, depth, "suppressColumnGrandTotals");
			}
			// Likewise, the column list's grand total is written under SuppressRowGrandTotals,
			// which ParseProperty reads into the column suppress flag.
			CrossTabHeader grandTotal2 = columns.getGrandTotal();
			if (!defaultValues.MatchesBool(450, grandTotal2.getSuppressTotal()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.SuppressRowGrandTotals.name(), XmlHelper.BoolToString(grandTotal2.getSuppressTotal()));
			}
			if (grandTotal2.getSuppressTotalFormula() != null)
			{
				grandTotal2.getSuppressTotalFormula().WriteXml(stringBuilder, depth, "suppressRowGrandTotals");
			}
			if (!defaultValues.MatchesBool(453, options.getRepeatRowLabels()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.RepeatRowLabels.name(), XmlHelper.BoolToString(options.getRepeatRowLabels()));
			}
			if (!defaultValues.MatchesBool(462, options.getRepeatColumnLabels()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.RepeatColumnLabels.name(), XmlHelper.BoolToString(options.getRepeatColumnLabels()));
			}
			if (!defaultValues.MatchesBool(454, columns.getSuppressEmptyLines()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.SuppressEmptyColumns.name(), XmlHelper.BoolToString(columns.getSuppressEmptyLines()));
			}
			if (columns.getSuppressEmptyLinesFormula() != null)
			{
				columns.getSuppressEmptyLinesFormula().WriteXml(stringBuilder, depth, "suppressEmptyColumns");
			}
			if (!defaultValues.MatchesBool(455, rows.getSuppressEmptyLines()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.SuppressEmptyRows.name(), XmlHelper.BoolToString(rows.getSuppressEmptyLines()));
			}
			if (rows.getSuppressEmptyLinesFormula() != null)
			{
				rows.getSuppressEmptyLinesFormula().WriteXml(stringBuilder, depth, "suppressEmptyRows");
			}
			// ColumnTotalOnLeft carries the column list's total-on-start flag, and RowTotalOnTop
			// carries the row list's. ParseProperty maps each name back to the same list.
			if (!defaultValues.MatchesBool(466, columns.getTotalOnStart()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.ColumnTotalOnLeft.name(), XmlHelper.BoolToString(columns.getTotalOnStart()));
			}
			if (columns.getTotalOnStartFormula() != null)
			{
				columns.getTotalOnStartFormula().WriteXml(stringBuilder, depth, "columnTotalOnTop");
			}
			if (!defaultValues.MatchesBool(465, rows.getTotalOnStart()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.RowTotalOnTop.name(), XmlHelper.BoolToString(rows.getTotalOnStart()));
			}
			if (rows.getTotalOnStartFormula() != null)
			{
				rows.getTotalOnStartFormula().WriteXml(stringBuilder, depth, "rowTotalOnLeft");
			}
			if (!defaultValues.MatchesBool(2001, rows.getIndentLabel()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.IndentRowLabel.name(), XmlHelper.BoolToString(rows.getIndentLabel()));
			}
			// Label sizes are integers, so they are compared with MatchesInt and written with
			// IntToString.
			if (!defaultValues.MatchesInt(1002, rows.getIndentLabelSize()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.IndentRowLabelSize.name(), XmlHelper.IntToString(rows.getIndentLabelSize()));
			}
			if (!defaultValues.MatchesBool(2002, columns.getIndentLabel()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.IndentColumnLabel.name(), XmlHelper.BoolToString(columns.getIndentLabel()));
			}
			if (!defaultValues.MatchesInt(2003, columns.getIndentLabelSize()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.IndentColumnLabelSize.name(), XmlHelper.IntToString(columns.getIndentLabelSize()));
			}
			if (!defaultValues.MatchesBool(474, options.getWrapEnabled()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.AllowWrapHorizontalSplit.name(), XmlHelper.BoolToString(options.getWrapEnabled()));
			}
			if (!defaultValues.MatchesBool(473, options.getSummaryHorizontal()))
			{
				XmlHelper.AppendProperty(stringBuilder, depth, CrossTabProperty.SummaryHorizontal.name(), XmlHelper.BoolToString(options.getSummaryHorizontal()));
			}
			// Grid line styles are written only when the list has entries. The getter and
			// GetGridLineWidth may have populated it by that point.
			if (gridLines.size() > 0)
			{
				CrossTabGridLineFormat.WriteGridLineStyles(stringBuilder, depth, gridLines);
			}
			// The children are collected into the buffer first, so the opening tag, the buffered
			// content and the closing tag come out in order.
			writer.print(str + "<" + "CrossTabProperties" + ">\n");
			if (stringBuilder.length() > 0)
			{
				writer.print(stringBuilder);
			}
			writer.print(str + "<" + "/" + "CrossTabProperties" + ">\n");
		}

		/// <summary>
		/// Creates a crosstab placed at a given position. Unlike the loading path, it enables the
		/// resizer immediately and runs both layout passes.
		/// </summary>
		internal CrossTab(ReportRendererBase renderer, Section parentSection, int xpos, int ypos, SummaryField field)
			: this(renderer, parentSection)
		{
			// Adds one entry to each header list, passing null, before any layout runs.
			columns.add(null);
			rows.add(null);
			// A given field becomes the first summary field, and the first field element of cell 0
			// is set bold. With null, the body gets no summary field.
			if (field != null)
			{
				body.addSummaryField(field);
				FieldElement fieldElement = body.getCell(0).getFieldElement(0);
				fieldElement.setBold(true);
			}
			setX(xpos);
			setY(ypos);
			resizer.setEnabled(true);
			resizer.ApplyHorizontalLayout();
			resizer.ApplyVerticalLayout();
		}

		/// <summary>
		/// Exchanges rows and columns while keeping the visible sizes. It records header and cell
		/// sizes, runs both layout passes, then writes the recorded sizes back so the layout does
		/// not replace them.
		/// </summary>
		public virtual void swapHeaders()
		{
			CrossTabHeaderList crossTabHeaderList = rows;
			rows = columns;
			columns = crossTabHeaderList;
			CrossTabHeader column;
			for (int i = 0; i < body.getCellCount(); i++)
			{
				// Each cell's row and column links are exchanged to follow the swapped lists.
				CrossTabBodyCell cell = body.getCell(i);
				CrossTabHeader row = cell.getRow();
				cell.SetRow(cell.getColumn());
				cell.SetColumn(row);
			}
			// New row headers keep their text width and new column headers keep their text height.
			// Each value is read before the header's generated element is cleared.
			int[] array = new int[rows.size()];
			CrossTabHeader crossTabHeader;
			for (int j = 0; j < array.Length; j++)
			{
				crossTabHeader = rows.get(j);
				array[j] = crossTabHeader.getText().getWidth();
				crossTabHeader.ClearGeneratedElement();
			}
			int[] array2 = new int[columns.size()];
			CrossTabHeader crossTabHeader2;
			for (int k = 0; k < array2.Length; k++)
			{
				crossTabHeader2 = columns.get(k);
				array2[k] = crossTabHeader2.getText().getHeight();
				crossTabHeader2.ClearGeneratedElement();
			}
			// Cell field sizes come from the cell at the last row and last column, so both lists
			// must be non-empty. Every cell must have at least as many field elements as this
			// cell, because the loop below indexes each cell up to that count.
			CrossTabBodyCell cell2 = body.getCell(array.Length - 1, array2.Length - 1);
			int[] array3 = new int[cell2.getFieldElementCount()];
			int[] array4 = new int[array3.Length];
			for (int m = 0; m < array3.Length; m++)
			{
				FieldElement fieldElement = cell2.getFieldElement(m);
				array3[m] = fieldElement.getWidth();
				array4[m] = fieldElement.getHeight();
			}
			// The layout passes run between recording and restoring, so the restored sizes are the
			// last ones set.
			resizer.ApplyHorizontalLayout();
			resizer.ApplyVerticalLayout();
			for (int n = 0; n < array.Length; n++)
			{
				column = rows.get(n);
				FieldElement fieldElement2 = column.getFieldElement();
				if (fieldElement2 != null)
				{
					fieldElement2.setWidth(array[n]);
				}
			}
			for (int num = 0; num < array2.Length; num++)
			{
				column = columns.get(num);
				FieldElement fieldElement2 = column.getFieldElement();
				if (fieldElement2 != null)
				{
					fieldElement2.setHeight(array2[num]);
				}
			}
			for (int num = 0; num < body.getCellCount(); num++)
			{
				CrossTabBodyCell cell3 = body.getCell(num);
				for (int num2 = 0; num2 < array3.Length; num2++)
				{
					FieldElement fieldElement3 = cell3.getFieldElement(num2);
					fieldElement3.setWidth(array3[num2]);
					fieldElement3.setHeight(array4[num2]);
				}
			}
		}

		/// <summary>
		/// Ignored, so the crosstab's width cannot be set directly.
		/// </summary>
		public override void setWidth(int width)
		{
		}

		/// <summary>
		/// Ignored, so the crosstab's height cannot be set directly.
		/// </summary>
		public override void setHeight(int height)
		{
		}

		/// <summary>
		/// Returns clones, so edits to the array do not reach the crosstab. A format whose clone
		/// fails is logged, and its array slot stays null.
		/// </summary>
		public virtual CrossTabGridLineFormat[] getCrossTabGridLineFormat()
		{
			CrossTabGridLineFormat.PopulateDefaultFormats(gridLines);
			CrossTabGridLineFormat[] array = new CrossTabGridLineFormat[gridLines.size()];
			for (int i = 0; i < array.Length; i++)
			{
				try
				{
					array[i] = (CrossTabGridLineFormat)((CrossTabGridLineFormat)gridLines.get(i)).clone();
				}
				catch (CloneNotSupportedException ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			return array;
		}

		/// <summary>
		/// Replaces all formats with clones of at most the first 16 given: 20 entries keep 16 and 3
		/// keep 3. A null argument restores the defaults. A failed clone throws
		/// IllegalArgumentException after the list has already been cleared. Both layout passes run
		/// at the end.
		/// </summary>
		public virtual void setCrossTabGridLineFormat(CrossTabGridLineFormat[] gridLineFormats)
		{
			gridLines.clear();
			if (gridLineFormats == null)
			{
				CrossTabGridLineFormat.PopulateDefaultFormats(gridLines);
			}
			else
			{
				int num = 16;
				if (gridLineFormats.Length < 16)
				{
					num = gridLineFormats.Length;
				}
				for (int num2 = 0; num2 < num; num2++)
				{
					try
					{
						gridLines.add((CrossTabGridLineFormat)gridLineFormats[num2].clone());
					}
					catch (CloneNotSupportedException ex)
					{
						throw new IllegalArgumentException(ex);
					}
				}
			}
			resizer.ApplyHorizontalLayout();
			resizer.ApplyVerticalLayout();
		}

		/// <summary>
		/// Extends the base element's formula list with the row and column lists' formulas, in that
		/// order.
		/// </summary>
		public override List getPropertyFormulas()
		{
			List propertyFormulas = base.getPropertyFormulas();
			rows.CollectProperties(propertyFormulas);
			columns.CollectProperties(propertyFormulas);
			return propertyFormulas;
		}

		/// <summary>
		/// Writes the opening element tag with type and position, then crosstab properties, common,
		/// border and hyperlink properties, the description section, summary fields, row headers,
		/// column headers and body cells in index order. The SummaryFields wrapper appears only
		/// when at least one summary field exists.
		/// </summary>
		internal override void WriteElementXml(PrintWriter writer, int depth)
		{
			string str = BaseUtils.getIndent(depth);
			depth++;
			writer.print(str + "<" + "Element" + XmlHelper.FormatAttribute("type", getTypeAsString()) + BuildPositionProperties() + ">\n");
			WriteCrossTabProperties(writer, depth);
			WriteCommonProperties(writer, depth, Element.DefaultProperties);
			WriteBorderProperties(writer, depth, Element.DefaultProperties);
			WriteHyperlinkProperties(writer, depth);
			descriptionSection.WriteXml(writer, depth);
			int num = body.getSummaryFieldsCount();
			if (num > 0)
			{
				writer.print(str + "<" + "SummaryFields" + ">\n");
				for (int i = 0; i < num; i++)
				{
					body.getSummaryField(i).WriteXml(writer, depth);
				}
				writer.print(str + "<" + "/" + "SummaryFields" + ">\n");
			}
			for (int j = 0; j < rows.size(); j++)
			{
				rows.get(j).WriteXml(writer, depth);
			}
			for (int k = 0; k < columns.size(); k++)
			{
				columns.get(k).WriteXml(writer, depth);
			}
			for (int l = 0; l < body.getCellCount(); l++)
			{
				body.getCell(l).WriteXml(writer, depth);
			}
			writer.print(str + "<" + "/" + "Element" + ">\n");
		}

		/// <summary>
		/// The base element is processed first, then rows, columns, body and description section.
		/// resetReferences keeps the same order.
		/// </summary>
		public sealed override void setReferences()
		{
			base.setReferences();
			rows.setReferences();
			columns.setReferences();
			body.setReferences();
			descriptionSection.setReferences();
		}

		public sealed override void resetReferences()
		{
			base.resetReferences();
			rows.resetReferences();
			columns.resetReferences();
			body.resetReferences();
			descriptionSection.resetReferences();
		}

		/// <summary>
		/// Returns 0 when the grid is hidden or the format's style is 0. Style 2 triples the width,
		/// so width 20 gives 60, and any other style returns the width as it is. The index must be
		/// below the list size once PopulateDefaultFormats has run.
		/// </summary>
		internal virtual int GetGridLineWidth(int index)
		{
			if (!options.getShowGrid())
			{
				return 0;
			}
			CrossTabGridLineFormat.PopulateDefaultFormats(gridLines);
			CrossTabGridLineFormat crossTabGridLineFormat = (CrossTabGridLineFormat)gridLines.get(index);
			switch (crossTabGridLineFormat.style)
			{
			case 0:
				return 0;
			case 2:
				return 3 * crossTabGridLineFormat.width;
			default:
				return crossTabGridLineFormat.width;
			}
		}

		/// <summary>
		/// Registers the attribute names that map to the integer tokens ApplyProperty switches on
		/// and defaultValues is keyed by.
		/// </summary>
		internal static void RegisterTypeNames(cytanor.lib.list.StringIntMap map)
		{
			map.put("showGrid", 448);
			map.put("suppressColumnGrandTotals", 449);
			map.put("suppressRowGrandTotals", 450);
			map.put("suppressGroupLabel", 451);
			map.put("suppressGroupTotal", 452);
			map.put("repeatRowLabels", 453);
			map.put("suppressEmptyColumns", 454);
			map.put("suppressEmptyRows", 455);
			map.put("marginX", 460);
			map.put("marginY", 461);
			map.put("rowTotalOnLeft", 465);
			map.put("columnTotalOnTop", 466);
			map.put("indentRowLabel", 2001);
			map.put("indentRowLabelSize", 1002);
			map.put("allowVerticalSplit", 474);
		}

		/// <summary>
		/// Token-based form of ParseProperty. Tokens 449 and 450 are buffered in the formula state
		/// like their named counterparts, and any token not listed is ignored.
		/// </summary>
		[System.Obsolete]
		internal virtual void ApplyProperty(int token, string value)
		{
			int num = token;
			if (num == 448)
			{
				options.setShowGrid(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 449)
			{
				CrossTabFormulaState.SetRowSuppressTotal(GetFormulaState(), java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 450)
			{
				CrossTabFormulaState.SetColumnSuppressTotal(GetFormulaState(), java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 453)
			{
				options.setRepeatRowLabels(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 454)
			{
				columns.setSuppressEmptyLines(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 455)
			{
				rows.setSuppressEmptyLines(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 465)
			{
				rows.setTotalOnStart(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 466)
			{
				columns.setTotalOnStart(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 474)
			{
				options.setWrapEnabled(java.lang.Boolean.parseBoolean(value));
			}
			else if (num == 1002)
			{
				rows.setIndentLabelSize(java.lang.Integer.parseInt(value));
			}
			else if (num == 2001)
			{
				rows.setIndentLabel(java.lang.Boolean.parseBoolean(value));
			}
		}

		/// <summary>
		/// Dispatches each child tag during loading. The returned object becomes the parser for
		/// that child's content, and null means the child needs no parser of its own.
		/// </summary>
		public override NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			object obj = null;
			// Tags inside a common, border, hyperlink or text properties group go to the base
			// element. Any other group falls through to the tag itself.
			if (group != null)
			{
				switch (CrossTabSwitchMaps.ParserTagMap[group.ordinal()])
				{
				case 1:
				case 2:
				case 3:
				case 4:
					return base.parseElement(group, tag, atts, parserMap);
				}
			}
			// Tags without a ParserTagMap entry get case 0 and are treated as crosstab properties
			// in the default branch.
			XMLTag valueOf = XMLTag.getValueOf(tag);
			switch (CrossTabSwitchMaps.ParserTagMap[valueOf.ordinal()])
			{
			// euq and etm tags are accepted without returning a parser.
			case 5:
				break;
			case 6:
			{
				// The section's bounds come from the tag attributes, and the section then parses
				// its own content.
				int[] array = ReportLoaderHelper.ReadBounds(atts);
				descriptionSection.SetBounds(array);
				obj = descriptionSection;
				break;
			}
			case 7:
				break;
			case 8:
			{
				// Only a Field whose type is "SummaryField" creates anything. It becomes a new
				// summary field on the body with valueType taken from the attribute, or -1 when
				// absent. Other types return null.
				string value = atts.getValue("type");
				if (value != null)
				{
					string value2 = atts.getValue("valueType");
					int valueType = -1;
					if (value2 != null)
					{
						// Integer.valueOf throws on a non-numeric valueType. This branch does not
						// catch it.
						valueType = java.lang.Integer.valueOf(value2).intValue();
					}
					if (java.lang.String.instancehelper_equals(value, "SummaryField"))
					{
						SummaryField.InitializeType();
						SummaryField summaryField = new SummaryField(Renderer);
						summaryField.setValueType(valueType);
						body.addSummaryField(summaryField);
						obj = summaryField;
					}
				}
				break;
			}
			case 9:
			{
				// Builds a formula of type 3. BindFormula runs while its text is "0", and the text
				// is then cleared. propertyToken is set from the propertyType attribute, and
				// StoreFormulaField switches on that token.
				FormulaField.InitializeFormulaFieldStatics();
				FormulaField formulaField = new FormulaField(Renderer);
				formulaField.setFormulaType(3);
				formulaField.SetFormulaText("0");
				BindFormula(formulaField, 3, "");
				formulaField.SetFormulaText("");
				string value3 = atts.getValue("propertyType");
				if (value3 != null)
				{
					formulaField.propertyToken = PropertyConstants.toToken(value3);
				}
				return formulaField;
			}
			case 10:
				ParseGridLine(atts);
				break;
			case 11:
			{
				// A type attribute naming CrosstabRow, CrosstabColumn or CrosstabCell adds an
				// empty header or blank cell with the tag's bounds and returns it. Unknown types
				// fall back to DefaultElementType, whose map entry is 0, so nothing is created.
				string value4 = atts.getValue("type");
				if (value4 != null)
				{
					CrossTabElementType elementType = CrossTabElementType.DefaultElementType;
					try
					{
						elementType = CrossTabElementType.valueOf(value4);
					}
					catch (IllegalArgumentException)
					{
					}
					int[] array2 = ReportLoaderHelper.ReadBounds(atts);
					switch (CrossTabSwitchMaps.ElementTypeMap[elementType.ordinal()])
					{
					case 1:
					{
						CrossTabHeader rowHeader = rows.AddEmptyHeader();
						obj = rowHeader;
						rowHeader.SetBounds(array2);
						break;
					}
					case 2:
					{
						CrossTabHeader columnHeader = columns.AddEmptyHeader();
						obj = columnHeader;
						columnHeader.SetBounds(array2);
						break;
					}
					case 3:
					{
						CrossTabBodyCell bodyCell = body.AddBlankCell();
						obj = bodyCell;
						bodyCell.SetBounds(array2);
						break;
					}
					}
				}
				break;
			}
			// Property tags are parsed here. Any exception, such as a bad integer size, is logged
			// and the tag is skipped.
			default:
				try
				{
					ParseProperty(tag, atts);
				}
				catch (java.lang.Exception ex)
				{
					BaseUtils.printStackTrace(ex);
				}
				break;
			}
			return (NodeParser)obj;
		}

		/// <summary>
		/// Only the closing Element tag matters here. It finishes loading by applying buffered
		/// grand-total values, linking cells and enabling the resizer.
		/// </summary>
		public override void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
			XMLTag valueOf = XMLTag.getValueOf(tag);
			if (valueOf == XMLTag.Element)
			{
				ApplyGrandTotalFormulas();
			}
		}

		/// <summary>
		/// Routes a loaded formula by its property token. Grand-total suppress formulas (449, 450)
		/// are buffered and have their token reset to 0. Empty-line and total-on-start formulas go
		/// to the matching header list, and any other token goes to the base element.
		/// </summary>
		internal override void StoreFormulaField(FormulaField formula)
		{
			switch (formula.propertyToken)
			{
			case 449:
				CrossTabFormulaState.SetRowSuppressFormula(GetFormulaState(), formula);
				formula.propertyToken = 0;
				break;
			case 454:
				columns.setSuppressEmptyLinesFormula(formula);
				break;
			case 466:
				columns.setTotalOnStartFormula(formula);
				break;
			case 450:
				CrossTabFormulaState.SetColumnSuppressFormula(GetFormulaState(), formula);
				formula.propertyToken = 0;
				break;
			case 455:
				rows.setSuppressEmptyLinesFormula(formula);
				break;
			case 465:
				rows.setTotalOnStartFormula(formula);
				break;
			default:
				base.StoreFormulaField(formula);
				break;
			}
		}

		/// <summary>
		/// Registers the validator before default reading. Java runs registered validations once
		/// the whole object graph has been read, so the parts are in place when listeners are
		/// re-added.
		/// </summary>
		private void readObject(ObjectInputStream stream)
		{
			stream.registerValidation(new CrossTabDeserializationValidator(this), 0);
			stream.defaultReadObject();
		}

		/// <summary>
		/// Lists the description section, then each row and column header field element that is
		/// present, then every field element of each body cell. Cells are taken row by row across
		/// columns through getCell(row, column).
		/// </summary>
		public override List getSubComponents()
		{
			ArrayList arrayList = new java.util.ArrayList();
			((java.util.List)arrayList).add(getDescriptionSection());
			for (int i = 0; i < rows.size(); i++)
			{
				FieldElement fieldElement = rows.get(i).getFieldElement();
				if (fieldElement != null)
				{
					((java.util.List)arrayList).add(fieldElement);
				}
			}
			for (int num = 0; num < columns.size(); num++)
			{
				FieldElement fieldElement2 = columns.get(num).getFieldElement();
				if (fieldElement2 != null)
				{
					((java.util.List)arrayList).add(fieldElement2);
				}
			}
			for (int j = 0; j < rows.size(); j++)
			{
				for (int k = 0; k < columns.size(); k++)
				{
					CrossTabBodyCell cell = body.getCell(j, k);
					for (int l = 0; l < cell.getFieldElementCount(); l++)
					{
						((java.util.List)arrayList).add(cell.getFieldElement(l));
					}
				}
			}
			return arrayList;
		}

		/// <summary>
		/// Initializes the element statics first, then sets three defaults to true: show grid
		/// (448), token 474 and token 462. WriteCrossTabProperties compares against these.
		/// </summary>
		static CrossTab()
		{
			Element.InitializeStatics();
			defaultValues = new TypedValueMap();
			defaultValues.put(448, java.lang.Boolean.TRUE);
			defaultValues.put(474, java.lang.Boolean.TRUE);
			defaultValues.put(462, java.lang.Boolean.TRUE);
		}

		/// <summary>
		/// Runs after deserialization. It re-adds the resizer as a property-change listener and
		/// asks both header lists and the body to attach their listeners.
		/// </summary>
		internal class CrossTabDeserializationValidator : java.lang.Object, ObjectInputValidation
		{
			internal CrossTab owner;

			internal CrossTabDeserializationValidator(CrossTab crossTab)
			{
				owner = crossTab;
			}

			public virtual void validateObject()
			{
				owner.addPropertyChangeListener(ChangeHandlerOf(owner));
				RowHeadersOf(owner).AttachListeners();
				ColumnHeadersOf(owner).AttachListeners();
				BodyOf(owner).AttachListeners();
			}
		}

		/// <summary>
		/// Names the property tags, which ParseProperty resolves with valueOf and
		/// WriteCrossTabProperties writes with name(). Each ordinal must equal the constant's
		/// position in allValues.
		/// </summary>
		[System.Serializable]
		internal sealed class CrossTabProperty : java.lang.Enum
		{
			public static CrossTabProperty DefaultAttribute;

			public static CrossTabProperty ShowGrid;

			public static CrossTabProperty IndentRowLabel;

			public static CrossTabProperty IndentRowLabelSize;

			public static CrossTabProperty IndentColumnLabel;

			public static CrossTabProperty IndentColumnLabelSize;

			public static CrossTabProperty AllowWrapHorizontalSplit;

			public static CrossTabProperty SuppressColumnGrandTotals;

			public static CrossTabProperty SuppressRowGrandTotals;

			public static CrossTabProperty SuppressEmptyColumns;

			public static CrossTabProperty SuppressEmptyRows;

			public static CrossTabProperty RepeatRowLabels;

			public static CrossTabProperty RepeatColumnLabels;

			public static CrossTabProperty RowTotalOnTop;

			public static CrossTabProperty ColumnTotalOnLeft;

			public static CrossTabProperty SuppressGroupLabel;

			public static CrossTabProperty SuppressSubTotal;

			public static CrossTabProperty BackgroundColor;

			public static CrossTabProperty LeftInset;

			public static CrossTabProperty RightInset;

			public static CrossTabProperty TopInset;

			public static CrossTabProperty BottomInset;

			public static CrossTabProperty PropertyFormula;

			public static CrossTabProperty SummaryHorizontal;

			private static CrossTabProperty[] allValues;

			static CrossTabProperty()
			{
				DefaultAttribute = new CrossTabProperty("DefaultAttribute", 0);
				ShowGrid = new CrossTabProperty("ShowGrid", 1);
				IndentRowLabel = new CrossTabProperty("IndentRowLabel", 2);
				IndentRowLabelSize = new CrossTabProperty("IndentRowLabelSize", 3);
				IndentColumnLabel = new CrossTabProperty("IndentColumnLabel", 4);
				IndentColumnLabelSize = new CrossTabProperty("IndentColumnLabelSize", 5);
				AllowWrapHorizontalSplit = new CrossTabProperty("AllowWrapHorizontalSplit", 6);
				SuppressColumnGrandTotals = new CrossTabProperty("SuppressColumnGrandTotals", 7);
				SuppressRowGrandTotals = new CrossTabProperty("SuppressRowGrandTotals", 8);
				SuppressEmptyColumns = new CrossTabProperty("SuppressEmptyColumns", 9);
				SuppressEmptyRows = new CrossTabProperty("SuppressEmptyRows", 10);
				RepeatRowLabels = new CrossTabProperty("RepeatRowLabels", 11);
				RepeatColumnLabels = new CrossTabProperty("RepeatColumnLabels", 12);
				RowTotalOnTop = new CrossTabProperty("RowTotalOnTop", 13);
				ColumnTotalOnLeft = new CrossTabProperty("ColumnTotalOnLeft", 14);
				SuppressGroupLabel = new CrossTabProperty("SuppressGroupLabel", 15);
				SuppressSubTotal = new CrossTabProperty("SuppressSubTotal", 16);
				BackgroundColor = new CrossTabProperty("BackgroundColor", 17);
				LeftInset = new CrossTabProperty("LeftInset", 18);
				RightInset = new CrossTabProperty("RightInset", 19);
				TopInset = new CrossTabProperty("TopInset", 20);
				BottomInset = new CrossTabProperty("BottomInset", 21);
				PropertyFormula = new CrossTabProperty("PropertyFormula", 22);
				SummaryHorizontal = new CrossTabProperty("SummaryHorizontal", 23);
				allValues = new CrossTabProperty[24]
				{
				DefaultAttribute, ShowGrid, IndentRowLabel, IndentRowLabelSize, IndentColumnLabel, IndentColumnLabelSize, AllowWrapHorizontalSplit, SuppressColumnGrandTotals, SuppressRowGrandTotals, SuppressEmptyColumns,
				SuppressEmptyRows, RepeatRowLabels, RepeatColumnLabels, RowTotalOnTop, ColumnTotalOnLeft, SuppressGroupLabel, SuppressSubTotal, BackgroundColor, LeftInset, RightInset,
				TopInset, BottomInset, PropertyFormula, SummaryHorizontal
				};
			}

			public static void InitializeConstants()
			{
			}

			/// <summary>
			/// Returns a copy so that callers cannot alter the shared array.
			/// </summary>
			public static CrossTabProperty[] values()
			{
				return (CrossTabProperty[])allValues.Clone();
			}

			/// <summary>
			/// Throws IllegalArgumentException for a name that matches no constant. ParseProperty
			/// catches this and falls back to DefaultAttribute.
			/// </summary>
			public static CrossTabProperty valueOf(string name)
			{
				return (CrossTabProperty)java.lang.Enum.valueOf(ClassLiteral<CrossTabProperty>.Value, name);
			}

			private CrossTabProperty(string name, int ordinal)
				: base(name, ordinal)
			{
			}
		}

		/// <summary>
		/// Names the kinds of child Element tags. parseElement resolves the type attribute with
		/// valueOf and switches on ElementTypeMap.
		/// </summary>
		[System.Serializable]
		internal sealed class CrossTabElementType : java.lang.Enum
		{
			public static CrossTabElementType DefaultElementType;

			public static CrossTabElementType CrosstabRow;

			public static CrossTabElementType CrosstabColumn;

			public static CrossTabElementType CrosstabCell;

			private static CrossTabElementType[] allValues;

			static CrossTabElementType()
			{
				DefaultElementType = new CrossTabElementType("DefaultElementType", 0);
				CrosstabRow = new CrossTabElementType("CrosstabRow", 1);
				CrosstabColumn = new CrossTabElementType("CrosstabColumn", 2);
				CrosstabCell = new CrossTabElementType("CrosstabCell", 3);
				allValues = new CrossTabElementType[4]
				{
				DefaultElementType, CrosstabRow, CrosstabColumn, CrosstabCell
				};
			}

			public static void InitializeConstants()
			{
			}

			public static CrossTabElementType[] values()
			{
				return (CrossTabElementType[])allValues.Clone();
			}

			public static CrossTabElementType valueOf(string name)
			{
				return (CrossTabElementType)java.lang.Enum.valueOf(ClassLiteral<CrossTabElementType>.Value, name);
			}

			private CrossTabElementType(string name, int ordinal)
				: base(name, ordinal)
			{
			}
		}

		/// <summary>
		/// Holds the row and column grand-total suppress flags and formulas read during loading,
		/// until ApplyGrandTotalFormulas copies them to the headers.
		/// </summary>
		internal sealed class CrossTabFormulaState : java.lang.Object
		{
			private FormulaField rowSuppressFormula;

			private FormulaField columnSuppressFormula;

			private bool rowSuppressTotal;

			private bool columnSuppressTotal;

			/// <summary>
			/// The validator argument is not used, and the instance starts with false flags and
			/// null formulas.
			/// </summary>
			internal CrossTabFormulaState(CrossTabDeserializationValidator validator)
				: this()
			{
			}

			internal static bool GetRowSuppressTotal(CrossTabFormulaState state)
			{
				return state.rowSuppressTotal;
			}

			internal static FormulaField SetRowSuppressFormula(CrossTabFormulaState state, FormulaField formula)
			{
				return state.rowSuppressFormula = formula;
			}

			internal static bool SetRowSuppressTotal(CrossTabFormulaState state, bool value)
			{
				state.rowSuppressTotal = value;
				return value;
			}

			internal static bool SetColumnSuppressTotal(CrossTabFormulaState state, bool value)
			{
				state.columnSuppressTotal = value;
				return value;
			}

			internal static FormulaField GetRowSuppressFormula(CrossTabFormulaState state)
			{
				return state.rowSuppressFormula;
			}

			internal static FormulaField SetColumnSuppressFormula(CrossTabFormulaState state, FormulaField formula)
			{
				return state.columnSuppressFormula = formula;
			}

			internal static bool GetColumnSuppressTotal(CrossTabFormulaState state)
			{
				return state.columnSuppressTotal;
			}

			internal static FormulaField GetColumnSuppressFormula(CrossTabFormulaState state)
			{
				return state.columnSuppressFormula;
			}

			private CrossTabFormulaState()
			{
			}
		}

		/// <summary>
		/// Converts enum ordinals into the case numbers used by the switches above. An ordinal
		/// without an assignment keeps 0, which no case matches, so it takes the default branch or
		/// falls through.
		/// </summary>
		internal class CrossTabSwitchMaps : java.lang.Object
		{
			internal static int[] ParserTagMap;

			internal static int[] ElementTypeMap;

			internal static int[] PropertyMap;

			static CrossTabSwitchMaps()
			{
				// Sized by CrossTabProperty.values(), so every constant has a slot and unassigned
				// ones stay 0.
				PropertyMap = new int[CrossTabProperty.values().Length];
				PropertyMap[CrossTabProperty.ShowGrid.ordinal()] = 1;
				PropertyMap[CrossTabProperty.SuppressColumnGrandTotals.ordinal()] = 2;
				PropertyMap[CrossTabProperty.SuppressRowGrandTotals.ordinal()] = 3;
				PropertyMap[CrossTabProperty.RepeatRowLabels.ordinal()] = 4;
				PropertyMap[CrossTabProperty.RepeatColumnLabels.ordinal()] = 5;
				PropertyMap[CrossTabProperty.SuppressEmptyColumns.ordinal()] = 6;
				PropertyMap[CrossTabProperty.SuppressEmptyRows.ordinal()] = 7;
				PropertyMap[CrossTabProperty.RowTotalOnTop.ordinal()] = 8;
				PropertyMap[CrossTabProperty.ColumnTotalOnLeft.ordinal()] = 9;
				PropertyMap[CrossTabProperty.IndentRowLabel.ordinal()] = 10;
				PropertyMap[CrossTabProperty.IndentRowLabelSize.ordinal()] = 11;
				PropertyMap[CrossTabProperty.IndentColumnLabel.ordinal()] = 12;
				PropertyMap[CrossTabProperty.IndentColumnLabelSize.ordinal()] = 13;
				PropertyMap[CrossTabProperty.AllowWrapHorizontalSplit.ordinal()] = 14;
				PropertyMap[CrossTabProperty.SummaryHorizontal.ordinal()] = 15;
				ElementTypeMap = new int[CrossTabElementType.values().Length];
				ElementTypeMap[CrossTabElementType.CrosstabRow.ordinal()] = 1;
				ElementTypeMap[CrossTabElementType.CrosstabColumn.ordinal()] = 2;
				ElementTypeMap[CrossTabElementType.CrosstabCell.ordinal()] = 3;
				// Sized by XMLTag.values(), so any tag not listed here maps to 0.
				ParserTagMap = new int[XMLTag.values().Length];
				ParserTagMap[XMLTag.CommonProperties.ordinal()] = 1;
				ParserTagMap[XMLTag.BorderProperties.ordinal()] = 2;
				ParserTagMap[XMLTag.HyperlinkProperties.ordinal()] = 3;
				ParserTagMap[XMLTag.TextProperties.ordinal()] = 4;
				ParserTagMap[XMLTag.euq.ordinal()] = 5;
				ParserTagMap[XMLTag.CrosstabSection.ordinal()] = 6;
				ParserTagMap[XMLTag.etm.ordinal()] = 7;
				ParserTagMap[XMLTag.Field.ordinal()] = 8;
				ParserTagMap[XMLTag.PropertyFormula.ordinal()] = 9;
				ParserTagMap[XMLTag.GridLineStyle.ordinal()] = 10;
				ParserTagMap[XMLTag.Element.ordinal()] = 11;
			}

			/// <summary>
			/// The body is empty, so a call only runs the static constructor if the maps are not
			/// yet built.
			/// </summary>
			public static void InitializeMaps()
			{
			}
		}
	}
}
