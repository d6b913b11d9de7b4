/*
 * Describes one graphic style for the ODS spreadsheet writer. It holds stroke width, colour, fill
 * kind, fill name, opacity, stroke opacity, a stroke on/off flag, and an optional dash style
 * obtained from the writer. Every constructor starts from the same defaults and then overrides a
 * subset: one for strokes with a border style, one for a plain colour, one for named fills and one
 * for a kind alone. WriteOpen emits a style:graphic-properties element whose attributes depend on
 * the fill kind, chosen through FillKindSwitchMap. equals and hashCode cover the base and every
 * field, so styles built with the same values compare equal.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    [global::IKVM.Attributes.SourceFile("SourceFile")]
    internal class GraphicStyle : IStyleOwner
    {
        /// <summary>
        /// Written as svg:stroke-width only for Draw; it stays at 0.01 unless the border-style
        /// constructor sets it.
        /// </summary>
        private float strokeWidth;

        /// <summary>
        /// RGB value. For FillSolid, -1 means no fill colour is written; for Draw and Text it
        /// becomes the stroke colour.
        /// </summary>
        private int color;

        /// <summary>
        /// Selects the attribute set in WriteOpen. Every constructor overwrites the Draw default
        /// with its kind argument.
        /// </summary>
        private FillKind fillKind;

        /// <summary>
        /// Name of a gradient or bitmap; only the string-name constructor sets it, otherwise it
        /// stays null.
        /// </summary>
        private string fillName;

        /// <summary>
        /// Written as draw:opacity, and only for Draw.
        /// </summary>
        private float opacity;

        /// <summary>
        /// Written only when below 100, so the default of 100 leaves svg:stroke-opacity out.
        /// </summary>
        private float strokeOpacity;

        /// <summary>
        /// When false, WriteOpen adds draw:stroke none; only the border-style constructor keeps the
        /// default true.
        /// </summary>
        private bool stroked;

        /// <summary>
        /// Non-null only for two border styles; WriteOpen then writes a dash stroke that refers to
        /// this style's name.
        /// </summary>
        private BorderLineStyle dashStyle;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 132, 130, 239, 45, 108, 104, 140, 108, 108,
            232, 78, 104, 113, 113, 149, 136, 106, 105, 108,
            108
        })]
        internal GraphicStyle(OdsWriter writer, FillKind kind, CellBorders.BorderStyle borderStyle, float width, int rgb) : base(writer, "graphic")
        {
            // These defaults are repeated in each constructor, and the assignments after them
            // override kind, width, colour and opacity.
            strokeWidth = 0.01f;
            color = 0;
            fillKind = FillKind.Draw;
            opacity = 100f;
            strokeOpacity = 100f;
            stroked = true;
            fillKind = kind;
            // Only baD and baE get a dash style. The writer creates one for the border style and
            // width, and the value CacheCellStyle returns replaces it, so the field holds the
            // cached instance.
            if (borderStyle == CellBorders.BorderStyle.baD || borderStyle == CellBorders.BorderStyle.baE)
            {
                dashStyle = writer.CreateCellStyle(borderStyle, width);
                dashStyle = writer.CacheCellStyle(dashStyle);
            }
            else
            {
                // Any other border style, including the baB used by the shorter constructor,
                // leaves the stroke without a dash.
                dashStyle = null;
            }
            strokeWidth = width;
            color = rgb;
            // Opacity ends at 0 here while stroke opacity stays 100. So WriteOpen for Draw writes
            // draw:opacity from 0 and omits svg:stroke-opacity.
            opacity = 0f;
            strokeOpacity = 100f;
        }

        /// <summary>
        /// Delegates with border style baB, which gives no dash style.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 126, 66, 116
        })]
        internal GraphicStyle(OdsWriter writer, FillKind kind, float width, int rgb) : this(writer, kind, CellBorders.BorderStyle.baB, width, rgb)
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 124, 130, 239, 13, 108, 104, 140, 108, 108,
            232, 110, 104, 104, 104
        })]
        internal GraphicStyle(OdsWriter writer, FillKind kind, int rgb) : base(writer, "graphic")
        {
            // Colour-only form: the stroke is turned off, while width and both opacities keep
            // their defaults.
            strokeWidth = 0.01f;
            color = 0;
            fillKind = FillKind.Draw;
            opacity = 100f;
            strokeOpacity = 100f;
            stroked = true;
            fillKind = kind;
            color = rgb;
            stroked = false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 121, 162, 239, 0, 108, 104, 140, 108, 108,
            232, 123, 104, 104, 104
        })]
        internal GraphicStyle(OdsWriter writer, FillKind kind, string name) : base(writer, "graphic")
        {
            // Named-fill form: the name is kept for the gradient or bitmap reference, colour stays
            // 0 and the stroke is off.
            strokeWidth = 0.01f;
            color = 0;
            fillKind = FillKind.Draw;
            opacity = 100f;
            strokeOpacity = 100f;
            stroked = true;
            fillKind = kind;
            fillName = name;
            stroked = false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 118, 162, 239, 159, 180, 108, 104, 140, 108,
            108, 232, 160, 71, 104, 104
        })]
        internal GraphicStyle(OdsWriter writer, FillKind kind) : base(writer, "graphic")
        {
            // Kind-only form: the stroke is off, colour is 0 and there is no fill name. For
            // FillSolid this writes colour 0, not a missing fill.
            strokeWidth = 0.01f;
            color = 0;
            fillKind = FillKind.Draw;
            opacity = 100f;
            strokeOpacity = 100f;
            stroked = true;
            fillKind = kind;
            stroked = false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 115, 98, 127, 4
        })]
        internal override void SetNumberedName(int i)
        {
            // Names take the form gr followed by the number; for example, 7 gives gr7.
            setName(new global::java.lang.StringBuilder().append("gr").append(i).toString());
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[]
        {
            "javax.xml.stream.XMLStreamException",
            "cytanor.report.ReportException"
        })]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 113, 98, 103, 104, 236, 105, 105, 177, 159,
            023, 119, 113, 113, 113, 134, 119, 119, 119, 110,
            151, 105, 113, 183, 113, 113, 134, 106, 156, 145,
            134, 113, 114, 134, 113, 114, 134, 113, 113, 113,
            113, 113, 113, 113, 113, 113, 113, 241, 73, 105
        })]
        internal override void WriteOpen()
        {
            // The base's output is written first, then the properties element, which the
            // EndElement at the end of this method closes.
            base.WriteOpen();
            OdsWriter writer = GetWriter();
            writer.StartElement("style:graphic-properties");
            // Stroke none is written before the kind-specific attributes. So a non-stroked Draw
            // style still gets stroke width and colour attributes after it.
            if (!stroked)
            {
                writer.WriteAttribute("draw:stroke", "none");
            }

            // The switch goes through OrdinalMap rather than the raw ordinal. Draw has ordinal 0
            // but maps to case 2, Text (ordinal 5) maps to case 1, and FillImage (ordinal 4) maps
            // to case 6.
            switch (FillKindSwitchMap.OrdinalMap[fillKind.ordinal()])
            {
                // Text: outline colour only, fixed size and no area fill.
                case 1:
                    writer.WriteAttribute("svg:stroke-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(color));
                    writer.WriteAttribute("draw:auto-grow-height", "false");
                    writer.WriteAttribute("draw:auto-grow-width", "false");
                    writer.WriteAttribute("draw:fill", "none");
                    break;
                // Draw: the full stroke description, with text anchored top-left.
                case 2:
                    writer.WriteAttribute("svg:stroke-width", cytanor.report.renderer.od.OdFormatter.FormatScaledCentimeterFloat(strokeWidth));
                    writer.WriteAttribute("svg:stroke-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(color));
                    writer.WriteAttribute("draw:opacity", cytanor.report.renderer.od.OdFormatter.FormatPercentFloat(opacity));
                    if (strokeOpacity < 100f)
                    {
                        writer.WriteAttribute("svg:stroke-opacity", cytanor.report.renderer.od.OdFormatter.FormatPercentFloat(strokeOpacity));
                    }

                    // Only the border-style constructor sets a dash style, and that constructor
                    // keeps stroked true. So dash never appears together with the earlier stroke
                    // none.
                    if (dashStyle != null)
                    {
                        writer.WriteAttribute("draw:stroke", "dash");
                        writer.WriteAttribute("draw:stroke-dash", dashStyle.getName());
                    }

                    writer.WriteAttribute("draw:textarea-horizontal-align", "left");
                    writer.WriteAttribute("draw:textarea-vertical-align", "top");
                    break;
                case 3:
                    // -1 stands for no fill colour; any other value, including the default 0, is
                    // written as a hex colour.
                    if (color != -1)
                    {
                        writer.WriteAttribute("draw:fill-color", cytanor.report.renderer.od.OdFormatter.FormatHexColor(color));
                    }
                    else
                    {
                        writer.WriteAttribute("draw:fill", "none");
                    }

                    break;
                case 4:
                    // The gradient and bitmap cases refer to fillName, which is null unless the
                    // named-fill constructor was used.
                    writer.WriteAttribute("draw:fill", "gradient");
                    writer.WriteAttribute("draw:fill-gradient-name", fillName);
                    break;
                case 5:
                    writer.WriteAttribute("draw:fill", "bitmap");
                    writer.WriteAttribute("draw:fill-image-name", fillName);
                    break;
                case 6:
                    // Image: no area fill, fixed neutral image adjustments, no clipping and no
                    // mirroring.
                    writer.WriteAttribute("draw:fill", "none");
                    writer.WriteAttribute("draw:color-mode", "standard");
                    writer.WriteAttribute("draw:luminance", "0%");
                    writer.WriteAttribute("draw:contrast", "0%");
                    writer.WriteAttribute("draw:gamma", "100%");
                    writer.WriteAttribute("draw:red", "0%");
                    writer.WriteAttribute("draw:green", "0%");
                    writer.WriteAttribute("draw:blue", "0%");
                    writer.WriteAttribute("fo:clip", "rect(0cm, 0cm, 0cm, 0cm)");
                    writer.WriteAttribute("draw:image-opacity", "100%");
                    writer.WriteAttribute("style:mirror", "none");
                    break;
            }

            writer.EndElement();
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 81, 98, 105
        })]
        internal virtual void SetStrokeOpacity(float value)
        {
            // The only value that can change after construction; anything under 100 makes
            // WriteOpen emit svg:stroke-opacity for Draw. It also feeds equals and hashCode, so
            // both results change with it.
            strokeOpacity = value;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 79, 98, 100, 103, 103, 100, 105, 111, 125,
            116, 127, 0, 127, 0, 127, 0, 116, 116
        })]
        public override int hashCode()
        {
            // Starts from the base hash and folds in each field with a multiplier of 31. Booleans
            // use 1231 and 1237 like Boolean.hashCode, floats use their bit patterns, and null
            // references count as 0.
            int result = base.hashCode();
            result = 31 * result + color;
            result = 31 * result + (!stroked ? 1237 : 1231);
            result = 31 * result + global::java.lang.Float.floatToIntBits(opacity);
            result = 31 * result + (fillName != null ? global::java.lang.String.instancehelper_hashCode(fillName) : 0);
            result = 31 * result + (dashStyle != null ? dashStyle.hashCode() : 0);
            result = 31 * result + (fillKind != null ? fillKind.hashCode() : 0);
            result = 31 * result + global::java.lang.Float.floatToIntBits(strokeOpacity);
            return 31 * result + global::java.lang.Float.floatToIntBits(strokeWidth);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[]
        {
            159, 74, 130, 101, 131, 106, 131, 111, 131, 104,
            111, 131, 111, 131, 121, 131, 105, 105, 131, 116,
            131, 105, 105, 131, 116, 131, 111, 131, 121, 131,
            121, 131
        })]
        public override bool equals(object obj)
        {
            // Checks the same fields as hashCode, in the same bit-level way, so equal styles
            // always have equal hashes.
            if (this == obj)
            {
                return true;
            }

            if (!base.equals(obj))
            {
                return false;
            }

            // Requires an exact type match, so an instance of a subclass never equals a
            // GraphicStyle.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            GraphicStyle other = (GraphicStyle)obj;
            if (color != other.color)
            {
                return false;
            }

            if (stroked != other.stroked)
            {
                return false;
            }

            if (global::java.lang.Float.floatToIntBits(opacity) != global::java.lang.Float.floatToIntBits(other.opacity))
            {
                return false;
            }

            // Fill names and dash styles count as equal when both are null, or when their own
            // equality holds.
            if (fillName == null)
            {
                if (other.fillName != null)
                {
                    return false;
                }
            }
            else if (!global::java.lang.String.instancehelper_equals(fillName, other.fillName))
            {
                return false;
            }

            if (dashStyle == null)
            {
                if (other.dashStyle != null)
                {
                    return false;
                }
            }
            else if (!dashStyle.equals(other.dashStyle))
            {
                return false;
            }

            // Enum constants are single instances, so comparing references is enough.
            if (fillKind != other.fillKind)
            {
                return false;
            }

            // Floats are compared by bit pattern, so NaN equals NaN and 0.0 differs from -0.0.
            if (global::java.lang.Float.floatToIntBits(strokeOpacity) != global::java.lang.Float.floatToIntBits(other.strokeOpacity))
            {
                return false;
            }

            if (global::java.lang.Float.floatToIntBits(strokeWidth) != global::java.lang.Float.floatToIntBits(other.strokeWidth))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A Java-style enum of the six fill kinds. Declaration order fixes the ordinals 0 to 5,
        /// which FillKindSwitchMap reads.
        /// </summary>
        [global::System.Serializable]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
        [global::IKVM.Attributes.Signature("Ljava/lang/Enum<Lcom/solrivik/report/renderer/od/ods/br$a;>;")]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Enum)]
        internal sealed class FillKind : global::java.lang.Enum
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind Draw;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind FillSolid;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind FillGradient;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind FillBitmap;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind FillImage;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Public | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Enum)]
            public static FillKind Text;

            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            private static FillKind[] allValues;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::System.Runtime.CompilerServices.SpecialName]
            public static void InitializeConstants()
            {
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.Signature("()V")]
            [global::IKVM.Attributes.LineNumberTable(19)]
            private FillKind(string name, int ordinal) : base(name, ordinal)
            {
                global::System.GC.KeepAlive(this);
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(19)]
            public static FillKind[] values()
            {
                // Returns a copy, so callers cannot change the shared array of constants.
                return (FillKind[])allValues.Clone();
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::IKVM.Attributes.LineNumberTable(19)]
            public static FillKind valueOf(string name)
            {
                // Looks up by the declared constant name, such as FILL_SOLID, not the C# field
                // name; an unknown name throws.
                return (FillKind)global::java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<FillKind>.Value, name);
            }

            [global::IKVM.Attributes.LineNumberTable(new byte[]
            {
                159, 137, 66, 63, 66
            })]
            static FillKind()
            {
                // These strings are the names that valueOf accepts and that each constant reports.
                Draw = new FillKind("DRAW", 0);
                FillSolid = new FillKind("FILL_SOLID", 1);
                FillGradient = new FillKind("FILL_GRADIENT", 2);
                FillBitmap = new FillKind("FILL_BITMAP", 3);
                FillImage = new FillKind("FILL_IMAGE", 4);
                Text = new FillKind("TEXT", 5);
                allValues = new FillKind[]
                {
                    Draw,
                    FillSolid,
                    FillGradient,
                    FillBitmap,
                    FillImage,
                    Text
                };
            }
        }

        /// <summary>
        /// Maps each FillKind ordinal to the case number used by WriteOpen's switch.
        /// </summary>
        [global::System.Runtime.CompilerServices.SpecialName]
        [global::IKVM.Attributes.InnerClass(null, global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
        [global::IKVM.Attributes.EnclosingMethod(null, null, null)]
        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Super | global::IKVM.Attributes.Modifiers.Synthetic)]
        internal class FillKindSwitchMap : global::java.lang.Object
        {
            [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
            internal static int[] OrdinalMap;

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            [global::System.Runtime.CompilerServices.SpecialName]
            public static void InitializeOrdinalMap()
            {
            }

            [global::IKVM.Attributes.LineNumberTable(164)]
            static FillKindSwitchMap()
            {
                // The array is sized from values(), so every kind has a slot. A slot left at 0
                // would match no case, but all six kinds are assigned here.
                OrdinalMap = new int[FillKind.values().Length];
                OrdinalMap[FillKind.Text.ordinal()] = 1;
                OrdinalMap[FillKind.Draw.ordinal()] = 2;
                OrdinalMap[FillKind.FillSolid.ordinal()] = 3;
                OrdinalMap[FillKind.FillGradient.ordinal()] = 4;
                OrdinalMap[FillKind.FillBitmap.ordinal()] = 5;
                OrdinalMap[FillKind.FillImage.ordinal()] = 6;
            }
        }
    }
}
