/*
 * Describes one font face declaration for the spreadsheet writer by storing a declared name and a
 * family. WriteOpen writes both as one complete style:font-face element through the shared
 * OdsWriter. It adds no further attributes and keeps its name when numbered names are assigned.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal class FontFaceDeclaration : IStyleOwner
	{
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private string name;

		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Private)]
		private string fontFamily;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 136, 66, 107, 104, 104
		})]
		internal FontFaceDeclaration(OdsWriter writer, string name, string fontFamily)
			: base(writer, fontFamily)
		{
			// The family also goes to the base constructor. The name is kept separately because
			// getName returns it instead of the family.
			this.name = name;
			this.fontFamily = fontFamily;
		}

		[global::IKVM.Attributes.LineNumberTable(35)]
		internal override string getName()
		{
			return this.name;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 130, 98, 104, 108, 114, 119, 105
		})]
		[global::IKVM.Attributes.Throws(new string[] { "cytanor.report.ReportException" })]
		internal override void WriteOpen()
		{
			OdsWriter writer = this.GetWriter();
			writer.StartElement("style:font-face");
			writer.WriteAttribute("style:name", this.name);
			// The family passes through QuoteIfNeeded before it becomes the svg:font-family value,
			// while the name is written unchanged.
			writer.WriteAttribute("svg:font-family", cytanor.report.renderer.od.OdFormatter.QuoteIfNeeded(this.fontFamily));
			// The element is closed within WriteOpen itself, so no later step adds to it.
			writer.EndElement();
		}

		[global::IKVM.Attributes.LineNumberTable(61)]
		[global::IKVM.Attributes.Throws(new string[] { "javax.xml.stream.XMLStreamException" })]
		internal override void WriteAttributes()
		{
		}

		/// <summary>
		/// A font face keeps the name it was declared with, so the number is ignored.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(68)]
		internal override void SetNumberedName(int i)
		{
		}
	}
}
