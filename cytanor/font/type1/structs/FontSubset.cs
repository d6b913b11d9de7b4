/*
 * Builds a font subset from an array of used-glyph flags. SelectGlyphs turns the flags into a char
 * list, and ExpandSeac adds the glyphs that the selected char strings refer to. The Type1Settings
 * mode then either writes the non-empty char string structures or re-encodes each selected glyph
 * with the global and local subroutines. BuildSubroutineStream and WriteSelectedGlyphs emit CFF
 * INDEX data from the global subroutines and from the used char strings.
 */
using java.lang;
using java.util;
using cytanor.shared.utils;
using cytanor.font.type1;

namespace cytanor.font.type1.structs
{

public class FontSubset : java.lang.Object {

	private CffFont font;
	/// <summary>
	/// The value -1 marks glyphCount and selectedCount as not yet computed; each is filled on first
	/// request and then kept.
	/// </summary>
	private int glyphCount = -1;
	private int selectedCount = -1;
	private SubFontIndex charString;
	private SubFontIndex globalSubrs;
	private List selectedChars;

	internal FontSubset(CffFont font, SubFontIndex globalSubrs) {
		glyphCount = -1;
		selectedCount = -1;
		this.font = font;
		this.globalSubrs = globalSubrs;
	}

	internal virtual SubFontIndex ResolveCharString(int index) {
		if (charString == null) {
			// The index is loaded once from the private dict and reused; the index argument is not
			// consulted, so every glyph gets the same local subroutine index.
			charString = GetFontContext().GetPrivateDict().LoadCharString();
		}
		return charString;
	}

	internal virtual void ReleaseCharStrings(IType1Parser[] parsers) {
		IType1Parser[] list = parsers;
		int count = list.Length;
		int index = 0;
		while (index < count) {
			IType1Parser parser = list[index];
			SubFontIndex structure = parser.ReadStructure();
			if (structure != null && structure.ReadCount() != 0) {
				structure.WriteIndex();
			}
			index++;
		}
	}

	internal virtual void EncodeGlyphs(List chars) {
		SubroutineIndex charStrings = GetFontContext().GetCharStrings();
		SubFontIndex globals = GetGlobalSubrs();
		CharStringConverter converter = new CharStringConverter();
		int count = chars.size();
		for (int i = 0; i < count; ++i) {
			SubFontIndex localSubrs = ResolveCharString(i);
			MemoryStream encoded = converter.ReencodeCharString(charStrings, ((Character)chars.get(i)).charValue(), globals, localSubrs);
			// Each re-encoded glyph is appended to the char strings index, and the converter is
			// reset before it is reused for the next glyph.
			charStrings.AddEntry(encoded, 0);
			converter.reset();
		}
	}

	internal virtual void ExpandSeac(List chars) {
		SubroutineIndex charStrings = GetFontContext().GetCharStrings();
		HashSet referenced = null;
		int count = (ushort)chars.size();
		CharStringConverter converter = new CharStringConverter();
		int i;
		i = 0;
		while (i < count) {
			SubFontIndex localSubrs = ResolveCharString(i);
			// Only the glyphs present on entry (count) are scanned here, and the codes returned by
			// ReadCodes are collected in a set so that duplicates collapse.
			List codes = converter.ReadCodes(charStrings, ((Character)chars.get(i)).charValue(), globalSubrs, localSubrs);
			if (codes != null) {
				if (referenced == null) {
					referenced = new HashSet();
				}
				referenced.addAll(codes);
			}
			converter.reset();
			i = (ushort)(i + 1);
		}
		if (referenced != null) {
			Iterator iterator = referenced.iterator();
			while (iterator.hasNext()) {
				int code = ((Character)iterator.next()).charValue();
				// Each code is mapped through StandardEncodingToUnicode and then to a glyph of the
				// font, and the glyph is appended only if the list lacks it; for example, two
				// references to one code add one glyph.
				int glyphName = GlyphCodeMapper.StandardEncodingToUnicode((char)code);
				int glyph = font.GetInfo().GetFontData().GetChar(glyphName);
				if (!chars.contains(Character.valueOf((char)glyph))) {
					chars.add(Character.valueOf((char)glyph));
				}
			}
			int total = chars.size();
			int added = count;
			// The appended glyphs also run through ReadCodes, but their returned codes are not
			// collected, so references made by added glyphs add nothing further.
			while (added < total) {
				SubFontIndex localSubrs = ResolveCharString(added);
				converter.ReadCodes(charStrings, ((Character)chars.get(added)).charValue(), globalSubrs, localSubrs);
				converter.reset();
				added = (ushort)(added + 1);
			}

			font.GetInfo().ReportWarning("Depricated method is used: 'seac'. This can cause problems for display characters");
		}
	}

	internal virtual SubFontIndex GetGlobalSubrs() {
		return globalSubrs;
	}

	internal virtual CidFontType1 GetFontContext() {
		return font.GetCharStringsData();
	}

	internal virtual int CountSelected(bool[] used) {
		// The count is computed once, and later calls return the cached value even when given a
		// different array.
		if (selectedCount == -1) {
			int count = 0;
			for (int i = 0; i < used.Length; i++) {
				if (used[i]) {
					count++;
				}
			}
			selectedCount = count;
		}
		return selectedCount;
	}

	/// <summary>
	/// create instance depended of compression type
	/// </summary>
	internal static FontSubset Create(CffFont font, SubFontIndex globalSubrs, bool encode) {
		if (encode) return new GlyphEncoder(font, globalSubrs); else return new FontSubset(font, globalSubrs);
	}

	internal virtual MemoryStream BuildSubroutineStream() {
		MemoryStream result = new MemoryStream();
		if (globalSubrs == null) {
			string message = "global subroutine index is not defined";
			throw new IllegalStateException(message);
		}
		int count = globalSubrs.ReadCount();
		// The output follows the CFF INDEX layout: a 2-byte count, an offSize byte, count+1
		// offsets of offSize bytes starting at 1, and then the bodies.
		result.writeShort(count);
		if (count != 0) {
			int offSize = globalSubrs.GetOffSize();
			result.write(offSize);
			int offset = 1;
			result.writeInt(offset, offSize);
			ByteReader reader = globalSubrs.GetData();
			MemoryStream data = new MemoryStream();
			for (int i = 0; i < count; ++i) {
				Segment segment;
				if (globalSubrs.GetUsedFlags()[i]) {
					segment = globalSubrs.GetEntry(i);
					data.write(reader.getBuffer(), segment.getStart(), segment.GetLength());
				} else {
					// An unused subroutine keeps its slot with a single fixed byte as its body, so
					// the count and every later index number stay unchanged.
					data.writeByte(-93);
				}
				// Offsets are 1-based, so each one is the data written so far plus one; bodies of
				// 5 and 3 bytes give offsets 1, 6 and 9.
				int next = data.size() + 1;
				result.writeInt(next, offSize);
			}
			data.writeTo(result);
		}

		return result;
	}

	internal virtual void SelectGlyphs(bool[] used) {
		selectedChars = new ArrayList();
		// copy used characters into
		int index = 0;
		// List entries are the char values of the flagged indexes; for example, used[65] set to
		// true adds char 65.
		while (index < used.Length) {
			if (used[index]) {
				selectedChars.add(Character.valueOf((char)index));
			}

			index = (ushort)(index + 1);
		}

		// ExpandSeac runs before EncodeGlyphs so that the glyphs it adds are re-encoded too, and
		// any mode other than moderate or strong throws.
		this.ExpandSeac(selectedChars);
		if (Type1Settings.IsModerate()) {
			ReleaseCharStrings(new IType1Parser[] { GetFontContext() });
		} else if (Type1Settings.IsStrong()) {
			EncodeGlyphs(selectedChars);
		} else {
			string message = "compress";
			throw new UnsupportedOperationException(message);
		}
	}

	internal virtual int GetGlyphCount() {
		if (glyphCount == -1) {
			glyphCount = font.GetCharStringsData().GetCharStrings().ReadCount();
		}
		return glyphCount;
	}

	internal virtual void WriteSelectedGlyphs(MemoryStream ms, bool[] used) {
		SubroutineIndex charStrings = GetFontContext().GetCharStrings();
		int count = CountSelected(used);
		ms.writeShort(count);
		int offSize = charStrings.GetOffSize();
		ms.write(offSize);
		int offset = 1;
		ms.writeInt(offset, offSize);
		MemoryStream data = new MemoryStream();
		// Only moderate mode is handled: in any other mode the first used entry throws, while an
		// array with no used entries writes just the header.
		for (int i = 0; i < used.Length; ++i) {
			if (used[i]) {
				Segment segment = charStrings.GetEntry(i);
				byte[] buffer;
				if (Type1Settings.IsModerate()) {
					buffer = charStrings.GetData().getBuffer();
					data.write(buffer, segment.getStart(), segment.GetLength());
				} else {
					string message = "invalid compression type";
					throw new UnsupportedOperationException(message);
				}

				int next = data.size() + 1;
				ms.writeInt(next, offSize);
			}
		}

		data.writeTo(ms);
	}

	internal virtual GlyphData[] GetSubroutines() {
		return null;
	}

	internal virtual void FinishWrite(MemoryStream ms) {
		SubroutineIndex charStrings = GetFontContext().GetCharStrings();
		charStrings.Write(ms);
	}

	internal virtual bool CanCompress() {
		return true;
	}

	internal virtual CffFont GetFont() {
		return font;
	}

	internal virtual List GetSelectedChars() {
		return selectedChars;
	}
}

}
