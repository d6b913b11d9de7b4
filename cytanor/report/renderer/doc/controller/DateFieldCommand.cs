/*
 * A text command that also carries a Date and a TimeFormatInfo. When visited, it passes both to
 * IValueFormatter.FormatDate together with the text, font and size kept by TextBase.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using IKVM.Attributes;
using java.util;
namespace cytanor.report.renderer.doc.controller
{
	[SourceFile("SourceFile")]
	[Serializable]
	internal class DateFieldCommand : TextBase
	{
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private TimeFormatInfo timeFormat;
		[Modifiers(Modifiers.Private | Modifiers.Final)]
		private Date date;
		[LineNumberTable(new byte[]
		{
			159, 135, 162, 110,
			104, 104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public DateFieldCommand(Date d, string str, TimeFormatInfo timeFormat, FontLayout font, int i) : base(str, font, i)
		{
			this.date = d;
			this.timeFormat = timeFormat;
		}
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		[LineNumberTable(new byte[]
		{
			159,
			132,
			98,
			127,
			8
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override void Accept(IValueFormatter formatter)
		{
			// Visitor hook. Any ReportException raised by the formatter propagates to the caller.
			formatter.FormatDate(this.date, this.GetText(), this.timeFormat, this.GetFont(), this.GetSize());
		}
		[HideFromJava]
		protected DateFieldCommand(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
