using java.lang;
using java.util;

namespace cytanor.font.layout
{
	/// <summary>
	/// Font metrics already made, by font name, style and size (and, for the PDF standard font
	/// layouts, the character set): FontCache and FontResolver look here before they read a font
	/// again.
	/// </summary>
	public class LayoutCache : java.lang.Object
	{
		private readonly HashMap layouts = new HashMap();

		private static string Key(string name, int style, int size, long decoration)
		{
			return new StringBuilder().append(name).append('\u0000').append(style).append('\u0000').append(size).append('\u0000').append(decoration).toString();
		}

		/// <summary>The metrics stored for the name, style and size, or null.</summary>
		public virtual FontMetrics Get(string name, int style, int size)
		{
			return Get(name, style, size, 0L);
		}

		/// <summary>The metrics stored for the name, style, size and character set, or null.</summary>
		public virtual FontMetrics Get(string name, int style, int size, long decoration)
		{
			lock (layouts)
			{
				return (FontMetrics)layouts.get(Key(name, style, size, decoration));
			}
		}

		/// <summary>Stores the metrics under their own name, style and size (and character set).</summary>
		public virtual void Put(FontMetrics layout)
		{
			long decoration = layout is StyledLayout ? ((StyledLayout)layout).Decoration() : 0L;
			lock (layouts)
			{
				layouts.put(Key(layout.getName(), layout.getStyle(), layout.GetSize(), decoration), layout);
			}
		}
	}
}
