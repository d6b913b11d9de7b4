/*
 * Number style for currency values: it passes the base name "currency" to the shared number-style
 * writer and otherwise keeps that writer's output unchanged.
 */
using cytanor.report.renderer.doc;
using java.util;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class CurrencyStyle : NumberStyle
	{
		internal CurrencyStyle(OdsWriter writer, Locale locale, Currency currency, NumberFormatSettings settings)
			: base(writer, "currency", locale, currency, settings)
		{
		}

		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		internal override void WriteAttributes()
		{
			base.WriteAttributes();
		}
	}
}
