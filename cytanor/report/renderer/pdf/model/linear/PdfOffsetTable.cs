/*
 * Tracks the byte offset and length of each written object, keyed by object number, along with the
 * cross-reference sections whose file offsets depend on those positions. When an object's written
 * length changes, ResizeEntry shifts every later object and section by the size difference.
 * Lookups throw IllegalArgumentException for object numbers that were never added.
 */
using cytanor.lib.list;
using java.lang;
using java.util;

namespace cytanor.report.renderer.pdf.model.linear
{
	public class PdfOffsetTable : Object
	{
		private IntObjectMap entries;

		private Collection sections;

		public virtual void AddEntry(PdfObject obj, int offset, int length, int startIndex, int endIndex)
		{
			int id = obj.GetObjectNumber();
			// Adding a second entry for the same object number replaces the first.
			entries.put(id, new OffsetEntry(obj, offset, length, startIndex, endIndex));
		}

		public virtual void AddSection(XrefSection section)
		{
			sections.add(section);
		}

		public PdfOffsetTable()
		{
			entries = new IntObjectMap();
			sections = new LinkedList();
		}

		public virtual void ResizeEntry(PdfObject obj, int length)
		{
			// The entry is removed first so the shifting loop below never moves the resized object
			// itself. It is re-added at its old offset at the end.
			OffsetEntry entry = (OffsetEntry)entries.remove(obj.GetObjectNumber());
			if (entry == null)
			{
				throw new IllegalArgumentException();
			}
			// Delta is the change in bytes. For example, an object at offset 100 that grows from
			// 50 to 70 bytes gives delta 20, so an object at 150 moves to 170 and one at 80 stays
			// put.
			int delta = length - OffsetEntry.GetLength(entry);
			int[] keys = entries.getKeys();
			int count = keys.Length;
			for (int i = 0; i < count; i++)
			{
				int key = keys[i];
				OffsetEntry other = (OffsetEntry)entries.get(key);
				if (other != null)
				{
					// The comparison is >=, so an object that starts at the same offset as the
					// resized one is shifted too.
					if (OffsetEntry.GetOffset(other) >= OffsetEntry.GetOffset(entry))
					{
						OffsetEntry.SetOffset(other, OffsetEntry.GetOffset(other) + delta);
					}
					// For entries with a later start index, SetSignaturePage is called on the
					// target with the unchanged start index and the end index increased by delta.
					if (OffsetEntry.GetStartIndex(other) > OffsetEntry.GetStartIndex(entry))
					{
						other.target.SetSignaturePage(OffsetEntry.GetStartIndex(other), OffsetEntry.GetEndIndex(other) + delta);
					}
				}
			}
			Iterator iterator = sections.iterator();
			while (iterator.hasNext())
			{
				XrefSection section = (XrefSection)iterator.next();
				// Sections that start at or after the resized object move by the same delta.
				if (section.GetFileOffset() >= OffsetEntry.GetOffset(entry))
				{
					section.SetFileOffset(section.GetFileOffset() + delta);
				}
			}
			AddEntry(obj, OffsetEntry.GetOffset(entry), length, OffsetEntry.GetStartIndex(entry), OffsetEntry.GetEndIndex(entry));
		}

		public virtual int GetOffsetById(int id)
		{
			if (!entries.containsKey(id))
			{
				throw new IllegalArgumentException(new StringBuilder().append("Not in offset table: ID=").append(id).toString());
			}
			return OffsetEntry.GetOffset((OffsetEntry)entries.get(id));
		}

		public virtual int GetOffset(PdfObject obj)
		{
			return GetOffsetById(obj.GetObjectNumber());
		}

		public virtual int GetLength(PdfObject obj)
		{
			if (!entries.containsKey(obj.GetObjectNumber()))
			{
				string message = new StringBuilder().append("Not in offset table: [").append(obj.GetObjectNumber()).append("] ").append(obj)
					.toString();
				throw new IllegalArgumentException(message);
			}
			return OffsetEntry.GetLength((OffsetEntry)entries.get(obj.GetObjectNumber()));
		}

		/// <summary>
		/// Position record for one object, read and written through static accessors. Only the
		/// offset changes after construction, since a resize replaces the whole entry.
		/// </summary>
		internal class OffsetEntry : Object
		{
			internal PdfObject target;

			private int offset;

			private int length;

			private int startIndex;

			private int endIndex;

			internal static int GetLength(OffsetEntry entry)
			{
				return entry.length;
			}

			internal static int SetOffset(OffsetEntry entry, int offset)
			{
				entry.offset = offset;
				return offset;
			}

			internal static int GetOffset(OffsetEntry entry)
			{
				return entry.offset;
			}

			internal static int GetStartIndex(OffsetEntry entry)
			{
				return entry.startIndex;
			}

			internal static int GetEndIndex(OffsetEntry entry)
			{
				return entry.endIndex;
			}

			internal OffsetEntry(PdfObject target, int offset, int length, int startIndex, int endIndex)
			{
				this.target = target;
				this.offset = offset;
				this.length = length;
				this.startIndex = startIndex;
				this.endIndex = endIndex;
			}
		}
	}
}
