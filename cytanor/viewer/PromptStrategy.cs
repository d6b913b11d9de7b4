namespace cytanor.viewer
{
	/// <summary>
	/// Shared look of the prompt inputs: the calendar icon of the date and time pickers (the same
	/// image the date fields show).
	/// </summary>
	public class PromptStrategy : java.lang.Object
	{
		public static javax.swing.Icon GetCalendarIcon()
		{
			return ViewerUtils.getImageIcon("date.gif");
		}
	}
}
