/*
 * Supplies the attribute value that carries an empty string, for attributes and properties whose
 * text does not matter. One shared instance is built by the static constructor. It answers every
 * HTML parse and every CSS parse that is not marked important. Only an important CSS declaration
 * gets a fresh object of its own.
 */
#pragma warning disable 109

namespace cytanor.html.parser.converter
{
    public class EmptyValue : global::cytanor.html.parser.converter.HtmlAttribute
    {
        /// <summary>
        /// Shared value whose string is set to empty once in the static constructor; every caller
        /// receives this same object, so it must not be altered after setup.
        /// </summary>
        internal static global::cytanor.html.parser.converter.EmptyValue instance;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining), global::System.Runtime.CompilerServices.SpecialName]
        public static new void staticInit()
        {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(16)]
        public EmptyValue() : base() {
        }

        [global::IKVM.Attributes.LineNumberTable(28)]
        internal override global::cytanor.html.parser.converter.AttributeValue parseHtmlValue(global::cytanor.html.SolrivikHtmlDocument doc, string value) {
            // The input text is ignored entirely, so any attribute text yields the shared empty
            // value.
            return global::cytanor.html.parser.converter.EmptyValue.instance;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 133, 65, 67, 100, 103, 108, 104, 131 })]
        protected internal override global::cytanor.html.parser.converter.AttributeValue parseCssValue(string valueStr, bool important)
        {
            // A fresh instance is needed here because calling setImportant on the shared instance
            // would mark it important for every later user.
            if (important)
            {
                global::cytanor.html.parser.converter.EmptyValue value = new global::cytanor.html.parser.converter.EmptyValue();
                value.setString("");
                value.setImportant(important);
                return value;
            }
            return global::cytanor.html.parser.converter.EmptyValue.instance;
        }

        [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 138, 135, 139, 114 })]
        static EmptyValue()
        {
            // Base class setup runs before the shared instance is constructed and given its empty
            // string.
            global::cytanor.html.parser.converter.HtmlAttribute.staticInit();
            global::cytanor.html.parser.converter.EmptyValue.instance = new global::cytanor.html.parser.converter.EmptyValue();
            global::cytanor.html.parser.converter.EmptyValue.instance.setString("");
        }

        [global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Public)]
        public static global::cytanor.html.parser.converter.EmptyValue PARSER {
            [global::IKVM.Attributes.HideFromJava]
            get => cytanor.html.parser.converter.EmptyValue.instance;
        }
    }
}
