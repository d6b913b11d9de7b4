/*
 * Builds a compound document image in memory from a list of DirectoryEntry objects. The image is
 * an 80-byte header padded to 512 bytes, followed by 512-byte blocks in which block n starts at
 * byte (n+1)*512. The constructor writes the header and buffers each entry's 128-byte directory
 * record separately. It stores data under 4096 bytes as 64-byte small blocks packed eight to a big
 * block and larger data as big-block chains, then sizes and writes the allocation tables, the
 * directory and finally the chain links. Every allocated block gets a slot in links, holding its
 * successor or a negative marker, and those slots are copied into the depot blocks only at the
 * end. The fields are cursors shared by these steps, so the steps only work in the constructor's
 * order, and GetDocumentStream returns the image only after that sequence completes.
 */
using System;
using System.Runtime.Serialization;
using cytanor.shared.utils;

namespace cytanor.report
{
    [Serializable]
    public class OleDocumentBuilder : java.io.Serializable.__Interface, ISerializable
    {
        /// <summary>
        /// Set by FixLinksSize; after that SetLink no longer grows links, so the count computed by
        /// ComputeDepotSize must cover every block allocated later.
        /// </summary>
        private bool linksFixed;
        /// <summary>
        /// The whole image, appended to block by block and also patched in place at byte offsets.
        /// </summary>
        private MemoryStream document;
        /// <summary>
        /// One 4-byte entry per small block, in small-block order, naming the next small block of
        /// the same stream or -2; copied into the document by WriteSmallBlockDepot.
        /// </summary>
        private MemoryStream smallBlockDepot;
        /// <summary>
        /// Directory records kept apart from the document so WriteStreamData can patch start and
        /// size fields after placing data; WriteDirectory writes them out last.
        /// </summary>
        private MemoryStream directoryStream;
        private static byte[] oleSignature;
        /// <summary>
        /// Number of blocks that hold the links table; the first 109 are listed in the header, the
        /// rest in extended blocks.
        /// </summary>
        private int depotBlockCount;
        private int directoryStartBlock;
        private int smallDepotStartBlock;
        private int extendedDepotStartBlock;
        private int extendedDepotBlockCount;
        /// <summary>
        /// First of the contiguous depot blocks; WriteLinks writes the links table starting at its
        /// first byte.
        /// </summary>
        private int depotStartBlock;
        private int directoryBlockCount;
        /// <summary>
        /// Big block that holds the first small blocks, -2 until a small stream exists; the root
        /// record's start field gets this value.
        /// </summary>
        private int smallStreamStartBlock;
        private int smallStreamSize;
        /// <summary>
        /// Big block currently receiving small blocks, with smallBlocksInBlock counting its used
        /// 64-byte slots from 0 to 8.
        /// </summary>
        private int currentSmallBlock;
        private int smallBlocksInBlock;
        /// <summary>
        /// Selects the padding byte in GetFillByte: 1 after the header, 2 for depot data, 3 for
        /// stream data, 4 for extended depot blocks.
        /// </summary>
        private int phase;
        /// <summary>
        /// Next free small-block number, counted across all small streams.
        /// </summary>
        private int smallBlockIndex;
        private int linksCapacity;
        private int[] links;
        /// <summary>
        /// One past the highest block index set; after ComputeDepotSize it is the total block count
        /// including the depot blocks.
        /// </summary>
        private int linksCount;
        private bool built;

        public static void InitializeStatics()
        {
        }

        /// <summary>
        /// The int parameter is not read. The entry of type 5 is written first, so its record sits
        /// at directoryStream offset 0, which WriteDirectory depends on.
        /// </summary>
        public OleDocumentBuilder(int i, java.util.ArrayList entries)
        {
            this.linksFixed = false;
            this.smallDepotStartBlock = -2;
            this.extendedDepotStartBlock = -2;
            this.smallStreamStartBlock = -2;
            // Starts with 512 zeroed slots; SetLink grows the table until FixLinksSize freezes it.
            this.linksCapacity = 512;
            this.links = new int[this.linksCapacity];
            this.linksCount = 0;
            this.built = false;
            // Null or empty input only logs and returns, leaving built false so GetDocumentStream
            // yields null.
            if (this.CheckError(entries == null, "Element is not initialized"))
            {
                return;
            }
            if (this.CheckError(entries.size() == 0, "No Data"))
            {
                return;
            }
            this.document = new MemoryStream(2048);
            this.WriteHeader();
            int index = 0;
            DirectoryEntry root = null;
            while (true)
            {
                if (index >= entries.size())
                {
                    break;
                }
                // Stops at the first entry of type 5; if none is found the loop ends with index
                // equal to the size.
                root = (DirectoryEntry)entries.get(index);
                if (root.type == 5)
                {
                    break;
                }
                ++index;
            }
            if (index == entries.size())
            {
                BaseUtils.error("root not found");
                return;
            }
            // A root with nameLength 0 gets no record, and the constructor returns unbuilt.
            if (!this.WriteDirectoryEntry(root))
            {
                return;
            }
            for (int index2 = 0; index2 < entries.size(); ++index2)
            {
                DirectoryEntry entry = (DirectoryEntry)entries.get(index2);
                // The root is skipped because its record already exists; entries with nameLength 0
                // get neither a record nor data.
                if (entry.type != 5 && this.WriteDirectoryEntry(entry))
                {
                    // Only type 2 in the low byte carries data; other types get just their
                    // directory record.
                    switch (entry.type & 255)
                    {
                        case 1:
                            break;
                        case 2:
                            this.WriteStreamData(entry);
                            break;
                    }
                }
            }
            // The order matters: the link count must be fixed before the tables take blocks,
            // extended blocks must exist before WriteDepotBlocks lists depot blocks in them, the
            // directory goes out after every stream has patched its record, and WriteLinks runs
            // last.
            this.ComputeDepotSize();
            this.WriteExtendedDepot();
            this.WriteSmallBlockDepot();
            this.WriteDepotBlocks();
            this.WriteDirectory();
            this.WriteLinks();
            this.built = true;
        }

        public virtual MemoryStream GetDocumentStream()
        {
            if (this.built)
            {
                return this.document;
            }

            BaseUtils.error("cannot build ole document");

            return null;
        }

        /// <summary>
        /// Grows links in 512-slot steps filled with -2, unless frozen. For example, with capacity
        /// 512, index 1030 raises capacity to 1536.
        /// </summary>
        private void SetLink(int index, int next)
        {
            if (!this.linksFixed && index >= this.linksCapacity)
            {
                do
                {
                    this.linksCapacity += 512;
                }
                while (this.linksCapacity <= index);
                int[] array = new int[this.linksCapacity];
                Array.Copy(this.links, 0, array, 0, this.linksCount);
                for (int i = this.linksCount; i < this.linksCapacity; ++i)
                {
                    array[i] = -2;
                }

                this.links = array;
            }

            this.links[index] = next;

            if (this.linksCount <= index)
            {
                this.linksCount = index + 1;
            }
        }

        /// <summary>
        /// The caller must already have allocated startBlock, with the document ending at its
        /// start. Each later chunk allocates the block right after the previous full one, and a
        /// short last chunk is padded with fill. For example, 1100 bytes from block 5 fill blocks
        /// 5, 6 and 7 linked 5→6→7, block 7 holding 76 bytes plus 436 fill bytes, and 7 is
        /// returned.
        /// </summary>
        private int WriteBigBlocks(int startBlock, int fill, MemoryStream ms)
        {
            int offset = 0;
            int block = startBlock;
            int previous = startBlock;
            while (true)
            {
                if (offset >= ms.size())
                {
                    break;
                }

                if (offset != 0)
                {
                    block = this.AllocateBlock(fill);
                }

                int length = Math.Min(512, ms.size() - offset);
                ms.writeTo(this.document, offset, length);
                for (int i = 0; i < 512 - length; ++i)
                {
                    this.document.write(fill);
                }

                // The first chunk goes into startBlock itself, so links start only from the second
                // block.
                if (block > startBlock)
                {
                    this.SetLink(previous, block);
                }

                previous = block;
                offset += 512;
            }

            // For an empty ms no chunk is written and startBlock itself is marked as the chain
            // end.
            this.EndChain(previous);

            return previous;
        }

        private void WriteStreamData(DirectoryEntry u)
        {
            // A mismatch is only logged; copying is bounded by u.size, not by the buffer length.
            if (u.data.size() != u.size)
            {
                BaseUtils.error("err --->>> data.size()!=el.size");
            }

            byte[] buffer = u.data.getBuffer();
            int index = 0;
            int reuse = 0;
            int startBlock;
            // Under 4096 bytes the data goes to 64-byte small blocks, and the recorded start is a
            // small-block number rather than a big-block index.
            if (u.size < 4096)
            {
                // The first small stream allocates the first container block.
                if (this.smallBlockDepot == null)
                {
                    int fill = this.GetFillByte();
                    this.smallStreamStartBlock = this.AllocateBlock(fill);
                    this.smallBlockDepot = new MemoryStream();
                    this.phase = 3;
                    this.currentSmallBlock = this.smallStreamStartBlock;
                }
                else if (this.currentSmallBlock < this.document.size() / 512 - 1)
                {
                    reuse = 1;
                }

                startBlock = this.smallBlockIndex;
                while (true)
                {
                    if (index >= u.size)
                    {
                        break;
                    }

                    // Eight 64-byte slots fill a 512-byte block, so a new container is allocated
                    // and chained from the current one; writing then appends again.
                    if (this.smallBlocksInBlock >= 8)
                    {
                        int fill = this.GetFillByte();
                        int nextBlock = this.AllocateBlock(fill);
                        reuse = 0;
                        this.phase = 3;
                        this.SetLink(this.currentSmallBlock, nextBlock);
                        this.currentSmallBlock = nextBlock;
                        this.smallBlocksInBlock = 0;
                    }

                    int length = Math.Min(64, u.size - index);
                    int offset;
                    if (reuse != 0)
                    {
                        // Example: container 3, slot 2 gives (3+1)*512 + 2*64 = 2176.
                        offset = (this.currentSmallBlock + 1) * 512 + this.smallBlocksInBlock * 64;
                        this.document.replaceBytes(buffer, index, offset, length);
                    }
                    else
                    {
                        this.document.write(buffer, index, length);
                    }

                    // Padding to 64 bytes is written only when appending; a reused slot already
                    // exists in the document.
                    for (int i = 0; reuse == 0 && i < 64 - length; ++i)
                    {
                        this.document.write(0);
                    }

                    // Each small block after the stream's first writes the previous block's depot
                    // entry. A stream in small blocks 10 to 12 appends 11, 12, then -2.
                    if (this.smallBlockIndex > startBlock)
                    {
                        this.smallBlockDepot.writeInverseInt(this.smallBlockIndex);
                    }

                    ++this.smallBlockIndex;
                    ++this.smallBlocksInBlock;
                    index += 64;
                }

                // Rounds each stream up to whole small blocks: 100 bytes add 128.
                this.smallStreamSize += (u.size + 64 - 1) / 64 * 64;
                // A zero-size stream takes no small block and no -2 entry; its start is just the
                // next free small-block number.
                if (u.size > 0)
                {
                    this.smallBlockDepot.writeInverseInt(-2);
                }
            }
            else
            {
                // Big streams get their own chain, allocated with phase 3 padding of 0.
                int i2 = this.GetFillByte();
                startBlock = this.AllocateBlock(i2);
                this.phase = 3;
                int i3 = this.GetFillByte();
                this.WriteBigBlocks(startBlock, i3, u.data);
            }

            // Drops the data, then patches the record through the offsets saved by
            // WriteDirectoryEntry.
            u.data = null;
            this.directoryStream.replaceDWord(startBlock, u.startBlockOffset);
            this.directoryStream.replaceDWord(u.size, u.sizeOffset);
        }

        /// <summary>
        /// Appends one 128-byte directory record. It has 64 bytes of UTF-16 name, then the name
        /// length in bytes including the terminator, the type, and three ints from leftSibling, rightSibling and
        /// firstChild, then reserved fields. Entries with nameLength 0 are skipped.
        /// </summary>
        private bool WriteDirectoryEntry(DirectoryEntry u)
        {
            if (u.nameLength == 0)
            {
                return false;
            }

            if (this.directoryStream == null)
            {
                this.directoryStream = new MemoryStream();
            }

            // Capping at 31 keeps 30 characters plus the terminator in the 64-byte name field.
            if (u.nameLength > 31)
            {
                u.nameLength = 31;
            }

            for (int i = 0; i < u.nameLength - 1; ++i)
            {
                int num = u.name[i];
                this.directoryStream.writeInversShort(num);
            }

            // The characters plus zeros always total 32 shorts: (nameLength-1) + (33-nameLength).
            int num2 = 32 - u.nameLength + 1;
            for (int i = 0; i < num2; ++i)
            {
                this.directoryStream.writeInversShort(0);
            }

            this.directoryStream.writeInversShort((short)(u.nameLength * 2));
            this.directoryStream.writeInversShort(u.type);
            this.directoryStream.writeInverseInt(u.leftSibling);
            this.directoryStream.writeInverseInt(u.rightSibling);
            this.directoryStream.writeInverseInt(u.firstChild);
            this.directoryStream.writeInversShort(0);
            this.directoryStream.writeInversShort(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            // Records the offsets of the start block (116 in the record) and size (120); for the
            // root at record 0 these are the offsets WriteDirectory patches.
            u.startBlockOffset = this.directoryStream.size();
            this.directoryStream.writeInverseInt(-2);
            u.sizeOffset = this.directoryStream.size();
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);

            return true;
        }

        /// <summary>
        /// Logs the message with an "ole document error " prefix when b is true and returns b so
        /// callers can bail out.
        /// </summary>
        private bool CheckError(bool b, string str)
        {
            bool flag = b;
            if (flag)
            {
                BaseUtils.error(new java.lang.StringBuilder().append("ole document error ").append(str).toString());
            }

            return flag;
        }

        /// <summary>
        /// Reserves the next block and marks it as a chain end. Nothing is written into it, so two
        /// calls with no write between return the same index, which WriteSmallBlockDepot and
        /// WriteDepotBlocks rely on.
        /// </summary>
        private int AllocateBlock(int i)
        {
            return this.PadToBlock(i, true);
        }

        private void EndChain(int i)
        {
            this.SetLink(i, -2);
        }

        /// <summary>
        /// Resizes links to exactly i slots, padding new ones with -2, and freezes growth; i below
        /// linksCount throws.
        /// </summary>
        private void FixLinksSize(int i)
        {
            if (i < this.linksCount)
            {
                throw new java.lang.RuntimeException(new java.lang.StringBuilder().append("excel export error: size<linksCount: ").append(i).append("<").append(this.linksCount).toString());
            }

            int[] array = new int[i];
            int copied = Math.Min(this.linksCount, this.links.Length);
            Array.Copy(this.links, 0, array, 0, copied);
            for (int j = copied; j < i; ++j)
            {
                array[j] = -2;
            }

            this.links = array;
            this.linksFixed = true;
        }

        /// <summary>
        /// Pads the document to a 512 boundary with byte i and returns the block that starts at the
        /// new end; b marks it -2. A size of 600 pads to 1024 and returns 1, while a size of 512
        /// writes nothing and returns 0.
        /// </summary>
        private int PadToBlock(int i, bool b)
        {
            int num = b ? 1 : 0;
            int num2 = this.document.size() / 512 - 1;
            int num3 = this.document.size() % 512;
            if (num3 > 0)
            {
                while (true)
                {
                    if (num3 >= 512)
                    {
                        break;
                    }

                    this.document.write(i);
                    ++num3;
                }

                ++num2;
            }

            if (num != 0)
            {
                this.EndChain(num2);
            }

            if (num2 < 0)
            {
                BaseUtils.error("err --->>> bb_idx<0");

                return 0;
            }

            return num2;
        }

        /// <summary>
        /// Depot blocks are contiguous, so the links simply run on from the first depot byte, 128
        /// per block; unused depot bytes stay -1.
        /// </summary>
        private void WriteLinks()
        {
            int num = (this.depotStartBlock + 1) * 512;
            for (int i = 0; i < this.linksCount; ++i)
            {
                this.document.replaceDWord(this.links[i], num);
                num += 4;
            }
        }

        /// <summary>
        /// Offsets 116 and 120 are the root record's start and size fields, set to the small-block
        /// container chain and the total small data size.
        /// </summary>
        private void WriteDirectory()
        {
            this.directoryStream.replaceDWord(this.smallStreamStartBlock, 116);
            this.directoryStartBlock = this.AllocateBlock(0);
            this.document.replaceDWord(this.directoryStartBlock, 48);
            this.directoryStream.replaceDWord(this.smallStreamSize, 120);
            this.WriteBigBlocks(this.directoryStartBlock, 0, this.directoryStream);
        }

        private void ComputeDepotSize()
        {
            // Total blocks are those already linked, plus directory blocks and small-depot blocks
            // still to be written.
            this.directoryBlockCount = (this.directoryStream.size() + 512 - 1) / 512;
            int num = this.linksCount + this.directoryBlockCount;
            if (this.smallBlockDepot != null)
            {
                num += (this.smallBlockDepot.size() + 512 - 1) / 512;
            }
            // 109 depot blocks hold 109*128 links, 109 of which describe the depot blocks
            // themselves, leaving 13843 for other blocks.
            if (num <= 13843)
            {
                int num2 = num / 127;
                int num3;
                while (true)
                {
                    // Solves p = ceil((num+p)/128), since depot blocks need links too. For num
                    // 300, an estimate of 2 gives 3, and 3 gives 3 again, so linksCount becomes
                    // 303.
                    num3 = (num + num2 + 127) / 128;
                    if (num3 == num2)
                    {
                        break;
                    }

                    if (num3 < num2)
                    {
                        throw new java.lang.RuntimeException(new java.lang.StringBuilder().append("p<last_p:").append(num3).append(" < ").append(num2).toString());
                    }

                    num2 = num3;
                }

                this.linksCount = num + num3;
                this.depotBlockCount = num3;
            }
            else
            {
                // Beyond the header's capacity, the extra depot blocks are listed in extended
                // blocks, each holding 127 indices, and those extended blocks need links as well.
                num += -13843;
                int num3 = num * 127 / 16128;
                int num4;
                while (true)
                {
                    num4 = (num + num3 + (num3 + 126) / 127 + 127) / 128;
                    if (num4 == num3)
                    {
                        break;
                    }

                    if (num4 < num3)
                    {
                        throw new java.lang.RuntimeException(new java.lang.StringBuilder().append("p<last_p:").append(num4).append(" < ").append(num3).toString());
                    }

                    num3 = num4;
                }

                // Adds back the 13843 subtracted earlier, plus all depot and extended blocks.
                this.linksCount = num + num4 + 109 + (num4 + 126) / 127 + 13843;
                this.depotBlockCount = num4 + 109;
                this.extendedDepotBlockCount = (num4 + 126) / 127;
            }

            this.FixLinksSize(this.linksCount);
        }

        private void WriteExtendedDepot()
        {
            if (this.extendedDepotBlockCount != 0)
            {
                this.phase = 4;
                int num = this.GetFillByte();
                for (int i = 0; i < this.extendedDepotBlockCount; ++i)
                {
                    // No padding occurs here because each extended block is written whole, so the
                    // blocks are contiguous; each is marked -4.
                    int num2 = this.PadToBlock(num, false);
                    this.SetLink(num2, -4);
                    if (i == 0)
                    {
                        this.extendedDepotStartBlock = num2;
                        this.document.replaceDWord(num2, 68);
                        this.document.replaceDWord(this.extendedDepotBlockCount, 72);
                    }
                    else
                    {
                        // The last dword of the previous extended block points to this one; the
                        // last block keeps -1 there.
                        this.document.replaceDWord(num2, this.document.size() - 4);
                    }

                    for (int j = 0; j < 512; ++j)
                    {
                        this.document.write(-1);
                    }
                }
            }
        }

        private void WriteDepotBlocks()
        {
            this.phase = 2;
            int num = this.GetFillByte();
            this.depotStartBlock = this.AllocateBlock(num);
            // At most 109 depot indices fit in the header from offset 76 to 511.
            int num2 = (this.depotBlockCount <= 109) ? this.depotBlockCount : 109;
            this.document.replaceDWord(this.depotBlockCount, 44);
            int num3 = 76;
            for (int i = 0; i < num2; ++i)
            {
                this.SetLink(this.depotStartBlock + i, -3);
                this.document.replaceDWord(this.depotStartBlock + i, num3);
                num3 += 4;
                for (int j = 0; j < 512; ++j)
                {
                    this.document.write(-1);
                }
            }

            int num4 = 0;
            int num5 = 0;
            // Indices beyond 109 go into the extended blocks, 127 per block; on reaching 127 the
            // extra 4 bytes skip the chain dword into the next block.
            int num6 = (this.extendedDepotStartBlock + 1) * 512;
            for (int i = 109; i < this.depotBlockCount; ++i)
            {
                // Depot blocks are marked -3 in links.
                this.SetLink(this.depotStartBlock + i, -3);
                if (num5 == 127)
                {
                    ++num4;
                    if (num4 >= this.extendedDepotBlockCount)
                    {
                        throw new java.lang.RuntimeException(new java.lang.StringBuilder().append("xbb_count>=numExtBBDBlocks: ").append(num4).append(" >= ").append(this.extendedDepotBlockCount).toString());
                    }

                    num5 = 0;
                    num6 += 4;
                }

                this.document.replaceDWord(this.depotStartBlock + i, num6);
                for (int j = 0; j < 512; ++j)
                {
                    this.document.write(-1);
                }

                ++num5;
                num6 += 4;
            }
        }

        private void WriteSmallBlockDepot()
        {
            if (this.smallBlockDepot != null && this.smallBlockDepot.size() != 0)
            {
                int num = this.GetFillByte();
                this.smallDepotStartBlock = this.AllocateBlock(num);
                this.phase = 2;
                this.smallBlockDepot.writeTo(this.document);
                int num2 = this.GetFillByte();
                int num3 = this.AllocateBlock(num2);
                // The second allocation pads the small depot to whole blocks and returns the index
                // just past it, so the chain covers exactly the small depot blocks.
                for (int i = this.smallDepotStartBlock; i < num3 - 1; ++i)
                {
                    this.SetLink(i, i + 1);
                }

                this.EndChain(num3 - 1);
            }

            // Without small streams the header keeps -2 from the field's initial value.
            this.document.replaceDWord(this.smallDepotStartBlock, 60);
        }

        /// <summary>
        /// Header, depot and extended depot padding is -1; stream data and directory padding is 0.
        /// </summary>
        private int GetFillByte()
        {
            switch (this.phase)
            {
                case 1:
                case 2:
                case 4:
                    return -1;
                default:
                    return 0;
            }
        }

        private void WriteStoragePadding()
        {
            this.directoryStream.writeInversShort(0);
            this.directoryStream.writeInversShort(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
            this.directoryStream.writeInverseInt(0);
        }

        /// <summary>
        /// Fields at offsets 44, 48, 60, 68 and 72 are patched later with the depot count,
        /// directory start, small depot start and extended depot start and count. Phase 1 makes the
        /// first allocation pad the first 512 bytes with -1, so unused depot slots from offset 76
        /// read -1.
        /// </summary>
        private void WriteHeader()
        {
            this.document.write(oleSignature);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInversShort(62);
            this.document.writeInversShort(3);
            this.document.writeInversShort(65534);
            this.document.writeInversShort(9);
            this.document.writeInverseInt(6);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(4096);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(-2);
            this.document.writeInverseInt(0);
            this.document.writeInverseInt(0);
            this.phase = 1;
        }

        /// <summary>
        /// Holds the 8 signature bytes that WriteHeader writes at offset 0.
        /// </summary>
        static OleDocumentBuilder()
        {
            oleSignature = unchecked(new byte[] {
                (byte)-48, (byte)-49, 0x11, (byte)-32, (byte)-95, (byte)-79,
                0x1A, (byte)-31
            });
        }

        /// <summary>
        /// Serialization is delegated to the ikvm serialization helper.
        /// </summary>
        [System.Security.SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        /// <summary>
        /// Restores the fields through the matching ikvm helper.
        /// </summary>
        protected OleDocumentBuilder(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
    }
}
