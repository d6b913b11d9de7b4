using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.sec
{
	/// <summary>Helpers of the pdf standard security handler (the RC4 scheme of the pdf reference).</summary>
	public static class CryptoUtils
	{
		/// <summary>The 32-byte padding string that passwords are filled up with.</summary>
		public static readonly byte[] PasswordPadding = new byte[]
		{
			0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
			0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
		};

		/// <summary>The first <paramref name="length"/> bytes as an escaped pdf string, "(...)".</summary>
		public static byte[] ToLiteralString(byte[] data, int length)
		{
			byte[] part = new byte[length];
			System.Array.Copy(data, part, length);
			MemoryStream ms = new MemoryStream(length + 2);
			PdfPrimitiveWriter.WriteLiteralString(part, ms);
			return ms.toByteArray();
		}

		/// <summary>A password's bytes, one per character (an absent password gives none).</summary>
		public static byte[] GetPasswordBytes(string password, string charset)
		{
			if (password == null)
				return new byte[0];
			if (charset != null)
				return global::java.lang.String.instancehelper_getBytes(password, charset);
			byte[] bytes = new byte[password.Length];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = (byte)password[i];
			return bytes;
		}

		/// <summary>The password cut to 32 bytes, or filled up to 32 with the padding string.</summary>
		public static byte[] PadPassword(byte[] password)
		{
			byte[] padded = new byte[32];
			int n = System.Math.Min(password.Length, 32);
			System.Array.Copy(password, padded, n);
			System.Array.Copy(PasswordPadding, 0, padded, n, 32 - n);
			return padded;
		}

		/// <summary>The four bytes of the value, low-order byte first.</summary>
		public static byte[] intToByteArray(int value)
		{
			return new byte[] { (byte)value, (byte)(value >> 8), (byte)(value >> 16), (byte)(value >> 24) };
		}

		/// <summary>
		/// The key of one object: the MD5 of the document key, the low three bytes of the object
		/// number and the low two of the generation (low byte first; with "sAlT" for AES), cut to
		/// the document key's length plus 5, at most 16 bytes.
		/// </summary>
		public static byte[] ComputeObjectKey(byte[] key, global::java.security.MessageDigest md, int objectNum, int generation, bool aes)
		{
			md.reset();
			md.update(key);
			md.update(new byte[] { (byte)objectNum, (byte)(objectNum >> 8), (byte)(objectNum >> 16), (byte)generation, (byte)(generation >> 8) });
			if (aes)
				md.update(new byte[] { 0x73, 0x41, 0x6C, 0x54 });
			byte[] hash = md.digest();
			int n = System.Math.Min(key.Length + 5, 16);
			byte[] result = new byte[n];
			System.Array.Copy(hash, result, n);
			return result;
		}

		/// <summary>
		/// The /P permission value: printing (both qualities) as the report allows it, copying
		/// as the clipboard setting allows it; the other permissions stay granted.
		/// </summary>
		public static int GetPermissions(bool clipboardEnabled, bool printingEnabled)
		{
			return PermissionFlags.GetPermissionFlags(printingEnabled, clipboardEnabled, printingEnabled, true, true, true, true, true);
		}

		/// <summary>The user properties' algorithm, owner password and user password (each null when absent).</summary>
		public static string[] GetEncryptionProperties(global::java.util.Properties props)
		{
			string[] result = new string[3];
			if (props != null)
			{
				result[0] = props.getProperty(cytanor.report.renderer.pdf.PDFDocumentWriter.ALG_TYPE);
				result[1] = props.getProperty(cytanor.report.renderer.pdf.PDFDocumentWriter.OWNER_PASS);
				result[2] = props.getProperty(cytanor.report.renderer.pdf.PDFDocumentWriter.USER_PASS);
			}
			return result;
		}

		/// <summary>
		/// Whether pdfs can be encrypted with 256-bit AES, whose passwords may hold any Unicode
		/// character (prepared as SASLprep does; the viewer's export dialog checks them so). The
		/// writer's one encryptor is the 128-bit RC4 one, whose passwords are in PDFDocEncoding, so no.
		/// </summary>
		public static bool IsAes256Supported()
		{
			return false;
		}

		/// <summary>A 16-byte file identifier: the MD5 of the time.</summary>
		public static byte[] CreateFileId(long time)
		{
			try
			{
				global::java.security.MessageDigest md = global::java.security.MessageDigest.getInstance("MD5");
				return md.digest(intToByteArray((int)time).Concat(intToByteArray((int)(time >> 32))));
			}
			catch (global::java.security.NoSuchAlgorithmException e)
			{
				throw new global::java.lang.RuntimeException(e);
			}
		}

		private static byte[] Concat(this byte[] a, byte[] b)
		{
			byte[] r = new byte[a.Length + b.Length];
			System.Array.Copy(a, r, a.Length);
			System.Array.Copy(b, 0, r, a.Length, b.Length);
			return r;
		}
	}
}
