using javax.swing.@event;

namespace cytanor.editor.handler
{
	/// <summary>
	/// HL
	/// </summary>
	public interface HyperlinkHandler
	{
		/// <summary>
		/// the link was activated and eccepts it
		/// </summary>
		/// <param name="he">the hyperlink event</param>
		/// <returns>if a action was done on this<br>note: if returned true no other processing was done marks the event handled fails<br>if not only if last hanlder reached a standard handler is called</br></returns>
		bool processActivated( HyperlinkEvent he );

		/// <summary>
		/// a link was enterd
		/// </summary>
		/// <param name="he">the hyperlink event</param>
		/// <returns>if a action was done on this<br>note: if returned true no other processing was done marks the event handled fails<br>if not only if last hanlder reached a standard handler is called</br></returns>
		bool processEntered( HyperlinkEvent he );

		/// <summary>
		/// a link was exited
		/// </summary>
		/// <param name="he">the hyperlink event</param>
		/// <returns>if a action was done on this<br>note: if returned true no other processing was done marks the event handled fails<br>if not only if last hanlder reached a standard handler is called</br></returns>
		bool processExited( HyperlinkEvent he );
	}
}
