/*
 * A CFF INDEX of subroutines that can write a subset of itself. WriteSubset emits the bodies, then
 * appends each glyph's call-site copy and its target index after them, patching earlier bytes in
 * place as each new position becomes known. WriteCallSite does the same for a single call site
 * wrapped in a one-entry INDEX.
 */
using cytanor.shared.utils;
using cytanor.font.type1;

namespace cytanor.font.type1.structs
{

public class SubroutineIndex2 : CffIndex {

	internal static SubroutineIndex2 Create(int offset, ByteReader reader) {
		int length = GetIndexSize(offset, reader);
		return new SubroutineIndex2(offset, length, reader);
	}

	internal virtual GlyphData[] SelectSubroutines(bool[] used) {
		ByteReader reader = GetData();
		int count = GetCount();
		int selected = 0;
		// The result size counts flags over all of used, but only indexes below GetCount are read,
		// and glyphStart keeps each entry's source index.
		for (int i = 0; i < used.Length; i++) {
			if (used[i]) selected++;
		}

		GlyphData[] glyphs = new GlyphData[selected];
		int next = 0;
		for (int i = 0; i < count; ++i) {
			if (used[i]) {
				Segment segment = GetEntry(i);
				int start = segment.getStart();
				int length = segment.GetLength();
				GlyphData glyph = new GlyphData(start, length, reader);
				glyph.glyphStart = i;
				glyphs[next] = glyph;
				next++;
			}
		}

		return glyphs;
	}

	private SubroutineIndex2(int offset, int length, ByteReader reader) : base(offset, length, reader) {
	}

	internal virtual void WriteSubset(MemoryStream ms, bool[] used, int format, FontSubset subset) {
		int offSize = GetOffSize();
		int offset = 1;
		MemoryStream data = new MemoryStream();
		// The entries come from subset.GetSubroutines rather than from used, and offSize is reused
		// from this index.
		GlyphData[] glyphs = subset.GetSubroutines();
		int count = glyphs.Length;
		ms.writeShort(count);
		ms.write(offSize);
		for (int i = 0; i < count; ++i) {
			GlyphData glyph = glyphs[i];
			ms.writeInt(offset, offSize);
			glyph.WriteGlyph(data);
			offset = data.size() + 1;
		}

		ms.writeInt(offset, offSize);
		// dataStart is where the first body begins in ms, and it is the base for the call-site
		// patches below.
		int dataStart = ms.size();
		data.writeTo(ms);
		for (int i = 0; i < count; ++i) {
			GlyphData glyph = glyphs[i];
			CallSubroutine callSubroutine = glyph.Load();
			int start = ms.size();
			callSubroutine.WriteCallSites(ms);
			int length = ms.size() - start;
			// Command 18 gets the length and the absolute start of the call-site copy just
			// appended at the end of ms, and it overwrites bytes at dataStart plus the glyph's
			// GetDataSize.
			byte[] command = CharStringEncoder.EncodeCommand(18, format, new int[]{length, start});
			int position = dataStart + glyph.GetDataSize();
			ms.replaceBytes(command, 0, position, command.Length);
			glyph.glyphEnd = start;
		}

		for (int i = 0; i < count; ++i) {
			// This pass depends on the previous one, because WriteCallSites set startPosition and
			// endPosition, which locate the reserved zeros patched here.
			GlyphData glyph = glyphs[i];
			CallSubroutine callSubroutine = glyph.charString;
			int start = ms.size();
			SubFontIndex target = callSubroutine.LoadCharString();
			if (target != null) {
				MemoryStream stream;
				if (Type1Settings.IsStrong()) {
					target.Write(ms);
				} else {
					stream = target.GetStream();
					if (stream != null) {
						stream.writeTo(ms);
					}
				}

				// The operand is relative to the copy's start; a copy at 200 with its target
				// appended at 260 gives 60.
				byte[] reference = CharStringEncoder.EncodeCommand(19, format, new int[]{start - callSubroutine.startPosition});
				ms.replaceBytes(reference, 0, callSubroutine.endPosition, reference.Length);
			}
		}
	}

	internal static void WriteCallSite(MemoryStream ms, CallSubroutine callSubroutine, int format, int offSize) {
		// This is the header of a one-entry INDEX: a 2-byte count, an offSize byte and two
		// offsets; with ms at 100 and offSize 2, dataStart is 107.
		int headerSize = 3 + offSize + offSize;
		int dataStart = ms.size() + headerSize;
		if (callSubroutine != null) {
			MemoryStream data = new MemoryStream();
			callSubroutine.WriteIndexed(data, format);
			int length = data.size();
			SubFontIndex target = callSubroutine.LoadCharString();
			if (target != null) {
				MemoryStream stream;
				if (Type1Settings.IsStrong()) {
					target.Write(data);
				} else {
					stream = target.GetStream();
					if (stream != null) {
						stream.writeTo(data);
					}
				}
			}

			// The second operand points past the command entry to where the call-site data is
			// appended; with no call site, both operands are zero and no data follows.
			int commandSize = CharStringEncoder.GetCommandLength(18) + CharStringEncoder.GetFormatSize(format) * 2;
			byte[] command = CharStringEncoder.EncodeCommand(18, format, new int[]{length, dataStart + commandSize});
			WriteSingleEntry(ms, offSize, command);
			data.writeTo(ms);
		} else {
			byte[] command = CharStringEncoder.EncodeCommand(18, format, new int[]{0, 0});
			WriteSingleEntry(ms, offSize, command);
		}
	}

	private static void WriteSingleEntry(MemoryStream ms, int offSize, byte[] entry) {
		int count = 1;
		ms.writeShort(count);
		ms.write(offSize);
		int offset = 1;
		ms.writeInt(offset, offSize);
		// The two offsets are 1 and 1 plus the entry length, so a 5-byte entry gives 1 and 6.
		int end = offset + entry.Length;
		ms.writeInt(end, offSize);
		ms.write(entry);
	}
}

}
