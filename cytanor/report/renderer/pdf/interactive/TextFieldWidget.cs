/*
 * Lays out and writes a text field widget with one background appearance and an initial value
 * taken from the first option. Layout must run before WriteBody, because it stores the font that
 * WriteBody reads to build the default appearance and resource entries.
 */
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.interactive.painters;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive
{
	public class TextFieldWidget : WidgetAnnotation
	{
		private string value;

		/// <summary>
		/// Shared by all text fields and advanced only for unnamed ones.
		/// </summary>
		private static int fieldCounter;

		private FontLayout font;

		public TextFieldWidget(PdfContext context, string[] options, FieldGroup parent, string name)
			: base(context, options, PdfFormField.FieldType.Text, name ?? (PdfFormField.FieldType.Text.GetResourceName() + fieldCounter++), AnnotationFlags.FlagsFor(PdfFormField.FieldType.Text), parent)
		{
			if (options != null && options.Length != 0)
			{
				value = options[0];
			}
		}

		public override void Layout(double x, double y, double width, double height, BoxStyle style, FontLayout font)
		{
			this.font = font;
			// The rectangle's origin is passed as y - height, for example 680 when y = 700 and
			// height = 20.
			Annotation annotation = GetContext().GetResources().CreateRectangleObject(x, y - height, width, height, style, font);
			AppearanceStates states = GetContext().GetResources().CreateNamedField(null, 1, "N");
			FormXObject appearance = GetContext().GetResources().CreateTextObject("", width, height, style, font);
			appearance.SetPainter(new BackgroundPainter());
			states.AddState(appearance);
			annotation.AddAppearance(states);
			SetAppearance(annotation);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			if (value != null)
			{
				// The value goes inside a PDF literal string, so backslashes and parentheses
				// in it are escaped first.
				ms.writeASCII("/V(" + EscapeLiteral(value));
				ms.write(41);
				ms.write(10);
			}
			int index = GetIndex();
			if (index != -1)
			{
				ms.writeASCII("/StructParent ");
				ms.writeIntAsString(index);
				ms.write(10);
				ms.writeASCII("/TU(" + EscapeLiteral(GetPartialName()) + ")");
				ms.write(10);
			}
			// The /DA string and the /DR font dictionary use the same key, the font name with its
			// spaces removed, so the key in the default appearance resolves to the registered
			// font. For a font named My Font at 12 points, this writes /DA(/MyFont 12 Tf 0 g).
			string fontName = font.GetMetrics().getName();
			string resourceName = fontName + "_NOT_EMB_";
			PdfFontResource fontResource = GetContext().GetWriterState().GetFontResource(resourceName, 0, 240, "", null);
			byte[] fontReference = fontResource.GetReference();
			string fontKey = fontName.Replace(" ", "");
			ms.writeASCII("/DA(/" + fontKey + " ");
			int fontSize = font.GetMetrics().GetPointSize();
			ms.writeIntAsString(fontSize);
			// Tf selects that font and size, and 0 g sets a black fill for the field text.
			ms.writeASCII(" Tf 0 g)");
			ms.writeASCII("/DR<</Font<</" + fontKey + " ");
			ms.write(fontReference);
			ms.writeASCII(">>>>");
		}
	}
}
