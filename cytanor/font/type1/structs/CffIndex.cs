/*
 * Reads and writes CFF INDEX structures. Each one is a two-byte count, an offset-size byte,
 * count+1 one-based offsets of that size, then the data bytes. Read methods save the shared reader
 * position, seek into the index and restore the position afterwards, so a caller's position
 * survives a lookup. The constructor caches count and offSize, and WriteIndex reuses them. Once
 * SetPosition has been given the output offset, GetEntryInStream reads entries back from the
 * written stream.
 */
using cytanor.shared.utils;
using java.lang;

namespace cytanor.font.type1.structs
{
	public class CffIndex : IndexSegment
	{
		private int count;

		private int offSize;

		private int writePosition;

		internal virtual Segment GetEntry(int index)
		{
			ByteReader reader = GetData();
			int position = reader.GetPosition();
			reader.Seek(this.getOffset());
			int entryCount = reader.ReadUnsigned(2);
			Segment result;
			if (entryCount == 0)
			{
				result = new Segment(this.getOffset(), 0);
				return result;
			}
			int entryOffSize = (sbyte)reader.ReadByte();
			// An offset size outside 1 to 4, or an index outside 0 to count-1, resets the reader
			// and throws IllegalArgumentException.
			if (entryOffSize < 1 || entryOffSize > 4 || index < 0 || index >= entryCount)
			{
				reader.Seek(position);
				throw new IllegalArgumentException("invalid CFF index entry");
			}
			reader.Skip(entryOffSize * index);
			int start = reader.ReadUnsigned(entryOffSize);
			int end = reader.ReadUnsigned(entryOffSize);
			// Offsets are one-based and follow the offSize byte, so that byte and the 1 cancel.
			// With index offset 100, offSize 1, count 2 and start 1, the data begins at 100 + 2 +
			// 3 + 1 = 106.
			long dataStart = this.getOffset() + 2L + entryOffSize * (long)(entryCount + 1) + start;
			// The long arithmetic keeps this bounds check from overflowing before the cast back to
			// int.
			if (start < 0 || end < start || dataStart + (end - start) > reader.getBuffer().Length)
			{
				reader.Seek(position);
				throw new IllegalArgumentException("invalid CFF index entry");
			}
			result = new Segment((int)dataStart, end - start);
			reader.Seek(position);
			return result;
		}

		internal virtual int ReadCount()
		{
			ByteReader reader = GetData();
			int position = reader.GetPosition();
			reader.Seek(this.getOffset());
			int result = reader.ReadUnsigned(2);
			reader.Seek(position);
			return result;
		}

		internal virtual int GetOffSize()
		{
			return this.offSize;
		}

		private void ReadHeader()
		{
			ByteReader reader = GetData();
			int position = reader.GetPosition();
			reader.Seek(this.getOffset());
			this.count = reader.ReadUnsigned(2);
			// An empty index has no offSize byte, so offSize stays 0.
			if (this.count != 0)
			{
				this.offSize = (sbyte)reader.ReadByte();
			}
			reader.Seek(position);
		}

		internal CffIndex(int offset, int length, ByteReader reader) : base(offset, length, reader)
		{
			// -1 marks the write position as not yet set.
			this.writePosition = -1;
			this.ReadHeader();
		}

		internal static int GetIndexSize(int offset, ByteReader reader)
		{
			int size = 2;
			int position = reader.GetPosition();
			reader.Seek(offset);
			int entryCount = reader.ReadUnsigned(2);
			if (entryCount != 0)
			{
				int entryOffSize = (sbyte)reader.ReadByte();
				reader.Skip(entryCount * entryOffSize);
				int lastOffset = reader.ReadUnsigned(entryOffSize);
				// Count 1, offSize 1 and last offset 5 give 2 + 2 + 5 = 9. That is 2 count bytes,
				// 1 offSize byte, 2 offsets and 4 data bytes. An empty index is 2 bytes.
				size = 2 + (entryCount + 1) * entryOffSize + lastOffset;
			}
			reader.Seek(position);
			return size;
		}

		internal virtual int GetCount()
		{
			return this.count;
		}

		internal virtual Segment GetEntryInStream(int index, MemoryStream ms)
		{
			// Reads from bytes already written, starting at writePosition, so SetPosition must
			// come first.
			ByteReader reader = new ByteReader(ms.getBuffer());
			reader.Seek(this.writePosition);
			int entryCount = reader.ReadUnsigned(2);
			if (entryCount == 0)
			{
				return new Segment(this.writePosition, 0);
			}
			int entryOffSize = (sbyte)reader.ReadByte();
			reader.Skip(entryOffSize * index);
			int start = reader.ReadUnsigned(entryOffSize);
			return new Segment(this.writePosition + 2 + entryOffSize * (entryCount + 1) + start, reader.ReadUnsigned(entryOffSize) - start);
		}

		internal virtual void SetPosition(int position)
		{
			if (this.writePosition != -1)
			{
				string message = "the writing position can be set only once";
				throw new IllegalStateException(message);
			}
			this.writePosition = position;
		}

		internal virtual void WriteIndex(MemoryStream[] msarr, MemoryStream ms)
		{
			// Count and offSize come from the parsed header, not from msarr. Offsets start at 1
			// and grow by each stream's size, so streams of 3 and 5 bytes give 1, 4 and 9.
			ms.writeShort(this.count);
			ms.write(this.offSize);
			int output = 1;
			ms.writeInt(output, this.offSize);
			MemoryStream[] array = msarr;
			int length = array.Length;
			int i = 0;
			for (;;)
			{
				if (i >= length)
				{
					break;
				}
				MemoryStream memoryStream = array[i];
				output += memoryStream.size();
				ms.writeInt(output, this.offSize);
				i++;
			}
			MemoryStream[] array2 = msarr;
			int length2 = array2.Length;
			int j = 0;
			while (j < length2)
			{
				MemoryStream memoryStream2 = array2[j];
				memoryStream2.writeTo(ms);
				j++;
			}
		}

		internal virtual bool IsStandardIndex(int index)
		{
			return false;
		}

		internal virtual int GetBaseOffset()
		{
			return 0;
		}
	}
}
