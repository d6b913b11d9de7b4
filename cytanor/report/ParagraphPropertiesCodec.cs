/*
 * Reads, writes, checks and resolves five paragraph layout values: first-line, left and right
 * indent, and relative and absolute line spacing. SetParagraphAttribute turns a named string value
 * into a typed setter call on a ParagraphProperties, choosing the setter through the nested
 * ParagraphAttribute enum. WriteParagraphAttributes goes the other way: it appends only the values
 * that differ from Element.ExtendedDefaults, then any formulas. The Validate methods throw on
 * out-of-range values. The Resolve methods pass each formula, its stored value and the Element's
 * field to FormulaEvaluator.
 */
using System;

namespace cytanor.report
{
    public sealed class ParagraphPropertiesCodec : FormulaEvaluator
    {
        /// <summary>
        /// A null value leaves pp untouched. Non-numeric text for a numeric attribute makes
        /// parseInt or parseDouble throw NumberFormatException, and nothing here catches it.
        /// Negative numbers are dropped silently rather than rejected, unlike the Validate methods.
        /// For example, name "LeftIndent" with value "-5" parses to -5 and returns without calling
        /// setLeftIndent.
        /// </summary>
        public static void SetParagraphAttribute(ParagraphProperties pp, string name, string value)
        {
            if (value == null)
            {
                return;
            }
            // A name that matches no enum constant keeps DefaultAttribute, as does the literal
            // name "DefaultAttribute", and both go to the generic string handler at the end.
            ParagraphAttribute attribute = ParagraphAttribute.DefaultAttribute;
            try
            {
                // Enum.valueOf matches the exact, case-sensitive constant name, so "leftindent" is
                // not LeftIndent and falls through to the default branch.
                attribute = ParagraphAttribute.valueOf(name);
            }
            catch (java.lang.IllegalArgumentException)
            {
            }
            if (attribute == ParagraphAttribute.IndentFirstLine)
            {
                // First-line indent has no sign check, so negative values are stored as given.
                pp.setFirstLineIndent(java.lang.Integer.parseInt(value));
            }
            else if (attribute == ParagraphAttribute.LeftIndent)
            {
                int leftIndent = java.lang.Integer.parseInt(value);
                if (leftIndent >= 0)
                {
                    pp.setLeftIndent(leftIndent);
                }
            }
            else if (attribute == ParagraphAttribute.RightIndent)
            {
                int rightIndent = java.lang.Integer.parseInt(value);
                if (rightIndent >= 0)
                {
                    pp.setRightIndent(rightIndent);
                }
            }
            else if (attribute == ParagraphAttribute.LineSpacingRelative)
            {
                double relative = java.lang.Double.parseDouble(value);
                // Negatives are skipped except double.MinValue, the one negative value let
                // through; WriteParagraphAttributes and ValidateLineSpacingRelative compare
                // against that same value.
                if (relative < 0 && relative != double.MinValue)
                {
                    return;
                }
                pp.setLineSpacingRelative(java.lang.Double.parseDouble(value));
            }
            else if (attribute == ParagraphAttribute.LineSpacingAbsolute)
            {
                int absolute = java.lang.Integer.parseInt(value);
                // int.MinValue is the only negative value accepted here, the same value
                // WriteParagraphAttributes tests before writing relative spacing.
                if (absolute < 0 && absolute != int.MinValue)
                {
                    return;
                }
                pp.setLineSpacingAbsolute(absolute);
            }
            else if (attribute == ParagraphAttribute.DefaultAttribute)
            {
                // Only an Element receives unrecognised names; for any other ParagraphProperties
                // the pair is ignored.
                if (pp is Element)
                {
                    ((Element)(object)pp).ApplyStringProperty(name, value);
                }
            }
        }

        /// <summary>
        /// Appends one property for each value that differs from its Element.ExtendedDefaults
        /// entry, looked up by the numeric key passed to MatchesInt or MatchesDouble. It then
        /// appends one entry for each non-null formula, all at indent level i. Each property key is
        /// the enum constant's name().
        /// </summary>
        public static void WriteParagraphAttributes(ParagraphProperties pp, java.lang.StringBuilder sb, int i)
        {
            if (!Element.ExtendedDefaults.MatchesInt(1062, pp.getFirstLineIndent()))
            {
                XmlHelper.AppendProperty(sb, i, ParagraphAttribute.IndentFirstLine.name(), XmlHelper.IntToString(pp.getFirstLineIndent()));
            }
            if (!Element.ExtendedDefaults.MatchesInt(1063, pp.getLeftIndent()))
            {
                XmlHelper.AppendProperty(sb, i, ParagraphAttribute.LeftIndent.name(), XmlHelper.IntToString(pp.getLeftIndent()));
            }
            if (!Element.ExtendedDefaults.MatchesInt(1064, pp.getRightIndent()))
            {
                XmlHelper.AppendProperty(sb, i, ParagraphAttribute.RightIndent.name(), XmlHelper.IntToString(pp.getRightIndent()));
            }
            // Relative spacing is written only while absolute spacing holds int.MinValue. Absolute
            // spacing, in the next block, is written only while relative spacing is within 0.01 of
            // double.MinValue.
            if (!Element.ExtendedDefaults.MatchesDouble(121212, pp.getLineSpacingRelative()) && pp.getLineSpacingAbsolute() == int.MinValue)
            {
                XmlHelper.AppendProperty(sb, i, ParagraphAttribute.LineSpacingRelative.name(), XmlHelper.DoubleToString(pp.getLineSpacingRelative()));
            }
            if (!Element.ExtendedDefaults.MatchesInt(121213, pp.getLineSpacingAbsolute()) && Math.Abs(pp.getLineSpacingRelative() - double.MinValue) < 0.01)
            {
                XmlHelper.AppendProperty(sb, i, ParagraphAttribute.LineSpacingAbsolute.name(), XmlHelper.IntToString(pp.getLineSpacingAbsolute()));
            }
            // Formulas are written even when the matching plain value was skipped above, each
            // tagged with a readable label.
            if (pp.getFirstLineIndentFormula() != null)
            {
                pp.getFirstLineIndentFormula().WriteXml(sb, i, "indent first line");
            }
            if (pp.getLeftIndentFormula() != null)
            {
                pp.getLeftIndentFormula().WriteXml(sb, i, "left indent");
            }
            if (pp.getRightIndentFormula() != null)
            {
                pp.getRightIndentFormula().WriteXml(sb, i, "right indent");
            }
            if (pp.getLineSpacingAbsoluteFormula() != null)
            {
                pp.getLineSpacingAbsoluteFormula().WriteXml(sb, i, "line spacing absolute");
            }
            if (pp.getLineSpacingRelativeFormula() != null)
            {
                pp.getLineSpacingRelativeFormula().WriteXml(sb, i, "line spacing relative");
            }
        }

        public static void ValidateFirstLineIndent(int i)
        {
        }

        /// <summary>
        /// Unlike SetParagraphAttribute, which skips negatives silently, this throws; zero passes.
        /// </summary>
        public static void ValidateLeftIndent(int i)
        {
            if (i < 0)
            {
                throw ExceptionFactory.NegativeParameterException("leftIndent", i, null);
            }
        }

        public static void ValidateRightIndent(int i)
        {
            if (i < 0)
            {
                throw ExceptionFactory.NegativeParameterException("rightIndent", i, null);
            }
        }

        /// <summary>
        /// int.MinValue is the one negative value accepted, matching the check in
        /// SetParagraphAttribute.
        /// </summary>
        public static void ValidateLineSpacingAbsolute(int i)
        {
            if (i < 0 && i != int.MinValue)
            {
                throw ExceptionFactory.NegativeParameterException("lineSpacingAbsolute", i, null);
            }
        }

        public static void ValidateLineSpacingRelative(double d)
        {
            // At the magnitude of double.MinValue, a 0.001 tolerance matches only double.MinValue
            // itself, so every other negative number throws.
            if (d < 0 && Math.Abs(d - double.MinValue) > 0.001)
            {
                throw ExceptionFactory.InvalidArgumentException(java.lang.Double.toString(d), "lineSpacingRelative", null);
            }
        }

        /// <summary>
        /// Each Resolve method casts pp to Element to reach its field, so pp must be an Element at
        /// runtime or the cast throws InvalidCastException.
        /// </summary>
        public static int ResolveFirstLineIndent(ParagraphProperties pp)
        {
            return FormulaEvaluator.EvaluateInt(pp.getFirstLineIndentFormula(), pp.getFirstLineIndent(), ((Element)(object)pp).getField());
        }

        public static int ResolveLeftIndent(ParagraphProperties pp)
        {
            return FormulaEvaluator.EvaluateInt(pp.getLeftIndentFormula(), pp.getLeftIndent(), ((Element)(object)pp).getField());
        }

        public static int ResolveRightIndent(ParagraphProperties pp)
        {
            return FormulaEvaluator.EvaluateInt(pp.getRightIndentFormula(), pp.getRightIndent(), ((Element)(object)pp).getField());
        }

        public static int ResolveLineSpacingAbsolute(ParagraphProperties pp)
        {
            return FormulaEvaluator.EvaluateInt(pp.getLineSpacingAbsoluteFormula(), pp.getLineSpacingAbsolute(), ((Element)(object)pp).getField());
        }

        public static double ResolveLineSpacingRelative(ParagraphProperties pp)
        {
            // Follows the same pattern as the int resolvers, but goes through EvaluateDouble for
            // the fractional relative spacing.
            return FormulaEvaluator.EvaluateDouble(pp.getLineSpacingRelativeFormula(), pp.getLineSpacingRelative(), ((Element)(object)pp).getField());
        }

        internal ParagraphPropertiesCodec()
        {
        }

        /// <summary>
        /// Java-style enum of the attribute names SetParagraphAttribute accepts. Each constant's
        /// name() is also the key WriteParagraphAttributes writes, so renaming a constant changes
        /// both the accepted input and the output.
        /// </summary>
        [Serializable]
        [IKVM.Attributes.InnerClass(null, IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Static | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Enum)]
        [IKVM.Attributes.Modifiers(IKVM.Attributes.Modifiers.Public | IKVM.Attributes.Modifiers.Final | IKVM.Attributes.Modifiers.Super | IKVM.Attributes.Modifiers.Enum)]
        public sealed class ParagraphAttribute : java.lang.Enum
        {
            internal static readonly ParagraphAttribute DefaultAttribute;
            internal static readonly ParagraphAttribute IndentFirstLine;
            internal static readonly ParagraphAttribute LeftIndent;
            internal static readonly ParagraphAttribute RightIndent;
            internal static readonly ParagraphAttribute LineSpacingRelative;
            internal static readonly ParagraphAttribute LineSpacingAbsolute;
            private static readonly ParagraphAttribute[] AllAttributes;

            public static ParagraphAttribute[] values()
            {
                // Returns a copy, so callers cannot reorder or overwrite the shared array.
                return (ParagraphAttribute[])AllAttributes.Clone();
            }

            public static ParagraphAttribute valueOf(string name)
            {
                // Throws IllegalArgumentException for an unknown name, which SetParagraphAttribute
                // catches.
                return (ParagraphAttribute)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<ParagraphAttribute>.Value, name);
            }

            private ParagraphAttribute(string str, int i) : base(str, i)
            {
            }

            /// <summary>
            /// Ordinals 0 to 5 follow declaration order, and AllAttributes keeps the same order,
            /// which values() exposes.
            /// </summary>
            static ParagraphAttribute()
            {
                DefaultAttribute = new ParagraphAttribute("DefaultAttribute", 0);
                IndentFirstLine = new ParagraphAttribute("IndentFirstLine", 1);
                LeftIndent = new ParagraphAttribute("LeftIndent", 2);
                RightIndent = new ParagraphAttribute("RightIndent", 3);
                LineSpacingRelative = new ParagraphAttribute("LineSpacingRelative", 4);
                LineSpacingAbsolute = new ParagraphAttribute("LineSpacingAbsolute", 5);
                AllAttributes = new ParagraphAttribute[]
                {
                    DefaultAttribute,
                    IndentFirstLine,
                    LeftIndent,
                    RightIndent,
                    LineSpacingRelative,
                    LineSpacingAbsolute
                };
            }

            /// <summary>
            /// These public read-only accessors expose the internal constants to code outside the
            /// assembly.
            /// </summary>
            public static ParagraphAttribute DefaultAttributeValue
            {
                get
                {
                    return DefaultAttribute;
                }
            }

            public static ParagraphAttribute IndentFirstLineValue
            {
                get
                {
                    return IndentFirstLine;
                }
            }

            public static ParagraphAttribute LeftIndentValue
            {
                get
                {
                    return LeftIndent;
                }
            }

            public static ParagraphAttribute RightIndentValue
            {
                get
                {
                    return RightIndent;
                }
            }

            public static ParagraphAttribute LineSpacingRelativeValue
            {
                get
                {
                    return LineSpacingRelative;
                }
            }

            public static ParagraphAttribute LineSpacingAbsoluteValue
            {
                get
                {
                    return LineSpacingAbsolute;
                }
            }
        }
    }
}
