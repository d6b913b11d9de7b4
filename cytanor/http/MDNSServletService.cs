/*
 * Contract for a servlet service exposing a Nonnull path spec and a Nonnull mDNS service type
 * string.
 */
namespace cytanor.http
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface MDNSServletService
	{
		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		string getPathSpec();

		[global::IKVM.Attributes.DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })]
		string getMDNSServiceType();
	}
}
