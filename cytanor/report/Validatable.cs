/*
 * Single-method contract whose validate call returns a Validity.
 */
namespace cytanor.report
{
	public interface Validatable
	{
		Validity validate();
	}
}
