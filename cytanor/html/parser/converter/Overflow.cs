/*
 * Maps the CSS overflow keywords auto, visible, hidden and scroll to shared Overflow instances
 * that hold matching byte codes. The static constructor fills a keyword table through factory.
 * Parsing is a lookup of the lower-cased text in that table, so every parse of the same keyword
 * returns the same object.
 */
namespace cytanor.html.parser.converter
{
    using IKVM.Attributes;
    using IKVM.Runtime;
    using java.util;
    using System;

    /// <summary>
    /// Attribute value parser for CSS-Style "overflow".
    /// </summary>
    public class Overflow : SingleAttributeValue
    {

        /// 
        private static Hashtable MAP;

        /// 
        public const byte AUTO = 0;

        /// 
        public const byte VISIBLE = 1;

        /// 
        public const byte HIDDEN = 2;

        /// 
        public const byte SCROLL = 3;

        /// 
        internal static Overflow PARSER;

        /// 
        private byte value;

        /// 
        private static void factory(string strValue, byte intValue)
        {
            Overflow type = new Overflow();
            type.setString(strValue);
            type.value = intValue;
            MAP.put(strValue, type);
        }

        /// 
        public virtual byte getOverflow() => value;

        /// 
        protected internal override AttributeValue parseCssValue(string valueStr, bool important)
        {
            // Unknown keywords return null. The text is not trimmed, so 'hidden ' misses. The
            // result is the shared table entry, and the important flag is not applied to it.
            return (AttributeValue)MAP.get(valueStr.ToLower());
        }

        /// 
        public override bool equals(object obj)
        {
            if (obj == null || !(obj is Overflow))
            {
                return false;
            }
            Overflow other = (Overflow)obj;
            // Two values are equal only when both the important flag and the byte code match.
            if (isImportant() != other.isImportant())
            {
                return false;
            }
            return value == other.value;
        }

        /// 
        public Overflow()
        {
        }

        /// 
        static Overflow()
        {
            MAP = new Hashtable();
            // MAP must exist before these calls, because factory stores each new instance into it.
            factory("auto", AUTO);
            factory("visible", VISIBLE);
            factory("hidden", HIDDEN);
            factory("scroll", SCROLL);
            // PARSER is the very object stored for 'auto', so it doubles as the auto value.
            PARSER = (Overflow)MAP.get("auto");
        }
    }
}
