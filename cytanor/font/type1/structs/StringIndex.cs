/*
 * String INDEX that reads the font's own strings and collects new ones for output. SIDs below the
 * standard string count name standard strings. Higher SIDs index either the strings read from the
 * font or, for added strings, numbers counted on from the standard count.
 */
using System;
using cytanor.shared.utils;
using java.lang;

namespace cytanor.font.type1.structs
{
	public class StringIndex : CffIndex
	{
		private string[] strings;

		private java.util.Map customStrings;

		internal StringIndex(int offset, int length, ByteReader reader) : base(offset, length, reader)
		{
		}

		internal virtual void WriteCustomStrings(MemoryStream ms)
		{
			// Only strings added through AddString are written. Each offset is 1 plus the bytes
			// buffered so far, so "ab" then "c" give 1, 3 and 4.
			int count = this.customStrings == null ? 0 : this.customStrings.size();
			ms.writeShort(count);
			if (count != 0)
			{
				ms.write(this.GetOffSize());
				MemoryStream buffer = new MemoryStream();
				java.util.Iterator iterator = this.customStrings.keySet().iterator();
				int output = 1;
				ms.writeInt(output, this.GetOffSize());
				while (iterator.hasNext())
				{
					string text = (string)iterator.next();
					buffer.writeASCII(text);
					ms.writeInt(output + buffer.size(), this.GetOffSize());
				}
				buffer.writeTo(ms);
			}
		}

		internal virtual string[] ReadStrings()
		{
			ByteReader reader = this.GetData();
			int position = reader.GetPosition();
			reader.Seek(this.getOffset());
			int count = this.GetData().ReadUnsigned(2);
			this.strings = new string[count];
			int i = 0;
			while (i < count)
			{
				Segment segment = this.GetEntry(i);
				this.strings[i] = java.lang.String.newhelper(this.GetData().getBuffer(), segment.getStart(), segment.GetLength());
				i++;
			}
			reader.Seek(position);
			return this.strings;
		}

		internal virtual string getString(int sid)
		{
			if (sid < GlyphCodeMapper.StandardStrings.Length)
			{
				return GlyphCodeMapper.StandardStrings[sid];
			}
			// Shifts the SID into a position within the strings read from the font.
			sid -= GlyphCodeMapper.StandardStrings.Length;
			return this.strings[sid];
		}

		internal virtual int AddString(string str)
		{
			// A repeated string returns its existing SID. The LinkedHashMap keeps insertion order,
			// so WriteCustomStrings writes strings in SID order. With N standard strings, the
			// first new string gets N and the second N+1.
			if (this.customStrings != null)
			{
				Integer integer = (Integer)this.customStrings.get(str);
				if (integer != null)
				{
					return integer.intValue();
				}
			}
			else
			{
				this.customStrings = new java.util.LinkedHashMap();
			}
			int sid = GlyphCodeMapper.StandardStrings.Length + this.customStrings.size();
			this.customStrings.put(str, java.lang.Integer.valueOf(sid));
			return sid;
		}

		internal virtual bool IsStandardString(int sid)
		{
			return sid < GlyphCodeMapper.StandardStrings.Length;
		}
	}
}
