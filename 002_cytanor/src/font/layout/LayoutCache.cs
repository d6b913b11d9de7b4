using java.lang;
using java.util;

namespace cytanor.font.layout
{
	/// <summary>
	/// Font metrics already made, by font name, style and size: FontCache and FontResolver look
	/// here before they read a font again.
	/// </summary>
	public class LayoutCache : java.lang.Object
	{
		private readonly HashMap layouts = new HashMap();

		private static string Key(string name, int style, int size)
		{
			return new StringBuilder().append(name).append('\u0000').append(style).append('\u0000').append(size).toString();
		}

		/// <summary>The metrics stored for the name, style and size, or null.</summary>
		public virtual FontMetrics d(string name, int style, int size)
		{
			lock (layouts)
			{
				return (FontMetrics)layouts.get(Key(name, style, size));
			}
		}

		/// <summary>Stores the metrics under their own name, style and size.</summary>
		public virtual void a(FontMetrics layout)
		{
			lock (layouts)
			{
				layouts.put(Key(layout.getName(), layout.getStyle(), layout.az()), layout);
			}
		}
	}
}
