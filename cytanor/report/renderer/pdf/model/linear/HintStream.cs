/*
 * Builds the binary hint stream of a linearized PDF. BuildHintStream must run after every PageInfo
 * has split its objects into private and shared. It writes the page hint table and then the shared
 * hint table through one BitWriter and keeps the bytes for GetData. WriteDictionaryEntries adds
 * /S, the byte position where the shared table starts.
 */
using cytanor.report.renderer.pdf.writers;
using cytanor.shared.utils;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class HintStream : StreamObject
	{
		private byte[] data;

		private int sharedTableOffset;

		public static void TriggerInit()
		{
		}

		public HintStream(PdfContext context) : base(context, PdfObject.ObjectKind.Direct)
		{
		}

		public virtual void BuildHintStream(global::java.util.List pages, PdfOffsetTable offsets, global::java.util.Collection sharedObjects)
		{
			SharedHintTable sharedTable = new SharedHintTable(offsets, (PageInfo)pages.get(0), sharedObjects);
			global::java.util.Iterator iterator = pages.iterator();
			while (iterator.hasNext())
			{
				PageInfo page = (PageInfo)iterator.next();
				// Indices must exist before the PageHintTable constructor reads them to size its
				// columns.
				page.ComputeSharedIndices(sharedTable);
			}
			PageHintTable.TriggerInit();
			PageHintTable pageTable = new PageHintTable(pages, offsets.GetOffset(((PageInfo)pages.get(0)).GetPage()));
			MemoryStream stream = new MemoryStream();
			BitWriter writer = new BitWriter(stream);
			try
			{
				pageTable.Write(writer);
				writer.flush();
				// Measured after the flush so that bits still buffered for the page table are
				// counted; this size is the shared table's start within the stream.
				sharedTableOffset = stream.size();
				sharedTable.Write(writer);
				writer.flush();
			}
			catch (global::java.io.IOException ex)
			{
				throw new global::java.lang.RuntimeException(ex);
			}
			data = stream.toByteArray();
		}

		protected internal override void WriteDictionaryEntries(MemoryStream ms)
		{
			base.WriteDictionaryEntries(ms);
			ms.writeASCII(new global::java.lang.StringBuilder().append("/S ").append(sharedTableOffset).append("\n").toString());
		}

		protected internal override byte[] GetData()
		{
			return data;
		}

		static HintStream()
		{
			StreamObject.InitializeClass();
		}
	}
}
