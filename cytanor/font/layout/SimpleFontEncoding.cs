using cytanor.shared.utils;
using java.util;

namespace cytanor.font.layout
{
	/// <summary>
	/// The one-byte encoding of a simple PDF font (a TrueType font written with /Encoding
	/// WinAnsiEncoding and /Differences): printable ASCII keeps its own code, every other
	/// character the text uses gets a free code (128-255, then 1-31 and 127) when it is first
	/// seen. It gives the /FirstChar, /LastChar, /Widths and /Differences of the font.
	/// </summary>
	public class SimpleFontEncoding : java.lang.Object, IStreamSource
	{
		private readonly FontMetrics metrics;

		/// <summary>Code to character; 0 where the code is not used.</summary>
		private readonly char[] chars = new char[256];

		private readonly HashMap codes = new HashMap();

		private int nextFree = 128;

		private int first = 256;

		private int last = -1;

		/// <summary>Class initialisation hook the callers run before the first construction.</summary>
		public static void EnsureStaticInit()
		{
		}

		public SimpleFontEncoding(IFont font)
		{
			metrics = (FontMetrics)font;
		}

		/// <summary>The metrics the widths come from.</summary>
		protected FontMetrics Metrics()
		{
			return metrics;
		}

		private static bool IsIdentity(char ch)
		{
			return ch >= 32 && ch <= 126;
		}

		private int FreeCode()
		{
			while (nextFree < 256 && chars[nextFree] != 0)
			{
				nextFree++;
			}
			if (nextFree < 256)
			{
				return nextFree;
			}
			for (int code = 1; code < 32; code++)
			{
				if (chars[code] == 0)
				{
					return code;
				}
			}
			return chars[127] == 0 ? 127 : -1;
		}

		private void Use(int code, char ch)
		{
			chars[code] = ch;
			if (code < first)
			{
				first = code;
			}
			if (code > last)
			{
				last = code;
			}
		}

		/// <summary>The code of the character, given one if it has none yet; -1 when all codes are taken.</summary>
		private int CodeOf(char ch)
		{
			if (IsIdentity(ch))
			{
				if (chars[ch] == 0)
				{
					Use(ch, ch);
				}
				return ch;
			}
			java.lang.Integer code = (java.lang.Integer)codes.get(java.lang.Character.valueOf(ch));
			if (code != null)
			{
				return code.intValue();
			}
			int free = FreeCode();
			if (free < 0)
			{
				return -1;
			}
			Use(free, ch);
			codes.put(java.lang.Character.valueOf(ch), java.lang.Integer.valueOf(free));
			return free;
		}

		/// <summary>Whether the font can still encode every character of the text.</summary>
		public virtual bool CanEncode(string text)
		{
			int needed = 0;
			HashSet seen = new HashSet();
			for (int k = 0; k < text.Length; k++)
			{
				char ch = text[k];
				if (!IsIdentity(ch) && codes.get(java.lang.Character.valueOf(ch)) == null && seen.add(java.lang.Character.valueOf(ch)))
				{
					needed++;
				}
			}
			int free = 0;
			for (int code = 1; code < 256; code++)
			{
				if (chars[code] == 0 && (code < 32 || code > 126))
				{
					free++;
				}
			}
			return needed <= free;
		}

		/// <summary>The text in the font's one-byte codes; a character no code is left for becomes '?'.</summary>
		public virtual byte[] Encode(string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int k = 0; k < text.Length; k++)
			{
				int code = CodeOf(text[k]);
				bytes[k] = (byte)(code < 0 ? CodeOf('?') : code);
			}
			return bytes;
		}

		/// <summary>The first code used (32 when none is).</summary>
		public virtual int FirstCode()
		{
			return last < 0 ? 32 : first;
		}

		/// <summary>The last code used (32 when none is).</summary>
		public virtual int LastCode()
		{
			return last < 0 ? 32 : last;
		}

		/// <summary>The widths of the codes FirstCode() to LastCode() in thousandths of an em, separated by spaces.</summary>
		public virtual MemoryStream Widths()
		{
			MemoryStream ms = new MemoryStream((LastCode() - FirstCode() + 1) * 4);
			int size = metrics.GetSize();
			for (int code = FirstCode(); code <= LastCode(); code++)
			{
				int width = 0;
				if (chars[code] != 0 && size > 0)
				{
					width = (int)((metrics.GetCharWidth(chars[code]) * 1000L + size / 2) / size);
				}
				if (code > FirstCode())
				{
					ms.write(32);
				}
				ms.writeIntAsString(width);
			}
			return ms;
		}

		/// <summary>The glyph name of a character: the Adobe Glyph List form uniXXXX.</summary>
		protected static string GlyphName(char ch)
		{
			return "uni" + ((int)ch).ToString("X4");
		}

		/// <summary>The body of the /Differences array: each code whose character differs from WinAnsi ASCII.</summary>
		public virtual MemoryStream OpenStream()
		{
			MemoryStream ms = new MemoryStream();
			int previous = -2;
			for (int code = 1; code < 256; code++)
			{
				char ch = chars[code];
				if (ch == 0 || IsIdentity(ch) && ch == code)
				{
					continue;
				}
				if (code != previous + 1)
				{
					ms.write(32);
					ms.writeIntAsString(code);
				}
				ms.writeASCII(" /" + GlyphName(ch));
				previous = code;
			}
			return ms;
		}

		/// <summary>The code-to-character pairs in use, for a ToUnicode map.</summary>
		protected char[] Chars()
		{
			return chars;
		}
	}
}
