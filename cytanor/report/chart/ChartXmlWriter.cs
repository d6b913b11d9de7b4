/*
 * Builds chart definition XML as indented text in a java.lang.StringBuilder and reads pieces of
 * such XML back from DOM elements. Element writers share one shape: an indent from
 * BaseUtils.getIndent, the tag, and attributes formatted by AppendAttribute. Nested writers call
 * the simpler ones with a deeper indent level. Readers walk only the direct children of the
 * element they are given, and chart styles are resolved by name from a static map built on first
 * lookup. PaintPalette keeps paints in the sorted order of their keys.
 */
using System;
using cytanor.lib.util;
using cytanor.report.chart.axis;
using cytanor.report.chart.plot;
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace cytanor.report.chart {

    [SourceFile("SourceFile")]
    public class ChartXmlWriter : java.lang.Object {
        /// <summary>
        /// Maps each style's toString() text to the style instance; stays null until the first
        /// GetChartStyle call fills it through InitChartStyles.
        /// </summary>
        private static java.util.HashMap chartStyles;

        internal ChartXmlWriter() {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 82, 162, 110, 109, 105, 106, 106, 109 })]
        public static void WriteStartTag(java.lang.StringBuilder sb, int i, string str1, string str2, string str3) {
            // Output is the indent, then `<name `, then one attribute, then `>` and a newline.
            // With str1 "Format", str2 "type" and str3 "x" the line is `<Format type="x" >`, and
            // the space before `>` comes from AppendAttribute's trailing space.
            sb.append(BaseUtils.getIndent(i))
                .append('<')
                .append(str1)
                .append(' ');
            AppendAttribute(sb, str2, str3);
            sb.append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 88, 65, 68, 99, 100, 136, 104, 105, 109, 100,
            141, 105, 104, 106, 153, 109
        })]
        public static void WriteElementTag(java.lang.StringBuilder sb1, int i, string str, java.lang.StringBuilder sb2,
            bool b) {
            // When b is true a closing tag is written and sb2 is ignored. A null sb2 counts as
            // length 0, so the tag gets no attribute text.
            bool flag = b;
            int num1 = 0;
            if (sb2 != null) {
                num1 = sb2.length();
            }
            string indent = BaseUtils.getIndent(i);
            sb1.append(indent);
            sb1.append('<');
            if (flag)
                sb1.append('/');
            sb1.append(str);
            // Attribute text is added only to an opening tag and only when non-empty, so
            // `<Pattern>` is written with no stray space when sb2 is null.
            if (!flag && num1 > 0) {
                sb1.append(' ');
                java.lang.StringBuilder sb3 = sb1;
                java.lang.StringBuilder stringBuilder = sb2;
                java.lang.CharSequence cs = java.lang.CharSequence.Cast(stringBuilder);
                sb3.append(cs);
            }
            sb1.append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 48, 66, 113 })]
        public static void WriteValueElement(java.lang.StringBuilder sb, int i, string str1, string str2) => 
            WriteEmptyElement(sb, i, str1, "value", str2);

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 158, 249, 66, 115, 113, 100, 139, 113, 113 })]
        public static void WritePatternElement(java.lang.StringBuilder sb, int i, string str1, string str2) {
            // Format sits at level i, Pattern at i+1 and the text at i+2, giving the nesting that
            // ReadPatternText walks when reading the pattern back.
            WriteStartTag(sb, i, "Format", "type", str2);
            WriteElementTag(sb, i + 1, "Pattern", null, false);
            // A null pattern leaves an empty Pattern element, which ReadPatternText reads back as
            // the empty string.
            if (str1 != null)
                WriteEscapedLine(sb, i + 2, str1);
            WriteElementTag(sb, i + 1, "Pattern", null, true);
            WriteElementTag(sb, i, "Format", null, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 5, 98, 104, 111, 114, 110, 118, 104, 113, 139,
            127, 9, 111, 111, 108, 107, 106, 116, 228, 59, 233, 74, 163, 107, 106, 116, 228,
            43, 236, 90, 227, 33, 234, 99
        })]
        public static string ReadPatternText(org.w3c.dom.Element e) {
            // Only the first child element named Pattern is examined, because every path out of
            // its inner loop reaches the break that ends this outer loop.
            org.w3c.dom.NodeList childNodes = e.getChildNodes();
            for (int index1 = 0; index1 < childNodes.getLength(); ++index1) {
                if (childNodes.item(index1) is org.w3c.dom.Element) {
                    org.w3c.dom.Element element = (org.w3c.dom.Element)childNodes.item(index1);
                    if (element.getNodeName().Equals("Pattern")) {
                        org.w3c.dom.NodeList childNodes1 = element.getChildNodes();
                        for (int index2 = 0; index2 < childNodes1.getLength(); ++index2) {
                            org.w3c.dom.Node node1 = childNodes1.item(index2);
                            // Inside a child element whose name matches XMLTag.eqm, the first
                            // CDATA node (DOM node type 4) is taken. If that CDATA is blank, the
                            // scan moves on to the next child of Pattern.
                            if (node1 is org.w3c.dom.Element &&
                                node1.getNodeName().Equals(cytanor.report.parser.XMLTag.eqm.name())) {
                                org.w3c.dom.NodeList childNodes2 =
                                    ((org.w3c.dom.Element)node1).getChildNodes();
                                for (int index3 = 0; index3 < childNodes2.getLength(); ++index3) {
                                    org.w3c.dom.Node node2 = childNodes2.item(index3);
                                    // Only CDATA nodes count, so plain text nodes are skipped. The
                                    // returned value is not trimmed; trimming is used only to test
                                    // for blankness.
                                    if (node2.getNodeType() == 4) {
                                        string nodeValue1 = node2.getNodeValue();
                                        if (nodeValue1 == null || nodeValue1.Trim().Length <= 0)
                                            break;
                                        return nodeValue1;
                                    }
                                }
                            }

                            // A CDATA node directly under Pattern is returned when it is not
                            // blank. If it is blank, the search stops and the method returns the
                            // empty string.
                            if (node1.getNodeType() == 4) {
                                string nodeValue2 = node1.getNodeValue();
                                if (nodeValue2 == null || nodeValue2.Trim().Length <= 0)
                                    break;
                                return nodeValue2;
                            }
                        }
                        break;
                    }
                }
            }
            // Returned when there is no Pattern child or no non-blank CDATA is found, so callers
            // never get null from this method.
            return "";
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 78, 162, 105, 106, 106, 105, 106, 106 })]
        public static void AppendAttribute(java.lang.StringBuilder sb, string str1, string str2) {
            // Writes `name="value"` followed by one space. Callers therefore end their tags with `
            // >` or ` />`. For example, ("color", "5") appends `color="5" `.
            sb.append(str1);
            sb.append('=');
            sb.append('"');
            sb.append(str2);
            sb.append('"');
            sb.append(' ');
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 96, 161, 68, 99, 100, 136, 120, 105, 109, 100,
            141, 105, 104, 106, 153, 109, 111
        })]
        public static void WriteTagToWriter(
            java.io.PrintWriter pw,
            string str1,
            string str2,
            java.lang.StringBuilder sb,
            bool b) {
            // Works like WriteElementTag, but str1 is a ready-made prefix instead of an indent
            // level. The whole line is built first and then printed with one print call. With str1
            // "  ", str2 "Axis", sb null and b false, it prints `  <Axis>` and a newline.
            bool flag = b;
            int num = 0;
            if (sb != null) {
                num = sb.length();
            }
            // This only sets the starting capacity; the builder grows if the tag needs more room.
            // str1 and str2 must be non-null because their lengths are read here.
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(str2.Length + str1.Length + num + 3);
            stringBuilder.append(str1);
            stringBuilder.append('<');
            if (flag)
                stringBuilder.append('/');
            stringBuilder.append(str2);
            if (!flag && num > 0) {
                stringBuilder.append(' ');
                java.lang.StringBuilder sb1 = stringBuilder;
                java.lang.StringBuilder stringBuilder1 = sb;
                java.lang.CharSequence cs = java.lang.CharSequence.Cast(stringBuilder1);
                sb1.append(cs);
            }
            stringBuilder.append(">\n");
            pw.print(stringBuilder.toString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 60, 130, 110, 109, 109, 106, 109, 106, 110, 109,
            109, 109, 109
        })]
        public static void WriteLabelElement(
            java.lang.StringBuilder sb,
            int i1,
            java.awt.Font f,
            int i2) {
            // `<Label >` keeps a space before `>`, matching the shape the other tag writers
            // produce.
            sb.append(BaseUtils.getIndent(i1));
            sb.append('<');
            sb.append("Label");
            sb.append(' ');
            sb.append(">\n");
            // WriteFontProperties indents its own output one and two levels deeper than i1, so the
            // font block nests inside Label.
            WriteFontProperties(sb, i1, f, i2);
            sb.append(BaseUtils.getIndent(i1));
            sb.append('<');
            sb.append('/');
            sb.append("Label");
            sb.append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 70, 162, 109, 103, 99, 132, 110, 115, 191, 13,
            3, 99, 131
        })]
        public static java.awt.Font ParseFont(string str) {
            // Expects "name,style,size", for example "Serif, 1, 14". Each token is trimmed, which
            // gives Font("Serif", 1, 14), where 1 is java.awt.Font.BOLD. Tokens after the third
            // are ignored.
            java.util.StringTokenizer stringTokenizer =
                new java.util.StringTokenizer(str, ",");
            string name = "SansSerif";
            int num1 = 0;
            int num2 = 12;
            // A missing token from nextToken, or a style or size that is not an integer, lands in
            // the catch. The method then returns null, and the preset defaults are never used as a
            // fallback.
            try {
                name = stringTokenizer.nextToken().Trim();
                num1 = java.lang.Integer.parseInt(stringTokenizer.nextToken().Trim());
                num2 = java.lang.Integer.parseInt(stringTokenizer.nextToken().Trim());
            } catch (Exception) {
                return null;
            }
            return new java.awt.Font(name, num1, num2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 12, 162, 103, 104, 111, 114, 110, 115, 104, 106,
            138, 115, 104, 106, 234, 53, 234, 79
        })]
        public static java.util.ArrayList ReadMarkers(org.w3c.dom.Element e, Chart2 c) {
            // Collects LineMarker and IntervalMarker children in document order, and each marker
            // reads its own properties with access to the chart. Other child elements are ignored,
            // and an element with no markers yields an empty list.
            java.util.ArrayList arrayList = new java.util.ArrayList();
            org.w3c.dom.NodeList childNodes = e.getChildNodes();
            for (int index = 0; index < childNodes.getLength(); ++index) {
                if (childNodes.item(index) is org.w3c.dom.Element) {
                    org.w3c.dom.Element element = (org.w3c.dom.Element)childNodes.item(index);
                    if (element.getNodeName().Equals("LineMarker")) {
                        LineMarker lineMarker = new LineMarker();
                        lineMarker.readProperties(element, c);
                        arrayList.add(lineMarker);
                    }

                    if (element.getNodeName().Equals("IntervalMarker")) {
                        IntervalMarker intervalMarker = new IntervalMarker();
                        intervalMarker.readProperties(element, c);
                        arrayList.add(intervalMarker);
                    }
                }
            }
            return arrayList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 54, 98, 110, 109, 100, 139, 141, 106, 114, 115,
            115, 109, 109
        })]
        public static void WriteOutlineElement(
            java.lang.StringBuilder sb,
            string str,
            int i1,
            int i2,
            int i3,
            int i4) {
            // A null str falls back to the tag name "Outline". The three integers are written as
            // decimal text.
            sb.append(BaseUtils.getIndent(i1));
            sb.append('<');
            if (str != null) {
                sb.append(str);
            } else {
                sb.append("Outline");
            }
            sb.append(' ');
            // For example, i2 255, i3 0 and i4 1 produce `<Outline color="255" style="0" width="1"
            // />`.
            AppendAttribute(sb, "color", java.lang.String.valueOf(i2));
            AppendAttribute(sb, "style", java.lang.String.valueOf(i3));
            AppendAttribute(sb, "width", java.lang.String.valueOf(i4));
            sb.append('/');
            sb.append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 45, 66, 110, 109, 105, 106, 106, 109, 109 })]
        public static void WriteEmptyElement(
            java.lang.StringBuilder sb,
            int i,
            string str1,
            string str2,
            string str3) {
            // Produces one self-closing line such as `<Size value="12" />`. WriteValueElement, and
            // through it WriteColorArray, rely on this method.
            sb.append(BaseUtils.getIndent(i));
            sb.append('<');
            sb.append(str1);
            sb.append(' ');
            AppendAttribute(sb, str2, str3);
            sb.append('/');
            sb.append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 64, 98, 127, 15, 127, 36, 127, 31, 127, 31,
            127, 31, 127, 18, 102
        })]
        public static void WriteFontProperties(java.lang.StringBuilder sb, int i1, java.awt.Font f, int i2) {
            // i1 is a local copy, so these changes do not affect the caller. FontProperties is
            // written at i1+1, its four children at i1+2, and the closing tag back at i1+1. With
            // i1 = 2, the levels are 3, 4 and 3.
            i1++;
            java.lang.StringBuilder stringBuilder1 = sb.append(BaseUtils.getIndent(i1))
                .append('<')
                .append("FontProperties")
                .append(">\n");
            java.lang.StringBuilder sb1 = sb;
            i1++;
            java.lang.StringBuilder stringBuilder2 = sb1.append(BaseUtils.getIndent(i1))
                .append('<')
                .append("FontName")
                .append(" value=\"")
                .append(f.getName())
                .append("\"/>\n");
            // java.lang.StringBuilder.append returns the same builder, so stringBuilder2 and sb
            // refer to one buffer and the lines land in order.
            stringBuilder2.append(BaseUtils.getIndent(i1))
                .append('<')
                .append("FontSize")
                .append(" value=\"")
                .append(f.getSize())
                .append("\"/>\n");
            // The colour comes from the i2 argument, not from the Font, which carries no colour.
            stringBuilder2.append(BaseUtils.getIndent(i1))
                .append('<')
                .append("FontColor")
                .append(" value=\"")
                .append(java.lang.String.valueOf(i2))
                .append("\"/>\n");
            // The style is the java.awt.Font style int, where 0 is plain, 1 bold, 2 italic and 3
            // both. ParseFont reads the same int back from its second token.
            stringBuilder2.append(BaseUtils.getIndent(i1))
                .append('<')
                .append("FontStyle")
                .append(" value=\"")
                .append(f.getStyle())
                .append("\"/>\n");
            java.lang.StringBuilder sb2 = sb;
            i1 += -1;
            java.lang.StringBuilder stringBuilder3 = sb2.append(BaseUtils.getIndent(i1))
                .append("</")
                .append("FontProperties")
                .append(">\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 41, 66, 110, 110, 109 })]
        public static void WriteEscapedLine(java.lang.StringBuilder sb, int i, string str) {
            // Puts the text returned by XmlHelper.FormatTextElement on its own indented line.
            // WritePatternElement uses it for the pattern body.
            sb.append(BaseUtils.getIndent(i));
            sb.append(XmlHelper.FormatTextElement(str));
            sb.append("\n");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 29, 130, 103, 119, 119, 119, 151, 119, 119, 119,
            119, 119, 151, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 119, 151,
            119, 151, 119, 151, 119, 151, 151, 119, 119, 119, 119, 119, 151, 151, 119,
            119, 119, 151, 119, 151, 119, 151, 119, 119, 103
        })]
        private static void InitChartStyles() {
            // Each key is the style's own toString() text, so GetChartStyle accepts exactly those
            // strings. If two styles print the same text, the later put replaces the earlier one.
            java.util.HashMap styles = new java.util.HashMap();
            styles.put(
                AreaStyle.Area2DPercentInstance.toString(),
                AreaStyle.Area2DPercentInstance);
            styles.put(
                AreaStyle.Area2DStackedInstance.toString(),
                AreaStyle.Area2DStackedInstance);
            styles.put(
                AreaStyle.Area3DPercentInstance.toString(),
                AreaStyle.Area3DPercentInstance);
            styles.put(
                AreaStyle.Area3DStackedInstance.toString(),
                AreaStyle.Area3DStackedInstance);
            styles.put(
                BarStyle.Bar2D.toString(),
                BarStyle.Bar2D);
            styles.put(
                BarStyle.Bar2DPercent.toString(),
                BarStyle.Bar2DPercent);
            styles.put(
                BarStyle.Bar2DStacked.toString(),
                BarStyle.Bar2DStacked);
            styles.put(
                BarStyle.Bar3D.toString(),
                BarStyle.Bar3D);
            styles.put(
                BarStyle.Bar3DPercent.toString(),
                BarStyle.Bar3DPercent);
            styles.put(
                BarStyle.Bar3DStacked.toString(),
                BarStyle.Bar3DStacked);
            styles.put(
                Chart3DStyle.AreaConnectedGroupsInstance.toString(),
                Chart3DStyle.AreaConnectedGroupsInstance);
            styles.put(
                Chart3DStyle.AreaConnectedSeriesInstance.toString(),
                Chart3DStyle.AreaConnectedSeriesInstance);
            styles.put(
                Chart3DStyle.BarInstance.toString(),
                Chart3DStyle.BarInstance);
            styles.put(
                Chart3DStyle.ConeInstance.toString(),
                Chart3DStyle.ConeInstance);
            styles.put(
                Chart3DStyle.CutCornerInstance.toString(),
                Chart3DStyle.CutCornerInstance);
            styles.put(
                Chart3DStyle.CylinderInstance.toString(),
                Chart3DStyle.CylinderInstance);
            styles.put(
                Chart3DStyle.FloatingCubesInstance.toString(),
                Chart3DStyle.FloatingCubesInstance);
            styles.put(
                Chart3DStyle.OctagonInstance.toString(),
                Chart3DStyle.OctagonInstance);
            styles.put(
                Chart3DStyle.PyramidInstance.toString(),
                Chart3DStyle.PyramidInstance);
            styles.put(
                Chart3DStyle.SurfaceInstance.toString(),
                Chart3DStyle.SurfaceInstance);
            styles.put(
                Chart3DStyle.SurfaceHoneycombInstance.toString(),
                Chart3DStyle.SurfaceHoneycombInstance);
            styles.put(
                Chart3DStyle.SurfaceSolidInstance.toString(),
                Chart3DStyle.SurfaceSolidInstance);
            styles.put(
                ContinuousAreaStyle.DateAreaStyle.toString(),
                ContinuousAreaStyle.DateAreaStyle);
            styles.put(
                ContinuousAreaStyle.NumberAreaStyle.toString(),
                ContinuousAreaStyle.NumberAreaStyle);
            styles.put(
                ContinuousBarStyle.BarDateInstance.toString(),
                ContinuousBarStyle.BarDateInstance);
            styles.put(
                ContinuousBarStyle.BarNumberInstance.toString(),
                ContinuousBarStyle.BarNumberInstance);
            styles.put(
                ContinuousLineStyle.LineDate.toString(),
                ContinuousLineStyle.LineDate);
            styles.put(
                ContinuousLineStyle.LineNumber.toString(),
                ContinuousLineStyle.LineNumber);
            styles.put(
                GanttStyle.Gantt.toString(),
                GanttStyle.Gantt);
            styles.put(
                LineStyle.LineInstance.toString(),
                LineStyle.LineInstance);
            styles.put(
                LineStyle.LineMarkerInstance.toString(),
                LineStyle.LineMarkerInstance);
            styles.put(
                LineStyle.LineMarkerPercentInstance.toString(),
                LineStyle.LineMarkerPercentInstance);
            styles.put(
                LineStyle.LineMarkerStackedInstance.toString(),
                LineStyle.LineMarkerStackedInstance);
            styles.put(
                LineStyle.LinePercentInstance.toString(),
                LineStyle.LinePercentInstance);
            styles.put(
                LineStyle.LineStackedInstance.toString(),
                LineStyle.LineStackedInstance);
            styles.put(
                MultiplePieStyle.Pie3DMultipleInstance.toString(),
                MultiplePieStyle.Pie3DMultipleInstance);
            styles.put(
                PieStyle.Pie2D.toString(),
                PieStyle.Pie2D);
            styles.put(
                PieStyle.Pie3D.toString(),
                PieStyle.Pie3D);
            styles.put(
                PieStyle.Ring2D.toString(),
                PieStyle.Ring2D);
            styles.put(
                PieStyle.Ring3D.toString(),
                PieStyle.Ring3D);
            styles.put(
                PolarStyle.PolarInstance.toString(),
                PolarStyle.PolarInstance);
            styles.put(
                PolarStyle.PolarStackedInstance.toString(),
                PolarStyle.PolarStackedInstance);
            styles.put(
                StockStyle.StockHighLowInstance.toString(),
                StockStyle.StockHighLowInstance);
            styles.put(
                StockStyle.StockHighLowOpenCloseInstance.toString(),
                StockStyle.StockHighLowOpenCloseInstance);
            styles.put(
                XYStyle.BubbleInstance.toString(),
                XYStyle.BubbleInstance);
            styles.put(
                XYStyle.ScatterInstance.toString(),
                XYStyle.ScatterInstance);
            // The map is filled in a local variable and assigned to the field only at the end, so
            // a non-null chartStyles is always complete.
            chartStyles = styles;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 38, 130, 105, 107, 104, 112, 104, 234, 61, 231,
            70, 177
        })]
        public static void WriteColorArray(
            java.lang.StringBuilder sb,
            int i,
            string str,
            java.awt.Color[] carr) {
            // A null or empty array writes nothing at all, not even an empty element.
            if (carr != null && carr.Length > 0) {
                // This is only a starting capacity; the builder grows as each converted colour is
                // appended.
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder(carr.Length * 3);
                // Colours are converted with ColorUtils.toCcColor and joined by commas, with no
                // comma after the last one. Three colours a, b and c give `<str value="a,b,c" />`.
                for (int index = 0; index < carr.Length; ++index) {
                    stringBuilder.append(ColorUtils.toCcColor(carr[index]));
                    if (index != carr.Length - 1)
                        stringBuilder.append(',');
                }
                WriteValueElement(sb, i, str, stringBuilder.toString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 33, 162, 99, 104, 134, 114, 100, 141 })]
        public static ChartStyle GetChartStyle(string str) {
            // Builds the style map on the first call; later calls reuse it.
            if (chartStyles == null)
                InitChartStyles();
            ChartStyle chartStyle = (ChartStyle)chartStyles.get(str);
            // A null name, or one no style prints as, throws IllegalArgumentException with the
            // name as its message instead of returning null.
            if (chartStyle == null) {
                string str1 = str;
                throw new java.lang.IllegalArgumentException(str1);
            }
            return chartStyle;
        }
    }

    [SourceFile("SourceFile")]
    public class PaintPalette : java.lang.Object {
        /// <summary>
        /// Keys kept in ascending order. Collections.sort in Add requires them to be mutually
        /// comparable, and mixing incompatible key types throws ClassCastException.
        /// </summary>
        [Signature(
            "Ljava/util/ArrayList<Ljava/lang/Comparable<Ljava/lang/Object;>;>;")]
        private java.util.ArrayList keys;

        /// <summary>
        /// Parallel to keys: when a paint is added, it goes to the same position as its key in the
        /// sorted list.
        /// </summary>
        [Signature("Ljava/util/ArrayList<Ljava/awt/Paint;>;")]
        private java.util.ArrayList paints;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(43)]
        public virtual bool ContainsIndex(int i) => this.keys.size() > 0 + i;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 138, 66, 137, 140 })]
        public PaintPalette() {
            this.keys = new java.util.ArrayList();
            java.util.ArrayList arrayList = new java.util.ArrayList();
            this.paints = arrayList;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 135, 98, 111, 145, 110, 108, 123 })]
        [Signature("(Ljava/lang/Comparable<Ljava/lang/Object;>;Ljava/awt/Color;)V")]
        public virtual void Add(IComparable c1, java.awt.Color c2) {
            if (this.keys.contains(c1)) {
                string str = "The index already in the list.";
                throw new java.lang.IllegalArgumentException(str);
            }
            // The key is added and the list sorted before the paint is inserted, so indexOf gives
            // the sorted position. Inserting there shifts later paints right. With keys 1 and 5
            // holding paints A and B, adding key 3 with paint C gives keys 1, 3, 5 and paints A,
            // C, B.
            this.keys.add(c1);
            java.util.ArrayList arrayList = this.keys;
            java.util.Collections.sort(arrayList);
            this.paints.add(this.keys.indexOf(c1), c2);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 129, 98, 106, 159, 17 })]
        public virtual java.awt.Paint GetPaint(int i) {
            // i is a sorted position. In the example above, GetPaint(1) returns C, the paint of
            // key 3.
            if (!this.ContainsIndex(i)) {
                string str = "Object with index " + i + " not found.";
                throw new java.lang.IllegalArgumentException(str);
            }
            return (java.awt.Paint)this.paints.get(i);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 126, 98, 127, 3, 104, 115, 110 })]
        public virtual void ApplyBrighterDarkerGradient(AbstractPlot.GradientSetting apgs) {
            // The current paints are copied into a Color array, passed to
            // makeBrighterDarkerGradient, and the list is replaced by the returned paints. The
            // keys are left as they are.
            java.awt.Color[] array = (java.awt.Color[])this.paints.toArray(new java.awt.Color[this.paints.size()]);
            java.awt.Paint[] gradientPaints = cytanor.jfree.chart.ChartColor.makeBrighterDarkerGradient(array);
            this.paints = new java.util.ArrayList(gradientPaints.Length);
            java.util.Collections.addAll(this.paints, gradientPaints);
        }
    }
}
