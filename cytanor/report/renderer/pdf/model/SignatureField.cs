/*
 * A FieldGroup built as an AcroForm-type field with no options, name or parent. It remembers
 * whether any Signature-type child was added and, only in that case, appends a /SigFlags entry
 * after the base body when written.
 */
using System.Runtime.CompilerServices;
using cytanor.report.renderer.pdf.interactive;
using cytanor.shared.utils;
using IKVM.Attributes;

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class SignatureField : FieldGroup
	{
		private bool hasSignature;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			137,
			66,
			115
		})]
		public SignatureField(PdfContext context) : base(context, null, PdfFormField.FieldType.AcroForm, null, 0, null)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			135,
			66,
			104,
			110,
			136
		})]
		public override void AddChild(PdfFormField field)
		{
			base.AddChild(field);
			// Checked after the base add; once set, nothing in this class clears the flag.
			if (field.GetFieldType() == PdfFormField.FieldType.Signature)
			{
				this.hasSignature = true;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159,
			133,
			162,
			104,
			105,
			108,
			104,
			139
		})]
		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			if (this.hasSignature)
			{
				// Written after the base entries: the key, the fixed value 3 as text, then a
				// newline (byte 10).
				ms.writeASCII("/SigFlags ");
				ms.writeIntAsString(3);
				ms.write(10);
			}
		}
	}
}
