/*
 * Maps CSS property names to the constants of the nested Attribute enum, and offers static helpers
 * that write typed style values into Swing attribute sets. The CSS static constructor calls
 * Attribute.values(), so Attribute's own static constructor has finished and all 83 constants
 * exist before the name table is filled. After that, getAttribute only reads the table. The three
 * is-methods look values up with AttributeFinder keys, while the setters store under Attribute
 * keys, so the two sides use different key types. UnknownAttribute, a subclass of CSS, carries a
 * property name that has no constant.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.html.finder;
using cytanor.html.parser.converter;
using java.util;
using javax.swing.text;

namespace cytanor.html.css
{
	/// <summary>
	/// Static helpers over Swing attribute sets. Setters always add a typed value under one
	/// Attribute key, replacing any value already held there. Readers resolve a value through
	/// StyleResolver.
	/// </summary>
	public class CSS : java.lang.Object
    {
        /// <summary>
        /// Runs once, before any static member of CSS is used and before the first CSS or
        /// UnknownAttribute instance is built. That is why getAttribute always finds ATTRIBUTE_MAP
        /// set.
        /// </summary>
        static CSS()
        {
            // Builds the name-to-attribute lookup once per type. Every constant is keyed by its
            // CSS name from toString, for example "font-size" maps to FONT_SIZE, and not by its
            // enum name.
            Hashtable hashtable = new();
            // values returns a copy of the array, so this loop cannot change the order held by
            // Attribute.
            var attributes = Attribute.values();
            // Caching the length fixes the loop at the 83 entries of the copied array, which
            // covers ordinals 0 through 82.
            var length = attributes.Length;
            for (var i = 0; i < length; i++)
            {
                var attribute = attributes[i];
                // All 83 CSS names are distinct, so after the loop the table holds 83 entries.
                // Each entry maps a name to its own constant.
                hashtable.put(attribute.toString(), attribute);
            }
            // Prefixed transform names are added after the loop, so "-webkit-transform",
            // "-ms-transform" and "-moz-transform" all resolve to the same TRANSFORM constant as
            // "transform". A put with a key that is already present would replace the earlier
            // entry.
            hashtable.put("-webkit-transform", Attribute.TRANSFORM);
            hashtable.put("-ms-transform", Attribute.TRANSFORM);
            // The three transform aliases raise the count to 86 entries. None of them clashes with
            // a name added by the loop.
            hashtable.put("-moz-transform", Attribute.TRANSFORM);
            // Prefixed transform-origin names share TRANSFORM_ORIGIN in the same way, so a lookup
            // never has to strip a vendor prefix.
            hashtable.put("-webkit-transform-origin", Attribute.TRANSFORM_ORIGIN);
            hashtable.put("-ms-transform-origin", Attribute.TRANSFORM_ORIGIN);
            // With these three aliases the table ends at 89 entries, and six of those keys are
            // vendor-prefixed aliases.
            hashtable.put("-moz-transform-origin", Attribute.TRANSFORM_ORIGIN);
            // The table is published to the static field only once it is complete, so getAttribute
            // never sees a table holding only some of the names.
            CSS.ATTRIBUTE_MAP = hashtable;
        }

        /// <summary>
        /// This is a java.util.Hashtable from CSS name to Attribute. Only the static constructor
        /// writes it, and getAttribute is its one reader.
        /// </summary>
        private static Hashtable ATTRIBUTE_MAP;

        /// <summary>
        /// The color goes under COLOR, the constant that the table maps from "color". A later call
        /// on the same set replaces this value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setTextColor(MutableAttributeSet a, java.awt.Color color) => a.addAttribute(Attribute.COLOR, new ColorValue(color));

        /// <summary>
        /// A null result, or a value of some other type, fails the pattern and yields false. A
        /// FontWeight whose isBold() is false also yields false. The ternary returns the same value
        /// as the &amp;&amp; expression.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isBold(Element element) => StyleResolver.getAttributeValue(element, AttributeFinder.FONT_WEIGHT) is FontWeight fontWeight && fontWeight.isBold() ? true : false;

        /// <summary>
        /// This follows the same path as isBold: no FONT_STYLE value, a value that is not a
        /// FontStyle, or a FontStyle whose isItalic() is false all give false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isItalic(Element element) => StyleResolver.getAttributeValue(element, AttributeFinder.FONT_STYLE) is FontStyle fontStyle && fontStyle.isItalic() ? true : false;

        /// <summary>
        /// Only a decoration code of exactly 1 counts as underline. Any other code, or no
        /// TEXT_DECORATION value at all, yields false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool isUnderline(Element element) => StyleResolver.getAttributeValue(element, AttributeFinder.TEXT_DECORATION) is TextDecoration textDecoration && textDecoration.getDecoration() == TextDecoration.UNDERLINE;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontWeight(MutableAttributeSet attributeSet, bool bold)
        {
            // The bool makes a round trip through 0 and 1 and back to a bool, so FontWeight
            // receives exactly the bold flag.
            int num = bold ? 1 : 0;
            FontWeight fontWeight = new(num != 0);
            // The value is stored under Attribute.FONT_WEIGHT, but isBold asks StyleResolver for
            // AttributeFinder.FONT_WEIGHT. Whether a value set here is seen by isBold is decided
            // inside StyleResolver.
            attributeSet.addAttribute(Attribute.FONT_WEIGHT, fontWeight);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontStyle(MutableAttributeSet a, bool italic)
        {
            // Same round trip as setFontWeight: FontStyle receives exactly the italic flag.
            int num = italic ? 1 : 0;
            FontStyle fontStyle = new(num != 0);
            // The value goes under Attribute.FONT_STYLE, while isItalic reads through
            // AttributeFinder.FONT_STYLE, so the two key types differ as they do for font weight.
            a.addAttribute(Attribute.FONT_STYLE, fontStyle);
        }

        /// <summary>
        /// The code is passed on with no range check here. isUnderline only returns true for a
        /// value whose getDecoration() equals TextDecoration.UNDERLINE.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setTextDecoration(MutableAttributeSet a, int decoration)
        {
            // Any int is accepted, including 0 and negative values. What TextDecoration does with
            // a code it does not know is left to that class.
            TextDecoration textDecoration = new(decoration);
            a.addAttribute(Attribute.TEXT_DECORATION, textDecoration);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontFamily(MutableAttributeSet a, string family)
        {
            // The family string is handed to FontFamily exactly as given. Nothing here trims it or
            // splits a comma-separated list.
            FontFamily fontFamily = new(family);
            a.addAttribute(Attribute.FONT_FAMILY, fontFamily);
        }

        /// <summary>
        /// The float overload keeps a fractional size such as 10.5f. The int overload below cannot
        /// take that value. A call with an int literal such as 12 picks the int overload, and 12f
        /// picks this one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontSizePT(MutableAttributeSet a, float size)
        {
            FontSize fontSize = new(size, true);
            a.addAttribute(Attribute.FONT_SIZE, fontSize);
        }

        /// <summary>
        /// The integer overload also passes true for points. It is kept apart from setFontSize,
        /// which passes false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontSizePT(MutableAttributeSet attributeSet, int size)
        {
            // setFontSizePT(a, 12) builds FontSize(12, true), while setFontSize(a, 12) builds
            // FontSize(12, false). The two calls differ only in that flag.
            var fontSize = new FontSize(size, true);
            attributeSet.addAttribute(Attribute.FONT_SIZE, fontSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setFontSize(MutableAttributeSet a, int size)
        {
            // This writes the same FONT_SIZE key as both setFontSizePT overloads. On one set, the
            // last call wins: setFontSizePT(a, 12) followed by setFontSize(a, 14) leaves
            // FontSize(14, false).
            var fontSize = new FontSize(size, false);
            a.addAttribute(Attribute.FONT_SIZE, fontSize);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void setMarginLeft(MutableAttributeSet a, int pixels)
        {
            // The pixel count is turned into a CSS length string for LengthUnit to parse, for
            // example 12 becomes "12px" and -5 becomes "-5px".
            var lengthUnit = new LengthUnit($"{pixels}px");
            // Only the MARGIN_LEFT key is written. MARGIN is a separate key, so a MARGIN entry
            // already in the set stays next to this one and is not changed.
            a.addAttribute(Attribute.MARGIN_LEFT, lengthUnit);
        }

        /// <summary>
        /// Resolves a property name, including the prefixed transform names, to its Attribute, or
        /// null when none matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Attribute getAttribute(string name)
        {
            // Lookup is exact and case-sensitive on the CSS name. An unknown name such as
            // "Font-Size" or "foo" returns null rather than throwing, so callers must check for
            // null.
            Hashtable hashtable = ATTRIBUTE_MAP;
            // Copying the field into locals reads it once, and then makes one get call on that
            // table. For example, "-moz-transform" returns the same TRANSFORM object as
            // "transform". A null name is not allowed, because java.util.Hashtable throws
            // NullPointerException for a null key.
            Hashtable hashtable2 = hashtable;
            // The cast cannot fail, because the static constructor only ever puts Attribute values
            // into the table.
            return (Attribute)hashtable2.get(name);
        }

        /// <summary>
        /// The body is empty. UnknownAttribute's constructor chains to this one implicitly, so it
        /// must stay accessible to that subclass.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CSS()
        {
        }

        /// <summary>
        /// Each constant holds two names: the enum name, which valueOf matches, and the CSS name,
        /// which toString returns and the CSS table uses as its key.
        /// </summary>
        [Serializable]
        public sealed class Attribute : java.lang.Enum
        {
            /// <summary>
            /// The fields are not in strict alphabetical order, and the ordinals follow this listed
            /// order. CONTENT is 31 and COLOR is 32, so compareTo puts CONTENT first even though
            /// COLOR sorts first by name.
            /// </summary>
            public static readonly Attribute BACKGROUND;

            public static readonly Attribute BACKGROUND_ATTACHMENT;

            public static readonly Attribute BACKGROUND_COLOR;

            public static readonly Attribute BACKGROUND_IMAGE;

            public static readonly Attribute BACKGROUND_POSITION;

            public static readonly Attribute BACKGROUND_REPEAT;

            public static readonly Attribute BACKGROUND_SIZE;

            public static readonly Attribute BORDER;

            public static readonly Attribute BORDER_BOTTOM;

            public static readonly Attribute BORDER_BOTTOM_COLOR;

            public static readonly Attribute BORDER_BOTTOM_STYLE;

            public static readonly Attribute BORDER_BOTTOM_WIDTH;

            public static readonly Attribute BORDER_COLLAPSE;

            public static readonly Attribute BORDER_COLOR;

            public static readonly Attribute BORDER_LEFT;

            public static readonly Attribute BORDER_LEFT_COLOR;

            public static readonly Attribute BORDER_LEFT_STYLE;

            public static readonly Attribute BORDER_LEFT_WIDTH;

            public static readonly Attribute BORDER_RIGHT;

            public static readonly Attribute BORDER_RIGHT_COLOR;

            public static readonly Attribute BORDER_RIGHT_STYLE;

            public static readonly Attribute BORDER_RIGHT_WIDTH;

            public static readonly Attribute BORDER_SPACING;

            public static readonly Attribute BORDER_STYLE;

            public static readonly Attribute BORDER_TOP;

            public static readonly Attribute BORDER_TOP_COLOR;

            public static readonly Attribute BORDER_TOP_STYLE;

            public static readonly Attribute BORDER_TOP_WIDTH;

            public static readonly Attribute BORDER_WIDTH;

            public static readonly Attribute BOTTOM;

            public static readonly Attribute CLEAR;

            public static readonly Attribute CONTENT;

            public static readonly Attribute COLOR;

            public static readonly Attribute DISPLAY;

            public static readonly Attribute DIRECTION;

            public static readonly Attribute FLOAT;

            public static readonly Attribute FONT;

            public static readonly Attribute FONT_FAMILY;

            public static readonly Attribute FONT_SIZE;

            public static readonly Attribute FONT_STYLE;

            public static readonly Attribute FONT_VARIANT;

            public static readonly Attribute FONT_WEIGHT;

            public static readonly Attribute HEIGHT;

            public static readonly Attribute LEFT;

            public static readonly Attribute LETTER_SPACING;

            public static readonly Attribute LINE_HEIGHT;

            public static readonly Attribute LIST_STYLE;

            public static readonly Attribute LIST_STYLE_IMAGE;

            public static readonly Attribute LIST_STYLE_POSITION;

            public static readonly Attribute LIST_STYLE_TYPE;

            public static readonly Attribute MARGIN;

            public static readonly Attribute MARGIN_BOTTOM;

            public static readonly Attribute MARGIN_LEFT;

            public static readonly Attribute MARGIN_RIGHT;

            public static readonly Attribute MARGIN_TOP;

            public static readonly Attribute MAX_HEIGHT;

            public static readonly Attribute MAX_WIDTH;

            public static readonly Attribute MIN_HEIGHT;

            public static readonly Attribute MIN_WIDTH;

            public static readonly Attribute OUTLINE;

            public static readonly Attribute OVERFLOW;

            public static readonly Attribute PADDING;

            public static readonly Attribute PADDING_BOTTOM;

            public static readonly Attribute PADDING_LEFT;

            public static readonly Attribute PADDING_RIGHT;

            public static readonly Attribute PADDING_TOP;

            public static readonly Attribute POSITION;

            public static readonly Attribute RIGHT;

            public static readonly Attribute SPAN;

            public static readonly Attribute TEXT_ALIGN;

            public static readonly Attribute TEXT_DECORATION;

            public static readonly Attribute TEXT_INDENT;

            public static readonly Attribute TEXT_TRANSFORM;

            public static readonly Attribute TOP;

            public static readonly Attribute TRANSFORM;

            public static readonly Attribute TRANSFORM_ORIGIN;

            public static readonly Attribute VERTICAL_ALIGN;

            public static readonly Attribute VISIBILITY;

            public static readonly Attribute WORD_SPACING;

            public static readonly Attribute WHITE_SPACE;

            public static readonly Attribute WIDTH;

            /// <summary>
            /// The enum name has no underscore, while the CSS name is "unicode-bidi". So valueOf
            /// needs "UNICODEBIDI", and getAttribute needs "unicode-bidi".
            /// </summary>
            public static readonly Attribute UNICODEBIDI;

            /// <summary>
            /// In the same way, valueOf takes "ZINDEX", and getAttribute and toString use
            /// "z-index".
            /// </summary>
            public static readonly Attribute ZINDEX;

            /// <summary>
            /// This holds the CSS name. The enum name passed to the base constructor is kept
            /// separately by java.lang.Enum.
            /// </summary>
            private readonly string name;

            /// <summary>
            /// This is the master array that values() clones. Writing into a returned copy leaves
            /// this array, and every later copy, unchanged.
            /// </summary>
            private static Attribute[] allValues;

            /// <summary>
            /// Array.Clone makes a shallow copy and returns object, hence the cast. The copy holds
            /// the same constant objects as allValues.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Attribute[] values() => (Attribute[])allValues.Clone();

            /// <summary>
            /// Returns the CSS name, for example "z-index" and not "ZINDEX". CSS keys its lookup
            /// table by this value.
            /// </summary>
            public override string toString() => name;

            /// <summary>
            /// Because the constructor is private, it can only be called from inside Attribute, and
            /// the static constructor is its one caller. enumName and ordinal go to java.lang.Enum,
            /// which uses them for name() and ordinal().
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            private Attribute(string enumName, int ordinal, string cssName) : base(enumName, ordinal)
            {
                // toString returns this value, so the CSS table's keys come from this parameter.
                name = cssName;
            }

            /// <summary>
            /// This matches the enum name, not the CSS name. valueOf("FONT_SIZE") returns
            /// FONT_SIZE, while valueOf("font-size") throws IllegalArgumentException, unlike
            /// getAttribute, which returns null. A null name throws NullPointerException.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public static Attribute valueOf(string name)
            {
                // This obtains the java.lang.Class object for Attribute, which Enum.valueOf needs
                // in order to search this enum's constants.
                java.lang.Class familyClass = ikvm.@internal.ClassLiteral<Attribute>.Value;
                return (Attribute)java.lang.Enum.valueOf(familyClass, name);
            }

            /// <summary>
            /// This runs before any Attribute constant is first read. The CSS static constructor's
            /// call to values() triggers it, so the lookup table is built only from fully created
            /// constants.
            /// </summary>
            static Attribute()
            {
                // Each ordinal must match the constant's position in allValues, because Enum
                // ordering and comparison depend on the ordinal.
                BACKGROUND = new Attribute("BACKGROUND", 0, "background");
                BACKGROUND_ATTACHMENT = new Attribute("BACKGROUND_ATTACHMENT", 1, "background-attachment");
                BACKGROUND_COLOR = new Attribute("BACKGROUND_COLOR", 2, "background-color");
                BACKGROUND_IMAGE = new Attribute("BACKGROUND_IMAGE", 3, "background-image");
                BACKGROUND_POSITION = new Attribute("BACKGROUND_POSITION", 4, "background-position");
                BACKGROUND_REPEAT = new Attribute("BACKGROUND_REPEAT", 5, "background-repeat");
                BACKGROUND_SIZE = new Attribute("BACKGROUND_SIZE", 6, "background-size");
                BORDER = new Attribute("BORDER", 7, "border");
                BORDER_BOTTOM = new Attribute("BORDER_BOTTOM", 8, "border-bottom");
                BORDER_BOTTOM_COLOR = new Attribute("BORDER_BOTTOM_COLOR", 9, "border-bottom-color");
                BORDER_BOTTOM_STYLE = new Attribute("BORDER_BOTTOM_STYLE", 10, "border-bottom-style");
                BORDER_BOTTOM_WIDTH = new Attribute("BORDER_BOTTOM_WIDTH", 11, "border-bottom-width");
                BORDER_COLLAPSE = new Attribute("BORDER_COLLAPSE", 12, "border-collapse");
                BORDER_COLOR = new Attribute("BORDER_COLOR", 13, "border-color");
                BORDER_LEFT = new Attribute("BORDER_LEFT", 14, "border-left");
                BORDER_LEFT_COLOR = new Attribute("BORDER_LEFT_COLOR", 15, "border-left-color");
                BORDER_LEFT_STYLE = new Attribute("BORDER_LEFT_STYLE", 16, "border-left-style");
                BORDER_LEFT_WIDTH = new Attribute("BORDER_LEFT_WIDTH", 17, "border-left-width");
                BORDER_RIGHT = new Attribute("BORDER_RIGHT", 18, "border-right");
                BORDER_RIGHT_COLOR = new Attribute("BORDER_RIGHT_COLOR", 19, "border-right-color");
                BORDER_RIGHT_STYLE = new Attribute("BORDER_RIGHT_STYLE", 20, "border-right-style");
                BORDER_RIGHT_WIDTH = new Attribute("BORDER_RIGHT_WIDTH", 21, "border-right-width");
                BORDER_SPACING = new Attribute("BORDER_SPACING", 22, "border-spacing");
                BORDER_STYLE = new Attribute("BORDER_STYLE", 23, "border-style");
                BORDER_TOP = new Attribute("BORDER_TOP", 24, "border-top");
                BORDER_TOP_COLOR = new Attribute("BORDER_TOP_COLOR", 25, "border-top-color");
                BORDER_TOP_STYLE = new Attribute("BORDER_TOP_STYLE", 26, "border-top-style");
                BORDER_TOP_WIDTH = new Attribute("BORDER_TOP_WIDTH", 27, "border-top-width");
                BORDER_WIDTH = new Attribute("BORDER_WIDTH", 28, "border-width");
                BOTTOM = new Attribute("BOTTOM", 29, "bottom");
                CLEAR = new Attribute("CLEAR", 30, "clear");
                CONTENT = new Attribute("CONTENT", 31, "content");
                COLOR = new Attribute("COLOR", 32, "color");
                DISPLAY = new Attribute("DISPLAY", 33, "display");
                DIRECTION = new Attribute("DIRECTION", 34, "direction");
                FLOAT = new Attribute("FLOAT", 35, "float");
                FONT = new Attribute("FONT", 36, "font");
                FONT_FAMILY = new Attribute("FONT_FAMILY", 37, "font-family");
                FONT_SIZE = new Attribute("FONT_SIZE", 38, "font-size");
                FONT_STYLE = new Attribute("FONT_STYLE", 39, "font-style");
                FONT_VARIANT = new Attribute("FONT_VARIANT", 40, "font-variant");
                FONT_WEIGHT = new Attribute("FONT_WEIGHT", 41, "font-weight");
                HEIGHT = new Attribute("HEIGHT", 42, "height");
                LEFT = new Attribute("LEFT", 43, "left");
                LETTER_SPACING = new Attribute("LETTER_SPACING", 44, "letter-spacing");
                LINE_HEIGHT = new Attribute("LINE_HEIGHT", 45, "line-height");
                LIST_STYLE = new Attribute("LIST_STYLE", 46, "list-style");
                LIST_STYLE_IMAGE = new Attribute("LIST_STYLE_IMAGE", 47, "list-style-image");
                LIST_STYLE_POSITION = new Attribute("LIST_STYLE_POSITION", 48, "list-style-position");
                LIST_STYLE_TYPE = new Attribute("LIST_STYLE_TYPE", 49, "list-style-type");
                MARGIN = new Attribute("MARGIN", 50, "margin");
                MARGIN_BOTTOM = new Attribute("MARGIN_BOTTOM", 51, "margin-bottom");
                MARGIN_LEFT = new Attribute("MARGIN_LEFT", 52, "margin-left");
                MARGIN_RIGHT = new Attribute("MARGIN_RIGHT", 53, "margin-right");
                MARGIN_TOP = new Attribute("MARGIN_TOP", 54, "margin-top");
                MAX_HEIGHT = new Attribute("MAX_HEIGHT", 55, "max-height");
                MAX_WIDTH = new Attribute("MAX_WIDTH", 56, "max-width");
                MIN_HEIGHT = new Attribute("MIN_HEIGHT", 57, "min-height");
                MIN_WIDTH = new Attribute("MIN_WIDTH", 58, "min-width");
                OUTLINE = new Attribute("OUTLINE", 59, "outline");
                OVERFLOW = new Attribute("OVERFLOW", 60, "overflow");
                PADDING = new Attribute("PADDING", 61, "padding");
                PADDING_BOTTOM = new Attribute("PADDING_BOTTOM", 62, "padding-bottom");
                PADDING_LEFT = new Attribute("PADDING_LEFT", 63, "padding-left");
                PADDING_RIGHT = new Attribute("PADDING_RIGHT", 64, "padding-right");
                PADDING_TOP = new Attribute("PADDING_TOP", 65, "padding-top");
                POSITION = new Attribute("POSITION", 66, "position");
                RIGHT = new Attribute("RIGHT", 67, "right");
                SPAN = new Attribute("SPAN", 68, "span");
                TEXT_ALIGN = new Attribute("TEXT_ALIGN", 69, "text-align");
                TEXT_DECORATION = new Attribute("TEXT_DECORATION", 70, "text-decoration");
                TEXT_INDENT = new Attribute("TEXT_INDENT", 71, "text-indent");
                TEXT_TRANSFORM = new Attribute("TEXT_TRANSFORM", 72, "text-transform");
                TOP = new Attribute("TOP", 73, "top");
                TRANSFORM = new Attribute("TRANSFORM", 74, "transform");
                TRANSFORM_ORIGIN = new Attribute("TRANSFORM_ORIGIN", 75, "transform-origin");
                VERTICAL_ALIGN = new Attribute("VERTICAL_ALIGN", 76, "vertical-align");
                VISIBILITY = new Attribute("VISIBILITY", 77, "visibility");
                WORD_SPACING = new Attribute("WORD_SPACING", 78, "word-spacing");
                WHITE_SPACE = new Attribute("WHITE_SPACE", 79, "white-space");
                WIDTH = new Attribute("WIDTH", 80, "width");
                // UNICODEBIDI is ordinal 81 although it is declared after WIDTH. This keeps the
                // numbering consecutive in the order the fields are listed.
                UNICODEBIDI = new Attribute("UNICODEBIDI", 81, "unicode-bidi");
                // ZINDEX is the last ordinal, 82. A new constant would take 83, and it needs a
                // field, a line here and an entry in allValues.
                ZINDEX = new Attribute("ZINDEX", 82, "z-index");
                // allValues must list every constant in ordinal order from 0 to 82. A constant
                // left out here is also missing from values() and from the CSS lookup table.
                allValues = new[]
                {
                    BACKGROUND,
                    BACKGROUND_ATTACHMENT,
                    BACKGROUND_COLOR,
                    BACKGROUND_IMAGE,
                    BACKGROUND_POSITION,
                    BACKGROUND_REPEAT,
                    BACKGROUND_SIZE,
                    BORDER,
                    BORDER_BOTTOM,
                    BORDER_BOTTOM_COLOR,
                    BORDER_BOTTOM_STYLE,
                    BORDER_BOTTOM_WIDTH,
                    BORDER_COLLAPSE,
                    BORDER_COLOR,
                    BORDER_LEFT,
                    BORDER_LEFT_COLOR,
                    BORDER_LEFT_STYLE,
                    BORDER_LEFT_WIDTH,
                    BORDER_RIGHT,
                    BORDER_RIGHT_COLOR,
                    BORDER_RIGHT_STYLE,
                    BORDER_RIGHT_WIDTH,
                    BORDER_SPACING,
                    BORDER_STYLE,
                    BORDER_TOP,
                    BORDER_TOP_COLOR,
                    BORDER_TOP_STYLE,
                    BORDER_TOP_WIDTH,
                    BORDER_WIDTH,
                    BOTTOM,
                    CLEAR,
                    CONTENT,
                    COLOR,
                    DISPLAY,
                    DIRECTION,
                    FLOAT,
                    FONT,
                    FONT_FAMILY,
                    FONT_SIZE,
                    FONT_STYLE,
                    FONT_VARIANT,
                    FONT_WEIGHT,
                    HEIGHT,
                    LEFT,
                    LETTER_SPACING,
                    LINE_HEIGHT,
                    LIST_STYLE,
                    LIST_STYLE_IMAGE,
                    LIST_STYLE_POSITION,
                    LIST_STYLE_TYPE,
                    MARGIN,
                    MARGIN_BOTTOM,
                    MARGIN_LEFT,
                    MARGIN_RIGHT,
                    MARGIN_TOP,
                    MAX_HEIGHT,
                    MAX_WIDTH,
                    MIN_HEIGHT,
                    MIN_WIDTH,
                    OUTLINE,
                    OVERFLOW,
                    PADDING,
                    PADDING_BOTTOM,
                    PADDING_LEFT,
                    PADDING_RIGHT,
                    PADDING_TOP,
                    POSITION,
                    RIGHT,
                    SPAN,
                    TEXT_ALIGN,
                    TEXT_DECORATION,
                    TEXT_INDENT,
                    TEXT_TRANSFORM,
                    TOP,
                    TRANSFORM,
                    TRANSFORM_ORIGIN,
                    VERTICAL_ALIGN,
                    VISIBILITY,
                    WORD_SPACING,
                    WHITE_SPACE,
                    WIDTH,
                    UNICODEBIDI,
                    ZINDEX
                };
            }
        }

        /// <summary>
        /// Carries a property name that has no Attribute constant. Its toString returns that raw
        /// name.
        /// </summary>
        public class UnknownAttribute : CSS
        {
            /// <summary>
            /// This returns the raw name as given. For example, an UnknownAttribute built from
            /// "-o-transform" returns "-o-transform", a name for which getAttribute returns null
            /// because it has no table entry.
            /// </summary>
            public override string toString() => name;

            /// <summary>
            /// The implicit call to the CSS constructor runs first, so CSS's static constructor has
            /// already built the table by the time this body runs.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public UnknownAttribute(string name)
            {
                // The name is stored unchanged, with no trimming or case change, so toString
                // returns exactly the string passed in.
                this.name = name;
            }

            /// <summary>
            /// This field belongs to UnknownAttribute alone. It is separate from the name field in
            /// Attribute, since UnknownAttribute derives from CSS and not from Attribute.
            /// </summary>
            private readonly string name;
        }
    }
}
