// Stand-in for java.awt.font.TextAttribute: the attribute keys and their standard values.
namespace java.awt.font
{
    public sealed partial class TextAttribute : java.text.AttributedCharacterIterator.Attribute
    {
        private TextAttribute(string name) : base(name) { }

        public static readonly TextAttribute FAMILY = new("family"), WEIGHT = new("weight"), WIDTH = new("width"), POSTURE = new("posture"), SIZE = new("size"),
            TRANSFORM = new("transform"), SUPERSCRIPT = new("superscript"), FONT = new("font"), CHAR_REPLACEMENT = new("char_replacement"),
            FOREGROUND = new("foreground"), BACKGROUND = new("background"), UNDERLINE = new("underline"), STRIKETHROUGH = new("strikethrough"),
            RUN_DIRECTION = new("run_direction"), BIDI_EMBEDDING = new("bidi_embedding"), JUSTIFICATION = new("justification"),
            INPUT_METHOD_HIGHLIGHT = new("input method highlight"), INPUT_METHOD_UNDERLINE = new("input method underline"), SWAP_COLORS = new("swap_colors"),
            NUMERIC_SHAPING = new("numeric_shaping"), KERNING = new("kerning"), LIGATURES = new("ligatures"), TRACKING = new("tracking");

        public static readonly java.lang.Float WEIGHT_EXTRA_LIGHT = java.lang.Float.valueOf(0.5f), WEIGHT_LIGHT = java.lang.Float.valueOf(0.75f),
            WEIGHT_DEMILIGHT = java.lang.Float.valueOf(0.875f), WEIGHT_REGULAR = java.lang.Float.valueOf(1.0f), WEIGHT_SEMIBOLD = java.lang.Float.valueOf(1.25f),
            WEIGHT_MEDIUM = java.lang.Float.valueOf(1.5f), WEIGHT_DEMIBOLD = java.lang.Float.valueOf(1.75f), WEIGHT_BOLD = java.lang.Float.valueOf(2.0f),
            WEIGHT_HEAVY = java.lang.Float.valueOf(2.25f), WEIGHT_EXTRABOLD = java.lang.Float.valueOf(2.5f), WEIGHT_ULTRABOLD = java.lang.Float.valueOf(2.75f),
            WIDTH_CONDENSED = java.lang.Float.valueOf(0.75f), WIDTH_SEMI_CONDENSED = java.lang.Float.valueOf(0.875f), WIDTH_REGULAR = java.lang.Float.valueOf(1.0f),
            WIDTH_SEMI_EXTENDED = java.lang.Float.valueOf(1.25f), WIDTH_EXTENDED = java.lang.Float.valueOf(1.5f),
            POSTURE_REGULAR = java.lang.Float.valueOf(0.0f), POSTURE_OBLIQUE = java.lang.Float.valueOf(0.20f),
            JUSTIFICATION_FULL = java.lang.Float.valueOf(1.0f), JUSTIFICATION_NONE = java.lang.Float.valueOf(0.0f),
            TRACKING_TIGHT = java.lang.Float.valueOf(-0.04f), TRACKING_LOOSE = java.lang.Float.valueOf(0.04f);
        public static readonly java.lang.Integer SUPERSCRIPT_SUPER = java.lang.Integer.valueOf(1), SUPERSCRIPT_SUB = java.lang.Integer.valueOf(-1),
            UNDERLINE_ON = java.lang.Integer.valueOf(0), UNDERLINE_LOW_ONE_PIXEL = java.lang.Integer.valueOf(1), UNDERLINE_LOW_TWO_PIXEL = java.lang.Integer.valueOf(2),
            UNDERLINE_LOW_DOTTED = java.lang.Integer.valueOf(3), UNDERLINE_LOW_GRAY = java.lang.Integer.valueOf(4), UNDERLINE_LOW_DASHED = java.lang.Integer.valueOf(5),
            KERNING_ON = java.lang.Integer.valueOf(1), LIGATURES_ON = java.lang.Integer.valueOf(1);
        public static readonly java.lang.Boolean STRIKETHROUGH_ON = java.lang.Boolean.TRUE, RUN_DIRECTION_LTR = java.lang.Boolean.FALSE, RUN_DIRECTION_RTL = java.lang.Boolean.TRUE, SWAP_COLORS_ON = java.lang.Boolean.TRUE;
    }
}
