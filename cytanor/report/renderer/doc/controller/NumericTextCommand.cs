/*
 * Value command that carries a java.lang.Number and a NumberFormatSettings, in addition to the
 * text, font layout and offset held by its base. When Accept runs, it passes all of them to
 * IValueFormatter.FormatNumber in one call. Both fields are set only by the constructor.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.doc.controller;
using cytanor.font.layout;
using IKVM.Attributes;
using ikvm.@internal;
using ikvm.lang;

namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    internal class NumericTextCommand : TextBase
    {
        /// <summary>
        /// Formatting options passed unchanged to FormatNumber.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private NumberFormatSettings formatSettings;

        /// <summary>
        /// The numeric value to format. It is filled from the constructor argument named
        /// pageNumber.
        /// </summary>
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private global::java.lang.Number number;

        [LineNumberTable(new byte[]
        {
            159, 135, 162, 110, 104, 104 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public NumericTextCommand(global::java.lang.Number pageNumber, string str, NumberFormatSettings numberFormat, FontLayout layoutResultProvider, int offset)
          : base(str, layoutResultProvider, offset)
        {
            number = pageNumber;
            formatSettings = numberFormat;
        }

        /// <summary>
        /// The argument order is the number, the text, the format settings, the font and the size.
        /// Text, font and size come from the base class getters at the moment Accept is called.
        /// </summary>
        [LineNumberTable(new byte[]
        {
            159, 132, 98, 127, 8 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        [Throws(new string[] { "cytanor.report.ReportException" })]
        internal override void Accept(IValueFormatter formatter)
        {
            formatter.FormatNumber(number, GetText(), formatSettings, GetFont(), GetSize());
        }

        [HideFromJava]
        protected NumericTextCommand(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
