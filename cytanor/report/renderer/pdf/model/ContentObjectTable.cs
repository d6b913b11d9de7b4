/*
 * Builds a PDF cross-reference table by tracking the byte offset of each object written after the
 * file header and emitting one fixed-width in-use entry per object. An object can get its entry at
 * once through AdvanceOffset. It can instead be queued by AddEntry, and WriteOffsetTable later
 * lays queued objects out after everything counted so far and writes their entries sorted by
 * object number. WriteSection then writes the section header, the free entry and all buffered
 * entries. The queue and the buffer are each dropped after use, so these steps run once and in
 * that order.
 */
using cytanor.font;
using cytanor.shared.utils;
using java.lang;
using java.text;
using java.util;
using java.util.function;


namespace cytanor.report.renderer.pdf.model
{
	public class ContentObjectTable : Object
	{
		/// <summary>
		/// Collects formatted xref entry lines until WriteSection copies them into the output,
		/// after which it is set to null.
		/// </summary>
		private MemoryStream offsetTable;

		/// <summary>
		/// Running byte position in the output file; the next object counted starts here.
		/// </summary>
		private int currentOffset;

		/// <summary>
		/// Objects whose offsets are not yet assigned; null after WriteOffsetTable, which is how
		/// later calls detect that the queue was already flushed.
		/// </summary>
		private List entries;

		private PdfContext context;

		public ContentObjectTable(PdfContext context)
		{
			this.offsetTable = new MemoryStream();
			// Starts past the header and the binary marker line, because object offsets count from
			// the first byte of the file.
			this.currentOffset = PdfSyntax.HeaderData.Length + PdfSyntax.BinaryMarkerData.Length;
			this.entries = new ArrayList(20);
			this.context = context;
		}

		public virtual void WriteOffsetTable()
		{
			if (this.entries == null)
			{
				throw new IllegalStateException("The Content-objects have alreday been written!");
			}
			// Assigns offsets in insertion order, so queued objects sit back to back; with a start
			// of 15, object 5 of length 100 then object 3 of length 50 get offsets 15 and 115.
			Iterator iterator = this.entries.iterator();
			while (iterator.hasNext())
			{
				ContentObjectEntry entry = (ContentObjectEntry)iterator.next();
				ContentObjectEntry.SetOffset(entry, this.currentOffset);
				this.currentOffset += ContentObjectEntry.GetLength(entry);
			}
			// Entries are then written ordered by object number, so in the example object 3
			// (offset 115) comes before object 5 (offset 15).
			Collections.sort(this.entries, new ContentObjectTable.OffsetComparer(this));
			Iterator sorted = this.entries.iterator();
			while (sorted.hasNext())
			{
				ContentObjectEntry entry = (ContentObjectEntry)sorted.next();
				// Each entry is the offset in the padded number format followed by the in-use
				// marker.
				this.offsetTable.write(FontMapper.getBytes(((DecimalFormat)PdfSyntax.PaddedNumberFormatData.@get()).format(ContentObjectEntry.GetOffset(entry))));
				this.offsetTable.write(PdfSyntax.XrefInUseEntryData);
			}
			// From here on AddEntry and WriteOffsetTable throw.
			this.entries = null;
		}

		public virtual void WriteSection(MemoryStream ms)
		{
			ms.write(PdfSyntax.XrefHeaderData);
			// Entry count is the id counter plus one, which covers the free entry for object 0
			// written next.
			ms.writeIntAsString(this.context.GetResources().GetIdCounter().@get() + 1);
			ms.write(PdfSyntax.XrefFreeEntryData);
			this.offsetTable.writeTo(ms);
			// The buffer is released, so the table is written into the output only once.
			this.offsetTable = null;
		}

		/// <summary>
		/// Queues an object whose offset WriteOffsetTable fills in later; throws once the queue has
		/// been flushed.
		/// </summary>
		public virtual void AddEntry(int length, int objectNumber)
		{
			if (this.entries == null)
			{
				throw new IllegalStateException("The Content-objects have alreday been written!");
			}
			ContentObjectEntry entry = new ContentObjectEntry(this);
			ContentObjectEntry.SetLength(entry, length);
			ContentObjectEntry.SetObjectNumber(entry, objectNumber);
			this.entries.add(entry);
		}

		/// <summary>
		/// Returns the running byte count, which includes the header and every length counted so
		/// far.
		/// </summary>
		public virtual int GetTotalLength()
		{
			return this.currentOffset;
		}

		/// <summary>
		/// Records an entry for the current offset immediately, so these entries appear in call
		/// order and ahead of any written by WriteOffsetTable.
		/// </summary>
		public virtual void AdvanceOffset(int length)
		{
			this.offsetTable.write(FontMapper.getBytes(((DecimalFormat)PdfSyntax.PaddedNumberFormatData.@get()).format(this.currentOffset)));
			this.offsetTable.write(PdfSyntax.XrefInUseEntryData);
			this.currentOffset += length;
		}

		/// <summary>
		/// Holds an object's number, byte length and, once assigned, its offset, read and set only
		/// through the static accessors below.
		/// </summary>
		internal class ContentObjectEntry : Object
		{
			private int objectNumber;

			private int length;

			private int offset;

			internal ContentObjectTable owner;

			internal ContentObjectEntry(ContentObjectTable owner)
			{
				this.owner = owner;
			}

			internal static int SetLength(ContentObjectEntry entry, int value)
			{
				entry.length = value;
				return value;
			}

			internal static int SetObjectNumber(ContentObjectEntry entry, int value)
			{
				entry.objectNumber = value;
				return value;
			}

			internal static int SetOffset(ContentObjectEntry entry, int value)
			{
				entry.offset = value;
				return value;
			}

			internal static int GetLength(ContentObjectEntry entry)
			{
				return entry.length;
			}

			internal static int GetObjectNumber(ContentObjectEntry entry)
			{
				return entry.objectNumber;
			}

			internal static int GetOffset(ContentObjectEntry entry)
			{
				return entry.offset;
			}
		}

		/// <summary>
		/// Sorts entries by ascending object number by subtracting the two numbers; the remaining
		/// methods forward to Comparator's default implementations.
		/// </summary>
		internal class OffsetComparer : Object, Comparator
		{
			internal ContentObjectTable owner;

			internal OffsetComparer(ContentObjectTable owner)
			{
				this.owner = owner;
			}

			public virtual int CompareObjectNumbers(ContentObjectEntry first, ContentObjectEntry second)
			{
				return ContentObjectEntry.GetObjectNumber(first) - ContentObjectEntry.GetObjectNumber(second);
			}

			public virtual int compare(object obj1, object obj2)
			{
				return this.CompareObjectNumbers((ContentObjectEntry)obj1, (ContentObjectEntry)obj2);
			}

			public virtual Comparator thenComparing(Comparator other)
			{
				return Comparator.__DefaultMethods.thenComparing(this, other);
			}

			public virtual Comparator reversed()
			{
				return Comparator.__DefaultMethods.reversed(this);
			}

			public virtual Comparator thenComparing(Function keyExtractor, Comparator keyComparator)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor, keyComparator);
			}

			public virtual Comparator thenComparing(Function keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparing(this, keyExtractor);
			}

			public virtual Comparator thenComparingInt(ToIntFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingInt(this, keyExtractor);
			}

			public virtual Comparator thenComparingLong(ToLongFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingLong(this, keyExtractor);
			}

			public virtual Comparator thenComparingDouble(ToDoubleFunction keyExtractor)
			{
				return Comparator.__DefaultMethods.thenComparingDouble(this, keyExtractor);
			}

			bool Comparator.equals(object obj)
			{
				return Object.instancehelper_equals(this, obj);
			}
		}
	}
}
