/*
 * Builds a form push-button whose optional submit action comes from its options and whose look is
 * one caption state. The constructor builds the action, Layout must run to attach the appearance,
 * and WriteBody then adds the action and a tooltip after the inherited body.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class ButtonField : WidgetAnnotation
	{
		/// <summary>
		/// Static, so generated names stay unique across every button in the process, not per
		/// document.
		/// </summary>
		private static int nameCounter;

		private int flags;

		private ActionWithFlags action;

		public ButtonField(global::cytanor.report.renderer.pdf.model.PdfContext l, string[] strarr, FieldGroup j, string canonicalName)
			: base(l, strarr, PdfFormField.FieldType.Button, canonicalName == null ? PdfFormField.FieldType.Button.GetResourceName() + nameCounter++ : canonicalName, AnnotationFlags.FlagsFor(PdfFormField.FieldType.Button), j)
		{
			// Must be set before the action is created, since the action is built from these
			// flags.
			flags = AnnotationFlags.GetDefaultFlags();
			if (strarr != null && strarr.Length != 0)
			{
				// The first option is the submit target. Without options the button has no action.
				action = GetContext().GetResources().CreateWidgetField(flags, strarr[0]);
			}
		}

		public override void Layout(double x, double y, double width, double height, global::cytanor.report.renderer.doc.BoxStyle c, global::cytanor.font.layout.FontLayout layoutFont)
		{
			double num = width;
			double num2 = height;
			// The rectangle is given by its lower-left corner, so y is the top edge: y 100 with
			// height 20 gives a bottom of 80.
			global::cytanor.report.renderer.pdf.model.Annotation annotation = GetContext().GetResources().CreateRectangleObject(x, y - num2, num, num2, c, layoutFont);
			// A single normal state is used, drawn by the caption painter.
			AppearanceStates states = GetContext().GetResources().CreateNamedField(null, 1, "N");
			global::cytanor.report.renderer.pdf.model.FormXObject appearance = GetContext().GetResources().CreateTextObject("Off", num, num2, c, layoutFont);
			appearance.SetPainter(new global::cytanor.report.renderer.pdf.interactive.painters.SubmitLabelPainter());
			states.AddState(appearance);
			annotation.AddAppearance(states);
			SetAppearance(annotation);
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteBody(ms);
			if (action != null)
			{
				action.WriteTo(ms);
			}
			// Only indexed fields get a /TU tooltip, built from the escaped partial name.
			if (GetIndex() != -1)
			{
				ms.writeASCII("/TU(" + EscapeLiteral(GetPartialName()) + ")");
				ms.write(10);
			}
		}
	}
}
