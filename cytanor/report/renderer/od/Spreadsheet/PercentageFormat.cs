/*
 * Number style named "percentage" built from locale, currency and settings. Both write methods
 * only call NumberStyle's, so its output is the base style's.
 */
using cytanor.report.renderer.doc;

namespace cytanor.report.renderer.od.Spreadsheet
{
	internal class PercentageFormat : NumberStyle
	{
		internal PercentageFormat(OdsWriter writer, global::java.util.Locale locale, global::java.util.Currency currency, NumberFormatSettings settings)
			: base(writer, "percentage", locale, currency, settings)
		{
		}

		internal override void WriteAttributes()
		{
			base.WriteAttributes();
		}

		internal override void WriteOpen()
		{
			base.WriteOpen();
		}
	}
}
