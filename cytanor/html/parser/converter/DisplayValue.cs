/*
 * Holds a CSS display value as a byte code from 1 to 18 and keeps the keyword text in step with
 * it. The static constructor fills VALUE_MAP with the 18 keyword-to-code pairs before it builds
 * the shared inline instance, because the public constructor looks up the keyword by code in that
 * map. parseCssValue maps text to a code, and the public constructor maps a code back to text.
 * isBlockElement turns the code into a block or inline decision for layout callers.
 */
namespace cytanor.html.parser.converter
{
    using java.lang;
    using java.util;

    public class DisplayValue : SingleAttributeValue
    {
        internal static DisplayValue inlineValue;
        private byte display;
        public const byte NONE = 1;
        public const byte INLINE = 2;
        public const byte BLOCK = 3;
        public const byte LIST_ITEM = 4;
        public const byte RUN_IN = 5;
        public const byte COMPACT = 6;
        public const byte MARKER = 7;
        public const byte TABLE = 8;
        public const byte INLINE_TABLE = 9;
        public const byte TABLE_ROW = 10;
        public const byte TABLE_COLUMN = 11;
        public const byte TABLE_CELL = 12;
        public const byte TABLE_ROW_GROUP = 13;
        public const byte TABLE_HEADER_GROUP = 14;
        public const byte TABLE_FOOTER_GROUP = 15;
        public const byte TABLE_COLUMN_GROUP = 16;
        public const byte TABLE_CAPTION = 17;
        public const byte INLINE_BLOCK = 18;
        /// <summary>
        /// Maps each lower-case keyword to its boxed code, and is read in both directions: by key
        /// when parsing, and by scanning the values in the constructor.
        /// </summary>
        private static Hashtable VALUE_MAP;

        static DisplayValue()
        {
            VALUE_MAP = new Hashtable(0x11, 1f);
            VALUE_MAP.put("none", Byte.valueOf(1));
            VALUE_MAP.put("inline", Byte.valueOf(2));
            VALUE_MAP.put("block", Byte.valueOf(3));
            VALUE_MAP.put("list-item", Byte.valueOf(4));
            VALUE_MAP.put("run-in", Byte.valueOf(5));
            VALUE_MAP.put("compact", Byte.valueOf(6));
            VALUE_MAP.put("marker", Byte.valueOf(7));
            VALUE_MAP.put("table", Byte.valueOf(8));
            VALUE_MAP.put("inline-table", Byte.valueOf(9));
            VALUE_MAP.put("table-row", Byte.valueOf(10));
            VALUE_MAP.put("table-column", Byte.valueOf(11));
            VALUE_MAP.put("table-cell", Byte.valueOf(12));
            VALUE_MAP.put("table-row-group", Byte.valueOf(13));
            VALUE_MAP.put("table-header-group", Byte.valueOf(14));
            VALUE_MAP.put("table-footer-group", Byte.valueOf(15));
            VALUE_MAP.put("table-column-group", Byte.valueOf(0x10));
            VALUE_MAP.put("table-caption", Byte.valueOf(0x11));
            VALUE_MAP.put("inline-block", Byte.valueOf(0x12));
            // Must be built after the map is filled, or the constructor would find no keyword and
            // leave the string unset.
            inlineValue = new DisplayValue(INLINE);
        }

        public virtual byte getDisplay()
        {
            return this.display;
        }

        /// <summary>
        /// Finds the keyword by a linear scan of the map entries, so new DisplayValue(BLOCK) gets
        /// the string "block". A code with no entry, such as 0 or 19, keeps the code but sets no
        /// string.
        /// </summary>
        public DisplayValue(byte displayConstant)
        {
            int displayCode = displayConstant;
            this.display = (byte) displayCode;
            Iterator enumerator = VALUE_MAP.entrySet().iterator();
            while (true)
            {
                if (!enumerator.hasNext())
                {
                    break;
                }
                Map.Entry entry = (Map.Entry) enumerator.next();
                if (((Byte) entry.getValue()).byteValue() == displayCode)
                {
                    this.setString((string) entry.getKey());
                    break;
                }
            }
        }

        /// <summary>
        /// Only none (1), inline (2) and inline-table (9) count as non-block. Every other code,
        /// including list-item, table-cell and inline-block, returns true.
        /// </summary>
        public virtual bool isBlockElement()
        {
            switch (this.display)
            {
                case 1:
                case 2:
                case 9:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Used only by parseCssValue, which sets the display code itself, so the reverse lookup in
        /// the public constructor is not needed.
        /// </summary>
        private DisplayValue()
        {
        }

        protected internal override AttributeValue parseCssValue(string value, bool important)
        {
            int num = important ? 1 : 0;
            // Matching is case-insensitive, because the text is lower-cased before both the
            // inherit check and the map lookup. The lower-cased form is also what setString
            // stores.
            value = value.ToLower();
            if ("inherit".Equals(value))
            {
                return AttributeValue.INHERIT;
            }
            Byte @byte = (Byte) VALUE_MAP.get(value);
            // An unknown keyword gives null rather than an exception, so the caller can treat the
            // declaration as invalid.
            if (@byte == null)
            {
                return null;
            }
            DisplayValue e = new DisplayValue {
                display = (byte) @byte.byteValue()
            };
            e.setString(value);
            e.setImportant(num != 0);
            return e;
        }

        /// <summary>
        /// Compares only the display code, so two values that differ only in importance are equal.
        /// </summary>
        public override bool equals(object obj)
        {
            if ((obj != null) && (obj is DisplayValue))
            {
                return ((DisplayValue) obj).getDisplay() == this.getDisplay();
            }
            return false;
        }

        public static DisplayValue INLINE_VALUE
        {
            get
            {
                return inlineValue;
            }
        }
    }
}
