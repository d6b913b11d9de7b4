/*
 * Maps a form field type to the integer flags passed when a widget is constructed; types without a
 * branch get 0, and GetDefaultFlags returns a separate fixed value.
 */
using java.lang;

namespace cytanor.report.renderer.pdf.interactive
{
	public class AnnotationFlags : Object
	{
		public static int FlagsFor(PdfFormField.FieldType type)
		{
			if (type == PdfFormField.FieldType.Text)
			{
				return 4096;
			}
			if (type == PdfFormField.FieldType.Button)
			{
				return 65540;
			}
			if (type == PdfFormField.FieldType.ComboBox)
			{
				return 2490368;
			}
			if (type == PdfFormField.FieldType.RadioButtons)
			{
				return 49152;
			}
			return 0;
		}

		public static int GetDefaultFlags()
		{
			return 4;
		}
	}
}
