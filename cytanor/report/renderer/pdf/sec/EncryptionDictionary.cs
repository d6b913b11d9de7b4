/*
 * Collects the settings of a PDF Standard security handler encryption dictionary and serializes
 * them. Callers fill the fields through the internal setters, and can read back the permissions,
 * metadata flag and owner hash. They then call WriteTo, which appends the dictionary's PDF syntax
 * to a MemoryStream. Entries whose value is null, zero or default are left out of the output.
 */
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.sec
{
	public class EncryptionDictionary : java.lang.Object
	{
		private int version;

		private int keyLength;

		private int revision;

		private byte[] ownerHash;

		private byte[] userHash;

		private byte[] userEncryptedKey;

		private byte[] ownerEncryptedKey;

		private int permissions;

		private byte[] encryptedPerms;

		private bool encryptMetadata;

		private byte[] cfmMethod;

		private byte[] authEvent;

		private int cfLength;

		private byte[] stmFilter;

		private byte[] strFilter;

		public EncryptionDictionary()
		{
			// Metadata encryption defaults to on, so WriteTo omits /EncryptMetadata unless a
			// caller turns it off.
			this.encryptMetadata = true;
		}

		internal virtual void SetCfmMethod(byte[] barr)
		{
			this.cfmMethod = barr;
		}

		internal virtual void SetAuthEvent(byte[] barr)
		{
			this.authEvent = barr;
		}

		internal virtual void SetStmFilter(byte[] barr)
		{
			this.stmFilter = barr;
		}

		internal virtual void SetStrFilter(byte[] barr)
		{
			this.strFilter = barr;
		}

		internal virtual void SetEncryptMetadata(bool b)
		{
			this.encryptMetadata = b;
		}

		internal virtual void SetPermissions(int i)
		{
			this.permissions = i;
		}

		internal virtual void SetVersion(int i)
		{
			this.version = i;
		}

		internal virtual void SetRevision(int i)
		{
			this.revision = i;
		}

		internal virtual void SetKeyLength(int i)
		{
			this.keyLength = i;
		}

		internal virtual void SetCfLength(int i)
		{
			this.cfLength = i;
		}

		/// <summary>
		/// Writes one &lt;&lt; &gt;&gt; dictionary in a fixed key order. ownerHash and userHash are
		/// dereferenced unconditionally, so both must be set before this call. /Perms, /OE, /UE,
		/// the /CF block, /StmF and /StrF appear only when their arrays are non-null.
		/// </summary>
		internal virtual void WriteTo(MemoryStream ms)
		{
			ms.writeASCII("<< /Filter/Standard");
			// Version 5 writes a fixed /Length 256 ahead of /V, independent of keyLength.
			if (this.version == 5)
			{
				ms.writeASCII("/Length 256");
			}
			ms.writeASCII("/V ");
			ms.writeIntAsString(this.version);
			// A keyLength of zero is treated as unset and omits the entry.
			if (this.keyLength != 0)
			{
				ms.writeASCII("/Length ");
				ms.writeIntAsString(this.keyLength);
			}
			ms.writeASCII("/R ");
			ms.writeIntAsString(this.revision);
			ms.writeASCII("\n/O ");
			// Each hash is written in full as a literal string built by CryptoUtils.
			ms.write(CryptoUtils.ToLiteralString(this.ownerHash, this.ownerHash.Length));
			ms.write(cytanor.font.FontMapper.getBytes("\n/U "));
			ms.write(CryptoUtils.ToLiteralString(this.userHash, this.userHash.Length));
			if (this.encryptedPerms != null)
			{
				ms.writeASCII("\n/Perms ");
				ms.write(CryptoUtils.ToLiteralString(this.encryptedPerms, this.encryptedPerms.Length));
			}
			if (this.ownerEncryptedKey != null)
			{
				ms.writeASCII("\n/OE ");
				ms.write(CryptoUtils.ToLiteralString(this.ownerEncryptedKey, this.ownerEncryptedKey.Length));
			}
			if (this.userEncryptedKey != null)
			{
				ms.writeASCII("\n/UE ");
				ms.write(CryptoUtils.ToLiteralString(this.userEncryptedKey, this.userEncryptedKey.Length));
			}
			ms.writeASCII("\n/P ");
			// Permissions are written as a signed decimal int, so a value with the top bit set,
			// such as 0xFFFFF0C0, appears as -3904.
			ms.writeIntAsString(this.permissions);
			if (this.cfmMethod != null)
			{
				// The filter byte arrays are appended verbatim right after their keys with no
				// separator, so each array must supply its own leading name syntax.
				ms.writeASCII("\n/CF <</StdCF<<");
				ms.writeASCII("/CFM");
				ms.write(this.cfmMethod);
				if (this.authEvent != null)
				{
					ms.writeASCII("/AuthEvent");
					ms.write(this.authEvent);
				}
				if (this.cfLength != 0)
				{
					ms.writeASCII("/Length ");
					ms.writeIntAsString(this.cfLength);
				}
				ms.writeASCII(">>>>");
			}
			if (this.stmFilter != null)
			{
				ms.writeASCII("/StmF");
				ms.write(this.stmFilter);
			}
			if (this.strFilter != null)
			{
				ms.writeASCII("/StrF");
				ms.write(this.strFilter);
			}
			// Only the non-default false value is written.
			if (!this.encryptMetadata)
			{
				ms.writeASCII("/EncryptMetadata false");
			}
			ms.writeASCII(">>");
		}

		internal virtual int GetPermissions()
		{
			return this.permissions;
		}

		internal virtual bool GetEncryptMetadata()
		{
			return this.encryptMetadata;
		}

		internal virtual void SetOwnerHash(byte[] barr)
		{
			this.ownerHash = barr;
		}

		internal virtual void SetOwnerEncryptedKey(byte[] barr)
		{
			this.ownerEncryptedKey = barr;
		}

		internal virtual void SetUserHash(byte[] barr)
		{
			this.userHash = barr;
		}

		internal virtual void SetUserEncryptedKey(byte[] barr)
		{
			this.userEncryptedKey = barr;
		}

		internal virtual void SetEncryptedPerms(byte[] barr)
		{
			this.encryptedPerms = barr;
		}

		internal virtual byte[] GetOwnerHash()
		{
			return this.ownerHash;
		}
	}
}
