/*
 * Defines a number style of kind "text" for a given locale. Its attribute step writes a
 * number:text-content child and then the base NumberStyle2 output, and opening is left entirely to
 * the base class.
 */
namespace cytanor.report.renderer.od.Spreadsheet
{
    internal class TextStyleElement : NumberStyle2
	{
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 137, 98, 112
		})]
		internal TextStyleElement(OdsWriter writer, global::java.util.Locale locale)
			: base(writer, "text", locale)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 135, 98, 105
		})]
		[global::IKVM.Attributes.Throws(new string[] {
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		internal override void WriteOpen()
		{
			base.WriteOpen();
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[] {
			159, 133, 98, 104, 108, 105
		})]
		[global::IKVM.Attributes.Throws(new string[] {
			"javax.xml.stream.XMLStreamException",
			"cytanor.report.ReportException"
		})]
		internal override void WriteAttributes()
		{
			OdsWriter writer = this.GetWriter();
			// The empty number:text-content element is emitted before base.WriteAttributes, so it
			// comes ahead of whatever the base writes in this step.
			writer.EmptyElement("number:text-content");
			base.WriteAttributes();
		}
	}
}
