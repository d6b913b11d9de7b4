using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.sec
{
	/// <summary>
	/// Encrypts the strings and streams of a pdf: SetPermissions keys the cipher for one object
	/// (number and generation) before Encrypt; Finish writes the encryption dictionary.
	/// </summary>
	public interface IPdfEncryptor
	{
		MemoryStream Encrypt(byte[] data);
		void SetPermissions(int objectNum, int generation);
		void Finish(MemoryStream stream);
	}
}
