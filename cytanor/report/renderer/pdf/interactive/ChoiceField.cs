/*
 * A combo-box form field. Layout builds its appearance rectangle and stores the font it was given.
 * WriteBody later writes the value, the option list, the tooltip, and a default appearance plus
 * font resources based on that stored font, so Layout must run before WriteBody. Fields created
 * without a canonical name are named from a counter shared by all instances.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class ChoiceField : WidgetAnnotation
	{
		/// <summary>
		/// Shared by every instance, so successive unnamed combo boxes get the combo-box resource
		/// name followed by 0, then 1, and so on.
		/// </summary>
		private static int nameCounter;

		private string selectedValue;

		private global::cytanor.font.layout.FontLayout fontLayout;

		public ChoiceField(global::cytanor.report.renderer.pdf.model.PdfContext l, string[] strarr, FieldGroup j, string canonicalName)
			: base(l, strarr, PdfFormField.FieldType.ComboBox, canonicalName == null ? PdfFormField.FieldType.ComboBox.GetResourceName() + nameCounter++ : canonicalName, AnnotationFlags.FlagsFor(PdfFormField.FieldType.ComboBox), j)
		{
		}

		/// <summary>
		/// Returns true only when a selection exists and exactly equals one of the options; a null
		/// selection or null option list gives false.
		/// </summary>
		private bool IsValueInOptions()
		{
			string[] array = GetOptions();
			if (selectedValue == null || array == null)
			{
				return false;
			}
			for (int i = 0; i < array.Length; i++)
			{
				if (global::java.lang.String.instancehelper_equals(selectedValue, array[i]))
				{
					return true;
				}
			}
			return false;
		}

		public override void Layout(double x, double y, double width, double height, global::cytanor.report.renderer.doc.BoxStyle c, global::cytanor.font.layout.FontLayout layoutFont)
		{
			fontLayout = layoutFont;
			double num = width;
			double num2 = height;
			// The rectangle's lower edge is y minus height, so y is taken as the top edge of the
			// field.
			global::cytanor.report.renderer.pdf.model.Annotation annotation = GetContext().GetResources().CreateRectangleObject(x, y - num2, num, num2, c, layoutFont);
			SetAppearance(annotation);
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteBody(ms);
			// A /V entry is written only for a value found among the options, so a selection
			// outside them writes no value.
			if (IsValueInOptions())
			{
				ms.writeASCII("/V(" + selectedValue + ")");
				ms.write(10);
			}
			string[] array = GetOptions();
			if (array != null)
			{
				ms.writeASCII("/Opt[");
				ms.write(10);
				for (int num = 0; num < array.Length; num++)
				{
					// Each option goes between bytes 40 and 41, the parentheses, on its own line,
					// and byte 93 closes the array.
					ms.write(40);
					ms.writeASCII(array[num]);
					ms.write(41);
					ms.write(10);
				}
				ms.write(93);
				ms.write(10);
			}
			// An index of -1 leaves out the tooltip entry.
			if (GetIndex() != -1)
			{
				ms.writeASCII("/TU(" + EscapeLiteral(GetPartialName()) + ")");
				ms.write(10);
			}
			string fontName = fontLayout.GetMetrics().getName();
			string resourceName = fontName + "_NOT_EMB_";
			// The font resource is looked up by the font name plus a fixed suffix, and its
			// reference is written into /DR under the same key that /DA uses.
			global::cytanor.report.renderer.pdf.model.PdfFontResource fontResource = GetContext().GetWriterState().GetFontResource(resourceName, 0, 240, "", null);
			byte[] fontReference = fontResource.GetReference();
			// Spaces are removed so the name forms one PDF name token; for example, "Times New
			// Roman" becomes "TimesNewRoman".
			string fontKey = fontName.Replace(" ", "");
			ms.writeASCII("/DA(/" + fontKey + " 0 Tf 0 g)");
			ms.writeASCII("/DR<</Font<</" + fontKey + " ");
			ms.write(fontReference);
			ms.writeASCII(">>>>");
		}
	}
}
