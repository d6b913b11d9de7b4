namespace cytanor.report
{
	/// <summary>
	/// Loads a report template in the binary format (format 1 of Engine.LoadReport): an OLE
	/// compound document whose report stream is a sequence of the blocks ReportBlockReader reads.
	/// The container is read as the compound file format lays it out (header, sector allocation
	/// table, directory, mini stream); the report stream is the first stream directly below the
	/// root whose bytes form a complete block sequence.
	/// </summary>
	internal sealed class OleDocumentReader : java.lang.Object
	{
		private const int EndOfChain = -2;

		private const int FreeSector = -1;

		private byte[] file;

		private int sectorSize;

		private int[] fat;

		private int[] miniFat;

		private byte[] miniStream;

		private int miniCutoff;

		/// <summary>Reads the container in barr and the report stream into report.</summary>
		internal void Load(ReportRendererBase report, java.net.URL url, byte[] barr)
		{
			file = barr;
			if (Int32(0) != unchecked((int)0xE011CFD0) || Int32(4) != unchecked((int)0xE11AB1A1))
			{
				throw new java.io.IOException("Not an OLE compound document: " + url);
			}
			sectorSize = 1 << UInt16(0x1E);
			int miniSectorSize = 1 << UInt16(0x20);
			miniCutoff = Int32(0x38);
			fat = ReadFat();
			byte[] directory = ReadChain(Int32(0x30), fat, sectorSize, -1, null);
			miniFat = ToInts(ReadChain(Int32(0x3C), fat, sectorSize, -1, null));
			// The root entry's stream is the mini stream that holds all streams below the cutoff.
			miniStream = ReadChain(Int32(directory, 0x74), fat, sectorSize, Int32(directory, 0x78), null);
			int rootChild = Int32(directory, 0x4C);
			java.util.ArrayList streams = new java.util.ArrayList();
			CollectStreams(directory, rootChild, streams, 0);
			for (int i = 0; i < streams.size(); i++)
			{
				int entry = ((java.lang.Integer)streams.get(i)).intValue() * 128;
				int start = Int32(directory, entry + 0x74);
				// Only the low half of the size counts (the high half may be garbage in version 3 files).
				int size = Int32(directory, entry + 0x78);
				byte[] data = size < miniCutoff
					? ReadChain(start, miniFat, miniSectorSize, size, miniStream)
					: ReadChain(start, fat, sectorSize, size, null);
				if (IsBlockSequence(data))
				{
					new ReportBlockReader(report, data, 0);
					return;
				}
			}
			throw new java.io.IOException("No report stream in " + url);
		}

		/// <summary>
		/// The entries of one storage's red-black tree, in tree order (left, entry, right); only
		/// streams (type 2) are kept.
		/// </summary>
		private void CollectStreams(byte[] directory, int index, java.util.ArrayList streams, int depth)
		{
			if (index < 0 || (index + 1) * 128 > directory.Length || depth > 4096)
			{
				return;
			}
			int entry = index * 128;
			CollectStreams(directory, Int32(directory, entry + 0x44), streams, depth + 1);
			if (directory[entry + 0x42] == 2)
			{
				streams.add(java.lang.Integer.valueOf(index));
			}
			CollectStreams(directory, Int32(directory, entry + 0x48), streams, depth + 1);
		}

		/// <summary>
		/// Whether data splits into whole blocks as ReportBlockReader frames them: two code bytes,
		/// two more, a length coded by the top bits of the first byte (none, one byte, two or four
		/// big-endian bytes), then that many bytes.
		/// </summary>
		internal static bool IsBlockSequence(byte[] data)
		{
			int position = 0;
			int count = 0;
			while (position + 4 < data.Length)
			{
				int first = data[position];
				position += 4;
				int length;
				switch (first & 192)
				{
				case 0:
					length = 0;
					break;
				case 64:
					length = data[position++];
					break;
				case 128:
					if (position + 2 > data.Length)
					{
						return false;
					}
					length = (data[position] << 8) | data[position + 1];
					position += 2;
					break;
				default:
					if (position + 4 > data.Length)
					{
						return false;
					}
					length = (data[position] << 24) | (data[position + 1] << 16) | (data[position + 2] << 8) | data[position + 3];
					position += 4;
					break;
				}
				if (length < 0 || length > data.Length - position)
				{
					return false;
				}
				position += length;
				count++;
			}
			return count > 0;
		}

		/// <summary>The sector allocation table, from the sector list in the header and the further list sectors.</summary>
		private int[] ReadFat()
		{
			int fatSectors = Int32(0x2C);
			int[] sectors = new int[fatSectors];
			int n = 0;
			for (int i = 0; i < 109 && n < fatSectors; i++)
			{
				sectors[n++] = Int32(0x4C + 4 * i);
			}
			int next = Int32(0x44);
			int perSector = sectorSize / 4 - 1;
			int guard = 0;
			while (n < fatSectors && next >= 0 && guard++ < 1 << 20)
			{
				int offset = (next + 1) * sectorSize;
				for (int i = 0; i < perSector && n < fatSectors; i++)
				{
					sectors[n++] = Int32(offset + 4 * i);
				}
				next = Int32(offset + 4 * perSector);
			}
			int[] table = new int[fatSectors * (sectorSize / 4)];
			for (int i = 0; i < fatSectors; i++)
			{
				int offset = (sectors[i] + 1) * sectorSize;
				for (int j = 0; j < sectorSize / 4; j++)
				{
					table[i * (sectorSize / 4) + j] = offset + 4 * j + 4 <= file.Length ? Int32(offset + 4 * j) : FreeSector;
				}
			}
			return table;
		}

		/// <summary>
		/// The bytes of a sector chain, in the file (source null) or in the mini stream; a size of
		/// -1 reads the whole chain.
		/// </summary>
		private byte[] ReadChain(int start, int[] table, int size, int length, byte[] source)
		{
			java.io.ByteArrayOutputStream result = new java.io.ByteArrayOutputStream();
			int sector = start;
			int guard = 0;
			while (sector >= 0 && sector < table.Length && sector != EndOfChain && guard++ <= table.Length)
			{
				int offset = source == null ? (sector + 1) * size : sector * size;
				byte[] from = source ?? file;
				int count = global::System.Math.Min(size, from.Length - offset);
				if (count <= 0)
				{
					break;
				}
				result.write(from, offset, count);
				sector = table[sector];
			}
			byte[] bytes = result.toByteArray();
			if (length >= 0 && length < bytes.Length)
			{
				byte[] trimmed = new byte[length];
				global::System.Array.Copy(bytes, trimmed, length);
				return trimmed;
			}
			return bytes;
		}

		private static int[] ToInts(byte[] bytes)
		{
			int[] ints = new int[bytes.Length / 4];
			for (int i = 0; i < ints.Length; i++)
			{
				ints[i] = Int32(bytes, 4 * i);
			}
			return ints;
		}

		private int UInt16(int offset)
		{
			return file[offset] | (file[offset + 1] << 8);
		}

		private int Int32(int offset)
		{
			return Int32(file, offset);
		}

		private static int Int32(byte[] bytes, int offset)
		{
			return bytes[offset] | (bytes[offset + 1] << 8) | (bytes[offset + 2] << 16) | (bytes[offset + 3] << 24);
		}
	}
}
