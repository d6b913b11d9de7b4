/*
 * Collects layout elements for one drawing shape and writes them out later as a DrawingML text
 * body through an XlsxWriter. Callers queue text runs, line breaks, list markers, bullets, tabs
 * and pictures with AddItem. WriteTextBody then walks that queue in insertion order. Paragraph,
 * list, font and text-box state live in fields, so each element's output depends on the elements
 * before it. List nesting is shared with the writer through a ListLevelTracker, looked up or
 * registered by horizontal position, so a list can continue on a later page level. The static
 * helpers flatten or test element lists without touching instance state.
 */
using System;
using ArrayList = java.util.ArrayList;

namespace cytanor.report.renderer.xlsx
{

	using ColorUtils = cytanor.lib.util.ColorUtils;
	using JavaString = java.lang.String;
	using cytanor.report.layout;
	using cytanor.font.layout;

	/// <summary>
	/// Holds the queued items for one text body plus the running state that WriteTextBody updates
	/// while it emits paragraphs, runs, bullets and embedded pictures.
	/// </summary>
	public class XlsxTextBodyWriter : Object
	{
		private int positionX = 0;
		private int indent = 0;
		/// <summary>
		/// Taken from the writer's level in the constructor and compared with a tracker's page to
		/// decide whether an open list carries over.
		/// </summary>
		private int page = -1;
		private string fontName = "Arial";
		private int fontSize = 1100;
		/// <summary>
		/// Stays true until a run or picture item is processed; if still true at the end, an empty
		/// paragraph is emitted.
		/// </summary>
		private bool noContent;
		/// <summary>
		/// When set, runs and pictures open and close their own xdr:sp and xdr:pic shapes inside
		/// the body instead of only writing paragraphs.
		/// </summary>
		private bool inTextBox;
		private bool textWritten;
		private bool pictureWritten;
		private bool bold = false;
		private bool italic = false;
		private bool underline = false;
		private bool strikeout = false;
		private string localeTag;
		private string languageCode;
		private XlsxWriter writer;
		/// <summary>
		/// Copied from the current run; a first run opens an a:p and a last run closes it, so a
		/// paragraph can span several runs.
		/// </summary>
		private bool firstRun = false;
		private bool lastRun = false;
		private LineBreak lineBreak = null;
		private bool spacedBreak = false;
		private bool breakBefore = false;
		private bool softBreak = false;
		private string breakText = "";
		private double lineSpacing = 1.0D;
		private int rotation = 0;
		private int verticalMode = 0;
		/// <summary>
		/// Makes the next list end marker be ignored, pairing it with a list start that did not
		/// raise the level.
		/// </summary>
		private bool skipListEnd = false;
		/// <summary>
		/// Current nesting depth; 0 outside lists, raised on each accepted list start and lowered
		/// on each end.
		/// </summary>
		private int listLevel = 0;
		private bool inList = false;
		/// <summary>
		/// Set by a bullet item and cleared once the next first run writes the bullet into its
		/// paragraph properties.
		/// </summary>
		private bool bulletPending = false;
		private int bulletOffset = 0;
		private ListLevelTracker listTracker = null;
		private BulletChunk bullet = null;
		/// <summary>
		/// Sum of tab widths seen since the last bullet or paragraph start; used as the left margin
		/// of the next paragraph.
		/// </summary>
		private int tabWidth = 0;
		private string hyperlink;
		private string bookmark;
		private int bookmarkId = -1;
		/// <summary>
		/// Holds XlsxCell entries in the order AddItem received them, which is the order
		/// WriteTextBody emits them.
		/// </summary>
		private java.util.List items;
		/// <summary>
		/// RGB value of the last run with its alpha bits stripped once the run is written;
		/// WriteBullet compares the bullet colour against it.
		/// </summary>
		private int color;
		private int ascent;
		private int descent;
		private int leading;

		/// <summary>
		/// Returns true only for the five listed language codes; WriteTextBody then writes an a:cs
		/// font element instead of a:ea. languageCode comes from the writer in the constructor and
		/// must not be null, since Equals is called on it.
		/// </summary>
		private bool UsesComplexScript()
		{
			if (languageCode.Equals("ar") || languageCode.Equals("he") || languageCode.Equals("hi") || languageCode.Equals("mn") || languageCode.Equals("th"))
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Writes the bullet part of a paragraph's a:pPr. A bullet colour goes out only when it
		/// differs from the current run colour. The bullet's control code is mapped to a number
		/// type: types 0 to 4 become an auto-numbered list and any other type becomes a character
		/// bullet.
		/// </summary>
		internal virtual void WriteBullet(BulletChunk bulletChunk, int level, int currentColor)
		{
			FontLayout font = bulletChunk.GetFont();
			int fontColor = font.getColor();
			int bulletColor = cytanor.report.renderer.rtf.ColorTableWriter.ToRtfColor(fontColor);
			if (bulletColor != currentColor)
			{
				int alpha = ColorUtils.getAlpha(bulletColor);
				// Keeps the low 24 bits, dropping alpha, which is written separately below.
				int rgb = bulletColor & 16777215;
				this.writer.StartElement("a:buClr");
				this.writer.StartElement("a:srgbClr");
				this.writer.WriteAttribute("val", DrawingXml.ColorToHex(rgb));
				if (alpha != 255)
				{
					this.writer.EmptyElement("a:alpha");
					// Alpha is turned into a whole percentage and then multiplied by 1000; for
					// example, alpha 128 gives 128/255*100 = 50.19, truncated to 50, which is
					// written as 50000.
					this.writer.WriteAttribute("val", JavaString.valueOf((int)(alpha / 255D * 100.0D) * 1000));
				}
				this.writer.EndElement();
				this.writer.EndElement();
			}
			int offset = bulletChunk.GetOffset2();
			int numberType = RtfParser.MapControlCode(offset);
			int numbered = IsNumbered(numberType) ? 1 : 0;
			if (numbered != 0)
			{
				this.writer.EmptyElement("a:buAutoNum");
				// Types 3 and 4 never get a startAt. Other numbered types get one only when the
				// chunk value is positive.
				switch (numberType)
				{
					case 3:
					case 4:
						break;
					default:
					{
						if (bulletChunk.getValue() > 0)
						{
							this.writer.WriteAttribute("startAt", JavaString.valueOf(bulletChunk.getValue()));
						}
						break;
					}
				}
				switch (numberType)
				{
					case 0:
					{
						this.writer.WriteAttribute("type", "arabicPeriod");
						break;
					}
					case 1:
					{
						this.writer.WriteAttribute("type", "romanUcPeriod");
						break;
					}
					case 2:
					{
						this.writer.WriteAttribute("type", "romanLcPeriod");
						break;
					}
					case 3:
					{
						this.writer.WriteAttribute("type", "alphaUcPeriod");
						break;
					}
					case 4:
					{
						this.writer.WriteAttribute("type", "alphaLcPeriod");
						break;
					}
				}
			}
			else
			{
				// Type -2 and type 18 each choose a specific bullet font and character; every
				// other non-numbered type falls back to an Arial bullet.
				switch (numberType)
				{
					case -2:
					{
						writer.EmptyElement("a:buFont");
						writer.WriteAttribute("charset", "2");
						writer.WriteAttribute("pitchFamily", "2");
						writer.WriteAttribute("typeface", "Wingdings");
						writer.EmptyElement("a:buChar");
						writer.WriteAttribute("char", "§");
						break;
					}

					case 18:
					{
						writer.EmptyElement("a:buFont");
						writer.WriteAttribute("charset", "0");
						writer.WriteAttribute("pitchFamily", "49");
						writer.WriteAttribute("typeface", "Courier New");
						writer.EmptyElement("a:buChar");
						writer.WriteAttribute("char", "o");
						break;
					}

					default:
					{
						writer.EmptyElement("a:buFont");
						writer.WriteAttribute("charset", "0");
						writer.WriteAttribute("pitchFamily", "34");
						writer.WriteAttribute("typeface", "Arial");
						writer.EmptyElement("a:buChar");
						writer.WriteAttribute("char", "•");
						break;
					}
				}
			}
		}

		/// <summary>
		/// Copies one run's metrics and font into the fields used for the next a:rPr and for line
		/// spacing. Ascent, descent and leading feed text-box geometry. Style bit 1 means bold and
		/// bit 2 means italic. The point size is scaled by 100, so an 11 pt font gives 1100,
		/// matching the field default.
		/// </summary>
		private void ApplyRunFormat(TextRun run)
		{
			FontMetrics metrics = run.GetMetrics();
			ascent = metrics.getAscent();
			descent = metrics.getDescent();
			leading = metrics.getLeading();
			FontLayout font = run.GetFont();
			fontName = metrics.getName();
			fontName = TextUtil.ResolveFontName(fontName);
			int fontColor = font.getColor();
			color = cytanor.report.renderer.rtf.ColorTableWriter.ToRtfColor(fontColor);
			int style = font.GetStyle();
			bold = ((style & 1) == 0 ? 0 : 1) != 0;
			italic = ((style & 2) == 0 ? 0 : 1) != 0;
			fontSize = metrics.GetPointSize() * 100;
			underline = font.isUnderline();
			strikeout = font.IsStrikethrough();
		}

		/// <summary>
		/// Lists the number types that WriteBullet renders as auto-numbering; it must agree with
		/// the startAt and type switches there.
		/// </summary>
		private static bool IsNumbered(int type)
		{
			switch (type)
			{
				case 0:
				case 1:
				case 2:
				case 3:
				case 4:
				{
					return true;
				}

				default:
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Starts with an empty item list and no list tracker. The writer's locale, language and
		/// level are captured once here, so later changes to the writer are not seen.
		/// </summary>
		internal XlsxTextBodyWriter(int x, int indentWidth, int textRotation, int textVerticalMode, XlsxWriter xlsxWriter)
		{
			positionX = x;
			indent = indentWidth;
			writer = xlsxWriter;
			localeTag = xlsxWriter.GetLocaleTag();
			languageCode = xlsxWriter.GetLanguageCode();
			rotation = textRotation;
			verticalMode = textVerticalMode;
			page = xlsxWriter.GetLevel();
			noContent = true;
			inTextBox = false;
			textWritten = false;
			pictureWritten = false;
			items = new ArrayList();
			listLevel = 0;
			listTracker = null;
			bookmark = null;
			bookmarkId = -1;
		}

		/// <summary>
		/// Writes a list of elements as one escaped plain string. Run texts are concatenated, and
		/// other element kinds are ignored apart from line breaks. A break-before break adds a
		/// space and a spaced break adds nothing. A soft break adds one newline and any other break
		/// adds two. For example, run "A", hard break, run "B" gives "A\n\nB". A null or empty list
		/// writes an empty string.
		/// </summary>
		internal static void WritePlainText(ArrayList elements, XlsxWriter xlsxWriter)
		{
			if (elements == null || elements.isEmpty())
			{
				xlsxWriter.WriteEscapedCharacters("");
				return;
			}
			string text = "";
			java.util.Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				LayoutElement element = (LayoutElement)iterator.next();
				switch (element.GetOffset())
				{
					case 1:
					{
						TextRun run = (TextRun)element;
						text = text + run.getText();
						break;
					}
					case 2:
					{
						LineBreak breakElement = (LineBreak)element;
						int isBreakBefore = breakElement.IsBreakBefore() ? 1 : 0;
						if (isBreakBefore != 0)
						{
							text = text + " ";
						}
						else
						{
							int isSpaced = breakElement.IsSpaced() ? 1 : 0;
							int isSoftBreak = breakElement.IsSoftBreak() ? 1 : 0;
							if (isSpaced == 0)
							{
								text = text + '\n';
								if (isSoftBreak == 0)
								{
									text = text + '\n';
								}
							}
						}
						break;
					}
				}
			}
			xlsxWriter.WriteEscapedCharacters(text);
		}

		/// <summary>
		/// Returns true as soon as one text run contains non-whitespace after trimming. Null, empty
		/// or run-free lists return false.
		/// </summary>
		internal static bool HasNonEmptyText(ArrayList elements)
		{
			if (elements == null || elements.isEmpty())
			{
				return false;
			}
			java.util.Iterator iterator = elements.iterator();
			while (iterator.hasNext())
			{
				LayoutElement element = (LayoutElement)iterator.next();
				switch (element.GetOffset())
				{
					case 1:
					{
						TextRun run = (TextRun)element;
						string text = run.getText();
						if (JavaString.instancehelper_trim(text).Length > 0)
						{
							return true;
						}
						break;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if any queued item has element type 3, the type WriteTextBody treats as a bullet.
		/// </summary>
		internal virtual bool HasBulletItems()
		{
			if (items == null || items.isEmpty())
			{
				return false;
			}
			java.util.Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				XlsxCell entry = (XlsxCell)iterator.next();
				switch (XlsxCell.GetCellElement(entry).GetOffset())
				{
					case 3:
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// True if any queued item has element type 6, the type WriteTextBody treats as a picture.
		/// </summary>
		internal virtual bool HasPictureItems()
		{
			if (items == null || items.isEmpty())
			{
				return false;
			}
			java.util.Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				XlsxCell entry = (XlsxCell)iterator.next();
				switch (XlsxCell.GetCellElement(entry).GetOffset())
				{
					case 6:
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Emits the whole xdr:txBody in one pass over the queued items. Right and bottom bound any
		/// text-box shapes opened for runs. Several elements are left open on purpose: a paragraph
		/// stays open until its last run, and a text-box shape until the next shape or the end. The
		/// closing steps after the loop depend on the flags set during it.
		/// </summary>
		internal virtual void WriteTextBody(int right, int bottom)
		{
			writer.StartElement("xdr:txBody");
			// Fixed insets and clipping; the rotation and anchor attributes below are added to
			// this same a:bodyPr.
			writer.EmptyElement("a:bodyPr");
			writer.WriteAttribute("lIns", "12700");
			writer.WriteAttribute("tIns", "6350");
			writer.WriteAttribute("rIns", "12700");
			writer.WriteAttribute("bIns", "0");
			writer.WriteAttribute("vertOverflow", "clip");
			writer.WriteAttribute("horzOverflow", "clip");
			string verticalAnchor = "t";
			// A rotation of 90, 180 or 270 changes the vert, rot or anchor attributes; any other
			// non-zero value leaves the defaults.
			if (rotation != 0)
			{
				string vertical;
				int angle = rotation;
				switch (angle)
				{
					// Vertical mode 2 also writes a rot attribute and switches to right-to-left
					// word-art text. Mode 1 switches to plain word-art vertical text.
					case 90:
					{
						vertical = "vert270";
						if (verticalMode == 2)
						{
							string rotationValue;
							verticalAnchor = "t";
							rotationValue = JavaString.valueOf(10800000);
							writer.WriteAttribute("rot", rotationValue);
							vertical = "wordArtVertRtl";
						}
						else if (verticalMode == 1)
						{
							verticalAnchor = "t";
							vertical = "wordArtVert";
						}
						writer.WriteAttribute("vert", vertical);
						break;
					}
					// For 270 both word-art modes anchor to the bottom, and only mode 1 adds a rot
					// attribute.
					case 270:
					{
						string verticalType;
						string rotationValue;
						verticalType = "vert";
						if (verticalMode == 2)
						{
							verticalAnchor = "b";
							verticalType = "wordArtVertRtl";
						}
						else
						{
							if (verticalMode == 1)
							{
								verticalAnchor = "b";
								rotationValue = JavaString.valueOf(10800000);
								writer.WriteAttribute("rot", rotationValue);
								verticalType = "wordArtVert";
							}
						}
						writer.WriteAttribute("vert", verticalType);
						break;
					}
					case 180:
					{
						string rotationValue;
						rotationValue = JavaString.valueOf(10800000);
						writer.WriteAttribute("rot", rotationValue);
						break;
					}
				}
			}
			writer.WriteAttribute("wrap", "square");
			writer.WriteAttribute("rtlCol", "0");
			writer.WriteAttribute("anchor", verticalAnchor);
			writer.EmptyElement("a:lstStyle");
			// Resets per-body flags so a second call starts fresh; list state is kept deliberately
			// because lists can span bodies.
			spacedBreak = false;
			firstRun = false;
			lastRun = false;
			textWritten = false;
			pictureWritten = false;
			java.util.Iterator iterator = items.iterator();
			while (iterator.hasNext())
			{
				XlsxCell entry = (XlsxCell)iterator.next();
				switch (XlsxCell.GetCellElement(entry).GetOffset())
				{
					// A line break sets the spacing, softness and break-before state that the
					// following runs and paragraphs read.
					case 2:
					{
						lineBreak = (LineBreak)XlsxCell.GetCellElement(entry);
						lineSpacing = 1.0D;
						spacedBreak = lineBreak.IsSpaced();
						breakBefore = lineBreak.IsBreakBefore();
						softBreak = lineBreak.IsSoftBreak();
						breakText = lineBreak.GetText();
						int absoluteSpacing = lineBreak.getLineSpacingAbsolute();
						// int.MinValue marks that no absolute spacing is set, so the relative
						// value is used. Otherwise a positive absolute value is divided by the
						// current font size: 11 with fontSize 1100 gives 1.0, and 22 gives 2.0.
						// Zero or negative values leave 1.0. fontSize here is the previous run's
						// size.
						if (absoluteSpacing == int.MinValue)
						{
							lineSpacing = lineBreak.getLineSpacingRelative();
						}
						else
						{
							if (absoluteSpacing > 0)
							{
								lineSpacing = absoluteSpacing * 100.0D / fontSize;
							}
						}
						// A break-before break only records its state; it writes no paragraph.
						if (breakBefore)
						{
							break;
						}
						// A hard break outside a text box becomes an empty paragraph.
						if (!softBreak && !inTextBox)
						{
							this.writer.EmptyElement("a:p");
						}
						// A soft break between paragraphs becomes an empty paragraph carrying the
						// current size. It is skipped after a picture, for spaced breaks, and
						// while a run's paragraph is still open.
						if (softBreak && !pictureWritten && !spacedBreak && !firstRun && !lastRun)
						{
							this.writer.StartElement("a:p");
							this.writer.StartElement("a:endParaRPr");
							this.writer.WriteAttribute("sz", JavaString.valueOf(fontSize));
							this.writer.EndElement();
							this.writer.EndElement();
						}
						lastRun = false;
						break;
					}
					case 4:
					{
						ListChunk listChunk = (ListChunk)XlsxCell.GetCellElement(entry);
						int beginning = listChunk.IsBeginning() ? 1 : 0;
						// An end marker while a paragraph is still open closes that element first.
						if (inList && beginning == 0 && !lastRun && !bulletPending)
						{
							writer.EndElement();
						}
						if (beginning != 0)
						{
							// With no tracker yet, the writer is asked for one at this x position.
							// A tracker from another page continues at its last level, with -1
							// treated as 1. One from the same page is dropped.
							if (listTracker == null)
							{
								listLevel = 0;
								listTracker = writer.FindMergedRegion(positionX);
								if (listTracker != null)
								{
									if (listTracker.getPage() != page)
									{
										listLevel = listTracker.GetLastLevel();
										if (listLevel == -1)
										{
											listLevel = 1;
										}
									}
									else
									{
										listTracker = null;
									}
								}
							}
							// Depth 9 is the limit: the start is accepted without nesting, and
							// skipListEnd makes the matching end a no-op.
							if (listLevel == 9)
							{
								skipListEnd = true;
							}
							else
							{
								if (listLevel < 0)
								{
									skipListEnd = true;
								}
								else
								{
									// Level 1 registers a new tracker with the writer for this x
									// position and page. Deeper levels reuse the existing tracker.
									inList = true;
									listLevel++;
									if (listLevel == 1)
									{
										listTracker = writer.AddMergedRegion(positionX, page);
									}
									listTracker.SetLevelStart(listChunk.ChunkType(), listLevel);
								}
							}
						}
						else
						{
							// The end marker for a list whose start was on an earlier body has to
							// recover the tracker and level from the writer. If none is found, it
							// warns when warnings are on and does nothing else.
							inList = false;
							if (listTracker == null)
							{
								listTracker = writer.FindMergedRegion(positionX);
								if (listTracker == null)
								{
									if (!BaseUtils.isWarning())
									{
										break;
									}
									BaseUtils.warning(" New Page - bullets: List not found");
									break;
								}
								listLevel = listTracker.GetLastLevel();
								if (listLevel == -1)
								{
									listLevel = 1;
								}
								if (listLevel > 0 && beginning == 0 && !lastRun)
								{
									writer.EndElement();
								}
							}
							if (skipListEnd)
							{
								skipListEnd = false;
							}
							else
							{
								if (listLevel < 0)
								{
									if (listLevel < -1)
									{
										break;
									}
									writer.EndElement();
									listLevel--;
									skipListEnd = true;
								}
								else
								{
									// Dropping back to level 0 marks the tracker bulleted and
									// removes it from the writer, so the next list at this
									// position starts over.
									listLevel--;
									if (listLevel == 0)
									{
										listTracker.SetBulleted(true);
										writer.GetMergedRegions().remove(listTracker);
										listTracker = null;
									}
								}
							}
						}
						break;
					}
					case 5:
					{
						TabSeparator tab = (TabSeparator)XlsxCell.GetCellElement(entry);
						// Widths accumulate across consecutive tabs; for example, 200 and 150 give
						// 350, which exceeds 300 and becomes a margin.
						tabWidth = tabWidth + tab.getWidth();
						break;
					}
					case 3:
					{
						// The bullet is only stored here and is written into the next first run's
						// paragraph properties. Without a tracker, the level is recovered from the
						// bullet's column position, again treating -1 as 1. With one, that
						// position is recorded for the current level.
						bullet = (BulletChunk)XlsxCell.GetCellElement(entry);
						bulletOffset = bullet.GetOffset2();
						bulletPending = true;
						tabWidth = 0;
						if (listTracker == null)
						{
							listTracker = writer.FindMergedRegion(positionX);
							if (listTracker == null)
							{
								if (!BaseUtils.isWarning())
								{
									break;
								}
								BaseUtils.warning(" New Page - bullets: List not found");
								break;
							}
							listLevel = listTracker.FindLevelForPosition(XlsxCell.GetCellColumnIndex(entry));
							if (listLevel == -1)
							{
								listLevel = 1;
							}
							inList = true;
						}
						else
						{
							listTracker.SetBulletPosition(XlsxCell.GetCellColumnIndex(entry), listLevel);
						}
						inList = true;
						break;
					}
					case 1:
					{
						TextRun run = (TextRun)XlsxCell.GetCellElement(entry);
						// Formatting must be applied before anything is written, because paragraph
						// spacing and text-box geometry read the fields it sets.
						this.ApplyRunFormat(run);
						firstRun = run.isFirst();
						lastRun = run.IsLast();
						// Inside a text box, a paragraph's first run opens a new xdr:sp shape
						// after a picture, or after earlier content when no soft break came
						// between. The previous text shape's txBody and sp are closed first unless
						// a picture already closed them. Setting softBreak keeps later first runs
						// in this shape until another break changes it.
						if (inTextBox && (((pictureWritten || !softBreak && !noContent) && firstRun)))
						{
							if (!softBreak && !pictureWritten)
							{
								writer.EndElement();
								writer.EndElement();
							}
							pictureWritten = false;
							softBreak = true;
							// Geometry comes from the cell's row and the run's metrics, and each
							// value is multiplied by 635. For example, positionX 1000 and indent
							// 200 give an x offset of 800*635 = 508000.
							int width = right - positionX + indent;
							int height = (bottom - XlsxCell.GetCellRowIndex(entry)) + ascent + leading;
							string offsetX = JavaString.valueOf((positionX - indent) * 635L);
							string offsetY = JavaString.valueOf((long)((XlsxCell.GetCellRowIndex(entry) - (ascent + descent + leading)) * 635));
							string extentX = JavaString.valueOf((long)(width * 635));
							string extentY = JavaString.valueOf((long)(height * 635));
							writer.StartElement("xdr:sp");
							writer.WriteAttribute("textlink", "");
							writer.WriteAttribute("macro", "");
							writer.StartElement("xdr:nvSpPr");
							writer.StartElement("xdr:cNvPr");
							writer.WriteAttribute("name", "text field " + JavaString.valueOf(writer.NextShapeId()));
							writer.WriteAttribute("id", JavaString.valueOf(writer.NextShapeId()));
							writer.EndElement();
							writer.EmptyElement("xdr:cNvSpPr");
							writer.WriteAttribute("txBox", "1");
							writer.EndElement();
							writer.StartElement("xdr:spPr");
							writer.StartElement("a:xfrm");
							writer.EmptyElement("a:off");
							writer.WriteAttribute("x", offsetX);
							writer.WriteAttribute("y", offsetY);
							writer.EmptyElement("a:ext");
							writer.WriteAttribute("cx", extentX);
							writer.WriteAttribute("cy", extentY);
							writer.EndElement();
							writer.StartElement("a:prstGeom");
							writer.WriteAttribute("prst", ShapeType.RectShape.name());
							writer.EmptyElement("a:avLst");
							writer.EndElement();
							writer.EndElement();
							writer.StartElement("xdr:txBody");
							writer.EmptyElement("a:bodyPr");
							writer.WriteAttribute("vertOverflow", "clip");
							writer.WriteAttribute("horzOverflow", "clip");
							string textAnchor = "t";
							writer.WriteAttribute("wrap", "square");
							writer.WriteAttribute("rtlCol", "0");
							writer.WriteAttribute("anchor", textAnchor);
							writer.EmptyElement("a:lstStyle");
						}
						if (firstRun)
						{
							// The paragraph opened here stays open until a run marked last closes
							// it. Cell format 2 centres, 3 right-aligns, 4 justifies, and any
							// other value aligns left.
							writer.StartElement("a:p");
							writer.StartElement("a:pPr");
							string alignment = "l";
							switch (XlsxCell.GetCellFormat(entry))
							{
								case 2:
								{
									alignment = "ctr";
									break;
								}
								case 3:
								{
									alignment = "r";
									break;
								}
								case 4:
								{
									alignment = "just";
									break;
								}
							}
							writer.WriteAttribute("algn", alignment);
							// Only accumulated tab widths above 300 become a left margin; for
							// example, 400 gives 254000. The total is cleared either way.
							if (tabWidth > 300)
							{
								this.writer.WriteAttribute("marL", JavaString.valueOf(tabWidth * 635));
							}
							tabWidth = 0;
							// A pending bullet sets the level and a fixed negative indent and is
							// consumed by this paragraph only.
							if (bulletPending && bullet != null)
							{
								writer.WriteAttribute("lvl", JavaString.valueOf(listLevel));
								this.writer.WriteAttribute("indent", JavaString.valueOf(-190500));
								WriteBullet(bullet, listLevel, color);
								bullet = null;
								bulletPending = false;
							}
							if (lineSpacing != 1.0D)
							{
								// Spacing scales font size plus leading (times 100) by
								// lineSpacing; for example, 1.5 with fontSize 1100 and leading 2
								// gives 1.5*1300 = 1950.
								int spacing = (int)(lineSpacing * (fontSize + leading * 100));
								writer.StartElement("a:lnSpc");
								writer.EmptyElement("a:spcPts");
								writer.WriteAttribute("val", JavaString.valueOf(spacing));
								writer.EndElement();
							}
							// Closes a:pPr only; the a:p remains open for the runs.
							writer.EndElement();
						}
						writer.StartElement("a:r");
						writer.StartElement("a:rPr");
						writer.WriteAttribute("sz", JavaString.valueOf(fontSize));
						if (bold)
						{
							writer.WriteAttribute("b", "1");
						}
						if (italic)
						{
							writer.WriteAttribute("i", "1");
						}
						if (underline)
						{
							writer.WriteAttribute("u", "sng");
						}
						if (strikeout)
						{
							writer.WriteAttribute("strike", "sngStrike");
							writer.WriteAttribute("baseline", "0");
						}
						writer.WriteAttribute("lang", localeTag);
						// The alpha is read before the mask is applied; the field keeps only the
						// RGB bits afterwards.
						int alpha = ColorUtils.getAlpha(color);
						color = color & 16777215;
						DrawingXml.WriteSolidFill(color, alpha, writer);
						writer.EmptyElement("a:latin");
						writer.WriteAttribute("typeface", fontName);
						if (UsesComplexScript())
						{
							writer.EmptyElement("a:cs");
							writer.WriteAttribute("charset", "1");
							writer.WriteAttribute("pitchFamily", "66");
							writer.WriteAttribute("typeface", fontName);
						}
						else
						{
							writer.EmptyElement("a:ea");
							writer.WriteAttribute("pitchFamily", "66");
							writer.WriteAttribute("typeface", fontName);
						}
						writer.EndElement();
						string runText = run.getText();
						textWritten = true;
						noContent = false;
						writer.StartElement("a:t");
						writer.WriteEscapedCharacters(runText);
						writer.EndElement();
						writer.EndElement();
						// A last run closes the paragraph that its first run opened.
						if (lastRun)
						{
							writer.EndElement();
						}
						firstRun = false;
						break;
					}
					case 6:
					{
						// Counts as content even when no image is found for the row.
						noContent = false;
						ExcelImage image = writer.FindImage(XlsxCell.GetCellRowIndex(entry));
						if (image == null)
						{
							break;
						}
						java.awt.Rectangle area = image.DisplayArea();
						string imageX = JavaString.valueOf((long)(area.x * 635));
						string imageY = JavaString.valueOf((long)(area.y * 635));
						string imageWidth = JavaString.valueOf((long)(area.width * 635));
						string imageHeight = JavaString.valueOf((long)(area.height * 635));
						// Inside a text box, a body with nothing written yet first gets an empty
						// paragraph. The open text txBody and sp are then closed once, so the
						// picture is written as a sibling shape.
						if (inTextBox)
						{
							if (textWritten == false && pictureWritten == false)
							{
								writer.StartElement("a:p");
								writer.EmptyElement("a:endParaRPr");
								writer.EndElement();
							}
							if (pictureWritten == false)
							{
								writer.EndElement();
								writer.EndElement();
							}
							textWritten = true;
						}
						pictureWritten = true;
						// The anchor writes the picture's own parts; its spPr is written here from
						// the image's display area scaled by 635.
						XlsxDrawingAnchor pictureAnchor = new XlsxDrawingAnchor(writer);
						pictureAnchor.SetShapeKind(ShapeType.ImageShape);
						pictureAnchor.SetPictureSource(image);
						pictureAnchor.SetTargetGroup(this);
						writer.StartElement("xdr:pic");
						pictureAnchor.WritePicture();
						writer.StartElement("xdr:spPr");
						writer.StartElement("a:xfrm");
						writer.EmptyElement("a:off");
						writer.WriteAttribute("x", imageX);
						writer.WriteAttribute("y", imageY);
						writer.EmptyElement("a:ext");
						writer.WriteAttribute("cx", imageWidth);
						writer.WriteAttribute("cy", imageHeight);
						writer.EndElement();
						writer.StartElement("a:prstGeom");
						writer.WriteAttribute("prst", ShapeType.RectShape.name());
						writer.EmptyElement("a:avLst");
						writer.EndElement();
						writer.EndElement();
						writer.EndElement();
						break;
					}
				}
			}
			// After the loop, a text box or an empty item list gets an empty paragraph if no run
			// was written. A text box whose content did not end with a picture has its open shape
			// closed.
			if (inTextBox || items.isEmpty())
			{
				if (!textWritten)
				{
					writer.StartElement("a:p");
					writer.EmptyElement("a:endParaRPr");
					writer.EndElement();
				}
				if (!pictureWritten && !items.isEmpty())
				{
					writer.EndElement();
				}
			}
			if (noContent)
			{
				writer.StartElement("a:p");
				writer.EmptyElement("a:endParaRPr");
				writer.EndElement();
			}
			// The outer txBody opened at the start is closed here unless a picture was written.
			if (!pictureWritten)
			{
				writer.EndElement();
			}
		}

		public virtual void SetInTextBox(bool textBox)
		{
			int flag = textBox ? 1 : 0;
			inTextBox = flag != 0;
		}

		public virtual bool IsInTextBox()
		{
			return inTextBox;
		}

		/// <summary>
		/// Wraps an element with its column, row and alignment format; the call order sets the
		/// output order.
		/// </summary>
		internal virtual void AddItem(LayoutElement element, int columnIndex, int rowIndex, int format)
		{
			XlsxCell cell = new XlsxCell(this);
			XlsxCell.SetCellElement(cell, element);
			XlsxCell.SetCellColumnIndex(cell, columnIndex);
			XlsxCell.SetCellRowIndex(cell, rowIndex);
			XlsxCell.SetCellFormat(cell, format);
			items.add(cell);
		}

		/// <summary>
		/// Returns a new list of the bare elements in queue order; changing it does not change the
		/// queue.
		/// </summary>
		public virtual ArrayList GetLayoutElements()
		{
			ArrayList elements = new ArrayList();
			if (items != null)
			{
				java.util.Iterator iterator = items.iterator();
				while (iterator.hasNext())
				{
					XlsxCell entry = (XlsxCell)iterator.next();
					elements.add(XlsxCell.GetCellElement(entry));
				}
			}
			return elements;
		}

		/// <summary>
		/// Returns the live queue itself, so additions through it are emitted by WriteTextBody.
		/// </summary>
		public virtual ArrayList GetItemEntries()
		{
			return (ArrayList)items;
		}

		/// <summary>
		/// The name is always stored, but an id is looked up only for a non-blank name with a
		/// writer present; otherwise the earlier id, initially -1, is kept.
		/// </summary>
		internal virtual void SetBookmark(string str)
		{
			bookmark = str;
			if (str == null || JavaString.instancehelper_trim(str).Length == 0 || writer == null)
			{
				return;
			}
			bookmarkId = writer.GetStyleIndex(str, writer.GetLevel());
		}

		public virtual string GetBookmark()
		{
			return bookmark;
		}

		public virtual int GetBookmarkId()
		{
			return bookmarkId;
		}

		/// <summary>
		/// Only stores the value; nothing in this class writes it.
		/// </summary>
		public virtual void SetHyperlink(string str)
		{
			hyperlink = str;
		}

		public virtual string GetHyperlink()
		{
			return hyperlink;
		}
	}

}
