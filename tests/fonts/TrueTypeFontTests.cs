/*
 * Points FontMapper's process-wide locator at a fixed DejaVu folder through FolderLocator,
 * refreshes FontManager's caches, and then loads, measures and writes fonts through the same
 * classes the pdf and viewer exports use. The locator must be set before the refresh, and the
 * refresh must come before any family or font lookup. The static helpers parse the sfnt bytes
 * directly: the table directory, table checksums and glyph lengths from loca. They also build a
 * collection file, so the written bytes are checked without going back through the writer under
 * test. Dispose puts the earlier locator back after each test.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using cytanor.font;
using cytanor.font.layout;
using cytanor.font.truetype;
using Xunit;

namespace tests.fonts
{
    // Fonts from the machine's font folder (Debian's fonts-dejavu-core) read, measured and subset
    // through the classes the pdf writer uses: FontMapper's locator, FontManager, FontResolver and
    // the TrueType subset writer.
    public class TrueTypeFontTests : IDisposable
    {
        /// <summary>
        /// An absolute path; the tests read DejaVuSans.ttf and DejaVuSerif.ttf straight from it as
        /// well as through the locator.
        /// </summary>
        const string Folder = "/usr/share/fonts/truetype/dejavu";

        // The locator is the process's: the tests after these render with the fonts they had before.
        readonly FontMapper.FontLocator previous = FontMapper.GetLocator();

        /// <summary>
        /// xUnit builds a new instance for each test and disposes it afterwards, so the locator
        /// captured by the field initializer is restored each time. The refresh drops the families
        /// cached from the DejaVu folder.
        /// </summary>
        public void Dispose()
        {
            FontMapper.SetLocator(previous);
            FontManager.RefreshCaches();
        }

        /// <summary>
        /// Reports the folder as always available, so FontManager scans it without any further
        /// check.
        /// </summary>
        sealed class FolderLocator : FontMapper.FontLocator
        {
            public override string getFontPath() => Folder;
            public override bool IsAvailable() => true;
        }

        /// <summary>
        /// Sets the locator and refreshes the caches before the resolver is built, so LoadFont
        /// finds the family in the DejaVu folder. Style 0 is passed, and the writer comes back
        /// ready for pdf measuring.
        /// </summary>
        static FontSubsetWriter LoadForPdf(string family)
        {
            FontMapper.SetLocator(new FolderLocator());
            FontManager.RefreshCaches();
            var resolver = new FontResolver(new LayoutCache(), new java.util.Hashtable(), null, FontResolver.OutputMode.Pdf);
            return FontManager.LoadFont(family, 0, resolver);
        }

        [Fact]
        public void FontFolderGivesFamiliesWithClassAndCoveredBlocks()
        {
            FontMapper.SetLocator(new FolderLocator());
            FontManager.RefreshCaches();
            var families = new Dictionary<string, FontFamily>();
            java.util.List list = FontManager.GetFontFamilies();
            for (int i = 0; i < list.size(); i++)
            {
                var family = (FontFamily)list.get(i);
                families[family.getName()] = family;
            }
            // The classification comes from each family's font data, not from its name; these
            // three faces cover the three types checked.
            Assert.Equal("SANSSERIF", families["DejaVu Sans"].getFontType());
            Assert.Equal("SERIF", families["DejaVu Serif"].getFontType());
            Assert.Equal("MONOSPACED", families["DejaVu Sans Mono"].getFontType());
            java.util.List blocks = families["DejaVu Sans"].getUnicodeCharBlocks();
            Assert.Contains(cytanor.font.unicode.UnicodeBlock.BasicLatin, (IEnumerable<object>)blocks.toArray());
            Assert.False(families["DejaVu Sans"].isSymbolicFont());
        }

        [Fact]
        public void PdfSubsetKeepsUsedGlyphsInValidTables()
        {
            FontSubsetWriter writer = LoadForPdf("DejaVu Sans");
            Assert.IsType<TrueTypeFontSubsetter>(writer);
            // Advances per 1000 em: DejaVu Sans 'H' is 1540 of 2048 units, 'i' 569.
            Assert.Equal(752, writer.GetCharWidth('H', 0, 0));
            Assert.Equal(278, writer.GetCharWidth('i', 0, 0));
            Assert.Equal(0, writer.GetCharWidth('\n', 0, 0));
            Assert.True(writer.getAscent() > 0 && writer.getDescent() < 0);
            // Only 'H' and 'i' count as used glyphs; the newline measured with width 0 adds
            // nothing.
            Assert.Equal(2, writer.CountMappedGlyphs());
            int glyphH = writer.GetFontData().GetChar('H');
            int glyphZ = writer.GetFontData().GetChar('Z');
            // 65535 in the glyph map marks a glyph that has no new index; 'H' has one.
            Assert.NotEqual(65535, writer.GetGlyphMap()[glyphH]);
            // GetGlyph takes a glyph index (cast to char) rather than a character, and gives the
            // same width as 'H'.
            Assert.Equal(752, writer.GetGlyph((char)glyphH));

            // With a second argument of true, the output is a subset; the whole-font test passes
            // false.
            byte[] subset = writer.BuildBytes(false, true);
            var tables = ReadTables(subset);
            // The pdf subset leaves out cmap (glyphs are addressed by index), name, post and OS/2.
            Assert.Equal(new[] { "cvt ", "fpgm", "glyf", "head", "hhea", "hmtx", "loca", "maxp", "prep" }, tables.Keys);
            // Each directory checksum must equal the sum of that table's bytes, read as big-endian
            // 32-bit words.
            foreach (var (tag, (offset, length, checksum)) in tables)
            {
                byte[] data = subset[offset..(offset + length)];
                if (tag == "head")
                    Array.Clear(data, 8, 4); // checkSumAdjustment is left out of head's own sum
                Assert.True(checksum == Checksum(data), tag);
            }
            // The unused 'Z' keeps its place in the glyph numbering, but its loca entries are
            // equal, so it has no outline bytes.
            Assert.True(GlyphLength(subset, tables, glyphH) > 0);
            Assert.Equal(0, GlyphLength(subset, tables, glyphZ));
            // A subset has no name table, so the reader refuses it instead of failing.
            string path = Path.Combine(Path.GetTempPath(), "subset-" + System.Guid.NewGuid() + ".ttf");
            File.WriteAllBytes(path, subset);
            // Load returns null for a file it cannot use, so the test only has to compare with
            // null.
            Assert.Null(TrueTypeFontReader.Load(path));
            File.Delete(path);
        }

        [Fact]
        public void WholeFontWrittenForEmbeddingReadsBack()
        {
            FontSubsetWriter writer = LoadForPdf("DejaVu Serif");
            char glyph = writer.GetFontData().GetChar('g');
            string path = Path.Combine(Path.GetTempPath(), "whole-" + System.Guid.NewGuid() + ".ttf");
            File.WriteAllBytes(path, writer.BuildBytes(false, false));
            // One face comes back because the file holds a single font, not a collection.
            TrueTypeFontSource[] faces = TrueTypeFontReader.Load(path);
            Assert.Single(faces);
            TrueTypeFont2 font = faces[0].CreateFont(null);
            Assert.Equal(glyph, font.GetChar('g'));
            // U+4E00, a CJK ideograph, is not covered by DejaVu Serif, so the lookup gives 65535.
            Assert.Equal(65535, font.GetChar(0x4E00));
            File.Delete(path);
            // A file that is not a font also gives null rather than an exception.
            Assert.Null(TrueTypeFontReader.Load("/etc/hostname"));
        }

        // The viewer export embeds a font whose file is gone since it was read: the failed font leaves nothing behind,
        // so it fails again when asked for, and the next font takes id 1, the index of its data record + 1.
        [Fact]
        public void ViewerFontThatFailsToEmbedLeavesNoIdBehind()
        {
            // The copy in the temp folder can be deleted without touching the shared font folder.
            string path = Path.Combine(Path.GetTempPath(), "gone-" + System.Guid.NewGuid() + ".ttf");
            File.Copy(Path.Combine(Folder, "DejaVuSans.ttf"), path);
            var gone = new TrueTypeFontSubsetter(TrueTypeFontReader.Load(path)[0].CreateFont(null),
                new FontResolver(new LayoutCache(), new java.util.Hashtable(), null, FontResolver.OutputMode.JavaMode));
            FontSubsetWriter serif = LoadForPdf("DejaVu Serif");
            // Measuring 'H' gives each font a used glyph to embed.
            gone.GetCharWidth('H', 0, 0);
            serif.GetCharWidth('H', 0, 0);
            // Deleting the file after it was read makes the later embedding read fail.
            File.Delete(path);
            var fonts = new cytanor.report.renderer.paged.EmbeddedFontWriter(new cytanor.report.renderer.paged.FontTextRenderer());
            var output = new cytanor.report.output.MemoryDocumentOutput();
            Assert.ThrowsAny<java.io.IOException>(() => fonts.GetOrAddFont(gone, "DejaVu Sans0", 1, output));
            Assert.ThrowsAny<java.io.IOException>(() => fonts.GetOrAddFont(gone, "DejaVu Sans0", 1, output));
            // The id is 1 because the two earlier failures registered nothing.
            Assert.Equal(1, fonts.GetOrAddFont(serif, "DejaVu Serif0", 1, output).id);
            Assert.Equal(1, output.getFontCount());
        }

        // A font collection of two faces (DejaVu Sans, then DejaVu Serif): the second face, built with the resource the
        // PostScript export hands in, writes the PostScript font the Serif file alone writes.
        [Fact]
        public void CollectionFaceWritesItsOwnPostScriptFont()
        {
            string serif = Path.Combine(Folder, "DejaVuSerif.ttf");
            string collection = Path.Combine(Path.GetTempPath(), "collection-" + System.Guid.NewGuid() + ".ttc");
            File.WriteAllBytes(collection, Collection(File.ReadAllBytes(Path.Combine(Folder, "DejaVuSans.ttf")), File.ReadAllBytes(serif)));
            TrueTypeFontSource[] faces = TrueTypeFontReader.Load(collection);
            Assert.Equal(2, faces.Length);
            // The fonts are built into IFontResource objects whose text the test compares.
            var fromCollection = new PostScriptResource();
            faces[1].CreateFont(fromCollection);
            var alone = new PostScriptResource();
            TrueTypeFontReader.Load(serif)[0].CreateFont(alone);
            File.Delete(collection);
            Assert.Contains("/FontType 42 def", alone.text);
            Assert.Equal(alone.text, fromCollection.text);
        }

        /// <summary>
        /// The fake resource asks for 'H' and 'g' and keeps whatever text the font hands to Load.
        /// </summary>
        sealed class PostScriptResource : IFontResource
        {
            internal string text;
            public object[] GetEntries() => new object[] { java.lang.Integer.valueOf('H'), java.lang.Integer.valueOf('g') };
            public void Load(string name) => text = name;
        }

        // A 'ttcf' file of the given fonts, each table record's offset moved by where its font now starts.
        static byte[] Collection(params byte[][] fonts)
        {
            var file = new List<byte>();
            // The header holds the 'ttcf' tag, the version, the font count, then one 4-byte offset
            // per font; two fonts give 12 + 8 = 20 bytes.
            int at = 12 + 4 * fonts.Length;
            var header = new byte[at];
            System.Text.Encoding.ASCII.GetBytes("ttcf").CopyTo(header, 0);
            BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(4), 0x00010000);
            BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(8), (uint)fonts.Length);
            file.AddRange(header);
            for (int f = 0; f < fonts.Length; f++)
            {
                // Cloning keeps the caller's arrays unchanged while their table offsets are
                // rewritten.
                byte[] font = (byte[])fonts[f].Clone();
                // file.Count is where this font will start, because it is appended right after
                // this loop.
                BinaryPrimitives.WriteUInt32BigEndian(header.AsSpan(12 + 4 * f), (uint)file.Count);
                // numTables is read at byte 4; each 16-byte table record follows the 12-byte
                // offset table, and its offset field sits 8 bytes into the record.
                for (int i = 0; i < BinaryPrimitives.ReadUInt16BigEndian(font.AsSpan(4)); i++)
                {
                    var offset = font.AsSpan(12 + 16 * i + 8);
                    BinaryPrimitives.WriteUInt32BigEndian(offset, BinaryPrimitives.ReadUInt32BigEndian(offset) + (uint)file.Count);
                }
                file.AddRange(font);
                while (file.Count % 4 != 0) file.Add(0);
            }
            byte[] bytes = file.ToArray();
            // The header was copied into the list before its offsets were filled in; this line
            // overwrites those slots with the final values.
            header.AsSpan(12).CopyTo(bytes.AsSpan(12));
            return bytes;
        }

        /// <summary>
        /// Each record is tag, checksum, offset, length. Ordinal sorting puts "cvt " before "fpgm",
        /// which is the key order the subset test expects.
        /// </summary>
        static SortedDictionary<string, (int offset, int length, uint checksum)> ReadTables(byte[] font)
        {
            var tables = new SortedDictionary<string, (int, int, uint)>(System.StringComparer.Ordinal);
            int count = BinaryPrimitives.ReadUInt16BigEndian(font.AsSpan(4));
            for (int i = 0; i < count; i++)
            {
                var entry = font.AsSpan(12 + 16 * i);
                string tag = System.Text.Encoding.ASCII.GetString(font, 12 + 16 * i, 4);
                tables[tag] = ((int)BinaryPrimitives.ReadUInt32BigEndian(entry.Slice(8)), (int)BinaryPrimitives.ReadUInt32BigEndian(entry.Slice(12)),
                    BinaryPrimitives.ReadUInt32BigEndian(entry.Slice(4)));
            }
            return tables;
        }

        /// <summary>
        /// The last word is zero-padded (bytes 01 02 give 0x01020000), and the sum wraps at 2^32
        /// because uint arithmetic is unchecked by default.
        /// </summary>
        static uint Checksum(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; i += 4)
            {
                uint word = 0;
                for (int b = 0; b < 4; b++)
                    word = (word << 8) | (i + b < data.Length ? data[i + b] : 0u);
                sum += word;
            }
            return sum;
        }

        static int GlyphLength(byte[] font, SortedDictionary<string, (int offset, int length, uint checksum)> tables, int glyph)
        {
            var head = tables["head"];
            // head's indexToLocFormat sits at offset 50. A value of 1 means 32-bit loca offsets;
            // otherwise the offsets are 16-bit and stored halved, hence the factor of 2. A glyph's
            // length is the next entry minus its own.
            bool longOffsets = BinaryPrimitives.ReadInt16BigEndian(font.AsSpan(head.offset + 50)) == 1;
            int loca = tables["loca"].offset;
            return longOffsets
                ? (int)(BinaryPrimitives.ReadUInt32BigEndian(font.AsSpan(loca + 4 * glyph + 4)) - BinaryPrimitives.ReadUInt32BigEndian(font.AsSpan(loca + 4 * glyph)))
                : 2 * (BinaryPrimitives.ReadUInt16BigEndian(font.AsSpan(loca + 2 * glyph + 2)) - BinaryPrimitives.ReadUInt16BigEndian(font.AsSpan(loca + 2 * glyph)));
        }
    }
}
