/*
 * Reads and rewrites a CFF FDSelect table, which maps each glyph to an FD index, in format 0 (one
 * byte per glyph) or format 3 (ranges). An optional keep mask picks which glyphs count. A read
 * records each kept glyph's FD in glyph order and flags the FDs in use in usedFds. MapGlyphsToFds
 * and WriteFdSelect then renumber the used FDs densely and drop the unused ones. usedFds is set
 * only by ReadFdSelect or WriteFdSelect, so MapGlyphsToFds must come after one of them.
 */
using cytanor.logging;
using cytanor.shared.utils;
using java.lang;
using java.util;

namespace cytanor.font.type1.structs
{
	public class FdSelect : IndexSegment
	{
		private int glyphCount;

		private int fdCount;

		private bool[] usedFds;

		internal FdSelect(int offset, int length, ByteReader reader, int glyphCount, int fdCount) : base(offset, length, reader)
		{
			this.glyphCount = glyphCount;
			this.fdCount = fdCount;
		}

		/// <summary>
		/// glyphFds holds original FD indices, as ReadFdSelect returns them. Example: fdCount 3
		/// with usedFds {true,false,true} gives the map [0,-1,1], so [2,0,2] becomes [1,0,1]. When
		/// every FD is used, the indices pass through unchanged.
		/// </summary>
		internal virtual int[] MapGlyphsToFds(int[] glyphFds, int count)
		{
			int num = 0;
			int i2 = 0;
			while (i2 < fdCount)
			{
				bool flag = usedFds[i2];
				if (flag)
				{
					num++;
				}
				i2++;
			}
			bool flag2 = num != fdCount;
			int[] array2 = null;
			if (flag2)
			{
				array2 = new int[fdCount];
				int num3 = 0;
				i2 = 0;
				while (i2 < fdCount)
				{
					bool flag3 = usedFds[i2];
					if (flag3)
					{
						array2[i2] = num3++;
					}
					else
					{
						array2[i2] = -1;
					}
					i2++;
				}
			}
			int[] array5 = new int[count];
			for (int k = 0; k < count; k++)
			{
				array5[k] = array2 != null ? array2[glyphFds[k]] : glyphFds[k];
				bool flag4 = array5[k] == -1;
				if (flag4)
				{
					string message = "FDIndex ";
					throw new IllegalStateException(message);
				}
			}
			return array5;
		}

		/// <summary>
		/// Computes the table's byte length and moves the reader. Format 0 takes the format byte
		/// plus one byte per glyph. Format 3 takes the format byte, a 2-byte range count, 3 bytes
		/// per range and a 2-byte sentinel, so 2 ranges give 11 bytes.
		/// </summary>
		internal static int ReadFdSelectSize(int offset, int glyphCount, ByteReader reader)
		{
			reader.Seek(offset);
			int num = reader.ReadUnsigned(1);
			int result2;
			if (num == 0)
			{
				result2 = glyphCount + 1;
			}
			else
			{
				if (num == 3)
				{
					int num3 = reader.ReadUnsigned(2);
					result2 = 5 + num3 * 3;
				}
				else
				{
					string message = "Unsupported FD Select format in Font1C: " + num;
					throw new UnsupportedOperationException(message);
				}
			}
			return result2;
		}

		internal virtual bool[] GetUsedFds()
		{
			return usedFds;
		}

		/// <summary>
		/// barr is a per-glyph keep mask, and null keeps all glyphs.
		/// </summary>
		internal virtual int[] ReadFdSelect(bool[] barr)
		{
			ByteReader reader = GetData();
			int num = 0;
			reader.Seek(getOffset());
			int num2 = 0;
			int i = 0;
			while (i < glyphCount)
			{
				bool flag = barr == null || barr[i];
				if (flag)
				{
					num2++;
				}
				i++;
			}
			usedFds = new bool[fdCount];
			int num3 = reader.ReadUnsigned(1);
			int[] array = new int[num2];
			int num4 = 0;
			if (num3 == 0)
			{
				for (int i2 = 0; i2 < glyphCount; i2++)
				{
					int num6 = reader.ReadUnsigned(1);
					bool flag3 = barr == null || barr[i2];
					if (flag3)
					{
						CheckFdIndex(num6);
						usedFds[num6] = true;
						array[num4++] = num6;
					}
				}
				num = glyphCount + 1;
			}
			else if (num3 == 3)
			{
				// Layout: the range count, range 0's first glyph, then for each range its FD and
				// the next range's first glyph, with the last one as the sentinel. Each range runs
				// up to the next first glyph and is clamped to glyphCount.
				int num8 = reader.ReadUnsigned(2);
				bool flag5 = num8 != 0;
				if (flag5)
				{
					int num9 = reader.ReadUnsigned(2);
					for (int j = 0; j < num8; j++)
					{
						int num10 = reader.ReadUnsigned(1);
						int num11 = reader.ReadUnsigned(2);
						int num12 = num9;
						while (num12 < num11 && num12 < glyphCount)
						{
							bool flag6 = barr == null || barr[num12];
							if (flag6)
							{
								CheckFdIndex(num10);
								array[num4++] = num10;
								usedFds[num10] = true;
							}
							num12++;
						}
						num9 = num11;
					}
				}
				num = 5 + num8 * 3;
			}
			else
			{
				// This only logs, but the length check below then throws, because one byte was
				// read against an expected length of 0.
				string message = "Unsupported FD Select format in Font1C: " + num3;
				LogManager.getApplicationLogger().error(message);
			}
			bool flag7 = reader.GetPosition() - getOffset() != num;
			if (flag7)
			{
				string message2 = "Length Difference: " + (reader.GetPosition() - getOffset()) + " != " + num;
				throw new RuntimeException(message2);
			}
			return array;
		}

		/// <summary>
		/// Parses as ReadFdSelect does, then writes a format 3 table whose glyph indices count only
		/// kept glyphs. At least one glyph must be kept.
		/// </summary>
		internal virtual void WriteFdSelect(MemoryStream ms, bool[] barr)
		{
			ByteReader reader = GetData();
			int num = 0;
			reader.Seek(getOffset());
			int num2 = 0;
			int i = 0;
			while (i < glyphCount)
			{
				bool flag = barr == null || barr[i];
				if (flag)
				{
					num2++;
				}
				i++;
			}
			usedFds = new bool[fdCount];
			int num3 = reader.ReadUnsigned(1);
			int[] array = new int[num2];
			int num4 = 0;
			if (num3 == 0)
			{
				for (int num6 = 0; num6 < glyphCount; num6++)
				{
					int num7 = reader.ReadUnsigned(1);
					bool flag3 = barr == null || barr[num6];
					if (flag3)
					{
						CheckFdIndex(num7);
						array[num4++] = num7;
						usedFds[num7] = true;
					}
				}
				num = glyphCount + 1;
			}
			else if (num3 == 3)
			{
				int num8 = reader.ReadUnsigned(2);
				bool flag5 = num8 != 0;
				if (flag5)
				{
					int num9 = reader.ReadUnsigned(2);
					int num10 = 0;
					while (num10 < num8)
					{
						int num11 = reader.ReadUnsigned(1);
						int num12 = reader.ReadUnsigned(2);
						int num13 = num9;
						while (num13 < num12 && num13 < glyphCount)
						{
							bool flag6 = barr == null || barr[num13];
							if (flag6)
							{
								CheckFdIndex(num11);
								array[num4++] = num11;
								usedFds[num11] = true;
							}
							num13++;
						}
						num9 = num12;
						num10++;
					}
				}
				num = 5 + num8 * 3;
			}
			else
			{
				string message = "Unsupported FD Select format in Font1C: " + num3;
				LogManager.getApplicationLogger().error(message);
			}
			bool flag7 = reader.GetPosition() - getOffset() != num;
			if (flag7)
			{
				string message2 = "Length Difference: " + (reader.GetPosition() - getOffset()) + " != " + num;
				throw new RuntimeException(message2);
			}
			int num15 = 0;
			for (int j = 0; j < fdCount; j++)
			{
				bool flag8 = usedFds[j];
				if (flag8)
				{
					num15++;
				}
			}
			int[] array3 = null;
			bool flag9 = num15 != fdCount;
			if (flag9)
			{
				array3 = new int[fdCount];
				int num16 = 0;
				int num17 = 0;
				while (num17 < fdCount)
				{
					bool flag10 = usedFds[num17];
					if (flag10)
					{
						array3[num17] = num16++;
					}
					else
					{
						array3[num17] = -1;
					}
					num17++;
				}
			}
			int[] array5 = new int[num2];
			for (int k = 0; k < num2; k++)
			{
				array5[k] = array3 != null ? array3[array[k]] : array[k];
				bool flag11 = array5[k] == -1;
				if (flag11)
				{
					string message3 = "FDIndex not found";
					throw new IllegalStateException(message3);
				}
			}
			// Splits the renumbered FDs into runs. Each FdRange holds a run's FD and the
			// kept-glyph index where that run ends, so [0,0,1] gives (0,2) and (1,3).
			int num20 = 0;
			int num21 = array5[num20];
			ArrayList arrayList = new ArrayList();
			int num22 = 1;
			while (num22 < num2)
			{
				bool flag12 = array5[num22] != num21;
				if (flag12)
				{
					FdRange item = new FdRange(num21, num22);
					arrayList.add(item);
					num21 = array5[num22];
				}
				num22++;
			}
			FdRange item2 = new FdRange(num21, num22);
			arrayList.add(item2);
			// The 0 is range 0's first glyph. Each range's end is then written as the next range's
			// first glyph, and the last end, the kept-glyph count, becomes the sentinel.
			ms.write(3);
			ms.writeShort(arrayList.size());
			ms.writeShort(0);
			Iterator iterator = arrayList.iterator();
			while (iterator.hasNext())
			{
				FdRange range = (FdRange)iterator.next();
				ms.write(range.Fd);
				ms.writeShort(range.FirstGlyph);
			}
		}

		private void CheckFdIndex(int fd)
		{
			if (fd < 0 || fd >= fdCount)
			{
				string message = "FD index " + fd + " out of range: " + fdCount;
				throw new RuntimeException(message);
			}
		}

		/// <summary>
		/// Writes a one-range format 3 table that assigns FD 0 to glyphs 0 up to the sentinel i.
		/// </summary>
		internal static void WriteSingleFdRange(MemoryStream ms, int i)
		{
			ms.write(3);
			ms.writeShort(1);
			ms.writeShort(0);
			ms.write(0);
			ms.writeShort(i);
		}

		internal class FdRange : java.lang.Object
		{
			internal int Fd;

			internal int FirstGlyph;

			internal FdRange(int fd, int firstGlyph)
			{
				Fd = fd;
				FirstGlyph = firstGlyph;
			}
		}
	}
}
