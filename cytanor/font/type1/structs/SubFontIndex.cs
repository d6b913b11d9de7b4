/*
 * Tracks which entries of a subroutine index are used and rebuilds the index around them. Register
 * numbers each distinct id in order; MarkUsed and IsStandardIndex set and test that entry's flag.
 * GetRelativeId and ToAbsoluteId convert between those numbers and biased ids using the bias for
 * subFontCount. WriteIndex writes a new index into stream in which unused entries shrink to one
 * byte, keeping every entry number. AddEntry checks that entries arrive in numbering order.
 */
namespace cytanor.font.type1.structs
{
    using cytanor.font.type1;
    using cytanor.shared.utils;

    public class SubFontIndex : SubroutineIndex
    {
        /// <summary>
        /// -1 means the bias for the original count has not been computed yet.
        /// </summary>
        private int baseOffset;

        /// <summary>
        /// -1 means unset; whichever runs first sets it: WriteIndex from the used flags,
        /// GetRelativeId from the registered ids.
        /// </summary>
        private int subFontCount;

        /// <summary>
        /// Insertion order is kept, so ids are numbered in registration order.
        /// </summary>
        private java.util.Map entries;

        private bool[] usedFlags;

        private MemoryStream stream;

        internal virtual void WriteIndex()
        {
            MemoryStream memoryStream = stream = new MemoryStream();
            if (subFontCount == -1)
            {
                subFontCount = 0;
                // Counts flags set through SetUsed: flags true, false, true give 2.
                for (int i = 0; i < GetUsedFlags().Length; i++)
                    if (GetUsedFlags()[i]) subFontCount++;
            }

            if (Type1Settings.IsModerate())
            {
                // Every original position is written, so a used entry keeps its number even when
                // earlier ones are dropped.
                int count = this.ReadCount();
                memoryStream.writeShort(count);
                if (count != 0)
                {
                    memoryStream.write(this.GetOffSize());
                    int num = 1;
                    // Offsets are 1-based: the first is always 1 and each entry's end offset
                    // follows it.
                    memoryStream.writeInt(num, this.GetOffSize());
                    ByteReader reader = GetData();
                    byte[] array = reader.getBuffer();
                    MemoryStream memoryStream2 = new MemoryStream();
                    for (int j = 0; j < count; j++)
                    {
                        Segment segment;
                        // Used entries are copied from the original buffer; unused ones become the
                        // single byte -93.
                        if (GetUsedFlags()[j])
                        {
                            segment = GetEntry(j);
                            memoryStream2.write(array, segment.getStart(), segment.GetLength());
                        }
                        else
                            memoryStream2.write(-93);

                        // Entries of 5 bytes, unused and 3 bytes give offsets 1, 6, 7 and 10.
                        int num2 = memoryStream2.size() + 1;
                        memoryStream.writeInt(num2, this.GetOffSize());
                    }

                    memoryStream2.writeTo(memoryStream);
                }
            }
            else
            {
                string text = "moderate compress is permitted here only";
                throw new java.lang.UnsupportedOperationException(text);
            }
        }

        internal virtual bool[] GetUsedFlags()
        {
            return usedFlags;
        }

        /// <summary>
        /// Returns the Type 2 charstring subroutine bias: below 1240 gives 107, below 33900 gives
        /// 1131, larger counts 32768; 500 gives 107 and 2000 gives 1131.
        /// </summary>
        private int GetBias(int i)
        {
            if (i < 1240)
            {
                return 107;
            }

            if (i < 33900)
            {
                return 1131;
            }

            return 32768;
        }

        private int ToAbsoluteId(int i)
        {
            if (subFontCount == -1)
            {
                string text = "sub font count is not set";
                throw new java.lang.IllegalStateException(text);
            }

            // Inverse of GetRelativeId: with three registered ids, -105 + 107 = 2.
            return i + GetBias(subFontCount);
        }

        internal SubFontIndex(int i1, int i2, ByteReader reader) : base(i1, i2, reader)
        {
            this.baseOffset = -1;
            this.subFontCount = -1;
            this.entries = new java.util.LinkedHashMap();
            this.usedFlags = new bool[GetCount()];
        }

        internal override int GetBaseOffset()
        {
            if (this.baseOffset == -1)
            {
                int num = this.ReadCount();
                // Based on the original index count and cached, unlike ToAbsoluteId, which uses
                // subFontCount.
                this.baseOffset = this.GetBias(num);
            }

            return this.baseOffset;
        }

        internal virtual void SetUsed(int i)
        {
            bool[] array = GetUsedFlags();
            // i must be below GetCount, the size of usedFlags.
            array[i] = true;
        }

        internal virtual void Register(int i)
        {
            if (!entries.containsKey(java.lang.Integer.valueOf(i)))
                entries.put(java.lang.Integer.valueOf(i), new SubroutineEntry(entries.size()));
        }

        internal override bool IsStandardIndex(int i)
        {
            if (entries != null)
            {
                // i must be registered first; an unregistered id has no entry.
                SubroutineEntry entry = (SubroutineEntry)entries.get(java.lang.Integer.valueOf(i));
                return entry.IsUsed();
            }

            string text = new java.lang.StringBuilder().append("subroutine id not found ").append(i)
                                                       .toString();
            throw new java.lang.IllegalStateException(text);
        }

        internal virtual void MarkUsed(int i)
        {
            if (entries != null)
            {
                SubroutineEntry entry = (SubroutineEntry)entries.get(java.lang.Integer.valueOf(i));
                entry.MarkUsed();
            }
        }

        internal virtual int GetRelativeId(int i)
        {
            SubroutineEntry entry = (SubroutineEntry)entries.get(java.lang.Integer.valueOf(i));
            // An unregistered i is logged with its id before its entry is read.
            if (entry == null) cytanor.logging.LogManager.getApplicationLogger().error("biased Id In Font is null" + i);
            int num = entry.GetId();
            if (subFontCount == -1)
            {
                if (entries == null)
                {
                    string text = "sub font count is not set";
                    throw new java.lang.IllegalStateException(text);
                }

                // If no count was set, the number of registered ids becomes subFontCount and fixes
                // the bias for later calls.
                subFontCount = entries.size();
                if (subFontCount == -1)
                {
                    string text2 = "count in subroutine index for sub font is not set";
                    throw new java.lang.IllegalStateException(text2);
                }
            }

            // With three registered ids, the one numbered 2 becomes 2 - 107 = -105.
            return num - GetBias(subFontCount);
        }

        internal override void AddEntry(MemoryStream ms, int i)
        {
            base.AddEntry(ms, i);
            if (ms == null)
                return;
            int num = ToAbsoluteId(i);
            // The entry just appended sits at GetEntryCount() - 1, so non-null entries must arrive
            // in absolute-id order from 0.
            if (num != this.GetEntryCount() - 1)
            {
                string text = new java.lang.StringBuilder().append("entriesCount=").append(this.GetEntryCount()).append("; absIdInSub=")
                                                           .append(num)
                                                           .append("; newBiased=")
                                                           .append(i)
                                                           .toString();
                throw new java.lang.IllegalStateException(text);
            }
        }

        internal virtual MemoryStream GetStream()
        {
            // Null until WriteIndex runs.
            return stream;
        }
    }
}
