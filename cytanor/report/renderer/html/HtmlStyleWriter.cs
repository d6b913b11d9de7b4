/*
 * Writes CSS rule headers and declarations as ASCII bytes into a MemoryStream for the HTML report
 * renderer. The public methods read layout objects (cell boxes, box styles, adornments, paragraph
 * formats, font layouts) and turn their values into declarations. They do this through the shared
 * WriteProperty and WriteIntProperty helpers, passing lengths through GridUnits.RoundToGridUnits
 * and colors through the private To*Color helpers. WriteRuleStart opens a class rule, and
 * WriteNoWrap is the only method here that writes the closing brace, so callers emit the other
 * declarations between those two calls. The only shared state is the three static lookup tables
 * filled by the static constructor.
 */
using System.Runtime.CompilerServices;
using cytanor.lib.util;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.text;
using java.util;


namespace cytanor.report.renderer.html
{
	[SourceFile("SourceFile")]
	public class HtmlStyleWriter : Object
	{
		/// <summary>
		/// Byte form of the "pt" suffix, appended by WriteLength when a length is written in points
		/// rather than pixels.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static byte[] pointSuffixBytes;

		/// <summary>
		/// CSS border-style keywords indexed by the integer style codes of adornments and box
		/// styles; code 0 maps to "none" and is never written, and code 2 ("double") is the style
		/// whose widths are tripled elsewhere in this class.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] borderStyles;

		/// <summary>
		/// CSS text-align keywords indexed by ParagraphFormat.GetAlignment; index 0 is skipped by
		/// WriteParagraphFormat, so "none" is never emitted.
		/// </summary>
		[Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
		private static string[] textAligns;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[SpecialName]
		public static void Initialize()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 195, 129, 68, 116, 116,
			107
		})]
		internal static void WriteHorizontalBox(int x, int width, int height, cytanor.shared.utils.MemoryStream ms, bool minHeight)
		{
			// Horizontal position and width are rounded to grid units before writing; the height
			// goes through WriteHeightOrMinHeight, so minHeight decides between a growable and a
			// clipped box.
			WriteIntProperty("margin-left", GridUnits.RoundToGridUnits(x), true, ms, true);
			WriteIntProperty("width", GridUnits.RoundToGridUnits(width), true, ms, true);
			WriteHeightOrMinHeight(height, ms, minHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 23, 65, 70, 104, 105, 104, 100,
			140, 105, 100, 137
		})]
		internal static void WriteIntProperty(string name, int value, bool withUnit, cytanor.shared.utils.MemoryStream ms, bool newLine)
		{
			// Produces "name:value;" with an optional pixel suffix, e.g. name "width", value 12,
			// withUnit true gives width:12px; followed by a line break when newLine is set; bytes
			// 58 and 59 are the ASCII colon and semicolon.
			ms.writeASCII(name);
			ms.write(58);
			ms.writeIntAsString(value);
			if (withUnit)
			{
				ms.write(GridUnits.pixelSuffixBytes);
			}
			ms.write(59);
			if (newLine)
			{
				HtmlDocumentWriter.WriteNewLine(ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 60, 162, 104, 106
		})]
		public static void WriteSpacing(ItemKey key, cytanor.shared.utils.MemoryStream ms)
		{
			// The key's index is used directly as the top margin value and is rounded to grid
			// units in WriteMarginTop.
			int index = key.GetIndex();
			WriteMarginTop(index, ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 162, 162, 103, 100, 105, 136, 105,
			104, 105, 105
		})]
		public static void WriteRuleStart(string parentClass, string className, cytanor.shared.utils.MemoryStream ms)
		{
			// Opens a rule such as ".parent.child{" on its own line; with a parent class both
			// classes are joined without a space, so the selector matches elements that carry both
			// classes, and with a null parent only ".child{" is written. The rule is left open for
			// later declarations.
			HtmlDocumentWriter.WriteNewLine(ms);
			if ((object)parentClass != null)
			{
				ms.write(46);
				ms.writeASCII(parentClass);
			}
			ms.write(46);
			ms.writeASCII(className);
			ms.write(123);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 75, 162, 109, 109, 104, 111, 143,
			101, 104, 143
		})]
		public static void WriteSizeAndBackground(DimensionKey key, cytanor.shared.utils.MemoryStream ms)
		{
			// Both dimensions are rounded to grid units; the height is written as min-height so
			// the element can grow beyond it.
			int height = GridUnits.RoundToGridUnits(key.getHeight());
			int width = GridUnits.RoundToGridUnits(key.getWidth());
			int backColor = key.GetDepth();
			WriteIntProperty("min-height", height, true, ms, true);
			WriteIntProperty("width", width, true, ms, true);
			// The value from GetDepth is used as a color, and -1 means no background, so nothing
			// is written for it.
			if (backColor != -1)
			{
				string color = ToCssColor(backColor);
				WriteProperty("background-color", color, ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 88, 162, 104, 104, 104, 104, 137,
			141, 105, 110, 105, 110, 105, 110, 105,
			142, 110, 111, 110, 111, 110, 111, 110,
			111, 115
		})]
		public static void WriteCellBorders(cytanor.report.renderer.doc.Adornment adornment, cytanor.shared.utils.MemoryStream ms)
		{
			// Declarations come out in a fixed order: per-side styles and background, then the
			// four side colors, then the four side widths, then vertical-align:top.
			int leftStyle = adornment.getLeftStyle();
			int rightStyle = adornment.getRightStyle();
			int topStyle = adornment.getTopStyle();
			int bottomStyle = adornment.getBottomStyle();
			int backColor = adornment.getBackColor();
			WriteBorderStyles(leftStyle, rightStyle, topStyle, bottomStyle, backColor, ms);
			int leftColor = adornment.getLeftBorderColor();
			// Each side color is always written; a color of -1 becomes "transparent" inside
			// WriteColorProperty.
			WriteColorProperty(leftColor, "border-left-color", ms);
			int topColor = adornment.getTopBorderColor();
			WriteColorProperty(topColor, "border-top-color", ms);
			int rightColor = adornment.getRightBorderColor();
			WriteColorProperty(rightColor, "border-right-color", ms);
			int bottomColor = adornment.getBottomBorderColor();
			WriteColorProperty(bottomColor, "border-bottom-color", ms);
			// A nonzero line width below 15 is raised to 15 before rounding, while a width of 0 is
			// kept and WriteBorderWidth then omits the declaration.
			int leftWidth = ClampBorderWidth(adornment.getLeftLineWidth());
			WriteBorderWidth("border-left-width", leftWidth, leftStyle, ms);
			int topWidth = ClampBorderWidth(adornment.getTopLineWidth());
			WriteBorderWidth("border-top-width", topWidth, topStyle, ms);
			int rightWidth = ClampBorderWidth(adornment.getRightLineWidth());
			WriteBorderWidth("border-right-width", rightWidth, rightStyle, ms);
			int bottomWidth = ClampBorderWidth(adornment.getBottomLineWidth());
			WriteBorderWidth("border-bottom-width", bottomWidth, bottomStyle, ms);
			WriteProperty("vertical-align", "top", ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 70, 130, 104, 104, 104, 104, 105,
			135, 132, 159, 7, 104, 166, 112, 112,
			103, 103, 111, 127, 27, 127, 31, 100,
			99, 100, 131, 159, 17, 142, 110
		})]
		public static void WriteBoxDecoration(CellBox box, cytanor.shared.utils.MemoryStream ms)
		{
			// The value read from GetY is treated as a rotation in degrees and GetX as the
			// horizontal offset.
			int x = box.GetX();
			int width = box.getWidth();
			int height = box.getHeight();
			int rotation = box.GetY();
			bool minHeight = box.IsVisible();
			// Any nonzero rotation forces a fixed height with overflow hidden, since minHeight is
			// cleared before WriteHorizontalBox runs.
			if (rotation != 0)
			{
				minHeight = false;
				string transform;
				switch (rotation)
				{
					case 90:
					case 270:
					{
						// The translate offset is half the difference between the width plus top
						// and bottom margins and the height plus left and right margins, using
						// integer division. Example: width 100, height 40, top+bottom 10,
						// left+right 20 gives (110 - 60) / 2 = 25 before grid rounding, written as
						// translate(Npx,-Npx).
						int verticalMargins = box.GetMarginTop() + box.GetMarginBottom();
						int horizontalMargins = box.GetMarginRight() + box.GetMarginLeft();
						int outerWidth = width + verticalMargins;
						int outerHeight = height + horizontalMargins;
						int offset = GridUnits.RoundToGridUnits((outerWidth - outerHeight) / 2);
						string translate = $"translate({offset}px,{-offset}px)";
						// A rotation of 90 writes rotate(-90deg) and 270 writes rotate(90deg);
						// width and height are then swapped, so the box is laid out with its
						// rotated dimensions.
						transform = translate + " rotate(" + ((rotation != 90) ? "" : "-") + "90deg)";
						int swap = height;
						height = width;
						width = swap;
						break;
					}
					case 180:
						transform = "rotate(180deg)";
						break;
					// Only 0, 90, 180 and 270 are accepted; any other rotation throws
					// IllegalArgumentException before anything is written for the box.
					default:
						throw new IllegalArgumentException("rotation on " + rotation + " degrees is not implemented.");
				}
				WriteProperty("transform", transform, ms);
			}
			WriteHorizontalBox(x, width, height, ms, minHeight);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 125, 66, 104, 104, 104, 104, 137,
			141, 105, 146, 147, 139, 105, 107, 106,
			112, 101, 178, 101, 178, 101, 178, 101,
			242, 70, 107, 107, 233, 70, 115, 138,
			106, 102, 144, 149, 105, 148, 121, 131,
			185, 144, 144, 102, 106, 106, 102, 115,
			144, 112, 102, 159, 15, 151, 125, 125,
			131, 125, 189, 143, 239, 70, 145, 101,
			106, 104, 107, 39, 230, 81, 105, 105,
			105, 137, 115, 104, 178, 101, 144, 101,
			144, 101, 144, 101, 210
		})]
		public static void WriteBoxDecoration(cytanor.report.renderer.doc.BoxStyle style, cytanor.shared.utils.MemoryStream ms)
		{
			// Per-side styles and the background are written first, then a single border-color
			// taken from the fore color, which is also kept for the shadow further down.
			int leftStyle = style.getLeftStyle();
			int rightStyle = style.getRightStyle();
			int topStyle = style.getTopStyle();
			int bottomStyle = style.getBottomStyle();
			int backColor = style.getBackColor();
			WriteBorderStyles(leftStyle, rightStyle, topStyle, bottomStyle, backColor, ms);
			int borderColor = style.getForeColor();
			WriteColorProperty(style.getForeColor(), "border-color", ms);
			bool sameStyles = leftStyle == topStyle && topStyle == rightStyle && rightStyle == bottomStyle;
			// A border width is written unless all four styles are 0. The normalized line width is
			// rounded once, and each side whose style is 2 ("double") gets its own width of three
			// times that value.
			if (!sameStyles || leftStyle != 0)
			{
				int lineWidth = style.getLineWidth();
				int normalizedWidth = HtmlRenderContext.NormalizeLineWidth(lineWidth, 1);
				int borderWidth = GridUnits.RoundToGridUnits(normalizedWidth);
				WriteIntProperty("border-width", borderWidth, true, ms, true);
				if (leftStyle == 2)
				{
					WriteIntProperty("border-left-width", borderWidth * 3, true, ms, true);
				}
				if (rightStyle == 2)
				{
					WriteIntProperty("border-right-width", borderWidth * 3, true, ms, true);
				}
				if (topStyle == 2)
				{
					WriteIntProperty("border-top-width", borderWidth * 3, true, ms, true);
				}
				if (bottomStyle == 2)
				{
					WriteIntProperty("border-bottom-width", borderWidth * 3, true, ms, true);
				}
			}
			// Arc sizes are halved before use; rounding is written only when roundedCorners is
			// nonzero and at least one halved arc is nonzero, and each form is written twice, once
			// with the -moz- prefix and once without.
			int arcWidth = style.GetArcWidth() / 2;
			int arcHeight = style.GetArcHeight() / 2;
			int roundedCorners = style.GetRoundedCorners();
			if (roundedCorners != 0 && (arcWidth != 0 || arcHeight != 0))
			{
				// With equal arcs and roundedCorners 3, a single radius applies to all corners.
				// Otherwise four values follow the CSS order top-left, top-right, bottom-right,
				// bottom-left: code 1 sets the first two, code 2 the last two, and any other code
				// leaves all four at 0.
				if (arcWidth == arcHeight)
				{
					int radius = GridUnits.RoundToGridUnits(arcWidth);
					if (roundedCorners == 3)
					{
						WriteIntProperty("-moz-border-radius", radius, true, ms, true);
						WriteIntProperty("border-radius", radius, true, ms, true);
					}
					else
					{
						int[] radii = new int[4];
						switch (roundedCorners)
						{
							case 1:
								radii[0] = radii[1] = radius;
								break;
							case 2:
								radii[2] = radii[3] = radius;
								break;
						}
						WriteIntList("-moz-border-radius", radii, true, ms, false);
						WriteIntList("border-radius", radii, true, ms, false);
					}
				}
				else
				{
					// Unequal arcs give elliptical corners. For code 3, WriteIntList with the
					// slash flag writes e.g. border-radius:6px /4px;, and codes 1 and 2 fill
					// per-corner x/y pairs that WriteIntPairs writes as the four x radii, " / ",
					// then the four y radii.
					int radiusX = GridUnits.RoundToGridUnits(arcWidth);
					int radiusY = GridUnits.RoundToGridUnits(arcHeight);
					if (roundedCorners == 3)
					{
						int[] radii = new[]
						{
							radiusX,
							radiusY
						};
						WriteIntList("-moz-border-radius", radii, true, ms, true);
						WriteIntList("border-radius", radii, true, ms, true);
					}
					else
					{
						int[][] radii = new int[][]
						{
							new int[2],
							new int[2],
							new int[2],
							new int[2]
						};
						switch (roundedCorners)
						{
							case 1:
								radii[0][0] = radii[1][0] = radiusX;
								radii[0][1] = radii[1][1] = radiusY;
								break;
							case 2:
								radii[2][0] = radii[3][0] = radiusX;
								radii[2][1] = radii[3][1] = radiusY;
								break;
						}
						WriteIntPairs("-moz-border-radius", radii, true, ms);
						WriteIntPairs("border-radius", radii, true, ms);
					}
				}
			}
			// The shadow uses fixed offsets 3,3 and blur 7, and its color is the border color
			// rendered by ToRgbaColor, which always writes rgba() form; the position code may flip
			// the offset signs in WriteShadow.
			if (style.HasShadow() && !style.IsShadowDisabled())
			{
				int shadowColor = borderColor;
				string color = ToRgbaColor(shadowColor);
				string name = "box-shadow";
				WriteShadow(name, 3, 3, 7, -2, color, style.GetShadowPosition(), ms);
			}
			int paddingLeft = GridUnits.RoundToGridUnits(style.GetPaddingLeft());
			int paddingTop = GridUnits.RoundToGridUnits(style.GetPaddingTop());
			int paddingRight = GridUnits.RoundToGridUnits(style.GetPaddingRight());
			int paddingBottom = GridUnits.RoundToGridUnits(style.GetPaddingBottom());
			// When all four rounded paddings are equal, a single shorthand is written, or nothing
			// if they are 0; otherwise each nonzero side is written on its own.
			if (paddingLeft == paddingTop && paddingTop == paddingRight && paddingRight == paddingBottom)
			{
				if (paddingLeft != 0)
				{
					WriteIntProperty("padding", paddingLeft, true, ms, true);
				}
			}
			else
			{
				if (paddingLeft != 0)
				{
					WriteIntProperty("padding-left", paddingLeft, true, ms, true);
				}
				if (paddingTop != 0)
				{
					WriteIntProperty("padding-top", paddingTop, true, ms, true);
				}
				if (paddingRight != 0)
				{
					WriteIntProperty("padding-right", paddingRight, true, ms, true);
				}
				if (paddingBottom != 0)
				{
					WriteIntProperty("padding-bottom", paddingBottom, true, ms, true);
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 218, 66, 113, 107
		})]
		public static void WriteNoWrap(cytanor.shared.utils.MemoryStream ms)
		{
			// Writes the last declaration and the closing brace (ASCII 125) of the rule begun by
			// WriteRuleStart.
			WriteProperty("white-space", "nowrap", ms);
			ms.write(125);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 230, 66, 104, 100, 104, 175, 104,
			100, 104, 175, 105, 101, 106, 176, 105,
			104, 148, 105, 106, 109, 163, 106, 108,
			180, 203, 105, 101, 150
		})]
		public static void WriteParagraphFormat(ParagraphFormat format, cytanor.shared.utils.MemoryStream ms)
		{
			int firstLineIndent = format.getFirstLineIndent();
			// Each indent is written only when nonzero; the left and right indents become padding,
			// not margin.
			if (firstLineIndent != 0)
			{
				int indent = GridUnits.RoundToGridUnits(firstLineIndent);
				WriteIntProperty("text-indent", indent, true, ms, true);
			}
			int leftIndent = format.getLeftIndent();
			if (leftIndent != 0)
			{
				int padding = GridUnits.RoundToGridUnits(leftIndent);
				WriteIntProperty("padding-left", padding, true, ms, true);
			}
			int rightIndent = format.getRightIndent();
			if (rightIndent != 0)
			{
				int padding = GridUnits.RoundToGridUnits(rightIndent);
				WriteIntProperty("padding-right", padding, true, ms, true);
			}
			int kind = format.GetKind();
			string name = "line-height";
			switch (kind)
			{
				// Kind 1 is relative spacing written as a percentage. A value that rounds to 1 is
				// written as is (1.0 gives 100%), while any other value is first multiplied by
				// 1.2; e.g. 1.4 rounds to 1 and stays, but 2.0 becomes 2.4 before conversion.
				case 1:
				{
					double lineHeight = format.getLineSpacingRelative();
					if (Math.round(lineHeight) != 1L)
					{
						lineHeight = format.getLineSpacingRelative() * 1.2;
					}
					WritePercent(ms, name, lineHeight);
					break;
				}
				// Kind 2 is an absolute spacing rounded to grid units and written in pixels; any
				// other kind writes no line-height.
				case 2:
				{
					int spacing = format.getLineSpacingAbsolute();
					int lineHeight = GridUnits.RoundToGridUnits(spacing);
					WriteIntProperty(name, lineHeight, true, ms, true);
					break;
				}
			}
			int alignment = format.GetAlignment();
			// The alignment code indexes textAligns directly, so only codes 1 to 4 produce a
			// value, and 0 writes nothing.
			if (alignment != 0)
			{
				WriteProperty("text-align", textAligns[alignment], ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 179, 66, 108, 103, 116, 148, 159,
			12, 103, 131, 103, 163, 103, 131, 131,
			100, 159, 7, 110
		})]
		public static void WriteInlineBlock(int width, int height, int rotation, cytanor.shared.utils.MemoryStream ms)
		{
			// These two fixed declarations are written as raw text; the final text-align is not
			// followed by a line break, unlike the declarations written through WriteProperty.
			ms.writeASCII("display:inline-block;");
			HtmlDocumentWriter.WriteNewLine(ms);
			WriteIntProperty("width", GridUnits.RoundToGridUnits(width), true, ms, true);
			WriteIntProperty("height", GridUnits.RoundToGridUnits(height), true, ms, true);
			string text;
			// Here -90 and 270 both map to rotate(90deg) and 90 maps to rotate(-90deg); any
			// rotation other than -90, 90, 180 or 270 writes no transform.
			switch (rotation)
			{
				default:
					text = null;
					break;
				case -90:
				case 270:
					text = "(90deg)";
					break;
				case 90:
					text = "(-90deg)";
					break;
				case 180:
					text = "(180deg)";
					break;
			}
			string angle = text;
			if (angle != null)
			{
				WriteProperty("transform", "rotate" + angle, ms);
			}
			ms.writeASCII("text-align:center;");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 186, 162, 104, 113
		})]
		public static void WriteHeight(int height, cytanor.shared.utils.MemoryStream ms, bool minHeight)
		{
			// Always writes a fixed height, whatever the minHeight argument holds.
			int value = GridUnits.RoundToGridUnits(height);
			WriteIntProperty("height", value, true, ms, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 214, 162, 104, 136, 141, 104, 99,
			100, 145, 105, 177, 105, 177, 105, 105,
			147, 147, 105, 177, 105, 149
		})]
		public static void WriteFont(cytanor.font.layout.FontLayout layout, cytanor.shared.utils.MemoryStream ms)
		{
			cytanor.font.layout.FontMetrics metrics = layout.GetMetrics();
			string name = metrics.getName();
			WriteProperty("font-family", name, ms);
			int size = metrics.GetSize();
			// The font size goes through WriteLength in points with one fraction digit, so a size
			// of 200 is divided by 20 and written as 10 followed by "pt".
			WriteLengthProperty(ms, "font-size", size, 1, false, true);
			if (layout.isBold())
			{
				WriteProperty("font-weight", "bold", ms);
			}
			if (layout.isItalic())
			{
				WriteProperty("font-style", "italic", ms);
			}
			// Underline and strikethrough share one text-decoration declaration, since separate
			// declarations would override each other; both flags give "underline line-through".
			if (layout.isUnderline())
			{
				if (layout.IsStrikethrough())
				{
					WriteProperty("text-decoration", "underline line-through", ms);
				}
				else
				{
					WriteProperty("text-decoration", "underline", ms);
				}
			}
			else if (layout.IsStrikethrough())
			{
				WriteProperty("text-decoration", "line-through", ms);
			}
			int color = layout.getColor();
			// The text color is written as rgb() and any alpha in the color is dropped.
			WriteProperty("color", ToRgbString(color), ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 66, 109, 148, 109, 148, 109,
			148, 109, 148, 102, 105, 144
		})]
		private static void WriteBorderStyles(int leftStyle, int rightStyle, int topStyle, int bottomStyle, int backColor, cytanor.shared.utils.MemoryStream ms)
		{
			// A style code is written only when it is nonzero and below the table length of 5, so
			// codes 5 and above are skipped instead of indexing past borderStyles.
			if (leftStyle != 0 && leftStyle < borderStyles.Length)
			{
				WriteProperty("border-left-style", borderStyles[leftStyle], ms);
			}
			if (rightStyle != 0 && rightStyle < borderStyles.Length)
			{
				WriteProperty("border-right-style", borderStyles[rightStyle], ms);
			}
			if (topStyle != 0 && topStyle < borderStyles.Length)
			{
				WriteProperty("border-top-style", borderStyles[topStyle], ms);
			}
			if (bottomStyle != 0 && bottomStyle < borderStyles.Length)
			{
				WriteProperty("border-bottom-style", borderStyles[bottomStyle], ms);
			}
			if (backColor != -1)
			{
				string color = ToCssColor(backColor);
				WriteProperty("background-color", color, ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 171, 130, 106, 105, 109, 106, 105,
			109, 106, 105, 109, 106, 139
		})]
		private static void WriteShadowOffsets(int offsetX, int offsetY, int blur, string color, cytanor.shared.utils.MemoryStream ms)
		{
			// Writes " Xpx Ypx Bpx color" with a leading space (ASCII 32) before each part, e.g.
			// offsets 3, 3 and blur 7 give " 3px 3px 7px rgba(...)"; the values are not passed
			// through grid rounding.
			ms.write(32);
			ms.writeIntAsString(offsetX);
			ms.write(GridUnits.pixelSuffixBytes);
			ms.write(32);
			ms.writeIntAsString(offsetY);
			ms.write(GridUnits.pixelSuffixBytes);
			ms.write(32);
			ms.writeIntAsString(blur);
			ms.write(GridUnits.pixelSuffixBytes);
			ms.write(32);
			ms.writeASCII(color);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 3, 161, 67, 121, 103, 99, 106,
			114, 107
		})]
		private static void WriteLength(int value, int fractionDigits, bool pixels, cytanor.shared.utils.MemoryStream ms)
		{
			// Pixels divide by 15 and points by 20, e.g. 300 gives 20 in pixel mode or 15 in point
			// mode, formatted with fractionDigits before the matching suffix.
			double divisor = (!pixels ? 20.0 : 15.0);
			double length = value / divisor;
			ms.writeDoubleAsString(length, fractionDigits, true);
			byte[] suffix = (!pixels ? pointSuffixBytes : GridUnits.pixelSuffixBytes);
			ms.write(suffix);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 189, 66, 101, 104, 105, 99, 143
		})]
		private static void WriteColorProperty(int color, string name, cytanor.shared.utils.MemoryStream ms)
		{
			// A color of -1 stands for no color and becomes "transparent"; any other value goes
			// through ToCssColor.
			if (color != -1)
			{
				string value = ToCssColor(color);
				WriteProperty(name, value, ms);
			}
			else
			{
				WriteProperty(name, "transparent", ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 36, 98, 105, 143, 104, 102, 104,
			138
		})]
		private static void AppendHexByte(int value, global::java.lang.StringBuilder sb)
		{
			// Values above 255 collapse to "00". Otherwise the high and low nibbles are written,
			// e.g. 171 gives high 10 and low 11, producing "AB".
			if (value > 255)
			{
				sb.append("00");
				return;
			}
			int high = value >> 4 & 0xF;
			int low = value & 0xF;
			AppendHexDigit(high, sb);
			AppendHexDigit(low, sb);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 255, 130, 109, 105, 115, 104, 105,
			105, 105
		})]
		internal static void WritePercent(cytanor.shared.utils.MemoryStream ms, string name, double value)
		{
			ms.write(BaseUtils.getBytes(name));
			ms.write(58);
			// The value is scaled by 100 and truncated toward zero through d2i, then followed by
			// '%' (ASCII 37) and ';', so 1.0 is written as 100%.
			int percent = ByteCodeHelper.d2i(value * 100.0);
			ms.writeIntAsString(percent);
			ms.write(37);
			ms.write(59);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 28, 129, 71, 104, 105, 106, 105,
			100, 137
		})]
		internal static void WriteLengthProperty(cytanor.shared.utils.MemoryStream ms, string name, int value, int fractionDigits, bool pixels, bool newLine)
		{
			// Same layout as WriteIntProperty, but the value is a scaled decimal from WriteLength
			// rather than a whole number.
			ms.writeASCII(name);
			ms.write(58);
			WriteLength(value, fractionDigits, pixels, ms);
			ms.write(59);
			if (newLine)
			{
				HtmlDocumentWriter.WriteNewLine(ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 249, 98, 152, 101, 131, 101, 101,
			131, 197, 110, 106, 141, 106, 106
		})]
		private static void WriteShadow(string name, int offsetX, int offsetY, int blur, int spread, string color, int position, cytanor.shared.utils.MemoryStream ms)
		{
			// Position 2 mirrors the shadow horizontally, 4 vertically and 3 in both directions;
			// any other position keeps the positive offsets.
			switch (position)
			{
				case 2:
					offsetX = -offsetX;
					break;
				case 3:
					offsetY = -offsetY;
					offsetX = -offsetX;
					break;
				case 4:
					offsetY = -offsetY;
					break;
			}
			ms.write(BaseUtils.getBytes(name));
			ms.write(58);
			WriteShadowOffsets(offsetX, offsetY, blur, color, ms);
			ms.write(59);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 79, 162, 100, 104, 101, 133, 141
		})]
		private static void WriteBorderWidth(string name, int width, int style, cytanor.shared.utils.MemoryStream ms)
		{
			// A zero width writes nothing. A nonzero width is rounded to grid units and tripled
			// for style 2, matching the tripling in the BoxStyle overload.
			if (width != 0)
			{
				int value = GridUnits.RoundToGridUnits(width);
				if (style == 2)
				{
					value *= 3;
				}
				WriteIntProperty(name, value, true, ms, true);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 57, 130, 104, 105, 104, 105, 105
		})]
		private static void WriteProperty(string name, string value, cytanor.shared.utils.MemoryStream ms)
		{
			// Every declaration written through here goes on its own line as "name:value;".
			ms.writeASCII(name);
			ms.write(58);
			ms.writeASCII(value);
			ms.write(59);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 18, 97, 70, 104, 105, 104, 100,
			105, 100, 169, 106, 100, 236, 55, 231,
			76, 105, 105
		})]
		internal static void WriteIntList(string name, int[] values, bool withUnit, cytanor.shared.utils.MemoryStream ms, bool slashSeparated)
		{
			ms.writeASCII(name);
			ms.write(58);
			// Values are separated by a space, or by " /" when slashSeparated is set, each with an
			// optional px suffix; e.g. {6, 4} with the slash gives name:6px /4px;.
			for (int i = 0; i < values.Length; i++)
			{
				if (i != 0)
				{
					ms.write(32);
					if (slashSeparated)
					{
						ms.write(47);
					}
				}
				ms.writeIntAsString(values[i]);
				if (withUnit)
				{
					ms.write(GridUnits.pixelSuffixBytes);
				}
			}
			ms.write(59);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 12, 161, 67, 104, 105, 104, 100,
			137, 108, 100, 236, 58, 231, 73, 105,
			105, 105, 104, 100, 137, 108, 100, 236,
			58, 231, 73, 105, 105
		})]
		internal static void WriteIntPairs(string name, int[][] values, bool withUnit, cytanor.shared.utils.MemoryStream ms)
		{
			// Each inner array holds an x value at index 0 and a y value at index 1. All x values
			// are written first, then " / ", then all y values, e.g. {{6,4},{0,0}} gives name:6px
			// 0px / 4px 0px;.
			ms.writeASCII(name);
			ms.write(58);
			for (int i = 0; i < values.Length; i++)
			{
				if (i != 0)
				{
					ms.write(32);
				}
				ms.writeIntAsString(values[i][0]);
				if (withUnit)
				{
					ms.write(GridUnits.pixelSuffixBytes);
				}
			}
			ms.write(32);
			ms.write(47);
			ms.write(32);
			for (int i2 = 0; i2 < values.Length; i2++)
			{
				if (i2 != 0)
				{
					ms.write(32);
				}
				ms.writeIntAsString(values[i2][1]);
				if (withUnit)
				{
					ms.write(GridUnits.pixelSuffixBytes);
				}
			}
			ms.write(59);
			HtmlDocumentWriter.WriteNewLine(ms);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 49, 66, 104, 104, 104, 104, 106,
			105, 168, 104, 104, 104
		})]
		private static string ToHexColor(int color, int alpha)
		{
			int blue = ColorUtils.getBlue(color);
			int green = ColorUtils.getGreen(color);
			int red = ColorUtils.getRed(color);
			// Builds "#RRGGBB" with uppercase digits, e.g. red 255, green 128, blue 0 gives
			// "#FF8000"; a non-255 alpha would be placed before red.
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder(7);
			stringBuilder.append('#');
			if (alpha != 255)
			{
				AppendHexByte(alpha, stringBuilder);
			}
			AppendHexByte(red, stringBuilder);
			AppendHexByte(green, stringBuilder);
			AppendHexByte(blue, stringBuilder);
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 44, 130, 104, 104, 104, 103, 105,
			143, 141, 105, 106, 105, 106, 137, 105,
			109, 127, 4, 106, 138, 106
		})]
		private static string ToRgbColor(int color, int alpha)
		{
			int blue = ColorUtils.getBlue(color);
			int green = ColorUtils.getGreen(color);
			int red = ColorUtils.getRed(color);
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			// An alpha of 255 gives "rgb(r,g,b)". Any other alpha adds the opacity alpha/255,
			// formatted with at most one fractional digit; the default-locale DecimalFormat may
			// use a comma, so commas are replaced by dots.
			if (alpha == 255)
			{
				stringBuilder.append("rgb(");
			}
			else
			{
				stringBuilder.append("rgba(");
			}
			stringBuilder.append(red);
			stringBuilder.append(',');
			stringBuilder.append(green);
			stringBuilder.append(',');
			stringBuilder.append(blue);
			if (alpha != 255)
			{
				DecimalFormat decimalFormat = new DecimalFormat("#.#");
				float opacity = alpha / 255f;
				string text = global::java.lang.String.instancehelper_replaceAll(decimalFormat.format(opacity), ",", ".");
				stringBuilder.append(',');
				stringBuilder.append(text);
			}
			stringBuilder.append(')');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 166, 161, 67, 100, 150, 148, 147
		})]
		internal static void WriteHeightOrMinHeight(int height, cytanor.shared.utils.MemoryStream ms, bool minHeight)
		{
			// Min-height lets content grow past the given height; a fixed height is paired with
			// overflow:hidden so content that does not fit is clipped.
			if (minHeight)
			{
				int value = GridUnits.RoundToGridUnits(height);
				WriteIntProperty("min-height", value, true, ms, true);
			}
			else
			{
				int value = GridUnits.RoundToGridUnits(height);
				WriteIntProperty("height", value, true, ms, true);
				WriteProperty("overflow", "hidden", ms);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 32, 98, 102, 143, 144
		})]
		private static void AppendHexDigit(int digit, global::java.lang.StringBuilder sb)
		{
			// Digits 0 to 9 map to '0' to '9' and 10 to 15 map to uppercase 'A' to 'F'; callers
			// pass only values masked to 0 to 15.
			if (digit < 10)
			{
				sb.append((char)(48 + digit));
				return;
			}
			sb.append((char)(digit + 65 - 10));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 192, 98, 104, 113
		})]
		internal static void WriteMarginTop(int margin, cytanor.shared.utils.MemoryStream ms)
		{
			int value = GridUnits.RoundToGridUnits(margin);
			WriteIntProperty("margin-top", value, true, ms, true);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 53, 98, 104, 105, 139
		})]
		private static string ToCssColor(int color)
		{
			// Fully opaque colors use the short hex form, and any other alpha falls back to rgba()
			// so the transparency is kept.
			int alpha = ColorUtils.getAlpha(color);
			if (alpha != 255)
			{
				return ToRgbColor(color, alpha);
			}
			return ToHexColor(color, alpha);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 242, 66, 104, 104, 104, 104, 104,
			110, 111, 107, 111, 107, 111, 107, 108,
			109, 105, 141, 112, 107
		})]
		private static string ToRgbaColor(int color)
		{
			// Always writes rgba() with the opacity formatted in Locale.US with at most two
			// fraction digits, e.g. alpha 255 gives 1 and alpha 128 gives 0.5.
			int alpha = ColorUtils.getAlpha(color);
			int blue = ColorUtils.getBlue(color);
			int green = ColorUtils.getGreen(color);
			int red = ColorUtils.getRed(color);
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append("rgba(");
			stringBuilder.append(global::java.lang.String.valueOf(red));
			stringBuilder.append(',');
			stringBuilder.append(global::java.lang.String.valueOf(green));
			stringBuilder.append(',');
			stringBuilder.append(global::java.lang.String.valueOf(blue));
			stringBuilder.append(',');
			float opacity = alpha / 255f;
			NumberFormat numberFormat = NumberFormat.getInstance(Locale.US);
			numberFormat.setMaximumFractionDigits(2);
			string text = numberFormat.format(opacity);
			stringBuilder.append(global::java.lang.String.valueOf(text));
			stringBuilder.append(')');
			return stringBuilder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 235, 66, 104, 104, 104, 103, 109,
			110, 106, 110, 106, 110, 106
		})]
		private static string ToRgbString(int color)
		{
			// Writes only the red, green and blue components as "rgb(r,g,b)"; alpha is ignored.
			int blue = ColorUtils.getBlue(color);
			int green = ColorUtils.getGreen(color);
			int red = ColorUtils.getRed(color);
			global::java.lang.StringBuilder stringBuilder = new global::java.lang.StringBuilder();
			stringBuilder.append("rgb(");
			stringBuilder.append(global::java.lang.String.valueOf(red));
			stringBuilder.append(',');
			stringBuilder.append(global::java.lang.String.valueOf(green));
			stringBuilder.append(',');
			stringBuilder.append(global::java.lang.String.valueOf(blue));
			stringBuilder.append(')');
			return stringBuilder.toString();
		}

		[LineNumberTable(new byte[]
		{
			158, 183, 130, 105, 133
		})]
		private static int ClampBorderWidth(int width)
		{
			// Nonzero widths below 15 are raised to 15 and larger widths pass through unchanged,
			// so a thin line does not vanish after grid rounding; 0 is kept so the side can still
			// be skipped.
			if (width != 0 && width < 15)
			{
				width = 15;
			}
			return width;
		}

		[LineNumberTable(new byte[]
		{
			159, 137, 66, 208, 223, 21
		})]
		static HtmlStyleWriter()
		{
			// Fills the lookup tables once; the index order of both tables must stay aligned with
			// the integer style and alignment codes read from the layout objects.
			pointSuffixBytes = BaseUtils.getBytes("pt");
			borderStyles = new string[5]
			{
				"none",
				"solid",
				"double",
				"dashed",
				"dotted"
			};
			textAligns = new string[5]
			{
				"none",
				"left",
				"center",
				"right",
				"justify"
			};
		}
	}
}
