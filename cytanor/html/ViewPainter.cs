using System;

namespace cytanor.html
{
	/// <summary>
	/// An painter to draw the component
	/// </summary>
	public interface ViewPainter : java.lang.Cloneable.__Interface
	{
		/// <summary>
		/// Paint the component. All content prior the paintings should stay untouched.
		/// </summary>
		/// <param name="g">the graphics</param>
		/// <param name="s">the shape around the component.</param>
		/// <returns>true if the painting is done, false if the default painting should be used to.</returns>
		bool paint( java.awt.Graphics g, java.awt.Shape s );

		/// <summary>
		/// Returns a copy; PainterFactory.createInstance prefers a clone, so each copy must be
		/// usable on its own.
		/// </summary>
		Object clone();
	}
}
