namespace cytanor.viewer
{
	/// <summary>
	/// An input a host supplies for one prompt (ReportViewer.setCustomPromptEditor, by prompt name
	/// and value type): the prompt dialog shows its component and takes its value when the user
	/// accepts.
	/// </summary>
	public interface CustomPromptEditor
	{
		java.awt.Component getComponent();

		/// <summary>The value entered: one value, or an array or list of values for a multiple prompt.</summary>
		object getValue();
	}
}
