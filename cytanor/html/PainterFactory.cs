namespace cytanor.html
{
	/// <summary>
	/// Factory für ViewPainter.
	/// </summary>
	public interface PainterFactory
	{
		/// <summary>
		/// Erzeuge einen neuen ViewPainter. Dabei sollte wenn möglich ein Clone bevorzugt werden.
		/// </summary>
		/// <returns></returns>
		ViewPainter createInstance();
	}
}
