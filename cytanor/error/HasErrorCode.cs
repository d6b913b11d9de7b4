/*
 * Contract for anything that can report an integer error code.
 */
namespace cytanor.error
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public interface HasErrorCode
	{
		int getErrorCode();
	}
}
