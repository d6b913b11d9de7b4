/*
 * Builds the shared object hint table. The constructor lays out one length per object: first the
 * first page's page object, then that page's private and shared objects, then the document's
 * shared objects. It records each object's position for GetIndex and derives a minimum length and
 * a bit width from the spread. Write emits a header and then each length minus the minimum.
 */
using System;
using cytanor.lib.list;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class SharedHintTable : global::java.lang.Object
	{
		private int minLength;

		private int lengthBits;

		private int firstSharedObjectNumber;

		private int firstSharedObjectOffset;

		private int firstPageEntryCount;

		private IntList lengths = new IntList();

		private global::java.util.Map indices = new global::java.util.HashMap();

		public SharedHintTable(PdfOffsetTable offsets, PageInfo firstPage, global::java.util.Collection sharedObjects)
		{
			// Entry 0 is the page object itself, so mapped objects start at index 1. Example: two
			// private objects, one shared object and three document shared objects give 7 entries,
			// firstPageEntryCount 4, and indices 1 to 6.
			lengths.addElement(offsets.GetLength(firstPage.GetPage()));
			global::java.util.Iterator iterator = firstPage.GetPrivateObjects().iterator();
			while (iterator.hasNext())
			{
				PdfObject obj = (PdfObject)iterator.next();
				indices.put(obj, global::java.lang.Integer.valueOf(lengths.size()));
				lengths.addElement(offsets.GetLength(obj));
			}
			iterator = firstPage.GetSharedObjects().iterator();
			while (iterator.hasNext())
			{
				PdfObject obj = (PdfObject)iterator.next();
				// put replaces an earlier mapping, so an object in both this list and
				// sharedObjects keeps its later index.
				indices.put(obj, global::java.lang.Integer.valueOf(lengths.size()));
				lengths.addElement(offsets.GetLength(obj));
			}
			firstPageEntryCount = lengths.size();
			if (sharedObjects.isEmpty())
			{
				firstSharedObjectNumber = 0;
			}
			else
			{
				// The first object in sharedObjects' iteration order supplies both header fields;
				// with no shared objects, both stay 0.
				PdfObject first = (PdfObject)sharedObjects.iterator().next();
				firstSharedObjectNumber = first.GetObjectNumber();
				firstSharedObjectOffset = offsets.GetOffsetById(firstSharedObjectNumber);
			}
			iterator = sharedObjects.iterator();
			while (iterator.hasNext())
			{
				PdfObject obj = (PdfObject)iterator.next();
				indices.put(obj, global::java.lang.Integer.valueOf(lengths.size()));
				lengths.addElement(offsets.GetLength(obj));
			}
			minLength = int.MaxValue;
			int maxLength = 0;
			for (int i = 0; i < lengths.size(); i++)
			{
				int length = lengths.elementAt(i);
				if (length < minLength)
				{
					minLength = length;
				}
				if (length > maxLength)
				{
					maxLength = length;
				}
			}
			lengthBits = (int)global::java.lang.Math.round(global::java.lang.Math.log(maxLength - minLength) / global::java.lang.Math.log(2d) + 1f);
		}

		public virtual void Write(BitWriter writer)
		{
			WriteHeader(writer);
			for (int i = 0; i < lengths.size(); i++)
			{
				int length = lengths.elementAt(i);
				writer.WriteBits(lengthBits, length - minLength);
			}
			writer.flush();
			for (int i = 0; i < lengths.size(); i++)
			{
				// One cleared bit per entry, so no entry claims a signature.
				writer.WriteBit(false);
			}
			writer.flush();
		}

		private void WriteHeader(BitWriter writer)
		{
			writer.WriteInt32(firstSharedObjectNumber);
			writer.WriteInt32(firstSharedObjectOffset);
			writer.WriteInt32(firstPageEntryCount);
			writer.WriteInt32(lengths.size());
			writer.WriteInt16(0);
			writer.WriteInt32(minLength);
			writer.WriteInt16(lengthBits);
		}

		public virtual int GetIndex(PdfObject obj)
		{
			return ((global::java.lang.Integer)indices.get(obj)).intValue();
		}
	}
}
