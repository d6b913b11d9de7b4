using java.io;
using java.util;

namespace cytanor.viewer.archive
{
	/// <summary>
	/// The "pages" section: the packet of every page of the report, as the source gave them. Written
	/// as the page count and then per page its length and bytes.
	/// </summary>
	public sealed class PageStore : ArchiveEntry
	{
		private ArrayList pages;

		public PageStore() : base("pages")
		{
		}

		/// <summary>Takes every page of the source, from 1 to its page count.</summary>
		public PageStore(RenderData rd) : base("pages")
		{
			pages = new ArrayList();
			int count = rd.getPageCount();
			for (int i = 1; i <= count; i++)
			{
				pages.add(rd.getPageData(i));
			}
		}

		public int getPageCount()
		{
			return pages == null ? 0 : pages.size();
		}

		/// <summary>The packet of a page, 1-based.</summary>
		public byte[] getPageData(int page)
		{
			return (byte[])pages.get(page - 1);
		}

		public override void Write(DataOutputStream dos)
		{
			dos.writeInt(pages.size());
			for (int i = 0; i < pages.size(); i++)
			{
				byte[] page = (byte[])pages.get(i);
				dos.writeInt(page.Length);
				dos.write(page);
			}
			dos.flush();
		}

		public override void Read(DataInputStream dis)
		{
			pages = new ArrayList();
			int count = dis.readInt();
			for (int i = 0; i < count; i++)
			{
				int length = dis.readInt();
				if (length < 0)
				{
					throw new IOException("Invalid page data length in archive");
				}
				byte[] page = new byte[length];
				dis.readFully(page);
				pages.add(page);
			}
		}
	}
}
