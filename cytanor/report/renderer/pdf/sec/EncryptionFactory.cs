namespace cytanor.report.renderer.pdf.sec
{
	/// <summary>Makes the encryptor of a pdf from the user properties' algorithm and passwords.</summary>
	public static class EncryptionFactory
	{
		/// <summary>
		/// The standard security handler with a 128-bit RC4 key (/V 2 /R 3), the one encryptor the
		/// writer has; the algorithm name (from the "algtype" property, or "DEFAULT_ALG" when only
		/// access limits force encryption) selects no other.
		/// </summary>
		public static IPdfEncryptor CreateEncryptor(string algorithm, string ownerPassword, string userPassword, int permissions, bool encryptMetadata, global::java.util.Date creationDate, byte[] documentId)
		{
			EncryptionDictionary dictionary = new EncryptionDictionary();
			dictionary.SetVersion(2);
			dictionary.SetRevision(3);
			dictionary.SetKeyLength(128);
			dictionary.SetPermissions(permissions);
			dictionary.SetEncryptMetadata(encryptMetadata);
			PdfEncryption encryption = new PdfEncryption(dictionary, ownerPassword, userPassword, creationDate, documentId);
			encryption.Initialize();
			return encryption;
		}
	}
}
