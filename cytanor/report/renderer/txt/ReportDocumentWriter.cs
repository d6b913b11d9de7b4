/*
 * Prepares report content for plain-text output. BoxDrawingChars chooses, from a character
 * encoding, 16-entry glyph tables for single and double lines, falling back to ASCII when the
 * encoding cannot represent the Unicode glyphs. TxtGridLayout requires a TxtDocumentWriter session
 * and measures a monospaced font from it to get one character width and one line height.
 * ApplyGridLayout then walks each section's elements, removes rotation, borders, font formulas and
 * fractional line spacing, and rounds positions and sizes to that character grid. It also grows
 * each section so that it covers its snapped elements.
 */
using java.lang;
using cytanor.font.layout;
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.renderer.doc;
using java.util;

namespace cytanor.report.renderer.txt
{
	/// <summary>
	/// Holds the glyph tables chosen for one encoding; all tables share index positions, so a
	/// fallback table replaces each glyph with the one at the same index.
	/// </summary>
	public class BoxDrawingChars : Object
	{
		private static char[] unicodeSingleChars;

		private static char[] asciiChars;

		private static char[] unicodeDoubleChars;

		private char[] singleLineChars;

		private char[] doubleLineChars;

		/// <summary>
		/// Selects the double-line table when b is true; i must lie in 0..15 or the array access
		/// throws.
		/// </summary>
		internal virtual char GetChar(int i, bool b)
		{
			return (!b ? singleLineChars : doubleLineChars)[i];
		}

		static BoxDrawingChars()
		{
			unicodeSingleChars = new char[16]
			{
				' ', '─', '│', '┘', '─', '─', '└', '┴', ' ', '┐',
				'│', '┤', '┌', '┬', '├', '┼'
			};
			asciiChars = new char[16]
			{
				' ', '-', '|', '+', '-', '-', '+', '+', ' ', '+',
				'|', '+', '+', '+', '+', '+'
			};
			unicodeDoubleChars = new char[16]
			{
				' ', '═', '║', '╝', '═', '═', '╚', '╩', ' ', '╗',
				'║', '╣', '╔', '╦', '╠', '╬'
			};
		}

		/// <summary>
		/// singleLineChars must be assigned first, because the double-line fallback reuses it. If
		/// the encoding can represent neither Unicode table, double lines are drawn with the ASCII
		/// glyphs.
		/// </summary>
		internal BoxDrawingChars(CharEncoding encoding)
		{
			singleLineChars = (!CanEncode(unicodeSingleChars, encoding) ? asciiChars : unicodeSingleChars);
			doubleLineChars = (!CanEncode(unicodeDoubleChars, encoding) ? singleLineChars : unicodeDoubleChars);
		}

		/// <summary>
		/// Rejects the whole table as soon as any glyph encodes to a first byte of 63, the ASCII
		/// code of '?'.
		/// </summary>
		private bool CanEncode(char[] charr, CharEncoding encoding)
		{
			char[] array = charr;
			int length = array.Length;
			for (int i = 0; i < length; i++)
			{
				char unicode = array[i];
				if (encoding.get(unicode)[0] == 63)
				{
					return false;
				}
			}
			return true;
		}
	}
}
namespace cytanor.report.renderer.txt
{
	public class TxtGridLayout : Object
	{
		/// <summary>Does nothing; calling it makes sure the class is initialised.</summary>
		public static void InitializeStatics()
		{
		}

		private TxtDocumentWriter writer;

		private int lineHeight;

		private FontMetrics fontMetrics;

		private int charWidth;

		private static byte[] gridLineWidthKinds;

		/// <summary>
		/// Any other session type throws ReportException before any field is set.
		/// </summary>
		public TxtGridLayout(IDocumentSession a)
		{
			if (!(a is TxtDocumentWriter))
			{
				throw new ReportException("Not TXTDocumentWriter", 0);
			}
			writer = (TxtDocumentWriter)(object)a;
			fontMetrics = writer.getCapabilities().CreateElement("MONOSPACED", 0, 45, "");
			// The grid column width is the width of char 32 (space) in this font.
			charWidth = fontMetrics.GetCharWidth(32);
			int ascent = fontMetrics.getAscent();
			// One grid row is ascent + descent + leading, so every vertical snap below uses
			// multiples of this sum.
			lineHeight = ascent + fontMetrics.getDescent() + fontMetrics.getLeading();
		}

		/// <summary>
		/// A null list is ignored. Positions and sizes are rounded with (v + half) / step * step,
		/// which gives the nearest multiple. For example, with lineHeight 12 and halfLine 6, 17
		/// becomes 12 and 18 becomes 24.
		/// </summary>
		public void ApplyGridLayout(ArrayList al)
		{
			if (al == null)
			{
				return;
			}
			int halfLine = lineHeight / 2;
			int sectionIndex = 0;
			int sectionCount = al.size();
			while (sectionIndex < sectionCount)
			{
				Section section = (Section)al.get(sectionIndex);
				// maxBottom tracks the lowest snapped element bottom, so the section can be grown
				// to contain it.
				int maxBottom = 0;
				int spansSections = 0;
				int elementIndex = 0;
				int reportElementsCount = section.getReportElementsCount();
				while (elementIndex < reportElementsCount)
				{
					Element reportElement = section.getReportElement(elementIndex);
					switch (reportElement.getType())
					{
					case Element.TEXT:
					{
						Text text = (Text)(object)reportElement;
						text.setTextRotation(0);
						for (int i = 0; i < text.getParagraphCount(); i++)
						{
							Paragraph paragraph = text.getParagraph(i);
							NormalizeLineSpacing(paragraph);
							for (int j = 0; j < paragraph.getPartCount(); j++)
							{
								ResetFontFormulas((AbstractFontElement)(object)paragraph.getPart(j));
							}
						}
						break;
					}
					case Element.SUBREPORT:
						((TextProperties)(object)reportElement).setTextRotation(0);
						reportElement.setTopLineStyle(0);
						break;
					case Element.FIELD:
						NormalizeLineSpacing((FieldElement)(object)reportElement);
						ResetFontFormulas((FieldElement)(object)reportElement);
						((TextProperties)(object)reportElement).setTextRotation(0);
						reportElement.setTopLineStyle(0);
						break;
					case Element.LINE:
					case Element.BOX:
					{
						AbstractLineElement abstractLineElement = (AbstractLineElement)(object)reportElement;
						// Only Y2 is snapped here; Y is snapped below together with every other
						// element type.
						abstractLineElement.setY2((abstractLineElement.getY2() + halfLine) / lineHeight * lineHeight);
						// Set to 1 when the line or box ends in a section other than its parent.
						// While it is 1, the height is neither snapped nor counted in maxBottom.
						spansSections = ((abstractLineElement.getEndSection() != null && abstractLineElement.getParent() != abstractLineElement.getEndSection()) ? 1 : 0);
						break;
					}
					case Element.CROSSTAB:
					{
						CrossTab crossTab = (CrossTab)(object)reportElement;
						CrossTabDescriptionSection descriptionSection = crossTab.getDescriptionSection();
						Element[] elements = descriptionSection.getElements();
						// Removes every description element, from last to first, using the array
						// fetched before the removals.
						for (int i = elements.Length - 1; i >= 0; i += -1)
						{
							descriptionSection.remove(elements[i]);
						}
						ReportHelpers.SetCrossTabEnabled(crossTab, false);
						CrossTabOptions options = crossTab.getOptions();
						options.setCellMarginsX(0);
						options.setCellMarginsY(0);
						// Rounds X to the nearest multiple of charWidth so the crosstab starts on
						// a text column.
						crossTab.setX((crossTab.getX() + charWidth / 2) / charWidth * charWidth);
						ResetBorders(crossTab);
						CrossTabGridLineFormat[] crossTabGridLineFormat = crossTab.getCrossTabGridLineFormat();
						// Only formats that have a matching entry in gridLineWidthKinds are
						// changed. Kind 0 gets one column width, kind 1 one row height, and any
						// other kind width 0.
						for (int i = 0; i < crossTabGridLineFormat.Length && i < gridLineWidthKinds.Length; i++)
						{
							CrossTabGridLineFormat gridLineFormat = crossTabGridLineFormat[i];
							switch (gridLineWidthKinds[i])
							{
							case 0:
								gridLineFormat.width = charWidth;
								break;
							case 1:
								gridLineFormat.width = lineHeight;
								break;
							default:
								gridLineFormat.width = 0;
								break;
							}
						}
						crossTab.setCrossTabGridLineFormat(crossTabGridLineFormat);
						CrossTabHeaderList rows = crossTab.getRows();
						for (int i = 0; i < rows.size(); i++)
						{
							CrossTabHeader rowHeader = rows.get(i);
							ResetBorders(rowHeader.getFieldElement());
							ResetBorders(rowHeader.getText());
						}
						CrossTabHeaderList columns = crossTab.getColumns();
						for (int i = 0; i < columns.size(); i++)
						{
							CrossTabHeader columnHeader = columns.get(i);
							ResetBorders(columnHeader.getFieldElement());
							ResetBorders(columnHeader.getText());
						}
						CrossTabBody body = crossTab.getBody();
						for (int i = 0; i < body.getCellCount(); i++)
						{
							CrossTabBodyCell cell = body.getCell(i);
							int fieldElementCount = cell.getFieldElementCount();
							for (int j = 0; j < fieldElementCount; j++)
							{
								ResetBorders(cell.getFieldElement(j));
							}
						}
						// Header and cell sizes are snapped only between enabling and disabling
						// the crosstab with ReportHelpers.SetCrossTabEnabled.
						ReportHelpers.SetCrossTabEnabled(crossTab, true);
						for (int i = rows.size() - 1; i >= 0; i += -1)
						{
							CrossTabHeader rowHeader = rows.get(i);
							SnapToGrid(rowHeader.getFieldElement());
							// When labels are indented, only the first row header's text is
							// snapped.
							if (i == 0 || !rows.getIndentLabel())
							{
								SnapToGrid(rowHeader.getText());
							}
						}
						for (int i = columns.size() - 1; i >= 0; i += -1)
						{
							CrossTabHeader columnHeader = columns.get(i);
							SnapToGrid(columnHeader.getFieldElement());
							SnapToGrid(columnHeader.getText());
						}
						for (int i = 0; i < body.getCellCount(); i++)
						{
							CrossTabBodyCell cell = body.getCell(i);
							int fieldElementCount = cell.getFieldElementCount();
							for (int j = 0; j < fieldElementCount; j++)
							{
								SnapToGrid(cell.getFieldElement(j));
							}
						}
						ReportHelpers.SetCrossTabEnabled(crossTab, false);
						break;
					}
					}
					// Integer division truncates toward zero, so values down to -halfLine round to
					// 0. A negative result is logged, and Y is left unchanged.
					int y = (reportElement.getY() + halfLine) / lineHeight * lineHeight;
					if (y >= 0)
					{
						reportElement.setY(y);
					}
					else
					{
						BaseUtils.error(new StringBuilder().append("Element Y < 0: ").append(y).append(" - ").append(reportElement)
							.toString());
					}
					if (spansSections == 0)
					{
						try
						{
							int height;
							reportElement.setHeight(height = (reportElement.getHeight() + halfLine) / lineHeight * lineHeight);
							maxBottom = Math.max(maxBottom, y + height);
						}
						catch (Exception ex)
						{
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug(new StringBuilder().append(" calcElementeRaster: ").append(ex.getMessage())
									.toString());
							}
						}
					}
					elementIndex++;
				}
				// The section keeps its own rounded height unless an element bottom reaches lower.
				section.setHeight(Math.max(maxBottom, (section.getHeight() + halfLine) / lineHeight * lineHeight));
				sectionIndex++;
			}
		}

		/// <summary>
		/// A null element is ignored. Rotation is cleared only for elements that also implement
		/// TextProperties; drop shadow and all four border styles are cleared for every element,
		/// together with their formulas.
		/// </summary>
		private void ResetBorders(Element e)
		{
			if (e != null)
			{
				if (e is TextProperties)
				{
					((TextProperties)(object)e).setTextRotation(0);
				}
				e.setDropShadow(false);
				e.setDropShadowFormula(null);
				e.setLeftLineStyle(0);
				e.setLeftLineStyleFormula(null);
				e.setRightLineStyle(0);
				e.setRightLineStyleFormula(null);
				e.setTopLineStyle(0);
				e.setTopLineStyleFormula(null);
				e.setBottomLineStyle(0);
				e.setBottomLineStyleFormula(null);
			}
		}

		/// <summary>
		/// Heights and widths that are zero or negative are left as they are. A positive height
		/// becomes at least one line, but a width below half a column rounds to 0. For example,
		/// with charWidth 7, a width of 3 gives (3 + 3) / 7 = 0.
		/// </summary>
		private void SnapToGrid(Element e)
		{
			if (e != null)
			{
				int height = e.getHeight();
				if (height > 0)
				{
					int snappedHeight = (height + lineHeight / 2) / lineHeight * lineHeight;
					e.setHeight(Math.max(snappedHeight, lineHeight));
				}
				int width = e.getWidth();
				if (width > 0)
				{
					int snappedWidth = (width + charWidth / 2) / charWidth * charWidth;
					e.setWidth(snappedWidth);
				}
			}
		}

		/// <summary>
		/// Font style is reset to 0 and its formulas are cleared. The static font name, size and
		/// colour values are left untouched.
		/// </summary>
		private void ResetFontFormulas(AbstractFontElement afe)
		{
			afe.setFontStyle(0);
			afe.setFontStyleFormula(null);
			afe.setFontNameFormula(null);
			afe.setFontColorFormula(null);
			afe.setFontSizeFormula(null);
			afe.setForeColorFormula(null);
		}

		private void NormalizeLineSpacing(ParagraphProperties pp)
		{
			double spacing = pp.getLineSpacingRelative();
			// double.MinValue marks an unset relative spacing. The relative value is then derived
			// from the absolute spacing divided by the font size.
			if (spacing == double.MinValue)
			{
				spacing = pp.getLineSpacingAbsolute() / (double)fontMetrics.GetSize();
			}
			double rounded;
			// Spacing becomes a whole number of lines, at least 1. For example, 0.8 gives 1, 1.5
			// gives 1 and 2.7 gives 2.
			if (spacing < 1f)
			{
				rounded = 1.0;
			}
			else
			{
				rounded = Math.floor(spacing);
			}
			pp.setLineSpacingRelative(rounded);
		}

		/// <summary>
		/// Entry i gives the width kind applied to the crosstab's i-th grid line format.
		/// </summary>
		static TxtGridLayout()
		{
			gridLineWidthKinds = new byte[16]
			{
				0, 1, 1, 1, 0, 0, 0, 1, 1, 1,
				0, 2, 0, 1, 1, 2
			};
		}
	}
}
