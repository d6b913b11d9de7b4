/*
 * Parses a CFF font program from a ByteReader and writes a subset of it back out. ParseFont must
 * run first. It walks the header, Name INDEX, Top DICT INDEX, String INDEX and Global Subr INDEX,
 * each starting where the previous one ends, and keeps their offsets and wrappers in fields.
 * BuildFont then writes a new font in the same order into a MemoryStream. It reuses the source
 * header, writes a single name and rebuilds the top dict. It then hands glyph selection and
 * subroutines to FontSubset before fontDict writes the remaining font data.
 */
using System;
using cytanor.shared.utils;

namespace cytanor.font.type1.structs
{
	public class CffFont : java.lang.Object
	{
		private int topDictIndexOffset;

		private int stringIndexOffset;

		private int stringIndexSize;

		private IndexLayout header;

		private NameIndex nameIndex;

		private CffIndex topDictIndex;

		private StringIndex stringIndex;

		private SubFontIndex globalSubrIndex;

		private CidFontType1 fontDict;

		private ByteReader reader;

		private string fontName;

		private Type1FontProgram fontProgram;

		internal virtual CidFontType1 GetCharStringsData()
		{
			return this.fontDict;
		}

		public virtual Type1FontProgram GetInfo()
		{
			return this.fontProgram;
		}

		internal virtual ByteReader GetReader()
		{
			return this.reader;
		}

		/// <summary>
		/// True exactly when the parsed top dict is a CID font; FontSubset.Create receives this
		/// flag.
		/// </summary>
		internal virtual bool UsesCharStringFlag()
		{
			return this.fontDict.IsCidFont();
		}

		public CffFont(ByteReader reader, string fontName, Type1FontProgram fontProgram)
		{
			this.reader = reader;
			this.fontName = fontName;
			this.fontProgram = fontProgram;
		}

		/// <summary>
		/// barr is handed to SelectGlyphs, WriteSelectedGlyphs and WriteFontData, so the same flags
		/// drive every stage of the subset.
		/// </summary>
		public virtual MemoryStream BuildFont(bool[] barr)
		{
			MemoryStream memoryStream = new MemoryStream();
			// The output begins with the header bytes copied unchanged from the start of the
			// source buffer, so version and header fields stay as read.
			memoryStream.write(this.reader.getBuffer(), 0, this.header.getLength());
			string[] arr = new string[]
			{
				this.fontName
			};
			this.nameIndex.WriteNames(arr, memoryStream);
			// The top dict is serialized, with the string index passed in, before the String INDEX
			// is written below.
			MemoryStream topDictStream = this.fontDict.WriteTopDict(this.stringIndex);
			// Recording this output position lets GetEntryInStream find the written top dict
			// later. SetPosition throws on a second call, so BuildFont can run only once per
			// instance.
			this.topDictIndex.SetPosition(memoryStream.size());
			this.topDictIndex.WriteIndex(new MemoryStream[]
			{
				topDictStream
			}, memoryStream);
			// Non-CID fonts get a String INDEX holding only the strings added through AddString.
			// CID fonts copy the source String INDEX bytes unchanged.
			int writeStrings = (!this.fontDict.IsCidFont()) ? 1 : 0;
			if (writeStrings != 0)
			{
				this.stringIndex.WriteCustomStrings(memoryStream);
			}
			else
			{
				memoryStream.write(this.reader.getBuffer(), this.stringIndexOffset, this.stringIndexSize);
			}
			FontSubset subset = FontSubset.Create(this, this.globalSubrIndex, this.UsesCharStringFlag());
			subset.SelectGlyphs(barr);
			// Moderate mode writes the subset's subroutine stream and strong mode writes its
			// global subrs. Any other setting throws UnsupportedOperationException.
			if (Type1Settings.IsModerate())
			{
				subset.BuildSubroutineStream().writeTo(memoryStream);
			}
			else
			{
				if (Type1Settings.IsStrong())
				{
					SubFontIndex globalSubrs = subset.GetGlobalSubrs();
					globalSubrs.Write(memoryStream);
				}
				else
				{
					string message = "compress";
					throw new java.lang.UnsupportedOperationException(message);
				}
			}
			// Output offset where the CharStrings start, handed to WriteFontData.
			int charStringsOffset = memoryStream.size();
			if (Type1Settings.IsStrong())
			{
				subset.FinishWrite(memoryStream);
			}
			else
			{
				subset.WriteSelectedGlyphs(memoryStream, barr);
			}
			// Absolute output offset of the rebuilt top dict data, read back from the bytes
			// already written.
			int start = this.topDictIndex.GetEntryInStream(0, memoryStream).getStart();
			this.fontDict.WriteFontData(memoryStream, barr, charStringsOffset, start, subset);
			return memoryStream;
		}

		public virtual void ParseFont()
		{
			int major = (sbyte)this.reader.ReadByte();
			int minor = (sbyte)this.reader.ReadByte();
			int headerSize = (sbyte)this.reader.ReadByte();
			int headerOffSize = (sbyte)this.reader.ReadByte();
			this.header = new IndexLayout(0, headerSize, headerOffSize, major, minor);
			int nameIndexOffset = headerSize;
			int nameIndexSize = CffIndex.GetIndexSize(nameIndexOffset, this.reader);
			this.nameIndex = new NameIndex(nameIndexOffset, nameIndexSize, this.reader);
			this.nameIndex.ReadNames();
			this.topDictIndexOffset = nameIndexOffset + nameIndexSize;
			int topDictIndexSize = CffIndex.GetIndexSize(this.topDictIndexOffset, this.reader);
			this.topDictIndex = new CffIndex(this.topDictIndexOffset, topDictIndexSize, this.reader);
			// Only the first top dict entry is ever used; extra fonts only produce a warning.
			if (this.topDictIndex.ReadCount() != 1)
			{
				cytanor.logging.LogManager.getApplicationLogger().warn("Type1C font object contains multiple fonts: " + this.topDictIndex.ReadCount());
			}
			this.stringIndexOffset = this.topDictIndexOffset + topDictIndexSize;
			this.stringIndexSize = CffIndex.GetIndexSize(this.stringIndexOffset, this.reader);
			this.stringIndex = new StringIndex(this.stringIndexOffset, this.stringIndexSize, this.reader);
			this.stringIndex.ReadStrings();
			int globalSubrOffset = this.stringIndexOffset + this.stringIndexSize;
			int globalSubrSize = CffIndex.GetIndexSize(globalSubrOffset, this.reader);
			this.globalSubrIndex = new SubFontIndex(globalSubrOffset, globalSubrSize, this.reader);
			// With a zero count, GetEntry returns an empty segment at the index offset instead of
			// throwing.
			Segment segment = this.topDictIndex.GetEntry(0);
			this.fontDict = new CidFontType1(segment.getStart(), segment.GetLength(), this.reader);
		}
	}
}
