using java.awt;

namespace cytanor.html
{
	/// <summary>
	/// A factory that returns a font. The FontProvider will create the fonts as fallback.
	/// Please note that font with a size lower 7 or higher 72 will never created/requested because such fonts can not look nice.
	/// </summary>
	public interface SolrivikHtmlFontFactory
	{
		/// <summary>
		/// requst a font.
		/// </summary>
		/// <param name="name">The font name, must of java</param>
		/// <param name="styles">the style</param>
		/// <param name="size">the size</param>
		/// <param name="script">the script used for the font, see unicode script names</param>
		/// <returns>a font or <code>null</code> if this factory do not has a font.
		/// </returns>
		Font getFont( string name, int styles, int size,string script );

		/// <summary>
		/// requst a font.
		/// </summary>
		/// <param name="name">The font name, must of java</param>
		/// <param name="styles">the style above <code>java.awt.Font.PLAIN</code></param>
		/// <param name="size">the size, noteThe size is not the apparent size for HTML/CSS. We use the value such indirekt like AWT does. It can be used on both.</param>
		/// <param name="script">the script used for the font, see unicode script names</param>
		/// <returns>a font or <code>null</code> if this factory do not has a font.
		/// </returns>
		Font getFont( string name, int styles, float size,string script);

		/// <summary>
		/// If true then the text parameter is filled. If not you can give null as text value.
		/// </summary>
        /// <value>True if text is used for search, false if text is not used for search</value>
		bool requiresText();
	}
}
