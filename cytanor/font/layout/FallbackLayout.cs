using System.Runtime.Serialization;
using cytanor.shared.utils;
using java.awt.font;

namespace cytanor.font.layout
{
	/// <summary>
	/// Metrics taken from an AWT font, for fonts no font file was found for (and the PDF
	/// standard fonts). The AWT font is sized in its own units; the layout size is in twips, so
	/// every AWT measure is scaled by size / AWT size.
	/// </summary>
	[System.Serializable]
	public class FallbackLayout : FontMetrics, IFont
	{
		private static readonly FontRenderContext renderContext = new FontRenderContext(null, true, true);

		[System.NonSerialized]
		private java.awt.Font font;

		/// <summary>Characters the font cannot show are measured with the default dialog font.</summary>
		private readonly bool substitute;

		/// <summary>Class initialisation hook the callers run before the first construction.</summary>
		public static void EnsureStaticInit()
		{
		}

		/// <summary>The render context every fallback layout measures with (anti-aliased, fractional).</summary>
		public static FontRenderContext getFontRenderContext()
		{
			return renderContext;
		}

		public FallbackLayout(java.awt.Font font, string name, int size) : this(font, name, size, false)
		{
		}

		public FallbackLayout(java.awt.Font font, string name, int size, bool substitute) : base(name, font.getStyle() & 3, size)
		{
			this.font = font;
			this.substitute = substitute;
		}

		protected FallbackLayout(SerializationInfo info, StreamingContext context) : base(info, context)
		{
			substitute = info.GetBoolean("substitute");
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("substitute", substitute);
		}

		/// <summary>The AWT font measured.</summary>
		public virtual java.awt.Font getFont()
		{
			if (font == null)
			{
				font = base.GetFont();
			}
			return font;
		}

		public override java.awt.Font GetFont()
		{
			return getFont();
		}

		private double Scale()
		{
			float awtSize = getFont().getSize2D();
			return awtSize <= 0f ? 0.0 : GetSize() / (double)awtSize;
		}

		private int ToLayout(double awtUnits)
		{
			return (int)System.Math.Round(awtUnits * Scale());
		}

		public override int GetCharWidth(int ch)
		{
			if (ch == 10 || ch == 13)
			{
				return 0;
			}
			java.awt.Font measured = getFont();
			if (substitute && !measured.canDisplay(ch))
			{
				measured = new java.awt.Font(java.awt.Font.DIALOG, measured.getStyle(), 1).deriveFont(measured.getSize2D());
			}
			return ToLayout(measured.getStringBounds(char.ConvertFromUtf32(ch), renderContext).getWidth());
		}

		public override int stringWidth(string text)
		{
			if (!substitute || getFont().canDisplayUpTo(text) < 0)
			{
				return ToLayout(getFont().getStringBounds(text, renderContext).getWidth());
			}
			return base.stringWidth(text);
		}

		public override int getAscent()
		{
			return ToLayout(getFont().getLineMetrics("X", renderContext).getAscent());
		}

		public override int getDescent()
		{
			return ToLayout(getFont().getLineMetrics("X", renderContext).getDescent());
		}

		public override int getLeading()
		{
			return LeadingOr(ToLayout(getFont().getLineMetrics("X", renderContext).getLeading()));
		}

		public override bool canDisplay(char ch)
		{
			return substitute || getFont().canDisplay(ch);
		}

		/// <summary>
		/// The widths of the codes 32 to 255 (Windows-1252) in thousandths of the size, separated
		/// by spaces: the body of a PDF /Widths array for the font.
		/// </summary>
		public virtual MemoryStream Widths()
		{
			MemoryStream ms = new MemoryStream(224 * 4);
			System.Text.Encoding cp1252 = Cp1252();
			int size = GetSize();
			for (int code = 32; code <= 255; code++)
			{
				string ch = cp1252.GetString(new byte[] { (byte)code });
				int width = size <= 0 ? 0 : (int)((GetCharWidth(ch[0]) * 1000L + size / 2) / size);
				if (code > 32)
				{
					ms.write(32);
				}
				ms.writeIntAsString(width);
			}
			return ms;
		}

		private static System.Text.Encoding Cp1252()
		{
			try
			{
				System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
				return System.Text.Encoding.GetEncoding(1252);
			}
			catch (System.Exception)
			{
				return System.Text.Encoding.Latin1;
			}
		}
	}
}
