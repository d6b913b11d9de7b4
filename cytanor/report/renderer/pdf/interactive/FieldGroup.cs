/*
 * A form field that keeps child fields in insertion order. After its own entries, it writes them
 * as an array of indirect references under the key returned by GetChildrenKey, which subclasses
 * can override.
 */
namespace cytanor.report.renderer.pdf.interactive
{
	public class FieldGroup : PdfFormField
	{
		private global::java.util.List kids;

		public virtual void AddChild(PdfFormField g)
		{
			kids.add(g);
		}

		protected internal virtual string GetChildrenKey()
		{
			return "/Fields[";
		}

		public FieldGroup(global::cytanor.report.renderer.pdf.model.PdfContext l, string[] strarr, PdfFormField.FieldType t, string canonicalName, int flags, FieldGroup parent)
			: base(l, strarr, t, canonicalName, flags, parent)
		{
			kids = new global::java.util.ArrayList();
		}

		public override global::java.util.List GetKids()
		{
			return kids;
		}

		protected internal override void WriteBody(global::cytanor.shared.utils.MemoryStream ms)
		{
			base.WriteBody(ms);
			// Each child becomes "N 0 R" from its object number. An empty child list writes the
			// key followed directly by "]".
			ms.writeASCII(GetChildrenKey());
			for (int i = 0; i < kids.size(); i++)
			{
				PdfFormField g = (PdfFormField)kids.get(i);
				ms.writeIntAsString(g.GetObjectNumber());
				ms.writeASCII(" 0 R ");
			}
			ms.write(93);
			ms.write(10);
		}
	}
}
