using java.util;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Encodes characters into a double-byte code page for RTF \'hh escapes. The code page is
	/// given as ranges of characters (ascending), each with the codes of its characters; a
	/// character outside every range, or one the range does not map, gives 0.
	/// </summary>
	internal abstract class EncodingBase : java.lang.Object
	{
		private static readonly Map encoders = new HashMap();

		private readonly CharMapping[] ranges;

		protected EncodingBase(CharMapping[] ranges)
		{
			this.ranges = ranges;
		}

		/// <summary>The encoder for an RTF font charset: 128 (Shift-JIS) or 136 (Big5); null for others.</summary>
		internal static EncodingBase ForCharset(int charset)
		{
			lock (encoders)
			{
				java.lang.Integer key = java.lang.Integer.valueOf(charset);
				EncodingBase encoder = (EncodingBase)encoders.get(key);
				if (encoder == null)
				{
					switch (charset)
					{
						case 128:
							encoder = new ShiftJisEncoder();
							break;
						case 136:
							encoder = new Big5Lookup();
							break;
						default:
							return null;
					}
					encoders.put(key, encoder);
				}
				return encoder;
			}
		}

		/// <summary>The Windows code page of the encoder: 932 or 950.</summary>
		internal abstract int GetCodePage();

		/// <summary>
		/// The character of a double-byte code (lead byte high, trail byte low), the reverse of Encode,
		/// as an RTF reader needs it for \'hh\'hh escapes; U+FFFD when the code page has none.
		/// </summary>
		internal virtual char Decode(char code)
		{
			byte[] two = new byte[] { (byte)(code >> 8), (byte)code };
			string s = GetEncoding(GetCodePage()).GetString(two);
			return (s.Length == 1 && s[0] != '?') ? s[0] : '\uFFFD';
		}

		/// <summary>The code of a character, 0 when it has none.</summary>
		internal virtual int Encode(char c)
		{
			return Lookup(c);
		}

		public virtual int Lookup(char c)
		{
			foreach (CharMapping range in ranges)
			{
				if (range.IsBelowMax(c))
				{
					int code = range.MapChar(c);
					return (code == 0xFFFF) ? 0 : code;
				}
			}
			return 0;
		}

		/// <summary>The code page's table for a range of characters [min, max): each character's double-byte code, 0xFFFF where it has none.</summary>
		internal static char[] EncodeRange(int codePage, int min, int max)
		{
			System.Text.Encoding encoding = GetEncoding(codePage);
			char[] map = new char[max - min];
			char[] one = new char[1];
			for (int c = min; c < max; c++)
			{
				one[0] = (char)c;
				byte[] bytes = encoding.GetBytes(one);
				map[c - min] = (bytes.Length == 2) ? (char)(((bytes[0] & 0xFF) << 8) | (bytes[1] & 0xFF)) : '\uFFFF';
			}
			return map;
		}

		/// <summary>The code page's table for a range of double-byte codes [min, max]: each code's character, 0xFFFF where it has none.</summary>
		internal static char[] DecodeRange(int codePage, int min, int max)
		{
			System.Text.Encoding encoding = GetEncoding(codePage);
			char[] map = new char[max - min + 1];
			byte[] two = new byte[2];
			for (int code = min; code <= max; code++)
			{
				two[0] = (byte)(code >> 8);
				two[1] = (byte)code;
				string s = encoding.GetString(two);
				map[code - min] = (s.Length == 1 && s[0] != '\uFFFD' && s[0] != '?') ? s[0] : '\uFFFF';
			}
			return map;
		}

		private static System.Text.Encoding GetEncoding(int codePage)
		{
			System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
			return System.Text.Encoding.GetEncoding(codePage, System.Text.EncoderFallback.ReplacementFallback, System.Text.DecoderFallback.ReplacementFallback);
		}
	}
}
