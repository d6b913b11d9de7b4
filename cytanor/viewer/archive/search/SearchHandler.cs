using java.util.zip;

namespace cytanor.viewer.archive.search
{
	/// <summary>
	/// Searches the pages of a report for a phrase, for a source that has no search of its own
	/// (archives, the engine in the same process): each page from the start page on is read by a
	/// SearchReader, which writes a token-50 record per hit; the answer is a packet of those
	/// records and a token 51 with the last page searched and the report's time stamp. The HTML
	/// viewer overrides createSearchReader and writeFinish to answer in JSON.
	/// </summary>
	public class SearchHandler : java.lang.Object
	{
		private readonly RenderData data;

		private readonly cytanor.shared.utils.MemoryStream results;

		public SearchHandler(RenderData data)
		{
			this.data = data;
			results = new cytanor.shared.utils.MemoryStream();
		}

		public virtual byte[] search(string phrase, int startPage, int flags)
		{
			string[] tokens = java.lang.String.instancehelper_split(java.lang.String.instancehelper_trim(phrase), "\\s+");
			int pageCount = data.getPageCount();
			int lastPage = startPage;
			long timestamp = 0L;
			for (int page = System.Math.Max(startPage, 1); page <= pageCount; page++)
			{
				SearchReader reader = createSearchReader(data.getPageData(page), tokens, page, flags);
				reader.search();
				timestamp = reader.GetTotalLength();
				lastPage = page;
			}
			return writeFinish(lastPage, timestamp);
		}

		protected internal virtual SearchReader createSearchReader(byte[] pageData, string[] phraseTokens, int page, int flags)
		{
			return new SearchReader(pageData, phraseTokens, page, flags, results);
		}

		/// <summary>The answer packet: marker, length, the hit records, token 51, Adler-32.</summary>
		protected internal virtual byte[] writeFinish(int lastPage, long timestamp)
		{
			cytanor.shared.utils.MemoryStream packet = new cytanor.shared.utils.MemoryStream();
			packet.write(ByteConstants.Payload);
			packet.writeInt(0);
			results.writeTo(packet);
			packet.writeUTF8Int(51);
			int start = packet.size();
			packet.writeUTF8Int(lastPage);
			packet.writeLong(timestamp);
			packet.insertUTF8Int(start, packet.size() - start);
			byte[] bytes = packet.toByteArray();
			int length = bytes.Length + 4;
			bytes[4] = (byte)(length >> 24);
			bytes[5] = (byte)(length >> 16);
			bytes[6] = (byte)(length >> 8);
			bytes[7] = (byte)length;
			Adler32 checksum = new Adler32();
			checksum.update(bytes, 0, bytes.Length);
			int sum = (int)checksum.getValue();
			byte[] result = new byte[length];
			System.Array.Copy(bytes, result, bytes.Length);
			result[length - 4] = (byte)(sum >> 24);
			result[length - 3] = (byte)(sum >> 16);
			result[length - 2] = (byte)(sum >> 8);
			result[length - 1] = (byte)sum;
			return result;
		}
	}
}
