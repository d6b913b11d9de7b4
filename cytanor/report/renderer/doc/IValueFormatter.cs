/*
 * Declares how typed values are written with their formats. Numbers, booleans and dates each come
 * with a text form, a format description, a font layout and an alignment. Dates have three forms,
 * carrying date settings, time info, or both together with a date order and separator.
 */
using java.lang;

namespace cytanor.report.renderer.doc
{
	/// <summary>A surface that keeps typed values (spreadsheet cells) with their formats.</summary>
	public interface IValueFormatter
	{
		void FormatNumber(Number number, string text, NumberFormatSettings format, cytanor.font.layout.FontLayout font, int alignment);
		void FormatDateWithStyle(java.util.Date date, string text, DateFormatSettings format, cytanor.font.layout.FontLayout font, int alignment);
		void FormatDate(java.util.Date date, string text, TimeFormatInfo time, cytanor.font.layout.FontLayout font, int alignment);
		void FormatDateWithContext(java.util.Date date, string text, DateOrderSeparator dateTimeVar, DateFormatSettings dateVar, TimeFormatInfo timeVar, cytanor.font.layout.FontLayout font, int alignment);
		void FormatBoolean(Boolean value, string text, IntKey format, cytanor.font.layout.FontLayout font, int alignment);
	}
}
