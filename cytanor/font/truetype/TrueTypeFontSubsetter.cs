/*
 * Produces the bytes of an embeddable TrueType font from a font file on disk, either copying it
 * whole or cutting it down to the glyphs in use. For a subset, BuildBytes opens the file and
 * ReadLocaTable loads the original glyph offsets. The used-glyph flags are then widened with
 * composite components, and new glyf and loca tables are built from the kept glyph data.
 * WriteSubsetFont lays out a fresh table directory and copies the remaining tables from the file,
 * replacing glyf, loca and name and optionally patching hhea metrics. The open file, the loca data
 * and the cloned checksum and length arrays are per-call state shared by these methods, valid only
 * inside one BuildBytes call.
 */
using System;
namespace cytanor.font.truetype
{
    public class TrueTypeFontSubsetter : FontSubsetWriter
    {
        public static void InitStaticState()
        {
        }

        public TrueTypeFontSubsetter(TrueTypeFont2 font, FontResolver resolver) : base(font, resolver)
        {
        }

        /// <summary>
        /// True when the head table marks loca entries as 16-bit halved offsets; set by
        /// ReadLocaTable and read by BuildLocaTable.
        /// </summary>
        private bool shortLocaFormat;

        /// <summary>
        /// Byte length of the rebuilt loca table before padding to a multiple of four.
        /// </summary>
        private int locaLength;

        /// <summary>
        /// Glyph start offsets within glyf, read from the source loca; entry i+1 minus entry i is
        /// the size of glyph i, so there is one more entry than glyphs.
        /// </summary>
        private int[] glyphOffsets;

        /// <summary>
        /// Unpadded byte length of the rebuilt glyf data.
        /// </summary>
        private int glyfLength;

        /// <summary>
        /// Source font file, open only during BuildBytes and closed in its finally block.
        /// </summary>
        private global::java.io.RandomAccessFile fontFile;

        /// <summary>
        /// Copies of the reader's per-table checksums and lengths, indexed by table index, so the
        /// subset can overwrite entries without changing the reader's arrays.
        /// </summary>
        private int[] tableChecksums;

        private int[] tableLengths;

        /// <summary>
        /// Marks each component glyph referenced by a composite glyph as used; simple and empty
        /// glyphs return at once. It walks the component records using the standard composite
        /// flags: 32 means more components follow, 1 makes the two arguments words instead of
        /// bytes, and 8, 64 or 128 add a scale of one, two or four 2.14 values.
        /// </summary>
        private void MarkCompositeComponents(int glyph, bool[] used)
        {
            // Glyphs beyond the loca entries have no known size and are ignored.
            if (glyph + 1 >= glyphOffsets.Length)
            {
                return;
            }
            int start = glyphOffsets[glyph];
            // Equal consecutive offsets mean the glyph has no outline data.
            if (start == glyphOffsets[glyph + 1])
            {
                return;
            }
            int glyfIndex = GetFontData().GetFontData().getGlyfIndex()[GetFontData().tableIndex];
            int glyfOffset;
            if (glyfIndex == -1 || (glyfOffset = GetTableOffset(glyfIndex)) == -1)
            {
                throw new global::java.io.IOException("Table glyph not found");
            }
            int position = glyfOffset + start;
            fontFile.seek(position);
            int contours = fontFile.readShort();
            // A non-negative contour count marks a simple glyph, which has no components.
            if (contours >= 0)
            {
                return;
            }
            // Skips the four 16-bit bounding box values to reach the first component record.
            fontFile.skipBytes(8);
            while (true)
            {
                int flags = fontFile.readUnsignedShort();
                int component = fontFile.readUnsignedShort();
                // A component index outside the flags array is only logged, and the walk continues
                // with the next record.
                try
                {
                    used[component] = true;
                }
                catch (global::System.Exception)
                {
                    cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("cGlyph= ").append(component).append(" lenght=").append(used.Length).toString());
                }
                if ((flags & 32) == 0)
                {
                    return;
                }
                // Worked example: flags 1|8 skip 4 bytes of word arguments plus 2 for one scale, 6
                // in all; flags 0 skip just 2 for byte arguments.
                int skip;
                if ((flags & 1) != 0)
                {
                    skip = 4;
                }
                else
                {
                    skip = 2;
                }
                if ((flags & 8) != 0)
                {
                    skip += 2;
                }
                else
                {
                    if ((flags & 64) != 0)
                    {
                        skip += 4;
                    }
                }
                if ((flags & 128) != 0)
                {
                    skip += 8;
                }
                fontFile.skipBytes(skip);
            }
        }

        /// <summary>
        /// Assembles the output font in three passes over the same tag list: first the total size,
        /// then the table directory, then the table data. The offsets written in the directory must
        /// match the order and padding used when copying. Tables whose index is -1 are skipped in
        /// every pass, and when the font is a subset the first tag is skipped too.
        /// </summary>
        private void WriteSubsetFont(byte[] glyfData, byte[] locaData)
        {
            string[] tags = GetTableTags();
            int totalLength = 0;
            int i = IsSubset() ? 1 : 0;
            int tableCount = 0;
            byte[] nameData = BuildNameTable();
            int[] indexes = GetFontData().GetFontData().getTableIndexes()[GetFontData().tableIndex];
            for (; i < tags.Length; i++)
            {
                string tag = tags[i];
                int index = indexes[i];
                if (index == -1)
                {
                    cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("table ").append(tag).append(" not found").toString());
                    continue;
                }
                // Replacement tables take their new lengths here so that the size and directory
                // passes agree with the data actually copied.
                if (GetFontData().subset)
                {
                    switch (tag)
                    {
                        case "glyf":
                        {
                            tableLengths[index] = glyfData.Length;
                            if (i != 3)
                            {
                                cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("error in table order i=").append(i).toString());
                            }
                            break;
                        }

                        case "loca":
                        {
                            tableLengths[index] = locaData.Length;
                            if (i != 7)
                            {
                                cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("error in table order i=").append(i).toString());
                            }
                            break;
                        }

                        case "name":
                        {
                            if (i != 10)
                            {
                                cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("error in table order i=").append(i).toString());
                            }
                            tableLengths[index] = nameData.Length;
                            break;
                        }
                    }
                }
                tableCount++;
                // Each table is padded to a four-byte boundary; + binds tighter than &, so a
                // length of 13 counts as 16.
                totalLength += tableLengths[index] + 3 & -4;
            }
            // The sfnt header is 12 bytes and each directory record is 16, so ten tables put the
            // data at offset 172.
            int dataOffset = 16 * tableCount + 12;
            int fileLength = totalLength + dataOffset;
            outputBuffer = new byte[fileLength];
            writePosition = 0;
            // 65536 is the 0x00010000 version that marks TrueType outlines.
            WriteUInt32(65536);
            WriteUInt16(tableCount);
            // searchRange, entrySelector and rangeShift come from the table count; with log2 of 3
            // and ten tables they are 128, 3 and 32.
            int log2 = FontSubsetWriter.Log2Tables[tableCount];
            WriteUInt16(((1 << log2) * 16));
            WriteUInt16(log2);
            WriteUInt16(((tableCount - (1 << log2)) * 16));
            int dirIndex = IsSubset() ? 1 : 0;
            for (; dirIndex < tags.Length; dirIndex++)
            {
                string tag = tags[dirIndex];
                int index = indexes[dirIndex];
                if (index == -1)
                {
                    continue;
                }
                WriteTag(tag);
                WriteUInt32(tableChecksums[index]);
                int length = tableLengths[index];
                WriteUInt32(dataOffset);
                WriteUInt32(length);
                // Advances by the padded length so the next table's offset matches where the data
                // pass will put it.
                dataOffset += length + 3 & -4;
            }
            int dataIndex = IsSubset() ? 1 : 0;
            for (; dataIndex < tags.Length; dataIndex++)
            {
                string tag = tags[dataIndex];
                int index = indexes[dataIndex];
                if (index == -1)
                {
                    continue;
                }
                byte[] replacement = null;
                if (GetFontData().subset)
                {
                    switch (tag)
                    {
                        case "glyf":
                        {
                            replacement = glyfData;
                            break;
                        }

                        case "loca":
                        {
                            replacement = locaData;
                            break;
                        }

                        case "name":
                        {
                            replacement = nameData;
                            break;
                        }
                    }
                }
                // Tables not replaced are read straight from the source file at their original
                // offset and length.
                int length;
                if (replacement != null)
                {
                    length = replacement.Length;
                    global::System.Array.Copy(replacement, 0, outputBuffer, writePosition, replacement.Length);
                }
                else
                {
                    int tableOffset = GetFontData().GetFontData().getTableOffsets()[GetFontData().tableIndex][index];
                    length = GetFontData().GetFontData().getTableLengths()[GetFontData().tableIndex][index];
                    fontFile.seek(tableOffset);
                    // With fallback metrics the hhea table is copied and then patched at bytes 4
                    // to 9, the big-endian ascender, descender and line gap fields; at least 10
                    // bytes are needed to hold them.
                    if (GetFontData().HasFallbackMetrics() && tag == "hhea")
                    {
                        if (length < 10)
                        {
                            throw new global::java.io.IOException("Table hhea is too short");
                        }
                        byte[] hhea = new byte[length];
                        fontFile.read(hhea, 0, length);
                        int ascent = GetFontData().GetFallbackAscent();
                        // The descent value is negated before it is stored.
                        int descent = -GetFontData().GetFallbackDescent();
                        int lineGap = GetFontData().GetFallbackUnderline();
                        hhea[4] = (byte) (ascent >> 8 & 255);
                        hhea[5] = (byte) (ascent & 255);
                        hhea[6] = (byte) (descent >> 8 & 255);
                        hhea[7] = (byte) (descent & 255);
                        hhea[8] = (byte) (lineGap >> 8 & 255);
                        hhea[9] = (byte) (lineGap & 255);
                        global::System.Array.Copy(hhea, 0, outputBuffer, writePosition, length);
                        tableChecksums[GetFontData().GetFontData().getHheaIndex()[GetFontData().tableIndex]] = CalcChecksum(hhea);
                    }
                    else
                    {
                        fontFile.read(outputBuffer, writePosition, length);
                    }
                }
                // Padding bytes are left as the zeros the new array starts with.
                writePosition += length + 3 & -4;
            }
        }

        /// <summary>
        /// Encodes the new glyph offsets as a loca table in the format read from the source, so the
        /// head table, copied unchanged, still describes it. Short format stores each offset
        /// divided by two in 16 bits; for example 5 offsets take 10 bytes in a 12-byte padded
        /// array, while long format takes 20.
        /// </summary>
        internal virtual byte[] BuildLocaTable(int[] offsets)
        {
            if (shortLocaFormat)
            {
                locaLength = offsets.Length * 2;
            }
            else
            {
                locaLength = offsets.Length * 4;
            }
            byte[] loca = new byte[locaLength + 3 & -4];
            int position = 0;
            for (int i = 0; i < offsets.Length; i++)
            {
                if (shortLocaFormat)
                {
                    position = WriteUInt16To(loca, position, offsets[i] / 2);
                }
                else
                {
                    position = WriteUInt32To(loca, position, offsets[i]);
                }
            }
            return loca;
        }

        /// <summary>
        /// Copies the data of each used glyph into a new glyf table and fills offsets with each
        /// glyph's new start; unused glyphs get zero size by sharing the next glyph's offset.
        /// Example: source offsets 0, 20, 50, 86 with glyphs 0 and 2 used give new offsets 0, 20,
        /// 20, 56.
        /// </summary>
        private byte[] BuildGlyfTable(bool[] used, int[] offsets)
        {
            int length = 0;
            int glyfIndex = GetFontData().GetFontData().getGlyfIndex()[GetFontData().tableIndex];
            int glyfOffset;
            if (glyfIndex == -1 || (glyfOffset = GetTableOffset(glyfIndex)) == -1)
            {
                throw new global::java.io.IOException("Table glyph not found");
            }
            int glyfTableLength = GetTableLength(glyfIndex);
            cytanor.shared.utils.MemoryStream stream = new cytanor.shared.utils.MemoryStream();
            int glyph = 0;
            for (; glyph < offsets.Length - 1; glyph++)
            {
                offsets[glyph] = length;
                if (used[glyph])
                {
                    int start = glyphOffsets[glyph];
                    int size = glyphOffsets[glyph + 1] - start;
                    if (size > 0)
                    {
                        // Written as start > length - size so the bounds test cannot overflow when
                        // start plus size would.
                        if (start < 0 || start > glyfTableLength - size)
                        {
                            throw new global::java.io.IOException("Glyph data outside of table glyf");
                        }
                        int position = glyfOffset + start;
                        byte[] data = new byte[size];
                        fontFile.seek(position);
                        fontFile.read(data);
                        stream.write(data);
                        length += size;
                    }
                }
            }
            // The last entry holds the total length, ending the final glyph.
            offsets[offsets.Length - 1] = length;
            glyfLength = length;
            // The returned array is padded to four bytes while glyfLength keeps the true length.
            int remainder = length % 4;
            if (remainder != 0)
            {
                int pad = 0;
                for (; pad < 4 - remainder; pad++)
                {
                    stream.write(0);
                }
            }
            return stream.toByteArray();
        }

        /// <summary>
        /// Glyph 0 is always kept, then composite glyphs pull in their components. Because the loop
        /// runs upward, a component with a higher index than its parent is visited later, so its
        /// own components are marked too.
        /// </summary>
        private void MarkUsedGlyphs(bool[] used)
        {
            int glyfIndex = GetFontData().GetFontData().getGlyfIndex()[GetFontData().tableIndex];
            if (glyfIndex == -1 || GetTableOffset(glyfIndex) == -1)
            {
                throw new global::java.io.IOException("table glyph not found");
            }
            used[0] = true;
            int glyph = 1;
            for (; glyph < used.Length; glyph++)
            {
                if (used[glyph])
                {
                    MarkCompositeComponents(glyph, used);
                }
            }
        }

        /// <summary>
        /// Runs the subset steps in order: loca must be read first because glyph sizes come from
        /// it. The new glyf and loca checksums and lengths must be stored before WriteSubsetFont
        /// writes the directory. If no used-glyph flags are available, it logs and returns without
        /// writing output.
        /// </summary>
        private void BuildSubset()
        {
            ReadLocaTable();
            bool[] used = GetMappedFlags();
            if (used == null)
            {
                cytanor.logging.LogManager.getApplicationLogger().error("can not create glyph used");
                return;
            }
            MarkUsedGlyphs(used);
            int[] offsets = new int[glyphOffsets.Length];
            byte[] glyfData = BuildGlyfTable(used, offsets);
            tableChecksums[GetFontData().GetFontData().getGlyfIndex()[GetFontData().tableIndex]] = CalcChecksum(glyfData);
            tableLengths[GetFontData().GetFontData().getGlyfIndex()[GetFontData().tableIndex]] = glyfLength;
            byte[] locaData = BuildLocaTable(offsets);
            tableChecksums[GetFontData().GetFontData().getLocaIndex()[GetFontData().tableIndex]] = CalcChecksum(locaData);
            tableLengths[GetFontData().GetFontData().getLocaIndex()[GetFontData().tableIndex]] = locaLength;
            WriteSubsetFont(glyfData, locaData);
        }

        /// <summary>
        /// Reads the loca format from head, then reads the original glyph offsets into glyphOffsets
        /// as byte offsets into glyf.
        /// </summary>
        private void ReadLocaTable()
        {
            int headIndex = GetFontData().GetFontData().getHeadIndex()[GetFontData().tableIndex];
            int headOffset;
            if (headIndex == -1 || (headOffset = GetTableOffset(headIndex)) == -1)
            {
                throw new global::java.io.IOException("Table head not found");
            }
            int formatPosition = headOffset + 51;
            fontFile.seek(formatPosition);
            int format = fontFile.readUnsignedShort();
            // Zero selects the short format, where each stored value is half the real offset.
            shortLocaFormat = format == 0;
            int locaIndex = GetFontData().GetFontData().getLocaIndex()[GetFontData().tableIndex];
            int locaOffset;
            if (locaIndex == -1 || (locaOffset = GetTableOffset(locaIndex)) == -1)
            {
                throw new global::java.io.IOException("Table loca not found");
            }
            fontFile.seek(locaOffset);
            int length = GetTableLength(locaIndex);
            int glyphCount = GetFontData().GetGlyphFormat();
            if (shortLocaFormat)
            {
                int entries = length / 2;
                // The number of entries is capped at the glyph count plus one; a loca table of
                // 2000 bytes for 500 glyphs gives 1000 short entries, cut to 501.
                if (entries > glyphCount + 1)
                {
                    cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("entries number ").append(entries).append(" corrected through ").append(glyphCount + 1).toString());
                    entries = glyphCount + 1;
                }
                glyphOffsets = new int[entries];
                int i = 0;
                for (; i < entries; i++)
                {
                    glyphOffsets[i] = fontFile.readUnsignedShort() * 2;
                }
            }
            else
            {
                int entries = length / 4;
                if (entries > glyphCount + 1)
                {
                    cytanor.logging.LogManager.getApplicationLogger().info(new java.lang.StringBuilder().append("entries number ").append(entries).append(" corrected through ").append(glyphCount + 1).toString());
                    entries = glyphCount + 1;
                }
                glyphOffsets = new int[entries];
                int i = 0;
                for (; i < entries; i++)
                {
                    // Long entries are read as signed 32-bit values.
                    glyphOffsets[i] = fontFile.readInt();
                }
            }
        }

        /// <summary>
        /// Builds a replacement name table in which every record holds the font name with a hash of
        /// the glyph map appended in hex, so different subsets of one font get different names. The
        /// string is stored once per record as UTF-16 big-endian.
        /// </summary>
        private byte[] BuildNameTable()
        {
            cytanor.shared.utils.MemoryStream stream = new cytanor.shared.utils.MemoryStream();
            int hash = 0;
            int i = 0;
            for (; i < glyphMap.Length; i++)
            {
                // Entries equal to 65535 are left out of the hash; the int arithmetic wraps on
                // overflow.
                if (glyphMap[i] != 65535)
                {
                    hash = 31 * hash + glyphMap[i];
                }
            }
            string name = new java.lang.StringBuilder().append(GetFontName()).append(global::java.lang.Integer.toHexString(hash)).toString();
            int nameLength = name.Length * 2;
            byte[] nameBytes = new byte[nameLength];
            int charIndex = 0;
            int position = 0;
            int ch;
            for (; charIndex < name.Length; charIndex++)
            {
                ch = name[charIndex];
                // Each char becomes two bytes, high byte first, so a four-letter name takes 8
                // bytes.
                nameBytes[position++] = (byte) (ch >> 8);
                nameBytes[position++] = (byte) ch;
            }
            int recordCount = 14;
            stream.writeShort(0);
            stream.writeShort(recordCount);
            // Storage starts after the 6-byte header and 14 records of 12 bytes: 6 + 168 = 174.
            stream.writeShort(174);
            int stringOffset = 0;
            int nameId = 0;
            for (; nameId < 14; nameId++)
            {
                // Platform 3, encoding 1 and language 1033 give a Windows Unicode English record
                // for each name ID from 0 to 13.
                stream.writeShort(3);
                stream.writeShort(1);
                stream.writeShort(1033);
                stream.writeShort(nameId);
                stream.writeShort(nameLength);
                stream.writeShort(stringOffset);
                // Each record points at its own copy of the string, placed one after another in
                // the storage area.
                stringOffset += nameLength;
            }
            int record = 0;
            for (; record < recordCount; record++)
            {
                stream.write(nameBytes);
            }
            return stream.toByteArray();
        }

        /// <summary>
        /// Returns the font bytes, subset or whole and optionally compressed, and clears per-call
        /// state so a later call starts fresh. I/O errors are rethrown as they are; any other
        /// exception is wrapped in an IllegalStateException.
        /// </summary>
        public override byte[] BuildBytes(bool compress, bool subset)
        {
            base.SetSubset(subset);
            try
            {
                TrueTypeFont2 font = GetFontData();
                TrueTypeFontReader reader = font.GetFontData();
                string path = reader.getFontPath();
                fontFile = new global::java.io.RandomAccessFile(path, "r");
                // Cloned so subset changes to checksums and lengths stay local to this call.
                tableChecksums = (int[]) reader.getTableChecksums()[font.tableIndex].Clone();
                tableLengths = (int[]) reader.getTableLengths()[font.tableIndex].Clone();
                if (font.IsSubset())
                {
                    BuildSubset();
                }
                else
                {
                    WriteFontFile(fontFile);
                }
                if (compress)
                {
                    CompressBuffer();
                }
                // Resetting the write position leaves the writer ready for a later call.
                writePosition = 0;
            }
            catch (global::java.io.IOException)
            {
                throw;
            }
            catch (global::System.Exception ex)
            {
                throw new global::java.lang.IllegalStateException(ex);
            }
            finally
            {
                // Closing errors are ignored, including a null file when opening failed, so they
                // cannot hide the original exception.
                try
                {
                    fontFile.close();
                    fontFile = null;
                }
                catch (global::System.Exception)
                {
                }
            }
            // The buffer is handed to the caller and the fields are cleared so the writer holds no
            // reference to it or to the loca data.
            byte[] result = outputBuffer;
            outputBuffer = null;
            glyphOffsets = null;
            return result;
        }
    }
}
