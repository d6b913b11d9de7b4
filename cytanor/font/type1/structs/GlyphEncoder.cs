/*
 * Subsets a CID font's font dicts. It checks the glyph selection against the glyph count, reads
 * the FDArray and FDSelect, keeps only the dicts used by selected glyphs and maps each glyph to
 * its place among them. SelectGlyphs must run before ResolveCharString or GetSubroutines, since
 * both read the arrays it fills. Type1Settings decides whether kept dicts' char strings are
 * released or glyphs encoded; any other setting throws.
 */
namespace cytanor.font.type1.structs
{
    using cytanor.font.type1;

    public class GlyphEncoder : FontSubset
    {
        private GlyphData[] fontDicts;

        private int[] glyphFdIndexes;

        internal GlyphEncoder(CffFont font, SubFontIndex subroutines) : base(font, subroutines)
        {
        }

        private GlyphData[] SelectFontDicts(bool[] barr)
        {
            CffFont font = this.GetFont();
            ByteReader reader = font.GetReader();
            CidFontType1 cidFont = this.GetFontContext();
            int glyphCount = this.GetGlyphCount();
            // barr holds one flag per glyph, so a length mismatch throws before any table is read.
            if (glyphCount != barr.Length)
            {
                java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder().append("invalid length of glyph array: ").append(barr.Length)
                                                                                       .append(";  expected value: ")
                                                                                       .append(glyphCount);
                throw new java.lang.IllegalStateException(stringBuilder.toString());
            }
            int fdArrayOffset = cidFont.GetFdArrayOffset();
            SubroutineIndex2 fdArray = SubroutineIndex2.Create(fdArrayOffset, reader);
            int fdSelectOffset = cidFont.GetFdSelectOffset();
            // The FDSelect size is computed from its offset and the glyph count before an FdSelect
            // is built over that range.
            int fdSelectSize = FdSelect.ReadFdSelectSize(fdSelectOffset, glyphCount, reader);
            int fdCount = fdArray.ReadCount();
            FdSelect fdSelect = new FdSelect(fdSelectOffset, fdSelectSize, reader, glyphCount, fdCount);
            int[] glyphFds = fdSelect.ReadFdSelect(barr);
            int selectedCount = this.CountSelected(barr);
            // glyphFdIndexes comes from the per-glyph choices and the selected count;
            // ResolveCharString uses it to index fontDicts.
            glyphFdIndexes = fdSelect.MapGlyphsToFds(glyphFds, selectedCount);
            return fdArray.SelectSubroutines(fdSelect.GetUsedFds());
        }

        internal override void SelectGlyphs(bool[] barr)
        {
            fontDicts = SelectFontDicts(barr);
            java.util.ArrayList arrayList = new java.util.ArrayList();
            int i;
            for (i = 0; i < barr.Length; i = i + 1 & 0xFFFF)
                if (barr[i]) arrayList.add(java.lang.Character.valueOf((char)i));
            ExpandSeac(arrayList);
            if (Type1Settings.IsModerate())
                ReleaseCharStrings(fontDicts);
            else if (Type1Settings.IsStrong())
                EncodeGlyphs(arrayList);
            else
            {
                string text = "compress";
                throw new java.lang.UnsupportedOperationException(text);
            }
        }

        internal override SubFontIndex ResolveCharString(int i)
        {
            GlyphData fontDict = fontDicts[glyphFdIndexes[i]];
            // Load returns null when the dict has no private block, so i must lead to a dict with
            // a nonzero private size.
            return fontDict.Load().LoadCharString();
        }

        internal override GlyphData[] GetSubroutines()
        {
            return fontDicts;
        }

        internal override bool CanCompress()
        {
            return false;
        }
    }
}
