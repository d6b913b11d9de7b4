/*
 * Writes a link annotation whose action opens a URI, passing the four doubles on to Annotation.
 * The URL is escaped for a PDF literal string and the border width is set to 0. A /StructParent
 * entry is added unless the stored value is -1.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.shared.utils;


#pragma warning disable 1591

namespace cytanor.report.renderer.pdf.model
{
	[SourceFile("SourceFile")]
	public class LinkAnnotation : Annotation
	{
		private string url;

		/// <summary>
		/// Starts at 0, so /StructParent 0 is written unless SetStructParent is called; only the
		/// value -1 leaves the entry out.
		/// </summary>
		private int structParent;

		[LineNumberTable(new byte[] { 159, 136, 130, 122, 104 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LinkAnnotation(PdfContext context, string str, double d1, double d2, double d3, double d4)
			: base(context, PdfObject.ObjectKind.Indirect, d1, d2, d3, d4)
		{
			url = str;
		}

		[LineNumberTable(new byte[] { 159, 121, 66, 104 })]
		public virtual void SetStructParent(int i)
		{
			structParent = i;
		}

		[LineNumberTable(new byte[]
		{
			159, 128, 130, 103, 150, 134, 254, 70, 170, 235,
			51, 234, 81
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string EscapeString(string str)
		{
			global::java.lang.StringBuilder builder = new global::java.lang.StringBuilder();
			char[] charArray = str.ToCharArray();
			int num = charArray.Length;
			for (int i = 0; i < num; i++)
			{
				int num2 = charArray[i];
				sbyte b = (sbyte)num2;
				// Each char is first narrowed to a signed byte. Values 40, 41 and 92 are '(', ')'
				// and backslash, which need a preceding backslash inside a PDF literal string, so
				// a(b) becomes a\(b\).
				if (b == 40 || b == 41 || b == 92)
				{
					builder.append('\\');
				}
				builder.append((char)b);
			}
			return builder.toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 134, 98, 104, 248, 70, 250, 58, 230, 72,
			106, 108, 109, 139
		})]
		protected internal override void WriteBody(MemoryStream ms)
		{
			base.WriteBody(ms);
			ms.writeASCII($"/Subtype /Link\n/BS<</Type/Border /W 0>>\n/A <<\n  /Type /Action\n  /S /URI\n  /URI ({EscapeString(url)})>>\n");
			if (structParent != -1)
			{
				ms.writeASCII("/StructParent ");
				ms.writeIntAsString(structParent);
				ms.write(10);
			}
		}
	}
}
