/*
 * Turns HTML and CSS color text into AWT Color objects and wraps each result in an attribute value
 * that also keeps the text as written. The static constructor fills one shared table of lowercase
 * names and then creates the shared PARSER instance, whose color stays null. Parsing enters
 * through parseHtmlValue or parseCssValue and goes through parseValue to parseColorString. From
 * there it reaches parseHexColor, parseRgb with parseRgbDigit, or the name table. Malformed hex,
 * rgb() text of the wrong shape and unknown words come back as null rather than as an exception.
 * The public constructor instead wraps a ready Color and writes rgb() text for it, while equals
 * and isTransparent read only the stored color and, for equals, the important flag.
 */
using System;
using System.Runtime.CompilerServices;

namespace cytanor.html.parser.converter
{
    /// <summary>
    /// Subclass of HtmlAttribute that supplies the color-specific overrides of parseHtmlValue and
    /// parseCssValue. Each successful parse creates a new instance instead of changing the one the
    /// method was called on, so the shared PARSER keeps its null color.
    /// </summary>
    public class ColorValue : HtmlAttribute
    {

        /// <summary>
        /// Lowercase name to Color. Hashtable.put replaces earlier values, so when a key is added
        /// twice the later entry wins. For example, "red", "green", "gray", "silver" and "lime" are
        /// first set from AWT constants and then set again by the mixed-case list, which is
        /// lowercased to the same keys.
        /// </summary>
        private static global::java.util.Hashtable MAP;

        /// <summary>
        /// The parsed or wrapped color. It is null on the shared PARSER and on any instance from
        /// the private constructor until parseValue assigns it. For a named color it is the same
        /// Color object that is stored in MAP, so every lookup of one name shares one instance.
        /// </summary>
        private global::java.awt.Color color;
        /// <summary>
        /// Assigned once, as the last step of the static constructor, and never reassigned inside
        /// this class.
        /// </summary>
        internal static cytanor.html.parser.converter.ColorValue PARSER;

        /// <summary>
        /// Runs once, before the first use of the class, and fills MAP with plain put calls in
        /// source order. A put on an existing key replaces its value, so the position of each line
        /// decides which value a repeated name ends with, and moving a block of lines can change
        /// the result for those names.
        /// </summary>
        static ColorValue()
        {
            ColorValue.MAP = new global::java.util.Hashtable();
            // Every one of these first sixteen names is set again further down by the mixed-case
            // list. The value seen at lookup time therefore comes from that later line, even where
            // the AWT constant and the later triple hold the same RGB.
            ColorValue.MAP.put((object)"black", (object)global::java.awt.Color.BLACK);
            ColorValue.MAP.put((object)"blue", (object)global::java.awt.Color.BLUE);
            ColorValue.MAP.put((object)"red", (object)global::java.awt.Color.RED);
            ColorValue.MAP.put((object)"yellow", (object)global::java.awt.Color.YELLOW);
            // "green" is built explicitly as (0, 128, 0) because AWT Color.GREEN is (0, 255, 0).
            // That AWT value is the one given to "lime" a few lines below.
            ColorValue.MAP.put("green", new global::java.awt.Color(0, 128, 0));
            ColorValue.MAP.put((object)"gray", (object)global::java.awt.Color.GRAY);
            ColorValue.MAP.put((object)"white", (object)global::java.awt.Color.WHITE);
            ColorValue.MAP.put((object)"silver", (object)global::java.awt.Color.LIGHT_GRAY);
            // Color.CYAN and Color.MAGENTA are (0, 255, 255) and (255, 0, 255), the same triples
            // that "aqua" and "fuchsia" are given again later.
            ColorValue.MAP.put((object)"aqua", (object)global::java.awt.Color.CYAN);
            ColorValue.MAP.put((object)"fuchsia", (object)global::java.awt.Color.MAGENTA);
            ColorValue.MAP.put((object)"lime", (object)global::java.awt.Color.GREEN);
            ColorValue.MAP.put("maroon", new global::java.awt.Color(128, 0, 0));
            ColorValue.MAP.put("purple", new global::java.awt.Color(128, 0, 128));
            ColorValue.MAP.put("olive", new global::java.awt.Color(128, 128, 0));
            ColorValue.MAP.put("navy", new global::java.awt.Color(0, 0, 128));
            ColorValue.MAP.put("teal", new global::java.awt.Color(0, 128, 128));
            // Names here are written in mixed case for readability and lowercased on insert,
            // because lookups use the lowercased input.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("IndianRed"), new global::java.awt.Color(205, 92, 92));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightCoral"), new global::java.awt.Color(240, 128, 128));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Salmon"), new global::java.awt.Color(250, 128, 114));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkSalmon"), new global::java.awt.Color(233, 150, 122));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSalmon"), new global::java.awt.Color(255, 160, 122));
            // byte.MaxValue is 255 and widens to int here, so this is (255, 0, 0). It replaces the
            // Color.RED entry stored under "red" at the top with an equal value.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Red"), new global::java.awt.Color(byte.MaxValue, 0, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Crimson"), new global::java.awt.Color(220, 20, 60));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("FireBrick"), new global::java.awt.Color(178, 34, 34));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkRed"), new global::java.awt.Color(139, 0, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Pink"), new global::java.awt.Color(byte.MaxValue, 192, 203));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightPink"), new global::java.awt.Color(byte.MaxValue, 182, 193));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("HotPink"), new global::java.awt.Color(byte.MaxValue, 105, 180));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DeepPink"), new global::java.awt.Color(byte.MaxValue, 20, 147));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumVioletRed"), new global::java.awt.Color(199, 21, 133));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PaleVioletRed"), new global::java.awt.Color(219, 112, 147));
            // "lightsalmon" was already added above, and this put replaces it with the same value.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSalmon"), new global::java.awt.Color(byte.MaxValue, 160, 122));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Coral"), new global::java.awt.Color(byte.MaxValue, 127, 80));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Tomato"), new global::java.awt.Color(byte.MaxValue, 99, 71));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("OrangeRed"), new global::java.awt.Color(byte.MaxValue, 69, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkOrange"), new global::java.awt.Color(byte.MaxValue, 140, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Orange"), new global::java.awt.Color(byte.MaxValue, 165, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Gold"), new global::java.awt.Color(byte.MaxValue, 215, 0));
            // Replaces the Color.YELLOW entry from the top, which is also (255, 255, 0).
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Yellow"), new global::java.awt.Color(byte.MaxValue, byte.MaxValue, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightYellow"), new global::java.awt.Color(byte.MaxValue, byte.MaxValue, 224));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LemonChiffon"), new global::java.awt.Color(byte.MaxValue, 250, 205));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightGoldenrodYellow"), new global::java.awt.Color(250, 250, 210));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PapayaWhip"), new global::java.awt.Color(byte.MaxValue, 239, 213));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Moccasin"), new global::java.awt.Color(byte.MaxValue, 228, 181));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PeachPuff"), new global::java.awt.Color(byte.MaxValue, 218, 185));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PaleGoldenrod"), new global::java.awt.Color(238, 232, 170));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Khaki"), new global::java.awt.Color(240, 230, 140));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkKhaki"), new global::java.awt.Color(189, 183, 107));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Lavender"), new global::java.awt.Color(230, 230, 250));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Thistle"), new global::java.awt.Color(216, 191, 216));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Plum"), new global::java.awt.Color(221, 160, 221));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Violet"), new global::java.awt.Color(238, 130, 238));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Orchid"), new global::java.awt.Color(218, 112, 214));
            // "fuchsia" and "magenta" receive separate Color objects with the same RGB. They
            // compare equal through Color.equals but are not the same instance, and "magenta" is
            // replaced again near the end.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Fuchsia"), new global::java.awt.Color(byte.MaxValue, 0, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Magenta"), new global::java.awt.Color(byte.MaxValue, 0, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumOrchid"), new global::java.awt.Color(186, 85, 211));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumPurple"), new global::java.awt.Color(147, 112, 219));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("BlueViolet"), new global::java.awt.Color(138, 43, 226));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkViolet"), new global::java.awt.Color(148, 0, 211));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkOrchid"), new global::java.awt.Color(153, 50, 204));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkMagenta"), new global::java.awt.Color(139, 0, 139));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Purple"), new global::java.awt.Color(128, 0, 128));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Indigo"), new global::java.awt.Color(75, 0, 130));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkSlateBlue"), new global::java.awt.Color(72, 61, 139));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SlateBlue"), new global::java.awt.Color(106, 90, 205));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumSlateBlue"), new global::java.awt.Color(123, 104, 238));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("GreenYellow"), new global::java.awt.Color(173, byte.MaxValue, 47));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Chartreuse"), new global::java.awt.Color(127, byte.MaxValue, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LawnGreen"), new global::java.awt.Color(124, 252, 0));
            // Replaces Color.GREEN under "lime" with the same (0, 255, 0).
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Lime"), new global::java.awt.Color(0, byte.MaxValue, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LimeGreen"), new global::java.awt.Color(50, 205, 50));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PaleGreen"), new global::java.awt.Color(152, 251, 152));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightGreen"), new global::java.awt.Color(144, 238, 144));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumSpringGreen"), new global::java.awt.Color(0, 250, 154));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SpringGreen"), new global::java.awt.Color(0, byte.MaxValue, 127));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumSeaGreen"), new global::java.awt.Color(60, 179, 113));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SeaGreen"), new global::java.awt.Color(46, 139, 87));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("ForestGreen"), new global::java.awt.Color(34, 139, 34));
            // Same triple as the explicit "green" entry at the top, so the lookup result does not
            // change, only the stored object does.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Green"), new global::java.awt.Color(0, 128, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkGreen"), new global::java.awt.Color(0, 100, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("YellowGreen"), new global::java.awt.Color(154, 205, 50));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("OliveDrab"), new global::java.awt.Color(107, 142, 35));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Olive"), new global::java.awt.Color(128, 128, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkOliveGreen"), new global::java.awt.Color(85, 107, 47));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumAquamarine"), new global::java.awt.Color(102, 205, 170));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkSeaGreen"), new global::java.awt.Color(143, 188, 143));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSeaGreen"), new global::java.awt.Color(32, 178, 170));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkCyan"), new global::java.awt.Color(0, 139, 139));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Teal"), new global::java.awt.Color(0, 128, 128));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Aqua"), new global::java.awt.Color(0, byte.MaxValue, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Cyan"), new global::java.awt.Color(0, byte.MaxValue, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightCyan"), new global::java.awt.Color(224, byte.MaxValue, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PaleTurquoise"), new global::java.awt.Color(175, 238, 238));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Aquamarine"), new global::java.awt.Color(127, byte.MaxValue, 212));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Turquoise"), new global::java.awt.Color(64, 224, 208));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumTurquoise"), new global::java.awt.Color(72, 209, 204));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkTurquoise"), new global::java.awt.Color(0, 206, 209));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("CadetBlue"), new global::java.awt.Color(95, 158, 160));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SteelBlue"), new global::java.awt.Color(70, 130, 180));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSteelBlue"), new global::java.awt.Color(176, 196, 222));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("PowderBlue"), new global::java.awt.Color(176, 224, 230));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightBlue"), new global::java.awt.Color(173, 216, 230));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SkyBlue"), new global::java.awt.Color(135, 206, 235));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSkyBlue"), new global::java.awt.Color(135, 206, 250));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DeepSkyBlue"), new global::java.awt.Color(0, 191, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DodgerBlue"), new global::java.awt.Color(30, 144, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("CornflowerBlue"), new global::java.awt.Color(100, 149, 237));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("RoyalBlue"), new global::java.awt.Color(65, 105, 225));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Blue"), new global::java.awt.Color(0, 0, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MediumBlue"), new global::java.awt.Color(0, 0, 205));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkBlue"), new global::java.awt.Color(0, 0, 139));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Navy"), new global::java.awt.Color(0, 0, 128));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MidnightBlue"), new global::java.awt.Color(25, 25, 112));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Cornsilk"), new global::java.awt.Color(byte.MaxValue, 248, 220));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("BlanchedAlmond"), new global::java.awt.Color(byte.MaxValue, 235, 205));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Bisque"), new global::java.awt.Color(byte.MaxValue, 228, 196));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("NavajoWhite"), new global::java.awt.Color(byte.MaxValue, 222, 173));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Wheat"), new global::java.awt.Color(245, 222, 179));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("BurlyWood"), new global::java.awt.Color(222, 184, 135));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Tan"), new global::java.awt.Color(210, 180, 140));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("RosyBrown"), new global::java.awt.Color(188, 143, 143));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SandyBrown"), new global::java.awt.Color(244, 164, 96));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Goldenrod"), new global::java.awt.Color(218, 165, 32));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkGoldenrod"), new global::java.awt.Color(184, 134, 11));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Peru"), new global::java.awt.Color(205, 133, 63));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Chocolate"), new global::java.awt.Color(210, 105, 30));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SaddleBrown"), new global::java.awt.Color(139, 69, 19));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Sienna"), new global::java.awt.Color(160, 82, 45));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Brown"), new global::java.awt.Color(165, 42, 42));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Maroon"), new global::java.awt.Color(128, 0, 0));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("White"), new global::java.awt.Color(byte.MaxValue, byte.MaxValue, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Snow"), new global::java.awt.Color(byte.MaxValue, 250, 250));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Honeydew"), new global::java.awt.Color(240, byte.MaxValue, 240));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MintCream"), new global::java.awt.Color(245, byte.MaxValue, 250));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Azure"), new global::java.awt.Color(240, byte.MaxValue, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("AliceBlue"), new global::java.awt.Color(240, 248, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("GhostWhite"), new global::java.awt.Color(248, 248, byte.MaxValue));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("WhiteSmoke"), new global::java.awt.Color(245, 245, 245));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Seashell"), new global::java.awt.Color(byte.MaxValue, 245, 238));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Beige"), new global::java.awt.Color(245, 245, 220));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("OldLace"), new global::java.awt.Color(253, 245, 230));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("FloralWhite"), new global::java.awt.Color(byte.MaxValue, 250, 240));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Ivory"), new global::java.awt.Color(byte.MaxValue, byte.MaxValue, 240));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("AntiqueWhite"), new global::java.awt.Color(250, 235, 215));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Linen"), new global::java.awt.Color(250, 240, 230));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LavenderBlush"), new global::java.awt.Color(byte.MaxValue, 240, 245));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("MistyRose"), new global::java.awt.Color(byte.MaxValue, 228, 225));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Gainsboro"), new global::java.awt.Color(220, 220, 220));
            // The table has only the "grey" spelling for this name and only "gray" for DarkGray,
            // Gray, DimGray and the slate grays. Input such as "lightgray" or "grey" therefore
            // misses the table, fails the hex fallback and parses to null.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightGrey"), new global::java.awt.Color(211, 211, 211));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Silver"), new global::java.awt.Color(192, 192, 192));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkGray"), new global::java.awt.Color(169, 169, 169));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Gray"), new global::java.awt.Color(128, 128, 128));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DimGray"), new global::java.awt.Color(105, 105, 105));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("LightSlateGray"), new global::java.awt.Color(119, 136, 153));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("SlateGray"), new global::java.awt.Color(112, 128, 144));
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("DarkSlateGray"), new global::java.awt.Color(47, 79, 79));
            // Replaces Color.BLACK from the top; both are (0, 0, 0) with full alpha.
            ColorValue.MAP.put(global::java.lang.String.instancehelper_toLowerCase("Black"), new global::java.awt.Color(0, 0, 0));
            // "orange" was already set from "Orange" with the same (255, 165, 0), so this put only
            // repeats it with a new object.
            ColorValue.MAP.put("orange", new global::java.awt.Color(byte.MaxValue, 165, 0));
            // These two puts come after the mixed-case "Cyan" and "Magenta". The stored values for
            // these keys are therefore the AWT constants rather than the explicit triples, though
            // the RGB is the same either way.
            ColorValue.MAP.put((object)"cyan", (object)global::java.awt.Color.CYAN);
            ColorValue.MAP.put((object)"magenta", (object)global::java.awt.Color.MAGENTA);
            // Alpha 0 makes this the one named entry that isTransparent reports as transparent.
            ColorValue.MAP.put("transparent", new global::java.awt.Color(0, true));
            // System color names map to AWT SystemColor values, which follow the desktop theme at
            // run time rather than fixed RGB values.
            ColorValue.MAP.put((object)"activeborder", (object)global::java.awt.SystemColor.activeCaptionBorder);
            ColorValue.MAP.put((object)"activecaption", (object)global::java.awt.SystemColor.activeCaption);
            // "appworkspace" and "window" are both bound to SystemColor.window, so lookups of
            // either name return one and the same object.
            ColorValue.MAP.put((object)"appworkspace", (object)global::java.awt.SystemColor.window);
            ColorValue.MAP.put((object)"background", (object)global::java.awt.SystemColor.desktop);
            ColorValue.MAP.put((object)"buttonface", (object)global::java.awt.SystemColor.control);
            // "buttonhighlight" and "threedhighlight" share SystemColor.controlHighlight, and
            // "buttonshadow" and "threedshadow" share SystemColor.controlShadow.
            ColorValue.MAP.put((object)"buttonhighlight", (object)global::java.awt.SystemColor.controlHighlight);
            ColorValue.MAP.put((object)"buttonshadow", (object)global::java.awt.SystemColor.controlShadow);
            ColorValue.MAP.put((object)"buttontext", (object)global::java.awt.SystemColor.controlText);
            ColorValue.MAP.put((object)"captiontext", (object)global::java.awt.SystemColor.activeCaptionText);
            ColorValue.MAP.put((object)"graytext", (object)global::java.awt.SystemColor.textInactiveText);
            ColorValue.MAP.put((object)"highlight", (object)global::java.awt.SystemColor.textHighlight);
            ColorValue.MAP.put((object)"highlighttext", (object)global::java.awt.SystemColor.textHighlightText);
            ColorValue.MAP.put((object)"inactiveborder", (object)global::java.awt.SystemColor.inactiveCaptionBorder);
            ColorValue.MAP.put((object)"inactivecaption", (object)global::java.awt.SystemColor.inactiveCaption);
            ColorValue.MAP.put((object)"inactivecaptiontext", (object)global::java.awt.SystemColor.inactiveCaptionText);
            ColorValue.MAP.put((object)"infobackground", (object)global::java.awt.SystemColor.info);
            ColorValue.MAP.put((object)"infotext", (object)global::java.awt.SystemColor.infoText);
            ColorValue.MAP.put((object)"menu", (object)global::java.awt.SystemColor.menu);
            ColorValue.MAP.put((object)"menutext", (object)global::java.awt.SystemColor.menuText);
            ColorValue.MAP.put((object)"scrollbar", (object)global::java.awt.SystemColor.scrollbar);
            ColorValue.MAP.put((object)"threeddarkshadow", (object)global::java.awt.SystemColor.controlDkShadow);
            // Same SystemColor.control object as "buttonface".
            ColorValue.MAP.put((object)"threeddarkface", (object)global::java.awt.SystemColor.control);
            ColorValue.MAP.put((object)"threedhighlight", (object)global::java.awt.SystemColor.controlHighlight);
            // "threedlightshadow" is bound to controlLtHighlight, a different SystemColor from the
            // controlHighlight used for "threedhighlight".
            ColorValue.MAP.put((object)"threedlightshadow", (object)global::java.awt.SystemColor.controlLtHighlight);
            ColorValue.MAP.put((object)"threedshadow", (object)global::java.awt.SystemColor.controlShadow);
            ColorValue.MAP.put((object)"window", (object)global::java.awt.SystemColor.window);
            ColorValue.MAP.put((object)"windowframe", (object)global::java.awt.SystemColor.windowBorder);
            // New entries must be added with lowercase keys, written directly or through
            // toLowerCase as in the named list. The system color keys are already written in
            // lowercase.
            ColorValue.MAP.put((object)"windowtext", (object)global::java.awt.SystemColor.windowText);
            // The shared parser instance is created only after MAP is filled. Its color stays
            // null, so it serves only to call the parse methods and reports itself as transparent.
            ColorValue.PARSER = new cytanor.html.parser.converter.ColorValue();
        }

        /// <summary>
        /// Two values are equal when their colors are equal and their important flags match. The
        /// original text is not compared, so "#f00" and "red" are equal.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            // Anything that is not a ColorValue, null included, is unequal. The type test also
            // admits subclasses of ColorValue.
            if (obj != null && obj is cytanor.html.parser.converter.ColorValue)
            {
                // Color.equals compares the packed ARGB value, so alpha counts. "transparent" and
                // "black" both have RGB (0, 0, 0) but differ in alpha and are therefore unequal.
                cytanor.html.parser.converter.ColorValue colorValue = (cytanor.html.parser.converter.ColorValue)obj;
                // Calls equals on the other value's color, so that color must not be null. This is
                // the case for a parsed value or for one built from a non-null Color.
                if (!colorValue.getValue().equals(this.getValue()))
                    return false;
                // The important flag comes from the inherited isImportant. Two values with the
                // same color but different importance are unequal.
                if (colorValue.isImportant() != this.isImportant())
                    return false;
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the stored object without copying. It is null for the shared PARSER and is the
        /// MAP instance itself for named colors.
        /// </summary>
        public virtual global::java.awt.Color getValue()
        {
            return this.color;
        }

        /// <summary>
        /// Builds a new ColorValue that keeps the parsed color and the exact source text. It
        /// returns null when the text is not a recognized color, so callers must treat null as "no
        /// value".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private cytanor.html.parser.converter.AttributeValue parseValue(string value, bool isCssValue)
        {
            // The color is resolved before anything is allocated, so text that does not parse
            // creates no object.
            global::java.awt.Color color = this.parseColorString(value, isCssValue);
            // Null here covers unknown words, malformed hex and rgb() text of the wrong shape. An
            // empty string never reaches this test, because charAt(0) throws first.
            if (color == null)
                return (cytanor.html.parser.converter.AttributeValue)null;
            // The private constructor leaves color null and sets no text. Both are filled in on
            // the next lines, before the value leaves this method.
            cytanor.html.parser.converter.ColorValue colorValue = new cytanor.html.parser.converter.ColorValue();
            // Assigned directly rather than through the public constructor, which would replace
            // the text with an rgb(r, g, b) form.
            colorValue.color = color;
            // The original text is kept as written, not normalized, so names and case survive for
            // later output.
            colorValue.setString(value);
            return (cytanor.html.parser.converter.AttributeValue)colorValue;
        }

        /// <summary>
        /// Decides the notation in this order: a leading '#' means hex, then a prefix of "rgb",
        /// then a name lookup, and last a bare hex string such as "ff0000". The string must be
        /// non-empty, since charAt(0) is read before anything else. Returns null when nothing
        /// matches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private global::java.awt.Color parseColorString(string str, bool isCssValue)
        {
            // 35 is '#'. This test runs before lowercasing because hex digits are read
            // case-insensitively by parseInt either way.
            if ((int)global::java.lang.String.instancehelper_charAt(str, 0) == 35)
                return this.parseHexColor(str);
            // Every MAP key is lowercase, so lowercasing here is what makes names like "DarkBlue"
            // or "WINDOW" match.
            str = global::java.lang.String.instancehelper_toLowerCase(str);
            // Any string starting with "rgb" goes to parseRgb, including "rgba(...)". With four
            // parts that returns null, and the name and hex fallbacks are not tried.
            if (global::java.lang.String.instancehelper_startsWith(str, "rgb"))
                return cytanor.html.parser.converter.ColorValue.parseRgb(str);
            // Every value put into MAP is a Color or a SystemColor, which extends Color, so this
            // cast always succeeds. On a miss get returns null and the string goes on to the hex
            // fallback. Names are tried first, so only unknown words are read as hex: "bad"
            // becomes shorthand 0xBAD, which is (187, 170, 221), and "face" has four digits and is
            // read as 0xFACE, which is (0, 250, 206).
            global::java.awt.Color color = (global::java.awt.Color)cytanor.html.parser.converter.ColorValue.MAP.get(str);
            // Surrounding spaces are not trimmed anywhere on this path. " red" misses the table,
            // then fails as hex, and ends as null.
            if (color != null)
                return color;
            // This fallback lets attribute values without '#' still parse. "ff8000" gives (255,
            // 128, 0). A word that is neither a known name nor hex ends in NumberFormatException
            // and null.
            return this.parseHexColor(str);
        }

        /// <summary>
        /// Used for the shared parser and for parse results. Color is left null until parseValue
        /// fills it in.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ColorValue()
        {
        }

        /// <summary>
        /// Accepts an optional '#' followed by hex digits. Exactly three digits are read as
        /// shorthand. Any other count is read as one packed 0xRRGGBB number, so "12345" gives (1,
        /// 35, 69).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private global::java.awt.Color parseHexColor(string value)
        {
            // Keeps at most six digits after '#'. "#11223344" is read as "112233", so any alpha
            // digits are dropped.
            if (global::java.lang.String.instancehelper_startsWith(value, "#"))
                value = global::java.lang.String.instancehelper_substring(value, 1, global::java.lang.Math.min(global::java.lang.String.instancehelper_length(value), 7));
            // When the string is "#" alone the substring is empty, and parseInt throws for it, so
            // the result is null. Without a leading '#' there is no truncation, so a string such
            // as "ff00ff00" from the fallback is too large for an int and also ends as null.
            try
            {
                // Radix 16 accepts both letter cases. Any value up to 0x7FFFFFFF fits, so the path
                // without '#' can still take seven or eight digits, and only the low six survive
                // the channel masks. "#336699" gives (51, 102, 153), and "1234567" gives (35, 69,
                // 103).
                int intValue = global::java.lang.Integer.parseInt(value, 16);
                // Shorthand expands each digit d to d*17. "f80" becomes 0xF80, so 15 gives 255, 8
                // gives 136 and 0 gives 0, which is (255, 136, 0).
                if (global::java.lang.String.instancehelper_length(value) == 3)
                {
                    // For "#abc" the value is 0xABC. Red takes 0xA, green 0xB and blue 0xC, and
                    // these expand to (170, 187, 204).
                    int num1 = intValue >> 8 & 15;
                    int num2 = intValue >> 4 & 15;
                    int num3 = intValue & 15;
                    // Shifting by four and adding puts the same digit in both nibbles, so 0xA
                    // becomes 0xAA. The result never exceeds 255, which the Color constructor
                    // requires.
                    return new global::java.awt.Color(num1 + (num1 << 4), num2 + (num2 << 4), num3 + (num3 << 4));
                }
                else
                    return new global::java.awt.Color(intValue >> 16 & (int)byte.MaxValue, intValue >> 8 & (int)byte.MaxValue, intValue & (int)byte.MaxValue);
            }
            catch (global::java.lang.NumberFormatException)
            {
                // Malformed hex reports null rather than throwing, so callers see it as "not a
                // color".
                return (global::java.awt.Color)null;
            }
        }

        /// <summary>
        /// Reads the text between the first '(' and the first ')' as exactly three comma-separated
        /// components. A missing parenthesis, a ')' before '(', or any count other than three
        /// returns null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static global::java.awt.Color parseRgb(string @string)
        {
            // 40 is '(' and 41 is ')'.
            int num1 = global::java.lang.String.instancehelper_indexOf(@string, 40);
            // Only the first ')' is used, so text after it is ignored and "rgb(1,2,3) junk" still
            // parses as (1, 2, 3). The prefix test checks only "rgb", so "rgbx(1,2,3)" also
            // parses.
            int num2 = global::java.lang.String.instancehelper_indexOf(@string, 41);
            if (num1 < 0 || num2 < 0 || num1 > num2)
                return (global::java.awt.Color)null;
            // Java's split drops trailing empty strings. "rgb(1,2,)" yields two parts and returns
            // null, while an empty part in the middle is kept and later read as 0.
            string[] strArray = global::java.lang.String.instancehelper_split(global::java.lang.String.instancehelper_substring(@string, num1 + 1, num2), ",");
            // Parts must be separated by commas. "rgb(1 2 3)" yields one part and returns null.
            if (strArray.Length != 3)
                return (global::java.awt.Color)null;
            // Each part is converted on its own, and none of them can make the color fail, because
            // parseRgbDigit maps empty or unreadable text to 0.
            int rgbDigit1 = cytanor.html.parser.converter.ColorValue.parseRgbDigit(strArray[0]);
            int rgbDigit2 = cytanor.html.parser.converter.ColorValue.parseRgbDigit(strArray[1]);
            // For "rgb(300, -5, 40)" the parts come back as 300, -5 and 40, and the clamp below
            // turns them into (255, 0, 40).
            int rgbDigit3 = cytanor.html.parser.converter.ColorValue.parseRgbDigit(strArray[2]);
            // Components are clamped to 0..255, because the AWT Color constructor throws
            // IllegalArgumentException for channels outside 0..255.
            return new global::java.awt.Color(global::java.lang.Math.max(0, global::java.lang.Math.min(255, rgbDigit1)), global::java.lang.Math.max(0, global::java.lang.Math.min(255, rgbDigit2)), global::java.lang.Math.max(0, global::java.lang.Math.min(255, rgbDigit3)));
        }

        /// <summary>
        /// Converts one rgb() component to 0..255. A trailing '%' scales by 2.55. Decimals are
        /// truncated toward zero, so "50%" gives 127 (127.5 truncated) and "12.9" gives 12.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int parseRgbDigit(string digit)
        {
            // Trimming lets spaces around each part pass, as in "rgb( 10 , 20 , 30 )", and makes a
            // part made only of spaces count as empty.
            string str1 = global::java.lang.String.instancehelper_trim(digit);
            int length = global::java.lang.String.instancehelper_length(str1);
            // An empty component such as the middle of "rgb(1,,3)" counts as 0 instead of failing
            // the whole color.
            if (length == 0)
                return 0;
            // Only NumberFormatException is caught. It covers text such as "x" or "10px", which
            // parseDouble rejects, while forms such as "1e2" are accepted and read as 100.
            try
            {
                // 37 is '%'.
                if ((int)global::java.lang.String.instancehelper_charAt(str1, length - 1) == 37)
                {
                    // Drops the '%' and parses the rest, so a percentage may carry decimals such
                    // as "33.3%". A '%' alone leaves an empty string, which parseDouble rejects,
                    // and the part becomes 0.
                    string str2 = global::java.lang.String.instancehelper_substring(str1, 0, length - 1);
                    // The cast truncates toward zero and nothing is clamped here. "-10%" gives -25
                    // at this step and 0 only after the clamp in parseRgb.
                    return (int)(global::java.lang.Double.parseDouble(str2) * 2.55);
                }
                else
                    return (int)global::java.lang.Double.parseDouble(str1);
            }
            catch (global::java.lang.NumberFormatException)
            {
                // Unparseable components also become 0, so "rgb(x, 10, 20)" yields (0, 10, 20)
                // rather than null.
                return 0;
            }
        }

        /// <summary>
        /// Wraps an existing color. The stored text is always "rgb(r, g, b)", so any alpha in the
        /// color is not reflected in the text. The color must be non-null, because its channels are
        /// read here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ColorValue(global::java.awt.Color color)
        {
            // Stores the given instance without copying, so getValue returns the very object that
            // was passed in.
            this.color = color;
            // For Color(255, 136, 0) the text is "rgb(255, 136, 0)". Parsing that text again gives
            // the same RGB as a fully opaque color.
            this.setString(new global::java.lang.StringBuilder().append("rgb(").append(color.getRed()).append(", ").append(color.getGreen()).append(", ").append(color.getBlue()).append(")").toString());
        }

        /// <summary>
        /// HTML attribute values take the same path as CSS, without the "inherit" check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override cytanor.html.parser.converter.AttributeValue parseHtmlValue(cytanor.html.SolrivikHtmlDocument doc, string value)
        {
            // Because there is no "inherit" check here, the word "inherit" is lowercased, misses
            // MAP, fails as hex and comes back as null.
            return (cytanor.html.parser.converter.AttributeValue)this.parseValue(value, false);
        }

        /// <summary>
        /// "inherit" is checked first and case-insensitively, and it returns the shared INHERIT
        /// marker instead of a ColorValue. It is recognized only on the CSS path.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected internal override cytanor.html.parser.converter.AttributeValue parseCssValue(string valueStr, bool important)
        {
            // The input is not trimmed first. " inherit" with a leading space is not matched, goes
            // on to parseValue, fails there as well and gives null.
            if (global::java.lang.String.instancehelper_equalsIgnoreCase("inherit", valueStr))
                return cytanor.html.parser.converter.AttributeValue.INHERIT;
            // Callers of this method can receive a new ColorValue, the shared INHERIT marker or
            // null, and must handle all three.
            return (cytanor.html.parser.converter.AttributeValue)this.parseValue(valueStr, true);
        }

        /// <summary>
        /// A missing color counts as transparent, as does any color with alpha 0, for example
        /// "transparent".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual bool isTransparent()
        {
            // The null test runs first, so getAlpha is reached only for a stored color. Only alpha
            // 0 counts, so a partly transparent color with alpha from 1 to 254 reports false.
            return this.color == null || this.color.getAlpha() == 0;
        }
    }
}
