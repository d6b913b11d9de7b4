/*
 * Models a list-type form field widget. Layout builds a single bordered appearance sized to the
 * given box and keeps the font layout. WriteBody then emits the field's value, its option array,
 * the tooltip name, and a default appearance with a font resource. Layout must run before
 * WriteBody, because WriteBody reads the font metrics from the layout stored there.
 */
using java.lang;
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.interactive.painters;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive;

public class ChoiceField2 : WidgetAnnotation
{
	/// <summary>
	/// Shared by all instances: each unnamed field takes the current value as its name suffix and
	/// then increments it, so the first two unnamed fields get suffixes 0 and 1.
	/// </summary>
	private static int nameCounter;

	private string selectedValue;

	private FontLayout fontLayout;

	public ChoiceField2(PdfContext context, string[] options, FieldGroup group, string name)
		: base(context, options, PdfFormField.FieldType.List, (name != null) ? name : (new StringBuilder().append(PdfFormField.FieldType.List.GetResourceName()).append(nameCounter++).toString()), AnnotationFlags.FlagsFor(PdfFormField.FieldType.List), group)
	{
	}

	private bool IsValueInOptions()
	{
		string[] array = GetOptions();
		if (selectedValue != null && array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (String.instancehelper_equals(selectedValue, array[i]))
				{
					return true;
				}
			}
		}
		return false;
	}

	public override void Layout(double x, double y, double width, double height, BoxStyle style, FontLayout layout)
	{
		fontLayout = layout;
		double num = width;
		double num2 = height;
		// The rectangle's lower edge is placed at y minus height, so y is treated as the top edge
		// of the box.
		Annotation obj = GetContext().GetResources().CreateRectangleObject(x, y - num2, num, num2, style, layout);
		AppearanceStates states = GetContext().GetResources().CreateNamedField(null, 1, "N");
		FormXObject appearance = GetContext().GetResources().CreateTextObject("", num, num2, style, layout);
		appearance.SetPainter(new BorderPainter());
		states.AddState(appearance);
		obj.AddAppearance(states);
		SetAppearance(obj);
	}

	protected internal override void WriteBody(MemoryStream stream)
	{
		base.WriteBody(stream);
		// /V is written only when selectedValue equals one of the options exactly; otherwise the
		// field carries no value entry.
		if (IsValueInOptions())
		{
			// The value is written inside parentheses as a PDF string.
			stream.writeASCII(new StringBuilder().append("/V(").append(selectedValue).append(")").toString());
			stream.write(10);
		}
		string[] array = GetOptions();
		if (array != null)
		{
			stream.writeASCII("/Opt[");
			stream.write(10);
			// Each option goes on its own line as (option); bytes 40, 41, 93 and 10 are the ASCII
			// codes for '(', ')', ']' and newline.
			for (int i = 0; i < array.Length; i++)
			{
				stream.write(40);
				stream.writeASCII(array[i]);
				stream.write(41);
				stream.write(10);
			}
			stream.write(93);
			stream.write(10);
		}
		int num = GetIndex();
		if (num != -1)
		{
			stream.writeASCII(new StringBuilder().append("/TU(").append(EscapeLiteral(GetPartialName())).append(")").toString());
			stream.write(10);
		}
		string text = fontLayout.GetMetrics().getName();
		PdfFontResource fontResource = GetContext().GetWriterState().GetFontResource(text, 0, 240, "", null);
		byte[] fontReference = fontResource.GetReference();
		// Spaces are dropped so the same string serves as the font's PDF name in both /DA and /DR;
		// a size of 0 Tf in /DA asks viewers to size the text automatically.
		string text2 = text.Replace(" ", "");
		stream.writeASCII(new StringBuilder().append("/DA(/").append(text2).append(" 0 Tf 0 g)")
			.toString());
		stream.writeASCII(new StringBuilder().append("/DR<</Font<</").append(text2).append(" ")
			.toString());
		stream.write(fontReference);
		stream.writeASCII(">>>>");
	}
}
