/*
 * Lays out and writes a checkbox field whose widget carries a normal and a down appearance set,
 * each holding an on and an off form object drawn by a check-mark painter. Layout must run before
 * writing, because it builds the annotation that the inherited WriteBody emits. The on-state name
 * comes from the first option. An instance created without a name gets the type's resource name
 * plus a shared static counter.
 */
using cytanor.font.layout;
using cytanor.report.renderer.doc;
using cytanor.report.renderer.pdf.interactive.painters;
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;
using java.awt.geom;

namespace cytanor.report.renderer.pdf.interactive
{
	public class CheckBoxWidget : WidgetAnnotation
	{
		/// <summary>
		/// Shared by all checkbox instances and incremented only when no name is given, so the
		/// first two unnamed boxes get the resource name plus 0 and plus 1.
		/// </summary>
		private static int fieldCounter;

		/// <summary>
		/// Caches the normal on and off objects, so a repeated Layout reuses them instead of
		/// creating new ones.
		/// </summary>
		private AppearanceStates2 appearances;

		public CheckBoxWidget(PdfContext context, string[] options, FieldGroup parent, string name)
			: base(context, options, PdfFormField.FieldType.Checkbox, name ?? (PdfFormField.FieldType.Checkbox.GetResourceName() + fieldCounter++), AnnotationFlags.FlagsFor(PdfFormField.FieldType.Checkbox), parent)
		{
			appearances = new AppearanceStates2();
		}

		public override void Layout(double x, double y, double width, double height, BoxStyle style, FontLayout font)
		{
			double size = 16.0;
			// Centres the 16-point box vertically on the row: for y = 100 and height = 20, boxY =
			// 100 - 10 - 8 = 82.
			double boxY = y - height / 2.0 - size / 2.0;
			Annotation annotation = GetContext().GetResources().CreateRectangleObject(x + 18.0 - 8.0, boxY, size, size, style, font);
			string[] options = GetOptions();
			string onState = ((options == null || options.Length == 0) ? "" : options[0]);
			AppearanceStates normalStates = GetContext().GetResources().CreateNamedField(onState, 2, "N");
			FormXObject onAppearance = appearances.GetNormalAppearance();
			if (onAppearance == null)
			{
				onAppearance = GetContext().GetResources().CreateTextObject("On", size, size, style, font);
				appearances.SetNormalAppearance(onAppearance);
			}
			GetContext().GetWriterState().GetFontResource("ZapfDingbats", 0, 240, "", onAppearance);
			onAppearance.SetPainter(new CheckMarkPainter());
			FormXObject offAppearance = appearances.GetDownAppearance();
			if (offAppearance == null)
			{
				offAppearance = GetContext().GetResources().CreateTextObject("Off", size, size, style, font);
				appearances.SetDownAppearance(offAppearance);
			}
			offAppearance.SetPainter(new CheckMarkPainter());
			// On is added before Off; AppearanceStates renames the On entry to the normalised
			// on-state and writes every other entry as Off.
			normalStates.AddState(onAppearance);
			normalStates.AddState(offAppearance);
			annotation.AddAppearance(normalStates);
			AppearanceStates downStates = GetContext().GetResources().CreateNamedField(onState, 2, "D");
			// Unlike the normal set, the down appearances are created afresh on every Layout and
			// are not cached.
			FormXObject downOnAppearance = GetContext().GetResources().CreateTextObject("On", size, size, style, font);
			GetContext().GetWriterState().GetFontResource("ZapfDingbats", 0, 240, "", downOnAppearance);
			downOnAppearance.SetPainter(new CheckMarkPainter());
			FormXObject downOffAppearance = GetContext().GetResources().CreateTextObject("Off", size, size, style, font);
			downOffAppearance.SetPainter(new CheckMarkPainter());
			downStates.AddState(downOnAppearance);
			downStates.AddState(downOffAppearance);
			annotation.AddAppearance(downStates);
			Rectangle2D.Double bounds = new Rectangle2D.Double(x + 36.0, y, width - 64.0, height);
			annotation.SetBounds(bounds);
			SetAppearance(annotation);
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			FieldGroup parent = GetParentField();
			if (parent != null && parent.GetFieldType() != PdfFormField.FieldType.AcroForm)
			{
				ms.writeASCII("/Parent ");
				int objectNumber = parent.GetObjectNumber();
				ms.writeIntAsString(objectNumber);
				ms.writeASCII(" 0 R");
			}
			int index = GetIndex();
			if (index != -1)
			{
				ms.writeASCII("/StructParent ");
				ms.writeIntAsString(index);
				ms.write(10);
				string text = ("/TU(" + EscapeLiteral(GetPartialName()) + ")");
				ms.writeASCII(text);
				ms.write(10);
			}
		}

		public override bool IsTerminal()
		{
			return true;
		}
	}
}
