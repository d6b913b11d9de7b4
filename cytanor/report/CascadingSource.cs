/*
 * Declares a single member, which returns a field reference name as a string.
 */
namespace cytanor.report
{
	public interface CascadingSource
	{
		string getFieldRefName();
	}
}
