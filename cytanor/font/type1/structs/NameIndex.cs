/*
 * Name INDEX that reads the font names from the source and writes a replacement list of names.
 */
using System;
using cytanor.shared.utils;

namespace cytanor.font.type1.structs
{
	public class NameIndex : CffIndex
	{
		private string[] names;

		internal NameIndex(int offset, int length, ByteReader reader) : base(offset, length, reader)
		{
		}

		/// <summary>
		/// Null or empty names are set to null in the caller's array and dropped from the count; if
		/// none remain, only the zero count is written. Offsets add string Length and names go out
		/// through writeASCII. For example, ["Abc"] gives count 1, offsets 1 and 4, then the three
		/// characters.
		/// </summary>
		internal virtual void WriteNames(string[] strarr, MemoryStream ms)
		{
			int count = strarr.Length;
			if (count > 0)
			{
				int i = 0;
				for (;;)
				{
					if (i >= strarr.Length)
					{
						break;
					}
					if (strarr[i] == null || strarr[i].Length == 0)
					{
						strarr[i] = null;
						count--;
					}
					i++;
				}
			}
			ms.writeShort(count);
			if (count != 0)
			{
				ms.write(this.GetOffSize());
				int output = 1;
				ms.writeInt(output, this.GetOffSize());
				int j = 0;
				while (true)
				{
					if (j >= strarr.Length)
					{
						break;
					}
					if (strarr[j] != null)
					{
						output += strarr[j].Length;
						ms.writeInt(output, this.GetOffSize());
					}
					j++;
				}
				int k = 0;
				while (k < strarr.Length)
				{
					if (strarr[k] != null)
					{
						ms.writeASCII(strarr[k]);
					}
					k++;
				}
			}
		}

		internal virtual void ReadNames()
		{
			ByteReader reader = this.GetData();
			reader.Seek(this.getOffset());
			// When count is zero, names stays null. Unlike the other readers, this one leaves the
			// reader at the end of the last name.
			int count = reader.ReadUnsigned(2);
			if (count != 0)
			{
				this.names = new string[count];
				int i = 0;
				while (true)
				{
					if (i >= count)
					{
						break;
					}
					Segment segment = this.GetEntry(i);
					reader.Seek(segment.getStart());
					byte[] array = new byte[segment.GetLength()];
					int j = 0;
					while (true)
					{
						if (j >= array.Length)
						{
							break;
						}
						array[j] = (byte)(sbyte)reader.ReadByte();
						j++;
					}
					this.names[i] = java.lang.String.newhelper(array);
					i++;
				}
			}
		}
	}
}
