/*
 * Parses a CSS background-repeat value into one of four repeat constants held in the type field,
 * with REPEAT_BOTH as the default. The shared PARSER instance is only a starting point:
 * parseCssValue builds and returns a new instance, or the shared INHERIT value, and leaves PARSER
 * unchanged. Equality compares the importance flag and the repeat type, not the text.
 */
namespace cytanor.html.parser.converter
{
    using System;

    public class BackgroundRepeat : SingleAttributeValue
    {
        private int type;
        internal static BackgroundRepeat PARSER;
        public const int REPEAT_BOTH = 0;
        public const int REPEAT_X = 1;
        public const int REPEAT_Y = 2;
        public const int REPEAT_NONE = 3;

        public BackgroundRepeat()
        {
            this.type = REPEAT_BOTH;
        }

        public virtual int getRepeatType()
        {
            return this.type;
        }

        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            BackgroundRepeat size = new BackgroundRepeat();
            size.setString(valueStr);
            // The raw text is stored as given, but matching uses a lower-cased and trimmed copy,
            // so " Repeat-X " still selects REPEAT_X.
            string str = valueStr.ToLower().Trim();
            if ("inherit".Equals(str))
            {
                return AttributeValue.INHERIT;
            }
            // Plain "repeat" must match exactly, but the other three keywords only need to be
            // prefixes, so "repeat-xyz" also yields REPEAT_X. Anything else returns null.
            if (str.Equals("repeat"))
            {
                size.type = REPEAT_BOTH;
                return size;
            }
            if (str.StartsWith("repeat-x", StringComparison.Ordinal))
            {
                size.type = REPEAT_X;
                return size;
            }
            if (str.StartsWith("repeat-y", StringComparison.Ordinal))
            {
                size.type = REPEAT_Y;
                return size;
            }
            if (str.StartsWith("no-repeat", StringComparison.Ordinal))
            {
                size.type = REPEAT_NONE;
                return size;
            }
            return null;
        }

        public override bool equals(object obj)
        {
            if ((obj == null) || !(obj is BackgroundRepeat))
            {
                return false;
            }
            BackgroundRepeat repeat = (BackgroundRepeat) obj;
            if (this.isImportant() != repeat.isImportant())
            {
                return false;
            }
            return (this.type == repeat.type);
        }

        static BackgroundRepeat()
        {
            PARSER = new BackgroundRepeat();
        }
    }
}
