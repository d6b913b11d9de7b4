/*
 * Gets and sets a parent PromptField.
 */
namespace cytanor.report
{
	public interface HasCascadingParent
	{
		PromptField getParent();

		void setParent(PromptField pf);
	}
}
