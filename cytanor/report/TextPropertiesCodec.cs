/*
 * Reads, writes, checks and resolves two text values of a TextProperties: glyph orientation and
 * text rotation. Glyph orientation is stored as an int from 0 to 4 and written as a word.
 * WriteTextProperties maps 1 to 4 onto right, left, down and up, and ParseGlyphOrientation maps
 * those words back, ignoring case. Input arrives either through ParseTextProperty, keyed by XML
 * element name through the nested TextProperty enum, or through SetTextProperty, keyed by a
 * number. The Resolve methods pass each formula, its stored value and the Element's field to
 * FormulaEvaluator.
 */
using System;

namespace cytanor.report
{
    public sealed class TextPropertiesCodec : FormulaEvaluator
    {
        /// <summary>
        /// tp must be an Element at runtime; otherwise the cast throws InvalidCastException.
        /// </summary>
        public static int ResolveTextRotation(TextProperties tp)
        {
            return FormulaEvaluator.EvaluateInt(tp.getTextRotationFormula(), tp.getTextRotation(), ((Element)(object)tp).getField());
        }

        /// <summary>
        /// Collects entries in a buffer first, so the TextProperties wrapper is printed only when
        /// at least one value or formula is present. Entries sit one indent level deeper (i+1) than
        /// the wrapper.
        /// </summary>
        internal static void WriteTextProperties(TextProperties tp, java.io.PrintWriter pw, int i)
        {
            string indent = BaseUtils.getIndent(i);
            i++;
            java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
            // Zero is left out. Any value outside 0 to 4 is written as "unknown", which
            // ParseGlyphOrientation reads back as 0, so such a value does not survive a round
            // trip.
            if (tp.getGlyphOrientation() != 0)
            {
                string str;
                switch (tp.getGlyphOrientation())
                {
                    case 1:
                        str = "right";
                        break;
                    case 2:
                        str = "left";
                        break;
                    case 3:
                        str = "down";
                        break;
                    case 4:
                        str = "up";
                        break;
                    default:
                        str = "unknown";
                        break;
                }
                XmlHelper.AppendProperty(stringBuilder, i, TextProperty.GlyphOrientation.name(), str);
            }
            // Zero rotation is not written, mirroring how glyph orientation 0 is skipped.
            if (tp.getTextRotation() != 0)
            {
                XmlHelper.AppendProperty(stringBuilder, i, TextProperty.TextRotation.name(), java.lang.Integer.toString(tp.getTextRotation()));
            }
            if (tp.getGlyphOrientationFormula() != null)
            {
                tp.getGlyphOrientationFormula().WriteXml(stringBuilder, i, "glyph orientation");
            }
            if (tp.getTextRotationFormula() != null)
            {
                tp.getTextRotationFormula().WriteXml(stringBuilder, i, "text rotation");
            }
            if (stringBuilder.length() > 0)
            {
                pw.print(indent + "<" + "TextProperties" + ">\n");
                pw.print(stringBuilder.toString());
                pw.print(indent + "<" + "/" + "TextProperties" + ">\n");
            }
        }

        /// <summary>
        /// str is the element name, matched against the TextProperty constants, and its "value"
        /// attribute holds the data. An element without that attribute, or with an unknown name,
        /// changes nothing. The method always returns null.
        /// </summary>
        internal static cytanor.report.parser.NodeParser ParseTextProperty(TextProperties tp, string str, org.xml.sax.Attributes attributes)
        {
            string value = attributes.getValue("value");
            if (value == null)
            {
                return null;
            }
            TextProperty property = TextProperty.DefaultAttribute;
            try
            {
                property = TextProperty.valueOf(str);
            }
            catch (java.lang.IllegalArgumentException)
            {
            }
            if (property == TextProperty.GlyphOrientation)
            {
                tp.setGlyphOrientation(ParseGlyphOrientation(value));
            }
            else if (property == TextProperty.TextRotation)
            {
                // Rotation is stored here without ValidateTextRotation, so any integer is stored
                // (for example, 45); non-numeric text throws NumberFormatException.
                tp.setTextRotation(java.lang.Integer.parseInt(value));
            }
            return null;
        }

        internal static void ValidateGlyphOrientation(int i)
        {
            // Accepts exactly the codes ParseGlyphOrientation can return.
            if (i != 0 && i != 1 && i != 2 && i != 3 && i != 4)
            {
                throw ExceptionFactory.InvalidPropertyException("GlyphOrientation", i, null);
            }
        }

        internal static void ValidateTextRotation(int i)
        {
            // Only the right angles 0, 90, 180 and 270 pass; for example, 45 or -90 throws.
            if (i != 0)
            {
                if (i != 90)
                {
                    if (i != 180)
                    {
                        if (i != 270)
                        {
                            throw ExceptionFactory.InvalidPropertyException("TextRotation", i, null);
                        }
                    }
                }
            }
        }

        public static int ResolveGlyphOrientation(TextProperties tp)
        {
            return FormulaEvaluator.EvaluateInt(tp.getGlyphOrientationFormula(), tp.getGlyphOrientation(), ((Element)(object)tp).getField());
        }

        /// <summary>
        /// Key 1009 sets text rotation and key 1110 sets glyph orientation; any other key is
        /// ignored.
        /// </summary>
        internal static void SetTextProperty(TextProperties tp, int i, string str)
        {
            if (i != 1009)
            {
                if (i == 1110)
                {
                    tp.setGlyphOrientation(ParseGlyphOrientation(str));
                }
            }
            else
            {
                tp.setTextRotation(java.lang.Integer.parseInt(str));
            }
        }

        /// <summary>
        /// The comparison ignores case, so "RIGHT" gives 1. Any other string, including null and
        /// "unknown", gives 0.
        /// </summary>
        private static int ParseGlyphOrientation(string str)
        {
            if (string.Equals("right", str, StringComparison.OrdinalIgnoreCase))
            {
                return 1;
            }
            if (string.Equals("left", str, StringComparison.OrdinalIgnoreCase))
            {
                return 2;
            }
            if (string.Equals("down", str, StringComparison.OrdinalIgnoreCase))
            {
                return 3;
            }
            if (string.Equals("up", str, StringComparison.OrdinalIgnoreCase))
            {
                return 4;
            }
            return 0;
        }

        internal TextPropertiesCodec()
        {
        }

        /// <summary>
        /// Enum of the element names ParseTextProperty recognises. The GlyphOrientation and
        /// TextRotation names are also the keys WriteTextProperties emits, so renaming one changes
        /// both input and output.
        /// </summary>
        [Serializable]
        [IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
        public sealed class TextProperty : java.lang.Enum
        {
            internal static readonly TextProperty DefaultAttribute;
            internal static readonly TextProperty GlyphOrientation;
            internal static readonly TextProperty TextRotation;
            private static readonly TextProperty[] AllTextProperties;

            public static TextProperty[] values()
            {
                // Returns a copy, so the shared array cannot be modified by callers.
                return (TextProperty[])AllTextProperties.Clone();
            }

            public static TextProperty valueOf(string str)
            {
                // Throws IllegalArgumentException for an unknown name, which ParseTextProperty
                // catches.
                return (TextProperty)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<TextProperty>.Value, str);
            }

            private TextProperty(string str, int i) : base(str, i)
            {
            }

            public static TextProperty DefaultAttributeValue
            {
                get
                {
                    return DefaultAttribute;
                }
            }

            public static TextProperty GlyphOrientationValue
            {
                get
                {
                    return GlyphOrientation;
                }
            }

            public static TextProperty TextRotationValue
            {
                get
                {
                    return TextRotation;
                }
            }

            /// <summary>
            /// Ordinals 0 to 2 follow declaration order, as does the array values() copies.
            /// </summary>
            static TextProperty()
            {
                DefaultAttribute = new TextProperty("DefaultAttribute", 0);
                GlyphOrientation = new TextProperty("GlyphOrientation", 1);
                TextRotation = new TextProperty("TextRotation", 2);
                AllTextProperties = new TextProperty[]
                {
                    DefaultAttribute,
                    GlyphOrientation,
                    TextRotation
                };
            }
        }
    }
}
