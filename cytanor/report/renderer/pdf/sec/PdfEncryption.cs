/*
 * Encrypts PDF content with MD5 and RC4 under a password scheme. Initialize pads the user password
 * and derives the owner hash. From that hash, the permissions and the document id it derives the
 * 16-byte file key, then the user hash, and stores both hashes in the encryption dictionary. After
 * that, each object is encrypted by calling SetObjectId and then Encrypt, which derives a
 * per-object key and runs RC4 over the bytes. The RC4 state and the MD5 digest are instance fields
 * shared by every method, so calls must not interleave.
 */
namespace cytanor.report.renderer.pdf.sec
{
	public class PdfEncryption : global::java.lang.Object, IPdfEncryptor
	{
		private readonly string userPassword;

		private readonly string ownerPassword;

		private readonly global::java.util.Date creationDate;

		/// <summary>
		/// Set only by Initialize; Encrypt depends on it having run first.
		/// </summary>
		private byte[] encryptionKey;

		private readonly byte[] documentId;

		private byte[] paddedUserPassword;

		private global::java.security.MessageDigest md5;

		/// <summary>
		/// RC4 permutation and its two indices: PrepareRc4Key resets them and Rc4Transform advances
		/// them, so the keystream continues across calls until the next PrepareRc4Key.
		/// </summary>
		private byte[] rc4State;

		private int rc4X;

		private int rc4Y;

		private readonly EncryptionDictionary dictionary;

		private int objectNumber;

		private int generationNumber;

		internal PdfEncryption(EncryptionDictionary dictionary, string ownerPassword, string userPassword, global::java.util.Date creationDate, byte[] documentId)
		{
			rc4State = new byte[256];
			this.dictionary = dictionary;
			this.ownerPassword = ownerPassword;
			this.userPassword = userPassword;
			this.creationDate = creationDate;
			this.documentId = documentId;
		}

		internal PdfEncryption(global::java.util.Date creationDate) : this(null, null, null, creationDate, null)
		{
		}

		/// <summary>
		/// The digest is created once; later calls reset and return the same instance, which clears
		/// any state a caller still holds through an earlier reference.
		/// </summary>
		internal virtual global::java.security.MessageDigest GetMd5Digest()
		{
			if (md5 == null)
			{
				try
				{
					md5 = global::java.security.MessageDigest.getInstance("MD5");
				}
				catch (global::System.Exception ex)
				{
					throw new global::java.lang.RuntimeException(new global::java.lang.StringBuilder().append("MD5 not available: ").append(global::java.lang.Throwable.instancehelper_getMessage(ex)).toString());
				}
			}
			else
			{
				md5.reset();
			}
			return md5;
		}

		internal virtual void ComputeOwnerValue(EncryptionDictionary dict, global::java.security.MessageDigest md, byte[] paddedUser, string owner)
		{
			byte[] ownerBytes;
			// With no owner password, eight random bytes are hashed instead, so the owner hash
			// comes from a secret nobody keeps.
			if ((object)owner == null)
			{
				ownerBytes = new byte[8];
				new global::java.security.SecureRandom().nextBytes(ownerBytes);
			}
			else
			{
				ownerBytes = cytanor.report.renderer.pdf.sec.CryptoUtils.GetPasswordBytes(owner, null);
			}
			byte[] paddedOwner = cytanor.report.renderer.pdf.sec.CryptoUtils.PadPassword(ownerBytes);
			byte[] hash = md.digest(paddedOwner);
			md.reset();
			// Rehashes the 16-byte digest 50 more times; its first 16 bytes become the RC4 key.
			for (int round = 0; round < 50; round++)
			{
				hash = md.digest(hash);
			}
			byte[] key = new byte[16];
			global::System.Array.Copy(hash, 0, key, 0, 16);
			byte[] ownerValue = new byte[paddedUser.Length];
			global::System.Array.Copy(paddedUser, 0, ownerValue, 0, paddedUser.Length);
			byte[] roundKey = new byte[16];
			// Twenty RC4 passes over a copy of the padded user password, each keyed with every key
			// byte XORed with the pass number: pass 0 uses the key unchanged, pass 3 turns byte
			// 0x10 into 0x13.
			for (int round = 0; round < 20; round++)
			{
				for (int index = 0; index < 16; index++)
				{
					roundKey[index] = (byte)(key[index] ^ round);
				}
				PrepareRc4Key(roundKey);
				Rc4Transform(ownerValue, 32);
			}
			dict.SetOwnerHash(ownerValue);
		}

		internal virtual void ComputeUserValue(EncryptionDictionary dict, global::java.security.MessageDigest md, byte[] id, byte[] key)
		{
			md.reset();
			md.update(cytanor.report.renderer.pdf.sec.CryptoUtils.PasswordPadding);
			// MD5 over the padding constant followed by the document id; only the first 16 of the
			// 32 bytes are filled, the rest stay zero.
			byte[] hash = md.digest(id);
			byte[] userValue = new byte[32];
			global::System.Array.Copy(hash, 0, userValue, 0, 16);
			for (int index = 16; index < userValue.Length; index++)
			{
				userValue[index] = 0;
			}
			byte[] roundKey = new byte[16];
			for (int round = 0; round < 20; round++)
			{
				for (int index = 0; index < key.Length; index++)
				{
					roundKey[index] = (byte)(key[index] ^ round);
				}
				PrepareRc4Key(roundKey);
				// Only the 16 hash bytes are transformed; the trailing zeros are stored as they
				// are.
				Rc4Transform(userValue, 16);
			}
			dict.SetUserHash(userValue);
		}

		internal virtual byte[] ComputeEncryptionKey(EncryptionDictionary dict, byte[] paddedUser, global::java.security.MessageDigest md, byte[] id, bool metadata)
		{
			byte[] key = new byte[16];
			md.update(paddedUser);
			// Reads the owner hash from the dictionary, so ComputeOwnerValue must already have
			// stored it.
			byte[] ownerHash = dict.GetOwnerHash();
			md.update(ownerHash);
			int permissions = dict.GetPermissions();
			md.update(cytanor.report.renderer.pdf.sec.CryptoUtils.intToByteArray(permissions));
			// A null id is simply left out of the hash.
			if (id != null)
			{
				md.update(id);
			}
			byte[] hash = md.digest();
			for (int round = 0; round < 50; round++)
			{
				hash = md.digest(hash);
			}
			global::System.Array.Copy(hash, 0, key, 0, key.Length);
			return key;
		}

		internal virtual void PrepareRc4Key(byte[] key)
		{
			int keyIndex = 0;
			int swapIndex = 0;
			for (int index = 0; index < 256; index++)
			{
				rc4State[index] = (byte)index;
			}
			rc4X = 0;
			rc4Y = 0;
			for (int index = 0; index < 256; index++)
			{
				// The sum is masked to 0..255, and keyIndex wraps around, so a short key repeats;
				// an empty key throws on its first index.
				swapIndex = (key[keyIndex] + rc4State[index] + swapIndex) & 255;
				byte temp = rc4State[index];
				rc4State[index] = rc4State[swapIndex];
				rc4State[swapIndex] = temp;
				keyIndex = (keyIndex + 1) % key.Length;
			}
		}

		private byte[] GetObjectKey(int objectNum, int generation)
		{
			return cytanor.report.renderer.pdf.sec.CryptoUtils.ComputeObjectKey(encryptionKey, GetMd5Digest(), objectNum, generation, false);
		}

		internal virtual byte[] EncryptData(byte[] data, int length, int objectNum, int generation)
		{
			byte[] key = GetObjectKey(objectNum, generation);
			PrepareRc4Key(key);
			return Rc4Transform(data, length);
		}

		internal virtual byte[] Rc4Transform(byte[] data, int length)
		{
			// result is the same array as data, so the input is overwritten in place and returned.
			byte[] result = data;
			for (int index = 0; index < length; index++)
			{
				// Masking wraps the index, so 255 + 1 becomes 0.
				rc4X = (rc4X + 1) & 255;
				rc4Y = (rc4State[rc4X] + rc4Y) & 255;
				byte temp = rc4State[rc4X];
				rc4State[rc4X] = rc4State[rc4Y];
				rc4State[rc4Y] = temp;
				result[index] = (byte)(data[index] ^ rc4State[(rc4State[rc4X] + rc4State[rc4Y]) & 255]);
			}
			return result;
		}

		public virtual void Initialize()
		{
			// The order is fixed: the key hashes the owner value, and the user value is encrypted
			// with the key.
			paddedUserPassword = cytanor.report.renderer.pdf.sec.CryptoUtils.PadPassword(cytanor.report.renderer.pdf.sec.CryptoUtils.GetPasswordBytes(userPassword, null));
			ComputeOwnerValue(dictionary, GetMd5Digest(), paddedUserPassword, ownerPassword);
			encryptionKey = ComputeEncryptionKey(dictionary, paddedUserPassword, GetMd5Digest(), documentId, false);
			ComputeUserValue(dictionary, GetMd5Digest(), documentId, encryptionKey);
		}

		public virtual global::cytanor.shared.utils.MemoryStream Encrypt(byte[] data)
		{
			// Uses the numbers from the last SetObjectId, which are 0 until it is called; the
			// caller's array is overwritten.
			byte[] encrypted = EncryptData(data, data.Length, objectNumber, generationNumber);
			global::cytanor.shared.utils.MemoryStream stream = new global::cytanor.shared.utils.MemoryStream(encrypted.Length);
			stream.write(encrypted);
			return stream;
		}

		public virtual void SetObjectId(int objectNum, int generation)
		{
			objectNumber = objectNum;
			generationNumber = generation;
		}

		public virtual void Finish(global::cytanor.shared.utils.MemoryStream stream)
		{
			// Writes the dictionary holding the hashes that Initialize stored.
			dictionary.WriteTo(stream);
		}
	}
}
