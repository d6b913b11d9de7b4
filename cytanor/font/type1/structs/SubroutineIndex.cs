/*
 * Builds a new index in memory. AddEntry appends each entry's bytes and end offset, and Write
 * emits the count, the offset size, a leading offset 1, then the offsets and the data. Offsets use
 * the offset size of the index this segment was read from.
 */
namespace cytanor.font.type1.structs
{
    using cytanor.shared.utils;

    public class SubroutineIndex : CffIndex
    {
        private MemoryStream offsets;

        private MemoryStream data;

        private int entryCount;

        internal virtual void Write(MemoryStream ms)
        {
            ms.writeShort(this.entryCount);
            // An empty index is just the two-byte count 0.
            if (this.entryCount == 0)
                return;
            ms.write(this.GetOffSize());
            ms.writeInt(1, this.GetOffSize());
            this.offsets.writeTo(ms);
            this.data.writeTo(ms);
        }

        internal virtual void AddEntry(MemoryStream ms, int i)
        {
            ms.writeTo(this.data);
            // Offsets are 1-based ends: entries of 4 and 6 bytes give 1, 5 and 11.
            int num = this.data.size() + 1;
            this.offsets.writeInt(num, this.GetOffSize());
            entryCount++;
        }

        internal SubroutineIndex(int i1, int i2, ByteReader reader) : base(i1, i2, reader)
        {
            this.offsets = new MemoryStream();
            this.data = new MemoryStream();
        }

        internal virtual int GetEntryCount()
        {
            return this.entryCount;
        }
    }
}
