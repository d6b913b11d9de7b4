/*
 * Writes a form field and its widget annotation as one merged dictionary. The inherited field
 * entries come first, then the parent link, then the structure parent index, and last the
 * appearance that a subclass's Layout has set.
 */
using cytanor.report.renderer.pdf.model;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.interactive
{
	public class WidgetAnnotation : PdfFormField, IPdfWritable
	{
		private Annotation appearance;

		public WidgetAnnotation(PdfContext context, string[] options, PdfFormField.FieldType type, string name, int flags, FieldGroup parent)
			: base(context, options, type, name, flags, parent)
		{
		}

		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			FieldGroup parent = GetParentField();
			// Top-level fields, whose parent is the AcroForm group, get no /Parent entry.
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
			}
			// Before any Layout the appearance is null, and the dictionary carries no appearance
			// entries.
			if (appearance != null)
			{
				appearance.WriteDictionaryBody(ms);
			}
		}

		public override Annotation GetAppearance()
		{
			return appearance;
		}

		public override void SetAppearance(Annotation annotation)
		{
			appearance = annotation;
		}

		public override void Serialize(MemoryStream ms)
		{
			WriteTo(ms);
		}
	}
}
