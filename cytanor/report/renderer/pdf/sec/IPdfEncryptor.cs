using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.sec
{
	/// <summary>
	/// Encrypts the strings and streams of a pdf: SetObjectId keys the cipher for one object
	/// (number and generation) before Encrypt; Finish writes the encryption dictionary.
	/// </summary>
	public interface IPdfEncryptor
	{
		MemoryStream Encrypt(byte[] data);
		void SetObjectId(int objectNum, int generation);
		void Finish(MemoryStream stream);
	}
}
