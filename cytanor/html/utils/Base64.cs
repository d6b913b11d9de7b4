using System;
using Object = java.lang.Object;

namespace cytanor.html.utils
{
	/// <summary>
	/// Base64 (standard alphabet, padded) for data: URLs: decodes their payload and encodes inlined
	/// images.
	/// </summary>
	public class Base64 : Object
	{
		/// <summary>No options: the text has no line breaks.</summary>
		public const int NO_OPTIONS = 0;

		/// <summary>
		/// The bytes of a Base64 text; white space between the characters is skipped.
		/// </summary>
		public static byte[] decode(string s)
		{
			try
			{
				return Convert.FromBase64String(s);
			}
			catch (FormatException ex)
			{
				throw new java.io.IOException(ex.Message);
			}
		}

		/// <summary>
		/// The Base64 text of len bytes of source from off, on one line.
		/// </summary>
		public static string encodeBytes(byte[] source, int off, int len, int options)
		{
			return Convert.ToBase64String(source, off, len);
		}
	}
}
