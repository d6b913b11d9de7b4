/*
 * Writes report drawing primitives into a MemoryStream as SVG markup: pages, rectangles, ovals,
 * lines, paths, rotated text, images, clip regions, borders and drop shadows. Almost every element
 * is stitched together from the byte fragments that the static constructor builds once. Methods
 * that open a container element (a group, a clip, a link, a text or tspan) return the closing
 * fragments instead of writing them. The caller draws the enclosed content and then writes those
 * closers, often with writeBytes. A second group of methods loads the bundled SVGViewer.htm
 * resource and patches marker strings inside it to build the HTML viewer page.
 */
using cytanor.font;
using cytanor.font.layout;
using cytanor.lib.util;
using cytanor.report.renderer;
using cytanor.report.util;
using cytanor.shared.utils;
using java.awt;
using java.awt.geom;
using jasper = java.lang;

namespace cytanor.report.svg
{
    public class SVGUtils : System.Object
    {
        /// <summary>
        /// Byte fragments of SVG markup that the static constructor fills in. Most attribute
        /// fragments already carry their leading space and the opening =", so a writer only appends
        /// the value and a closing Quote. StrokeAttr, FillAttr and OpacityAttr are the exceptions:
        /// they have no '=', and WriteColorAttribute adds it.
        /// </summary>
        private static readonly byte[] Bold;
        private static readonly byte[] StrokeAttr;
        private static readonly byte[] ClipPathAttr;
        private static readonly byte[] ClipPathEnd;
        private static readonly byte[] ClipPathStart;
        private static readonly byte[] TagClose;
        private static readonly byte[] TagEnd;
        private static readonly byte[] ParenClose;
        private static readonly byte[] CmQuote;
        private static readonly byte[] Comma;
        private static readonly byte[] CurveTo;
        private static readonly byte[] CxAttr;
        private static readonly byte[] CyAttr;
        /// <summary>
        /// Dash and gap lengths that WriteLineStyle uses for line style 3 (DashPattern) and line
        /// style 4 (DotPattern), in drawing units.
        /// </summary>
        private static readonly int[] DashPattern;
        private static readonly int[] DotPattern;
        private static readonly byte[] TextDecorationAttr;
        private static readonly byte[] DefsEnd;
        private static readonly byte[] DefsStart;
        private static readonly byte[] DropShadowFilter;
        private static readonly byte[] DropShadowFilterAttr;
        private static readonly byte[] EllipseStart;
        private static readonly byte[] EqualsSign;
        private static readonly byte[] FillAttr;
        private static readonly byte[] FontFamilyAttr;
        private static readonly byte[] FontSizeAttr;
        private static readonly byte[] FontStyleAttr;
        private static readonly byte[] FontWeightAttr;
        private static readonly byte[] GroupEnd;
        private static readonly byte[] GroupStart;
        private static readonly byte[] Hash;
        private static readonly byte[] HeightAttr;
        private static readonly byte[] IdAttr;
        private static readonly byte[] ImageDataAttr;
        private static readonly byte[] ImageStart;
        private static readonly byte[] Italic;
        private static readonly byte[] LineStart;
        private static readonly byte[] LineThrough;
        private static readonly byte[] LineTo;
        private static readonly byte[] StrokeWidthAttr;
        private static readonly byte[] UrlRefStart;
        private static readonly byte[] MoveTo;
        private static readonly byte[] None;
        private static readonly byte[] OpacityAttr;
        private static readonly byte[] SvgEnd;
        private static readonly byte[] SvgStart;
        private static readonly byte[] ClosePath;
        private static readonly byte[] PathStart;
        private static readonly byte[] PreserveAspectRatioAttr;
        private static readonly byte[] QuadTo;
        private static readonly byte[] Quote;
        private static readonly byte[] RectStart;
        private static readonly byte[] RotateStart;
        private static readonly byte[] RxAttr;
        private static readonly byte[] RyAttr;
        private static readonly byte[] Space;
        private static readonly byte[] StrokeDashArrayStyle;
        private static readonly byte[] StyleAttr;
        private static readonly byte[] TextEnd;
        private static readonly byte[] TextStart;
        private static readonly byte[] TransformAttr;
        private static readonly byte[] TranslateStart;
        private static readonly byte[] TspanEnd;
        private static readonly byte[] TspanStart;
        private static readonly byte[] Underline;
        private static readonly byte[] WidthAttr;
        private static readonly byte[] XAttr;
        private static readonly byte[] X1Attr;
        private static readonly byte[] X2Attr;
        private static readonly byte[] SvgDocType;
        private static readonly byte[] YAttr;
        private static readonly byte[] Y1Attr;
        private static readonly byte[] Y2Attr;
        private static readonly byte[] LinkStart;
        private static readonly byte[] LinkEnd;
        private static readonly byte[] Square;
        /// <summary>
        /// Class of an SVGUtils instance, created in the static constructor. getSvgViewer uses it
        /// to find SVGViewer.htm as a class-relative resource.
        /// </summary>
        private static readonly jasper.Class ResourceClass;

        /// <summary>
        /// Writes the closing group tag that balances an earlier writeStartTransform.
        /// </summary>
        public static void writeEndTransform(MemoryStream @out)
        {
            @out.write(GroupEnd);
        }

        /// <summary>
        /// Draws an image inside a rectangular clip, with an optional hyperlink around it. Without
        /// image data it draws a placeholder box with an X across it instead. The clip is opened
        /// first, and the closers it returns are written last.
        /// </summary>
        public static void writeImage(MemoryStream @out, byte[] imageData, string hyperLinkUrl, int x, int y, int imageWidth, int imageHeight)
        {
            // The clip id is built from the geometry, so a 300x400 image at (100,200) gets the id
            // "image100,200,300x400". Two images with identical geometry produce the same id.
            jasper.StringBuilder stringBuilder = new jasper.StringBuilder().append("image");
            string text = stringBuilder.append(x).append(",").append(y).append(",")
                .append(imageWidth)
                .append("x")
                .append(imageHeight)
                .toString();
            // Writes the clip definition and opens the clipped group, plus the link when a URL is
            // given. The returned closers must be written after the content.
            byte[][] array = writeClip(@out, text, hyperLinkUrl, x, y, imageWidth, imageHeight);
            if (imageData != null && imageData.Length > 0)
            {
                @out.write(ImageStart);
                // preserveAspectRatio none stretches the image to exactly the given width and
                // height.
                WriteAttribute(@out, PreserveAspectRatioAttr, None);
                WriteIntAttribute(@out, XAttr, x);
                WriteIntAttribute(@out, YAttr, y);
                WriteIntAttribute(@out, WidthAttr, imageWidth);
                WriteIntAttribute(@out, HeightAttr, imageHeight);
                // The data is embedded as base64 after a data:image/png URI prefix, so the bytes
                // are written as PNG whatever their real format.
                byte[] encoded = cytanor.report.util.Base64.encodeBytesToBytes(imageData);
                WriteAttribute(@out, ImageDataAttr, encoded);
                @out.write(TagClose);
            }
            else
            {
                // Placeholder for missing or empty data: a rectangle plus both diagonals, all
                // drawn with the color value 255.
                writeRect(@out, x, y, imageWidth, imageHeight, 255, -1);
                writeLine(@out, x, y, x + imageWidth, y + imageHeight, 255);
                writeLine(@out, x, y + imageHeight, x + imageWidth, y, 255);
            }
            // Closes the clipped group, and then the link when there is one, in the order
            // writeClip returned them.
            writeBytes(@out, array);
        }

        /// <summary>
        /// Writes a path element from any shape's PathIterator. The path data goes inside d="...",
        /// and fill and stroke come from AWT Paint objects.
        /// </summary>
        public static void writePath(MemoryStream @out, PathIterator path, Paint fill, Paint border)
        {
            // PathStart opens d=", so the Quote after WritePathData is what ends the attribute.
            @out.write(PathStart);
            WritePathData(@out, path);
            @out.write(Quote);
            WriteFillAndStroke(@out, fill, border);
            @out.write(TagClose);
        }

        /// <summary>
        /// Unpacks an AWT font and delegates to the full overload. Font.getStyle reports BOLD as 1
        /// and ITALIC as 2, which match the bold and italic bits that WriteTextStart tests.
        /// </summary>
        public static void writeRotateString(MemoryStream @out, string text, int x, int y, int rotation, java.awt.Font font, int fontColor)
        {
            string name = font.getName();
            int style = font.getStyle();
            int size = font.getSize();
            writeRotateString(@out, text, x, y, rotation, name, style, size, fontColor);
        }

        /// <summary>
        /// Opens a group that carries the transform as an SVG matrix. An identity transform leaves
        /// the group without a transform attribute. Must be balanced by writeEndTransform.
        /// </summary>
        public static void writeStartTransform(MemoryStream @out, AffineTransform tx)
        {
            @out.write(GroupStart);
            WriteTransform(@out, tx);
            @out.write(TagEnd);
        }

        /// <summary>
        /// Reads the "autorefresh" property and divides it by 1000. For example, "30000" gives 30
        /// and "1500" gives 1 through integer division. It returns -1 when the property is missing
        /// or not an integer, because num keeps its initial value when parseInt throws.
        /// </summary>
        public static int getAutoRefresh(java.util.Properties props)
        {
            int num = -1;
            string property = props.getProperty("autorefresh");
            if (property != null)
            {
                try
                {
                    num = jasper.Integer.parseInt(property);
                    num /= 1000;
                }
                catch (jasper.NumberFormatException)
                {
                }
            }
            return num;
        }

        /// <summary>
        /// Builds the viewer page for an exported report and wraps it with
        /// RenderDataUtils.writeFileData under the name exportName + ".htm". Each marker is
        /// searched for in the result of the previous replacement. This order matters because every
        /// ReplaceAt changes the array length and shifts the later positions.
        /// </summary>
        public static byte[] getSvgViewerPackage(int lastPage, bool localHost, string exportName, int autoRefresh)
        {
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            byte[] lastPageMarker = jasper.String.instancehelper_getBytes("-1;//##LP##");
            byte[] localHostMarker = jasper.String.instancehelper_getBytes("false;//##LH##");
            byte[] pathMarker = jasper.String.instancehelper_getBytes("\"client/svgviewer\";//##IP##");
            byte[] refreshMarker = jasper.String.instancehelper_getBytes("<meta http-equiv=\"refresh\" content=\"60\">");
            byte[] viewer = getSvgViewer();
            // IndexOf returns -1 when a marker is absent. ReplaceAt expects the marker to actually
            // sit at the given position.
            int lastPagePos = IndexOf(viewer, 0, viewer.Length, lastPageMarker);
            byte[] withLastPage = ReplaceAt(viewer, lastPagePos, lastPageMarker, jasper.String.instancehelper_getBytes(jasper.String.valueOf(lastPage)));
            int localHostPos = IndexOf(withLastPage, 0, withLastPage.Length, localHostMarker);
            byte[] withLocalHost = ReplaceAt(withLastPage, localHostPos, localHostMarker, jasper.String.instancehelper_getBytes(jasper.String.valueOf(localHost)));
            int pathPos = IndexOf(withLocalHost, 0, withLocalHost.Length, pathMarker);
            // The export name replaces the quoted default path, wrapped in quotes so it stays a
            // string literal in the page's script.
            byte[] withPath = ReplaceAt(withLocalHost, pathPos, pathMarker, jasper.String.instancehelper_getBytes(new jasper.StringBuilder().append("\"").append(exportName).append("\"").toString()));
            int refreshPos = IndexOf(withPath, 0, withPath.Length, refreshMarker);
            // autoRefresh > 0 rewrites the meta refresh interval, so 30 gives content="30". Zero
            // keeps the tag with its 60 unchanged, and a negative value removes the tag entirely.
            string refresh = autoRefresh <= 0 ? ((autoRefresh != 0) ? "" : "<meta http-equiv=\"refresh\" content=\"60\">") : jasper.String.instancehelper_replaceFirst("<meta http-equiv=\"refresh\" content=\"60\">", "60", jasper.String.valueOf(autoRefresh));
            byte[] result = ReplaceAt(withPath, refreshPos, refreshMarker, jasper.String.instancehelper_getBytes(refresh));
            RenderDataUtils.writeFileData(output, new jasper.StringBuilder().append(exportName).append(".htm").toString(), result);
            return output.toByteArray();
        }

        /// <summary>
        /// Opens a group, translated when the offset is non-zero, and returns GroupEnd for the
        /// caller to write after drawing the group's children.
        /// </summary>
        public static byte[] beginGrouping(MemoryStream @out, int x, int y)
        {
            @out.write(GroupStart);
            if (x != 0 || y != 0)
            {
                WriteTranslateRotate(@out, x, y, 0);
            }
            @out.write(TagEnd);
            return GroupEnd;
        }

        /// <summary>
        /// Draws a box's background, its four border sides and an optional drop shadow. Each side
        /// with a non-zero style pushes its line outward by half the line width. Style 2 (double)
        /// pushes it a further two line widths, and its inner line then sits on the original box
        /// edge.
        /// </summary>
        public static void writeBorderAndShadow(MemoryStream @out, BorderProperties box, int x, int y, int width, int height, int lineWidth, string clipName)
        {
            int ccBackColor = BorderFormulas.GetBackColor(box);
            int bottomLineStyle = box.getBottomLineStyle();
            int topLineStyle = box.getTopLineStyle();
            int rightLineStyle = box.getRightLineStyle();
            int leftLineStyle = box.getLeftLineStyle();
            // num is the half-width outset and num2 the extra outset for a double line. With
            // lineWidth 20 these are 10 and 40.
            int num = lineWidth / 2;
            int num2 = lineWidth * 2;
            int val = 0;
            int val2 = 0;
            int val3 = 0;
            int val4 = 0;
            if (rightLineStyle != 0)
            {
                val = num;
            }
            if (topLineStyle != 0)
            {
                val2 = num;
            }
            if (leftLineStyle != 0)
            {
                val3 = num;
            }
            if (bottomLineStyle != 0)
            {
                val4 = num;
            }
            bool flag = topLineStyle == 2;
            if (flag)
            {
                val2 += num2;
            }
            bool flag2 = rightLineStyle == 2;
            if (flag2)
            {
                val += num2;
            }
            bool flag3 = leftLineStyle == 2;
            if (flag3)
            {
                val3 += num2;
            }
            bool flag4 = bottomLineStyle == 2;
            if (flag4)
            {
                val4 += num2;
            }
            // Outer and inner edges. Example: x=100, y=200, width=1000, height=500, lineWidth=20,
            // all sides style 1 except a double top. This gives outsets of 10 for left, right and
            // bottom and 50 for the top. The outer box runs from (90,150) to (1110,710), and the
            // inner edges are x=100, y=200, x=1100 and y=700.
            int num3 = width + val3 + val;
            int num4 = height + val2 + val4;
            // num6 and num8 always come back to x and y, and num10 and num12 to x+width and
            // y+height, so the inner edges are the original box.
            int num5 = x - val3;
            int num6 = num5 + val3;
            int num7 = y - val2;
            int num8 = num7 + val2;
            int num9 = num5 + num3;
            int num10 = num9 - val;
            int num11 = num7 + num4;
            int num12 = num11 - val4;
            // The background covers the original box grown by half a line width and is drawn with
            // the stroke color -1.
            writeRect(@out, num6, num8, width + num, height + num, -1, ccBackColor);
            int foreColor = box.getForeColor();
            int val5 = foreColor;
            // The shadow uses the fore color's RGB with alpha forced to 128. A fore color of -1 is
            // passed through unchanged.
            if (foreColor != -1)
            {
                Color color = ColorUtils.toJavaColor(foreColor);
                val5 = ColorUtils.toCcColor(new Color(color.getRed(), color.getGreen(), color.getBlue(), 128));
            }
            // A double side is drawn as two solid lines, one on the outer edge and one on the
            // inner edge. A single side is one line on the outer edge with the side's own style,
            // so a dashed or dotted style survives.
            if (flag)
            {
                writeLine(@out, num5, num7, num9, num7, 1, lineWidth, foreColor);
                writeLine(@out, num6, num8, num10, num8, 1, lineWidth, foreColor);
            }
            else
            {
                writeLine(@out, num5, num7, num9, num7, topLineStyle, lineWidth, foreColor);
            }
            if (flag3)
            {
                writeLine(@out, num5, num7, num5, num11, 1, lineWidth, foreColor);
                writeLine(@out, num6, num8, num6, num12, 1, lineWidth, foreColor);
            }
            else
            {
                writeLine(@out, num5, num7, num5, num11, leftLineStyle, lineWidth, foreColor);
            }
            if (flag4)
            {
                writeLine(@out, num5, num11, num9, num11, 1, lineWidth, foreColor);
                writeLine(@out, num6, num12, num10, num12, 1, lineWidth, foreColor);
            }
            else
            {
                writeLine(@out, num5, num11, num9, num11, bottomLineStyle, lineWidth, foreColor);
            }
            if (flag2)
            {
                writeLine(@out, num9, num7, num9, num11, 1, lineWidth, foreColor);
                writeLine(@out, num10, num8, num10, num12, 1, lineWidth, foreColor);
            }
            else
            {
                writeLine(@out, num9, num7, num9, num11, rightLineStyle, lineWidth, foreColor);
            }
            // The shadow is clipped to the part that sticks out past the box. writeShadowClip
            // opens the clipped group and returns its closing tag, which is written after the
            // shadow.
            if (box.isDropShadow())
            {
                int width2 = num3 + num;
                int height2 = num4 + num;
                byte[] array = writeShadowClip(@out, clipName, num5, num7, width2, height2, 0, 0);
                writeDropShadow(@out, num5, num7, num3, num4, val5, 0, 0);
                @out.write(array);
            }
        }

        /// <summary>
        /// Writes each fragment in array order. The methods that return closers rely on this order
        /// to end nested elements innermost first.
        /// </summary>
        public static void writeBytes(MemoryStream @out, byte[][] byteArrays)
        {
            int num = 0;
            while (true)
            {
                if (num < byteArrays.Length)
                {
                    byte[] bytes = byteArrays[num];
                    @out.write(bytes);
                    num++;
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Emits a clipPath whose shape is the element rectangle and opens a group clipped to it,
        /// wrapped in a link when the URL is non-empty. It returns the closers: GroupEnd alone, or
        /// GroupEnd followed by LinkEnd. Writing them in that order closes the group inside the
        /// link.
        /// </summary>
        public static byte[][] writeClip(MemoryStream @out, string clipName, string hyperlinkUrl, int elementX, int elementY, int elementWidth, int elementHeight)
        {
            byte[][] result = WriteClipStart(@out, clipName, hyperlinkUrl);
            @out.write(RectStart);
            WriteRectAttributes(@out, elementX, elementY, elementWidth, elementHeight);
            @out.write(TagClose);
            // The fragments from WriteClipStart close the clipPath and defs, then open the
            // optional link and the clipped group. They must follow the rectangle that defines the
            // clip.
            writeBytes(@out, result);
            byte[][] array;
            if (hyperlinkUrl != null && jasper.String.instancehelper_length(hyperlinkUrl) > 0)
            {
                array = new byte[2][]
                {
                    null, LinkEnd
                };
            }
            else
            {
                array = new byte[1][];
            }
            array[0] = GroupEnd;
            return array;
        }

        /// <summary>
        /// Draws a shadow rectangle filled with shadowColor inside a group that applies the
        /// dropShadow filter. Only main-report pages define that filter, through writePage. The
        /// rectangle is moved 75 units right and down from the given position. Its stroke color is
        /// -1, so it relies on the fill.
        /// </summary>
        public static void writeDropShadow(MemoryStream @out, int x, int y, int width, int height, int shadowColor, int ellipseCornerX, int ellipseCornerY)
        {
            @out.write(GroupStart);
            @out.write(DropShadowFilterAttr);
            @out.write(TagEnd);
            int num = -1;
            x += 75;
            y += 75;
            int outlineWidth = 20;
            int lineStyle = 1;
            writeRect(@out, x, y, width, height, outlineWidth, lineStyle, num, shadowColor, ellipseCornerX, ellipseCornerY);
            @out.write(GroupEnd);
        }

        /// <summary>
        /// Casts the rectangle's double coordinates to int, which truncates toward zero (10.9
        /// becomes 10), then draws as the int overload does.
        /// </summary>
        public static void writeImage(MemoryStream @out, byte[] imageData, string hyperlinkUrl, Rectangle2D rectangle)
        {
            int x = (int)rectangle.getX();
            int y = (int)rectangle.getY();
            int width = (int)rectangle.getWidth();
            int height = (int)rectangle.getHeight();
            writeImage(@out, imageData, hyperlinkUrl, x, y, width, height);
        }

        /// <summary>
        /// Public entry for a styled line. All styling work happens in WriteStyledLine.
        /// </summary>
        public static void writeLine(MemoryStream @out, int x1, int y1, int x2, int y2, int lineStyle,
            int lineWidth, int foreColor
        )
        {
            WriteStyledLine(@out, x1, y1, x2, y2, lineStyle, lineWidth, foreColor, true);
        }

        /// <summary>
        /// Writes an ellipse inscribed in the given box. The fill comes from backColor and the
        /// stroke from foreColor.
        /// </summary>
        public static void writeOval(MemoryStream @out, int x, int y, int width, int height, int foreColor, int backColor)
        {
            @out.write(EllipseStart);
            WriteFillAndStroke(@out, backColor, foreColor);
            WriteEllipseAttributes(@out, x, y, width, height);
            @out.write(TagClose);
        }

        /// <summary>
        /// Starts a page. For the main report, the page stream is cleared and the SVG root is
        /// written with its size in centimetres and a viewBox in twips. From then on every
        /// coordinate written is in twips. Other reports only get an empty group in the
        /// whole-document stream.
        /// </summary>
        public static void writePage(MemoryStream outThisPage, MemoryStream outWholeDocument, bool isMainReport, int pageWidthInTwips, int pageHeightInTwips, int pageNumber)
        {
            if (isMainReport)
            {
                outThisPage.reset();
                // The doctype goes to the whole-document stream, while the svg root starts on the
                // page stream after the reset.
                outWholeDocument.write(SvgDocType);
                outThisPage.write(SvgStart);
                outThisPage.write(WidthAttr);
                // 567 twips make one centimetre, so an 11906-twip page width prints as about 21.0,
                // followed by cm.
                outThisPage.writeFloatAsString(pageWidthInTwips / 567f);
                outThisPage.write(CmQuote);
                outThisPage.write(HeightAttr);
                outThisPage.writeFloatAsString(pageHeightInTwips / 567f);
                outThisPage.write(CmQuote);
                outThisPage.writeString(new jasper.StringBuilder().append(" viewBox=\"0 0 ").append(pageWidthInTwips).append(" ").append(pageHeightInTwips)
                    .append("\"")
                    .toString());
                outThisPage.write(TagEnd);
                // Defines the dropShadow filter that writeDropShadow references by
                // url(#dropShadow).
                outThisPage.write(DefsStart);
                outThisPage.write(DropShadowFilter);
                outThisPage.write(DefsEnd);
            }
            else
            {
                outWholeDocument.write(GroupStart);
                outWholeDocument.write(TagEnd);
                outWholeDocument.write(GroupEnd);
            }
        }

        /// <summary>
        /// Closes the svg root that writePage opened.
        /// </summary>
        public static void writePageFooter(MemoryStream @out)
        {
            @out.write(SvgEnd);
        }

        /// <summary>
        /// Rectangle with a stroke width of 20, solid style and square corners.
        /// </summary>
        public static void writeRect(MemoryStream @out, int x, int y, int width, int height, int foreColor, int backColor)
        {
            int lineWidth = 20;
            int lineStyle = 1;
            writeRect(@out, x, y, width, height, lineWidth, lineStyle, foreColor, backColor, 0, 0);
        }

        /// <summary>
        /// Writes nothing when both colors have zero alpha, since the result would be invisible. A
        /// stroke width below 1 is raised to 1. rx and ry are written only when positive, and a
        /// positive value rounds the corners.
        /// </summary>
        public static void writeRect(MemoryStream @out, int x, int y, int width, int height, int lineWidth, int lineStyle, int foreColor, int backColor, int ellipseCornerX, int ellipseCornerY)
        {
            if (ColorUtils.getAlpha(foreColor) != 0 || ColorUtils.getAlpha(backColor) != 0)
            {
                if (lineWidth < 1)
                {
                    lineWidth = 1;
                }
                @out.write(RectStart);
                WriteIntAttribute(@out, XAttr, x);
                WriteIntAttribute(@out, YAttr, y);
                WriteIntAttribute(@out, WidthAttr, width);
                WriteIntAttribute(@out, HeightAttr, height);
                WriteIntAttribute(@out, StrokeWidthAttr, lineWidth);
                WriteLineStyle(@out, lineStyle);
                WriteFillAndStroke(@out, backColor, foreColor);
                if (ellipseCornerX > 0)
                {
                    WriteIntAttribute(@out, RxAttr, ellipseCornerX);
                }
                if (ellipseCornerY > 0)
                {
                    WriteIntAttribute(@out, RyAttr, ellipseCornerY);
                }
                @out.write(TagClose);
            }
        }

        /// <summary>
        /// Takes color, size, family and style flags from a FontLayout and delegates to the full
        /// overload.
        /// </summary>
        public static void writeRotateString(MemoryStream @out, string text, int x, int y, int textRotation, FontLayout fontContext)
        {
            int color = fontContext.getColor();
            cytanor.font.layout.FontMetrics metrics = fontContext.GetMetrics();
            int fontSizeTwips = metrics.GetSize();
            string name = metrics.getName();
            int defaultStyles = fontContext.GetStyle();
            writeRotateString(@out, text, x, y, textRotation, name, defaultStyles, fontSizeTwips, color);
        }

        /// <summary>
        /// Opens a rotated text element, writes the XML-escaped text and closes it with the
        /// fragments WriteTextStart returned. NUL characters are stripped first because XML 1.0
        /// cannot contain them.
        /// </summary>
        public static void writeRotateString(MemoryStream @out, string text, int x, int y, int rotation, string fontName, int ccFontStyle, int fontSizeTwips, int fontColor)
        {
            byte[][] array = WriteTextStart(@out, x, y, rotation, fontName, ccFontStyle, fontSizeTwips, fontColor);
            text = jasper.String.instancehelper_replaceAll(text, "\0", "");
            WriteEncodedText(@out, text);
            writeBytes(@out, array);
        }

        /// <summary>
        /// Writes a clipPath that keeps the shadow rectangle (moved +75 on both axes) minus the
        /// shape rectangle (moved -15). The clipped shadow therefore shows only where it sticks out
        /// past the box. A rounded rectangle is used when either corner size is positive. Returns
        /// GroupEnd for the caller to write after the shadow.
        /// </summary>
        public static byte[] writeShadowClip(MemoryStream @out, string clipName, int x, int y, int width, int height, int ellipseWidth, int ellipseHeight)
        {
            byte[][] array = WriteClipStart(@out, clipName);
            @out.write(PathStart);
            int num = 15;
            int num2 = 75;
            RectangularShape rectangularShape;
            RectangularShape rectangularShape2;
            if (ellipseWidth > 0 || ellipseHeight > 0)
            {
                rectangularShape = new RoundRectangle2D.Float(x - num, y - num, width, height, ellipseWidth, ellipseHeight);
                rectangularShape2 = new RoundRectangle2D.Float(x + num2, y + num2, width, height, ellipseWidth, ellipseHeight);
            }
            else
            {
                rectangularShape = new Rectangle2D.Float(x - num, y - num, width, height);
                rectangularShape2 = new Rectangle2D.Float(x + num2, y + num2, width, height);
            }
            // Area subtraction produces the difference shape. Its PathIterator is then written as
            // ordinary path data.
            java.awt.geom.Area area = new java.awt.geom.Area(rectangularShape2);
            area.subtract(new java.awt.geom.Area(rectangularShape));
            WritePathData(@out, area.getPathIterator(null));
            @out.write(Quote);
            @out.write(TagClose);
            // Closes clipPath and defs and opens the clipped group. No link is involved, so there
            // are always nine fragments.
            writeBytes(@out, array);
            return GroupEnd;
        }

        public SVGUtils()
        {
        }

        /// <summary>
        /// Writes a coordinate as "x,y", the form SVG path commands take.
        /// </summary>
        private static void WritePoint(MemoryStream ms, float x, float y)
        {
            ms.writeFloatAsString(x);
            ms.write(Comma);
            ms.writeFloatAsString(y);
        }

        /// <summary>
        /// Draws a background rectangle without stroke, then each side as a separate line with its
        /// own style, all with a line width of 20. Each side can therefore be dashed, dotted,
        /// doubled or absent on its own.
        /// </summary>
        internal static void WriteBorderedRect(MemoryStream ms, int x, int y, int width, int height, int leftLineStyle, int rightLineStyle, int topLineStyle, int bottomLineStyle, int foreColor, int backColor, bool expand)
        {
            int lineWidth = 20;
            writeRect(ms, x, y, width, height, -1, backColor);
            writeLine(ms, x, y, x + width, y, topLineStyle, lineWidth, foreColor);
            writeLine(ms, x, y + height, x + width, y + height, bottomLineStyle, lineWidth, foreColor);
            writeLine(ms, x, y, x, y + height, leftLineStyle, lineWidth, foreColor);
            writeLine(ms, x + width, y, x + width, y + height, rightLineStyle, lineWidth, foreColor);
        }

        /// <summary>
        /// A line width below 1 is raised to 1. Style 0 draws nothing. Style 2 is drawn as two
        /// solid lines spaced one line width either side of the requested line. Any other style
        /// writes one line element with a dash pattern from WriteLineStyle.
        /// </summary>
        internal static void WriteStyledLine(MemoryStream ms, int x1, int y1, int x2, int y2, int lineStyle, int lineWidth, int color, bool expand)
        {
            if (lineWidth < 1)
            {
                lineWidth = 1;
            }
            if (lineStyle == 0)
            {
                return;
            }
            if (lineStyle == 2)
            {
                // Only an exactly vertical line is offset horizontally. Every other line,
                // including a diagonal one, is offset vertically. For example, a vertical line at
                // x=500 with width 20 becomes lines at x=480 and x=520.
                if (x1 == x2)
                {
                    // The halves are drawn with style 1, so the recursion through writeLine ends
                    // after one level.
                    writeLine(ms, x1 - lineWidth, y1, x2 - lineWidth, y2, 1, lineWidth, color);
                    writeLine(ms, x1 + lineWidth, y1, x2 + lineWidth, y2, 1, lineWidth, color);
                    return;
                }
                writeLine(ms, x1, y1 - lineWidth, x2, y2 - lineWidth, 1, lineWidth, color);
                writeLine(ms, x1, y1 + lineWidth, x2, y2 + lineWidth, 1, lineWidth, color);
                return;
            }
            else
            {
                ms.write(LineStart);
                WriteColorAttribute(ms, StrokeAttr, color);
                WriteLineCoordinates(ms, x1, y1, x2, y2);
                WriteIntAttribute(ms, StrokeWidthAttr, lineWidth);
                WriteLineStyle(ms, lineStyle);
                WriteColorAttribute(ms, FillAttr, -1);
                // Square line caps extend each end by half the stroke width, which closes the
                // corners where border lines meet.
                WriteAttribute(ms, BaseUtils.getBytes(" stroke-linecap=\""), Square);
                ms.write(TagClose);
                return;
            }
        }

        /// <summary>
        /// Opens a group positioned and rotated at (x, y), then a text element carrying font
        /// family, size, color and decorations. Returns the closers to write after the text
        /// content. fontStyle bits are 1 bold, 2 italic, 4 underline and 8 strikeout.
        /// </summary>
        private static byte[][] WriteTextStart(MemoryStream ms, int x, int y, int rotation, string fontName, int fontStyle, int fontSize,
            int color
        )
        {
            ms.write(GroupStart);
            WriteTranslateRotate(ms, x, y, rotation);
            ms.write(TagEnd);
            ms.write(TextStart);
            if (fontName != null)
            {
                ms.write(FontFamilyAttr);
                // A specific font name goes first and the generic family last as the fallback.
                // "SansSerif" gets only the generic family.
                if (!jasper.String.instancehelper_equals(fontName, "SansSerif"))
                {
                    WriteEncodedText(ms, fontName);
                    ms.write(Comma);
                }
                string fontShortName = GetGenericFontFamily(fontName);
                WriteEncodedText(ms, fontShortName);
                ms.write(Quote);
            }
            if (fontSize >= 0)
            {
                WriteIntAttribute(ms, FontSizeAttr, fontSize);
            }
            WriteColorAttribute(ms, FillAttr, color);
            bool bold = (fontStyle & 1) > 0;
            bool italic = (fontStyle & 2) > 0;
            bool underline = (fontStyle & 4) > 0;
            bool strikeout = (fontStyle & 8) > 0;
            // Only one text-decoration value is written here. Underline wins, and strikeout is
            // added through a tspan below when both are set.
            if (underline)
            {
                WriteAttribute(ms, TextDecorationAttr, Underline);
            }
            else if (strikeout)
            {
                WriteAttribute(ms, TextDecorationAttr, LineThrough);
            }
            if (bold)
            {
                WriteAttribute(ms, FontWeightAttr, Bold);
            }
            if (italic)
            {
                WriteAttribute(ms, FontStyleAttr, Italic);
            }
            ms.write(TagEnd);
            byte[][] array;
            // With both underline and strikeout, a nested tspan carries line-through so that both
            // decorations show. The closers are then tspan, text and group, innermost first.
            if (strikeout && underline)
            {
                ms.write(TspanStart);
                WriteAttribute(ms, TextDecorationAttr, LineThrough);
                ms.write(TagEnd);
                array = new byte[3][]
                {
                    TspanEnd, TextEnd, GroupEnd
                };
            }
            else
            {
                array = new byte[2][]
                {
                    TextEnd, GroupEnd
                };
            }
            return array;
        }

        /// <summary>
        /// Writes fill and stroke from Paint objects. WritePaintAttribute decides which Paint types
        /// are allowed.
        /// </summary>
        private static void WriteFillAndStroke(MemoryStream ms, Paint fill, Paint stroke)
        {
            WritePaintAttribute(ms, FillAttr, fill);
            WritePaintAttribute(ms, StrokeAttr, stroke);
        }

        /// <summary>
        /// Writes nothing for an identity transform. Otherwise it writes matrix(a,b,c,d,e,f).
        /// AffineTransform.getMatrix fills the six values in that SVG order: m00, m10, m01, m11,
        /// m02, m12.
        /// </summary>
        private static void WriteTransform(MemoryStream ms, AffineTransform at)
        {
            if (!at.isIdentity())
            {
                ms.write(TransformAttr);
                ms.write(jasper.String.instancehelper_getBytes("matrix("));
                double[] array = new double[6];
                at.getMatrix(array);
                ms.writeDoubleAsString(array[0], 6);
                for (int i = 1; i < array.Length; i++)
                {
                    double value = array[i];
                    ms.write(Comma);
                    ms.writeDoubleAsString(value, 6);
                }
                ms.write(ParenClose);
                ms.write(Quote);
            }
        }

        /// <summary>
        /// Converts each PathIterator segment to an SVG path command. The codes 0 to 4 are the
        /// iterator's move, line, quadratic, cubic and close segments. The segment is read before
        /// next() advances the iterator, and array keeps its coordinates.
        /// </summary>
        private static void WritePathData(MemoryStream ms, PathIterator pi)
        {
            float[] array = new float[6];
            while (!pi.isDone())
            {
                int num = pi.currentSegment(array);
                pi.next();
                switch (num)
                {
                    case 0:
                        WriteMoveTo(ms, array[0], array[1]);
                        break;
                    case 1:
                        WriteLineTo(ms, array[0], array[1]);
                        break;
                    case 2:
                        WriteQuadTo(ms, array);
                        break;
                    case 3:
                        WriteCubicTo(ms, array);
                        break;
                    case 4:
                        ms.write(ClosePath);
                        break;
                }
            }
        }

        /// <summary>
        /// Writes the clipPath opening with the given id and returns the fragments that finish the
        /// clip and open the clipped group. The count is 9, or 13 when a link adds its opening
        /// anchor, URL, quote and '&gt;'. A Quote and the returned closers end the clip shape,
        /// which the caller writes in between.
        /// </summary>
        private static byte[][] WriteClipStart(MemoryStream ms, string clipName, string hyperlinkUrl)
        {
            byte[] id = BaseUtils.getBytes(clipName);
            ms.write(DefsStart);
            ms.write(ClipPathStart);
            WriteAttribute(ms, IdAttr, id);
            ms.write(TagEnd);
            bool hasLink = hyperlinkUrl != null && jasper.String.instancehelper_length(hyperlinkUrl) > 0;
            int count = 9;
            byte[] link = null;
            if (hasLink)
            {
                try
                {
                    // The URL is XML-escaped and UTF-8 encoded before it goes into the href
                    // attribute.
                    link = EncodeText(hyperlinkUrl);
                }
                catch (java.io.UnsupportedEncodingException e)
                {
                    BaseUtils.error(e);
                }
                count = 13;
            }
            byte[][] result = new byte[count][];
            int index = 0;
            result[index++] = ClipPathEnd;
            result[index++] = DefsEnd;
            if (hasLink)
            {
                result[index++] = LinkStart;
                result[index++] = link;
                result[index++] = Quote;
                result[index++] = TagEnd;
            }
            // These fragments together write clip-path="url(#id)" on the new group, reusing the id
            // bytes from the clipPath.
            result[index++] = GroupStart;
            result[index++] = ClipPathAttr;
            result[index++] = UrlRefStart;
            result[index++] = id;
            result[index++] = ParenClose;
            result[index++] = Quote;
            result[index++] = TagEnd;
            return result;
        }

        /// <summary>
        /// Writes name="..." for a color. A color with zero alpha becomes none. Otherwise it
        /// becomes #xxyyzz from the three lowest bytes, lowest byte first. When alpha is below 255,
        /// the attribute is closed and an opacity attribute with alpha/255 is appended; alpha 128
        /// gives about 0.502. The final Quote closes whichever attribute is open.
        /// </summary>
        private static void WriteColorAttribute(MemoryStream ms, byte[] name, int color)
        {
            ms.write(name);
            ms.write(EqualsSign);
            ms.write(Quote);
            if (ColorUtils.getAlpha(color) == 0)
            {
                ms.write(None);
            }
            else
            {
                ms.write(Hash);
                ms.writeByteAsHexString(color & 0xFF);
                ms.writeByteAsHexString((color >> 8) & 0xFF);
                ms.writeByteAsHexString((color >> 16) & 0xFF);
                int alpha = ColorUtils.getAlpha(color);
                if (alpha < 255)
                {
                    ms.write(Quote);
                    ms.write(OpacityAttr);
                    ms.write(EqualsSign);
                    ms.write(Quote);
                    ms.writeFloatAsString(alpha / 255f);
                }
            }
            ms.write(Quote);
        }

        private static void WriteColorAttribute(MemoryStream ms, byte[] name, Color c)
        {
            WriteColorAttribute(ms, name, ColorUtils.toCcColor(c));
        }

        /// <summary>
        /// null and Color are converted through their integer color. A GradientPaint is reduced to
        /// its first color. TexturePaint and every other Paint type throw IllegalArgumentException
        /// naming the class.
        /// </summary>
        private static void WritePaintAttribute(MemoryStream ms, byte[] name, Paint p)
        {
            if (p == null || p is Color)
            {
                Color c = (Color)p;
                WriteColorAttribute(ms, name, c);
                return;
            }
            if (p is GradientPaint)
            {
                GradientPaint gradientPaint = (GradientPaint)p;
                WriteColorAttribute(ms, name, gradientPaint.getColor1());
                return;
            }
            if (p is TexturePaint)
            {
                string text = new jasper.StringBuilder().append("paint:").append(jasper.Object.instancehelper_getClass(p).getName()).toString();
                throw new jasper.IllegalArgumentException(text);
            }
            string text2 = new jasper.StringBuilder().append("paint:").append(jasper.Object.instancehelper_getClass(p).getName()).toString();
            throw new jasper.IllegalArgumentException(text2);
        }

        /// <summary>
        /// Writes a prefix that already holds name=" followed by the raw value and the closing
        /// quote. The value bytes are not escaped here.
        /// </summary>
        private static void WriteAttribute(MemoryStream ms, byte[] name, byte[] value)
        {
            ms.write(name);
            ms.write(value);
            ms.write(Quote);
        }

        /// <summary>
        /// Cubic Bezier segment: two control points and the end point, taken from coords in pairs.
        /// </summary>
        private static void WriteCubicTo(MemoryStream ms, float[] coords)
        {
            ms.write(CurveTo);
            WritePoint(ms, coords[0], coords[1]);
            ms.write(Space);
            WritePoint(ms, coords[2], coords[3]);
            ms.write(Space);
            WritePoint(ms, coords[4], coords[5]);
        }

        /// <summary>
        /// Returns the first position in [start, end) where pattern occurs, or -1. It checks the
        /// first byte before comparing the rest.
        /// </summary>
        private static int IndexOf(byte[] data, int start, int end, byte[] pattern)
        {
            int num = end - pattern.Length;
            for (int i = start; i < num; i++)
            {
                if (data[i] == pattern[0])
                {
                    bool flag = true;
                    for (int j = 1; j < pattern.Length; j++)
                    {
                        if (data[i + j] != pattern[j])
                        {
                            flag = false;
                            break;
                        }
                    }
                    if (flag)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Builds a new array in which the pattern's bytes at pos are replaced by replacement.
        /// Bytes before pos are copied, replacement is inserted at pos, and bytes from pos +
        /// pattern.Length onward are copied. The result is sized data.Length - pattern.Length +
        /// replacement.Length, so pattern must really sit at pos.
        /// </summary>
        private static byte[] ReplaceAt(byte[] data, int pos, byte[] pattern, byte[] replacement)
        {
            byte[] array = new byte[data.Length - pattern.Length + replacement.Length];
            int num = 0;
            for (int i = 0; i < data.Length; i++)
            {
                if (i < pos)
                {
                    array[num++] = data[i];
                }
                if (i == pos)
                {
                    for (int j = 0; j < replacement.Length; j++)
                    {
                        array[num++] = replacement[j];
                    }
                }
                if (i >= pos + pattern.Length)
                {
                    array[num++] = data[i];
                }
            }
            return array;
        }

        private static void WriteLineTo(MemoryStream ms, float x, float y)
        {
            ms.write(LineTo);
            WritePoint(ms, x, y);
        }

        /// <summary>
        /// Writes nothing when offset and rotation are all zero. SVG rotates clockwise, so the
        /// angle is written as 360 - rotation. For example, rotation 90 becomes rotate(270) after
        /// the translate, which turns the text counterclockwise around its origin.
        /// </summary>
        private static void WriteTranslateRotate(MemoryStream ms, int x, int y, int rotation)
        {
            if (x != 0 || y != 0 || rotation != 0)
            {
                ms.write(TransformAttr);
                ms.write(TranslateStart);
                WriteIntPair(ms, x, y);
                ms.write(ParenClose);
                if (rotation != 0)
                {
                    ms.write(RotateStart);
                    ms.writeIntAsString(360 - rotation);
                    ms.write(ParenClose);
                }
                ms.write(Quote);
            }
        }

        /// <summary>
        /// SVG ellipses are given by centre and radii, so the box is converted with integer
        /// halving. x=100 and width=301 give rx=150 and cx=250. The stroke width is always 10.
        /// </summary>
        private static void WriteEllipseAttributes(MemoryStream ms, int x, int y, int width, int height)
        {
            int radiusX = width / 2;
            int centerX = x + radiusX;
            int radiusY = height / 2;
            int centerY = y + radiusY;
            WriteIntAttribute(ms, CxAttr, centerX);
            WriteIntAttribute(ms, CyAttr, centerY);
            WriteIntAttribute(ms, RxAttr, radiusX);
            WriteIntAttribute(ms, RyAttr, radiusY);
            WriteIntAttribute(ms, StrokeWidthAttr, 10);
        }

        /// <summary>
        /// Writes a prefix that already holds name=", then the integer as decimal text, then the
        /// closing quote.
        /// </summary>
        private static void WriteIntAttribute(MemoryStream ms, byte[] name, int value)
        {
            ms.write(name);
            ms.writeIntAsString(value);
            ms.write(Quote);
        }

        /// <summary>
        /// Quadratic segment: one control point and the end point.
        /// </summary>
        private static void WriteQuadTo(MemoryStream ms, float[] coords)
        {
            ms.write(QuadTo);
            WritePoint(ms, coords[0], coords[1]);
            ms.write(Space);
            WritePoint(ms, coords[2], coords[3]);
        }

        private static void WriteMoveTo(MemoryStream ms, float x, float y)
        {
            ms.write(MoveTo);
            WritePoint(ms, x, y);
        }

        /// <summary>
        /// The start and end points of a line element.
        /// </summary>
        private static void WriteLineCoordinates(MemoryStream ms, int x1, int y1, int x2, int y2)
        {
            WriteIntAttribute(ms, X1Attr, x1);
            WriteIntAttribute(ms, Y1Attr, y1);
            WriteIntAttribute(ms, X2Attr, x2);
            WriteIntAttribute(ms, Y2Attr, y2);
        }

        /// <summary>
        /// Writes "first,second", as used by translate() and stroke-dasharray.
        /// </summary>
        private static void WriteIntPair(MemoryStream ms, int first, int second)
        {
            ms.writeIntAsString(first);
            ms.write(Comma);
            ms.writeIntAsString(second);
        }

        private static void WriteRectAttributes(MemoryStream ms, int x, int y, int width, int height)
        {
            WriteIntAttribute(ms, XAttr, x);
            WriteIntAttribute(ms, YAttr, y);
            WriteIntAttribute(ms, WidthAttr, width);
            WriteIntAttribute(ms, HeightAttr, height);
        }

        /// <summary>
        /// Escapes XML special characters and encodes the result as UTF-8. EncodeText can throw
        /// UnsupportedEncodingException, so callers handle it.
        /// </summary>
        private static byte[] EncodeText(string str)
        {
            return jasper.String.instancehelper_getBytes(StringFunctions.encodeXML(str), "UTF8");
        }

        /// <summary>
        /// Maps a font name to a generic CSS family through FontMapper.ResolveFamily. Any family
        /// other than MONOSPACED or SANSSERIF ends up as serif.
        /// </summary>
        private static string GetGenericFontFamily(string fontName)
        {
            string result = "serif";
            string text = FontMapper.ResolveFamily(fontName);
            if (jasper.String.instancehelper_equals(text, "MONOSPACED"))
            {
                result = "monospace";
            }
            else
            {
                if (jasper.String.instancehelper_equals(text, "SANSSERIF"))
                {
                    result = "sans-serif";
                }
                else
                {
                    if (jasper.String.instancehelper_equals(text, "SERIF"))
                    {
                        result = "serif";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Integer-color form of fill and stroke. Each value becomes none when its alpha is zero.
        /// </summary>
        private static void WriteFillAndStroke(MemoryStream ms, int fillColor, int strokeColor)
        {
            WriteColorAttribute(ms, FillAttr, fillColor);
            WriteColorAttribute(ms, StrokeAttr, strokeColor);
        }

        /// <summary>
        /// Writes style="stroke-dasharray:dash,gap". For example, line style 3 gives 160,80.
        /// </summary>
        private static void WriteDashArray(MemoryStream ms, int dash, int gap)
        {
            ms.write(StyleAttr);
            ms.write(StrokeDashArrayStyle);
            WriteIntPair(ms, dash, gap);
            ms.write(Quote);
        }

        /// <summary>
        /// A clip without a link, as used for shadows.
        /// </summary>
        private static byte[][] WriteClipStart(MemoryStream ms, string clipName)
        {
            return WriteClipStart(ms, clipName, null);
        }

        /// <summary>
        /// Reads SVGViewer.htm from the resources next to this class into a byte array. It throws
        /// RuntimeException when the resource is missing. The stream is closed in finally, so it is
        /// released even if reading fails.
        /// </summary>
        public static byte[] getSvgViewer()
        {
            java.io.InputStream input = ResourceClass.getResourceAsStream("SVGViewer.htm");
            if (input == null)
            {
                throw new jasper.RuntimeException("Resource SVGViewer.htm not found.");
            }
            try
            {
                return IOFunctions.readBytes(input);
            }
            finally
            {
                input.close();
            }
        }

        /// <summary>
        /// Writes text XML-escaped and UTF-8 encoded. If the encoding is unsupported, nothing is
        /// written and no error is raised.
        /// </summary>
        private static void WriteEncodedText(MemoryStream ms, string str)
        {
            try
            {
                ms.write(EncodeText(str));
            }
            catch (java.io.UnsupportedEncodingException)
            {
            }
        }

        /// <summary>
        /// Line style 3 adds the dash pattern and style 4 the dot pattern. Every other style is
        /// left as a solid stroke.
        /// </summary>
        private static void WriteLineStyle(MemoryStream ms, int lineStyle)
        {
            if (lineStyle == 3)
            {
                WriteDashArray(ms, DashPattern[0], DashPattern[1]);
                return;
            }
            if (lineStyle == 4)
            {
                WriteDashArray(ms, DotPattern[0], DotPattern[1]);
            }
        }

        /// <summary>
        /// Solid line with a width of 20.
        /// </summary>
        public static void writeLine(MemoryStream @out, int x1, int y1, int x2, int y2, int foreColor)
        {
            int lineWidth = 20;
            int lineStyle = 1;
            writeLine(@out, x1, y1, x2, y2, lineStyle, lineWidth, foreColor);
        }

        /// <summary>
        /// Builds the viewer page for a served report. The default script path becomes context +
        /// "/client/svgviewer", the prompts marker becomes the prompt string, and the refresh tag
        /// follows the same rule as in getSvgViewerPackage. Each marker is searched for in the
        /// output of the previous replacement.
        /// </summary>
        public static byte[] getSvgViewer(string prompts, string context, int autoRefresh)
        {
            byte[] promptsMarker = jasper.String.instancehelper_getBytes("\"\";//##PR##");
            byte[] pathMarker = jasper.String.instancehelper_getBytes("\"client/svgviewer\";//##IP##");
            byte[] refreshMarker = jasper.String.instancehelper_getBytes("<meta http-equiv=\"refresh\" content=\"60\">");
            byte[] svgViewer = getSvgViewer();
            // '#' is percent-encoded as %23 so that the prompt string is not cut off at a URL
            // fragment separator.
            prompts = jasper.String.instancehelper_replaceAll(prompts, "#", "%23");
            int pathPos = IndexOf(svgViewer, 0, svgViewer.Length, pathMarker);
            byte[] withPath = ReplaceAt(svgViewer, pathPos, pathMarker, jasper.String.instancehelper_getBytes(new jasper.StringBuilder().append("\"").append(context).append("/")
                .append("client")
                .append("/svgviewer\"")
                .toString()));
            int promptsPos = IndexOf(withPath, 0, withPath.Length, promptsMarker);
            byte[] withPrompts = ReplaceAt(withPath, promptsPos, promptsMarker, jasper.String.instancehelper_getBytes(prompts));
            int refreshPos = IndexOf(withPrompts, 0, withPrompts.Length, refreshMarker);
            string s = autoRefresh <= 0 ? ((autoRefresh != 0) ? "" : "<meta http-equiv=\"refresh\" content=\"60\">") : jasper.String.instancehelper_replaceFirst("<meta http-equiv=\"refresh\" content=\"60\">", "60", jasper.String.valueOf(autoRefresh));
            return ReplaceAt(withPrompts, refreshPos, refreshMarker, jasper.String.instancehelper_getBytes(s));
        }

        /// <summary>
        /// Reads colors and the four side styles from the border properties and draws them with
        /// WriteBorderedRect.
        /// </summary>
        public static void writeCompositeRect(MemoryStream @out, int x, int y, int width, int height, BorderProperties border, bool expand)
        {
            int foreColor = border.getForeColor();
            int bottomLineStyle = border.getBottomLineStyle();
            int topLineStyle = border.getTopLineStyle();
            int rightLineStyle = border.getRightLineStyle();
            int leftLineStyle = border.getLeftLineStyle();
            int backColor = border.getBackColor();
            WriteBorderedRect(@out, x, y, width, height, leftLineStyle, rightLineStyle, topLineStyle, bottomLineStyle, foreColor, backColor, expand);
        }

        /// <summary>
        /// Builds every markup fragment once with BaseUtils.getBytes, so the writers only copy
        /// bytes.
        /// </summary>
        static SVGUtils()
        {
            Bold = BaseUtils.getBytes("bold");
            StrokeAttr = BaseUtils.getBytes(" stroke");
            ClipPathAttr = BaseUtils.getBytes(" clip-path=");
            ClipPathEnd = BaseUtils.getBytes("\n</clipPath>");
            ClipPathStart = BaseUtils.getBytes("\n<clipPath  clip-rule=\"evenodd\"");
            TagClose = BaseUtils.getBytes("/>");
            TagEnd = BaseUtils.getBytes(">");
            ParenClose = BaseUtils.getBytes(")");
            CmQuote = BaseUtils.getBytes("cm\"");
            Comma = BaseUtils.getBytes(",");
            CurveTo = BaseUtils.getBytes(" C");
            CxAttr = BaseUtils.getBytes(" cx=\"");
            CyAttr = BaseUtils.getBytes(" cy=\"");
            DashPattern = new int[] { 160, 80 };
            DotPattern = new int[] { 40, 40 };
            TextDecorationAttr = BaseUtils.getBytes(" text-decoration=\"");
            DefsEnd = BaseUtils.getBytes("\n</defs>");
            DefsStart = BaseUtils.getBytes("\n<defs>");
            DropShadowFilter = BaseUtils.getBytes("\n<filter id=\"dropShadow\">\n<feGaussianBlur in=\"SourceGraphic\" stdDeviation=\"15\" result=\"shadow\" />\n</filter>");
            DropShadowFilterAttr = BaseUtils.getBytes(" filter=\"url(#dropShadow)\" ");
            EllipseStart = BaseUtils.getBytes("\n<ellipse");
            EqualsSign = BaseUtils.getBytes("=");
            FillAttr = BaseUtils.getBytes(" fill");
            FontFamilyAttr = BaseUtils.getBytes(" font-family=\"");
            FontSizeAttr = BaseUtils.getBytes(" font-size=\"");
            FontStyleAttr = BaseUtils.getBytes(" font-style=\"");
            FontWeightAttr = BaseUtils.getBytes(" font-weight=\"");
            GroupEnd = BaseUtils.getBytes("\n</g>");
            GroupStart = BaseUtils.getBytes("\n<g");
            Hash = BaseUtils.getBytes("#");
            HeightAttr = BaseUtils.getBytes(" height=\"");
            IdAttr = BaseUtils.getBytes(" id=\"");
            ImageDataAttr = BaseUtils.getBytes(" xlink:href=\"data:image/png;base64,");
            ImageStart = BaseUtils.getBytes("\n<image");
            Italic = BaseUtils.getBytes("italic");
            LineStart = BaseUtils.getBytes("\n<line");
            LineThrough = BaseUtils.getBytes("line-through");
            LineTo = BaseUtils.getBytes(" L");
            StrokeWidthAttr = BaseUtils.getBytes(" stroke-width=\"");
            UrlRefStart = BaseUtils.getBytes("\"url(#");
            MoveTo = BaseUtils.getBytes(" M");
            None = BaseUtils.getBytes("none");
            OpacityAttr = BaseUtils.getBytes(" opacity");
            SvgEnd = BaseUtils.getBytes("\n</svg>\n");
            SvgStart = BaseUtils.getBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<svg xmlns=\"http://www.w3.org/2000/svg\" xmlns:xlink=\"http://www.w3.org/1999/xlink\" version=\"1.1\"");
            ClosePath = BaseUtils.getBytes("z");
            PathStart = BaseUtils.getBytes("\n<path d=\"");
            PreserveAspectRatioAttr = BaseUtils.getBytes(" preserveAspectRatio=\"");
            QuadTo = BaseUtils.getBytes(" Q");
            Quote = BaseUtils.getBytes("\"");
            RectStart = BaseUtils.getBytes("\n<rect");
            RotateStart = BaseUtils.getBytes(" rotate(");
            RxAttr = BaseUtils.getBytes(" rx=\"");
            RyAttr = BaseUtils.getBytes(" ry=\"");
            Space = BaseUtils.getBytes(" ");
            StrokeDashArrayStyle = BaseUtils.getBytes(" stroke-dasharray:");
            StyleAttr = BaseUtils.getBytes(" style=\"");
            TextEnd = BaseUtils.getBytes("</text>");
            TextStart = BaseUtils.getBytes("\n<text xml:space=\"preserve\"");
            TransformAttr = BaseUtils.getBytes(" transform=\"");
            TranslateStart = BaseUtils.getBytes(" translate(");
            TspanEnd = BaseUtils.getBytes("</tspan>");
            TspanStart = BaseUtils.getBytes("<tspan");
            Underline = BaseUtils.getBytes("underline");
            WidthAttr = BaseUtils.getBytes(" width=\"");
            XAttr = BaseUtils.getBytes(" x=\"");
            X1Attr = BaseUtils.getBytes(" x1=\"");
            X2Attr = BaseUtils.getBytes(" x2=\"");
            SvgDocType = BaseUtils.getBytes("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"no\"?>\n<!DOCTYPE svg PUBLIC \"-//W3C//DTD SVG 1.0//EN\" \"http://www.w3.org/TR/2001/REC-SVG-20010904/DTD/svg10.dtd\">\n");
            YAttr = BaseUtils.getBytes(" y=\"");
            Y1Attr = BaseUtils.getBytes(" y1=\"");
            Y2Attr = BaseUtils.getBytes(" y2=\"");
            LinkStart = BaseUtils.getBytes("<a xlink:href=\"");
            LinkEnd = BaseUtils.getBytes("</a>");
            Square = BaseUtils.getBytes("square");
            // An instance is created only so that its runtime class can serve for resource lookup.
            ResourceClass = jasper.Object.instancehelper_getClass(new SVGUtils());
        }
    }
}
