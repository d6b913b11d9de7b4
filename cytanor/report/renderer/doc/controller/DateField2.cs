/*
 * Represents a date field in rendered text. It keeps a date with its ordering, format settings and
 * time format, while the base keeps the text, font and size. When a value formatter visits it, all
 * seven values go out in one FormatDateWithContext call, so the formatting itself happens in the
 * formatter.
 */
using System;
using System.Runtime.Serialization;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using java.util;

namespace cytanor.report.renderer.doc.controller
{
	[Serializable]
	internal class DateField2 : TextBase
	{
		private DateOrderSeparator order;

		private Date date;

		private TimeFormatInfo timeFormat;

		private DateFormatSettings settings;

		public DateField2(Date date, string text, DateOrderSeparator order, DateFormatSettings settings, TimeFormatInfo timeFormat, FontLayout font, int size) : base(text, font, size)
		{
			this.date = date;
			this.order = order;
			this.settings = settings;
			this.timeFormat = timeFormat;
		}

		/// <summary>
		/// The stored values are passed unchanged; nothing here checks or converts them.
		/// </summary>
		internal override void Accept(IValueFormatter formatter)
		{
			formatter.FormatDateWithContext(date, GetText(), order, settings, timeFormat, GetFont(), GetSize());
		}

		protected DateField2(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
