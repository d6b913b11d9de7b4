/*
 * Keeps a date value together with its text, font layout and height limit, and passes all of them
 * to a formatter in a single call when visited. The text, font layout and height limit are stored
 * by TextBase; the date and the format settings are kept here.
 */
using System;
using java.util;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
namespace cytanor.report.renderer.doc.controller
{
    [Serializable]
    [SourceFile("SourceFile")]
    internal class DateElement : cytanor.report.renderer.doc.controller.TextBase
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private cytanor.report.renderer.doc.DateFormatSettings dataRow;
    
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Date date;
    
        [LineNumberTable(new byte[]
            {
                159, 135, 162, 110, 104, 104
            })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateElement(Date date, string text, cytanor.report.renderer.doc.DateFormatSettings dataRow, FontLayout ld, int maxHeight) : base(text, ld, maxHeight)
        {
            this.date = date;
            this.dataRow = dataRow;
        }
    
        [Throws(new string[]{"cytanor.report.ReportException"})]
        [LineNumberTable(new byte[]
            {159, 132, 98, 127, 8})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void Accept(IValueFormatter formatter)
        {
            // The arguments go in this order: date, text, settings, font layout, then the maximum
            // height that GetSize returns.
            formatter.FormatDateWithStyle(date, GetText(), dataRow, GetFont(), GetSize());
        }
    
        [HideFromJava]
        protected DateElement(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
