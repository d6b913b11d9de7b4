/*
 * Collects the pictures placed in spreadsheet cells and writes them out as one size-limited,
 * chunked drawing-group record stream. AddImage registers each distinct image once in a
 * PNG-encoded cache with an id and a use count. It takes shape ids from per-drawing blocks of 1024
 * held by ImageReference objects and records the picture in the cell's DrawingGroupData.
 * WriteImages must run after all AddImage calls. It sizes each blip entry, builds the property
 * table from the sorted default blocks, and writes the container with the id table, blip store,
 * property table and split menu colors, split into chunks on the target stream.
 */
#nullable disable
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.graphics.encode;
using cytanor.shared.utils;
using IKVM.Attributes;
using ikvm.@internal;
using java.util;

namespace cytanor.report;

[Serializable]
[SourceFile("SourceFile")]
[Implements(new string[] {"java.io.Serializable"})]
public class XlsImageWriter : java.lang.Object, java.io.Serializable.__Interface, ISerializable
{
  // Four fixed values written, in this order, as the last record of the drawing group.
  private int[] splitMenuColors;

  // Property blocks kept sorted by property id; created on first AddBlock and filled by
  // InitDefaultBlocks in the constructor.
  [Signature("Ljava/util/Vector<Lcom/solrivik/report/cj;>;")]
  private Vector drawingBlocks;

  // Maps each image object to its single cached entry, so an image added to many cells is encoded
  // and stored once.
  [Signature("Ljava/util/HashMap<Ljava/awt/Image;Lcom/solrivik/report/cl$b;>;")]
  private HashMap imageCache;

  // One entry per drawing id block, created lazily in CreateReference; each element's index field
  // equals its position here.
  [Signature("Ljava/util/Vector<Lcom/solrivik/report/cl$a;>;")]
  private Vector imageReferences;

  // Groups in creation order, created lazily; each group's index equals its position in this
  // vector.
  [Signature("Ljava/util/Vector<Lcom/solrivik/report/co;>;")]
  private Vector drawingGroups;
  // Overwritten by every AddImage with the id just used plus one, not compared with the previous
  // value; written as the first Dgg value.
  private int maxShapeId;
  // Kept as the same array reference and passed to every DrawingGroupData that CreateDrawingGroup
  // makes.
  private int[] groupSettings;

  // Builds an empty writer; the image cache exists right away, while reference and group lists
  // appear only on first use.
  [LineNumberTable(new byte[] {159, 121, 130, 233, 11, byte.MaxValue, 14, 118, 104, 108, 105})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal XlsImageWriter(int[] settings)
  {
    this.splitMenuColors = new int[4]
    {
      134217741 /*0x0800000D*/,
      134217740 /*0x0800000C*/,
      134217751 /*0x08000017*/,
      268435703 /*0x100000F7*/
    };
    this.groupSettings = settings;
    this.imageCache = new HashMap();
    // Runs before any image is added, so drawingBlocks is never null when BuildOptRecord runs
    // later.
    this.InitDefaultBlocks();
  }

  // Returns the shape count that was current when the picture was placed, taking a shape id from
  // the cell's current reference or opening a new id block when there is none or it is full.
  [Signature("(Ljava/awt/Image;Lcom/solrivik/report/cl$c;Lcom/solrivik/report/co;Ljava/util/ArrayList<Lcom/solrivik/report/cj;>;)I")]
  [LineNumberTable(new byte[] {159, 36, 162, 106, 104, 104, 99, 101, 116, 169, 101, 111, 105, 104, 137, 164, 104, 101, 101, 200, 106, 108, 116, 104})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual int AddImage(java.awt.Image image, XlsImageWriter.ImageFormat fileType, DrawingGroupData cellRecord, ArrayList blocks)
  {
    // The image is counted as used even when it already sits in the cache.
    int imageId = this.RegisterImage(image, fileType);
    int shapeCount = cellRecord.GetShapeCount();
    int referenceIndex = cellRecord.GetReferenceIndex();
    int shapeId = -1;
    // -1 means the cell has no id block yet; otherwise the next free id comes from its reference,
    // or -1 once that block's 1024 ids are spent.
    if (referenceIndex != -1)
    {
      XlsImageWriter.ImageReference reference = (XlsImageWriter.ImageReference) this.imageReferences.elementAt(referenceIndex);
      shapeId = XlsImageWriter.ImageReference.GetBlipId(reference);
    }
    // Opening a new block: a first reference with index 0 starts at id 1024, a reference with
    // index 2 at 3072.
    if (shapeId < 0)
    {
      XlsImageWriter.ImageReference newReference = this.CreateReference(cellRecord.GetDrawingId());
      referenceIndex = XlsImageWriter.ImageReference.GetIndex(newReference);
      cellRecord.SetReferenceIndex(referenceIndex);
      shapeId = XlsImageWriter.ImageReference.GetBlipId(newReference);
      // A cell with no shapes first takes the block's first id for its group shape, so the picture
      // gets the next id: for index 0, group 1024 and picture 1025.
      if (shapeCount == 0)
      {
        cellRecord.SetGroupShapeId(shapeId);
        ++shapeCount;
        ++shapeId;
        XlsImageWriter.ImageReference.Advance(newReference);
      }
    }
    // With the trace above, maxShapeId becomes 1026.
    this.maxShapeId = shapeId + 1;
    cellRecord.AddPicture(shapeCount, imageId, shapeId, blocks);
    // Advancing after AddPicture moves the block past the picture's id, so the next call on this
    // reference receives the following id.
    XlsImageWriter.ImageReference currentReference = (XlsImageWriter.ImageReference) this.imageReferences.elementAt(referenceIndex);
    XlsImageWriter.ImageReference.Advance(currentReference);
    return shapeCount;
  }

  // Appends a new group whose index is the current vector size, so indices run 0, 1, 2 in call
  // order.
  [LineNumberTable(new byte[] {158, 244, 162, 105, 140, 141, 110, 110})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual DrawingGroupData CreateDrawingGroup()
  {
    if (this.drawingGroups == null)
      this.drawingGroups = new Vector();
    int index = this.drawingGroups.size();
    DrawingGroupData group = new DrawingGroupData(index, this.groupSettings);
    this.drawingGroups.add(group);
    return group;
  }

  // Writes each UTF-16 code unit of the string with writeInversShort and then a zero terminator;
  // an empty string yields just the terminator.
  [LineNumberTable(new byte[] {158, 240, 162, 103, 108, 105, 9, 199, 104, 136, 123, 101})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static byte[] EncodeUtf16(string str)
  {
    MemoryStream memoryStream = new MemoryStream();
    for (int index = 0; index < str.Length; ++index)
      memoryStream.writeInversShort((short) str[index]);
    memoryStream.writeInversShort(0);
    byte[] byteArray = memoryStream.toByteArray();
    // An error while closing is ignored, since the bytes have already been copied out.
    try
    {
      memoryStream.close();
    }
    catch (Exception)
    {
    }
    return byteArray;
  }

  // Fills the two size arrays indexed by image id and returns the byte size of the blip store
  // contents.
  [Signature("(I[I[ILjava/util/Collection<Lcom/solrivik/report/cl$b;>;)I")]
  [LineNumberTable(new byte[] {159, 56, 162, 99, 106, 99, 126, 107, 100, 131, 131, 100, 102, 137, 234, 74, 233, 41, 234, 90})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private int ComputeBlipSizes(int count, int[] entrySizes, int[] blipSizes, Collection images)
  {
    int total = 0;
    for (int index = 0; index < count; ++index)
    {
      // Ids are 0..count-1 in registration order, so each id is looked up by a linear scan of the
      // cached values.
      XlsImageWriter.CachedImage image = null;
      Iterator iterator = images.iterator();
      while (iterator.hasNext())
      {
        XlsImageWriter.CachedImage next = (XlsImageWriter.CachedImage) iterator.next();
        if (XlsImageWriter.CachedImage.GetId(next) == index)
        {
          image = next;
          break;
        }
      }
      if (image != null)
      {
        // Example: 1000 data bytes give a blip of 1017 (16 checksum bytes, one marker byte, data),
        // an entry of 1061 (36 fixed bytes plus an 8-byte blip header), and add 1069 to the total
        // with the entry header.
        blipSizes[index] = 17 + XlsImageWriter.CachedImage.GetData(image).Length;
        entrySizes[index] = 44 + blipSizes[index];
        total += 8 + entrySizes[index];
      }
    }
    return total;
  }

  // Writes the whole container whose size WriteImages worked out in advance; every size argument
  // must match what is written here, or the headers disagree with the contents.
  [Signature("(I[I[ILjava/util/Collection<Lcom/solrivik/report/cl$b;>;ILcom/solrivik/shared/utils/MemoryStream;IIII)Lcom/solrivik/shared/utils/MemoryStream;")]
  [LineNumberTable(new byte[] {159, 97, 98, 139, 99, 99, 99, 100, 164, 111, 237, 69, 111, 139, 205, 203, 100, 115, 149, 237, 61, 233, 69, 201, 242, 69, 115, 117, 208, 238, 58, 233, 83, 112, 142, 236, 71, 100, 127, 2, 108, 101, 131, 163, 125, 140, 115, 115, 110, 236, 69, 109, 110, 232, 69, 104, 104, 104, 200, 113, 110, 110, 236, 69, 206, 234, 11, 236, 160, 71, 201, 163, 118, 110, 111, 48, 233, 74})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private MemoryStream BuildDrawingGroup(
    int count,
    int[] entrySizes,
    int[] blipSizes,
    Collection images,
    int blipStoreSize,
    MemoryStream optRecord,
    int referenceCount,
    int dggSize,
    int splitMenuSize,
    int totalSize)
  {
    // Capacity of 8 + totalSize covers the container header plus its body.
    MemoryStream output = new MemoryStream(8 + totalSize);
    new EscherRecordHeader(EscherRecordHeader.EscherRecordType.DggContainer, totalSize).WriteHeader(output);
    new EscherRecordHeader(EscherRecordHeader.EscherRecordType.Dgg, dggSize).WriteHeader(output);
    output.writeInverseInt(this.maxShapeId);
    // One more than the number of id blocks, then the total shape count over all groups and the
    // group count.
    output.writeInverseInt(referenceCount + 1);
    int shapeCount = 0;
    for (int index = 0; index < this.drawingGroups.size(); ++index)
    {
      DrawingGroupData group = (DrawingGroupData) this.drawingGroups.elementAt(index);
      shapeCount += group.GetShapeCount();
    }
    output.writeInverseInt(shapeCount);
    output.writeInverseInt(this.drawingGroups.size());
    // Two ints per id block, the drawing key plus one and the number of ids used, matching the
    // 2-per-reference part of dggSize.
    for (int index = 0; index < this.imageReferences.size(); ++index)
    {
      XlsImageWriter.ImageReference reference = (XlsImageWriter.ImageReference) this.imageReferences.elementAt(index);
      output.writeInverseInt(XlsImageWriter.ImageReference.GetKey(reference) + 1);
      output.writeInverseInt(XlsImageWriter.ImageReference.GetOffset(reference));
    }
    // The blip store header carries the image count and the size from ComputeBlipSizes.
    new EscherRecordHeader(EscherRecordHeader.EscherRecordType.BstoreContainer, count, blipStoreSize).WriteHeader(output);
    for (int index1 = 0; index1 < count; ++index1)
    {
      XlsImageWriter.CachedImage image = null;
      Iterator iterator = images.iterator();
      while (iterator.hasNext())
      {
        XlsImageWriter.CachedImage next = (XlsImageWriter.CachedImage) iterator.next();
        if (XlsImageWriter.CachedImage.GetId(next) == index1)
        {
          image = next;
          break;
        }
      }
      // The per-entry fields written after this header add up to the 36 fixed bytes counted in
      // ComputeBlipSizes.
      new EscherRecordHeader(EscherRecordHeader.EscherRecordType.BSEntry, XlsImageWriter.CachedImage.GetFormat(image).GetCode(), entrySizes[index1]).WriteHeader(output);
      output.write(XlsImageWriter.ImageFormat.CodeOf(XlsImageWriter.CachedImage.GetFormat(image)));
      output.write(XlsImageWriter.ImageFormat.CodeOf(XlsImageWriter.CachedImage.GetFormat(image)));
      output.write(XlsImageWriter.CachedImage.GetChecksum(image));
      output.writeInversShort(byte.MaxValue);
      // The blip size plus 8 is the length of the blip record including its own header.
      output.writeInverseInt(blipSizes[index1] + 8);
      output.writeInverseInt(XlsImageWriter.CachedImage.GetUseCount(image));
      output.writeInverseInt(0);
      output.write(0);
      output.write(0);
      output.write(0);
      output.write(0);
      // Blip payload: the 16-byte checksum, one marker byte, then the encoded image bytes.
      new EscherRecordHeader(EscherRecordHeader.EscherRecordType.BlipPng, blipSizes[index1]).WriteHeader(output);
      output.write(XlsImageWriter.CachedImage.GetChecksum(image));
      output.write(byte.MaxValue);
      output.write(XlsImageWriter.CachedImage.GetData(image));
      // Drops the encoded bytes once copied; after this loop the cache holds no image data, so
      // these sizes cannot be computed again.
      XlsImageWriter.CachedImage.SetData(image, null);
    }
    // The property record already contains its own header, so it is copied as is.
    optRecord.writeTo(output);
    // The header carries the color count with a byte size of four per color.
    new EscherRecordHeader(EscherRecordHeader.EscherRecordType.SplitMenuColors, this.splitMenuColors.Length, splitMenuSize).WriteHeader(output);
    for (int index2 = 0; index2 < this.splitMenuColors.Length; ++index2)
      output.writeInverseInt(this.splitMenuColors[index2]);
    return output;
  }

  // Inserts the block before the first existing block with a larger property id, keeping the list
  // in ascending order; equal ids stay in insertion order after earlier ones.
  [LineNumberTable(new byte[] {159, 18, 130, 105, 140, 99, 136, 113, 115, 106, 110, 99, 227, 59, 231, 72, 100, 143})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void AddBlock(DrawingBlock block)
  {
    if (this.drawingBlocks == null)
      this.drawingBlocks = new Vector();
    bool flag = false;
    int key = block.GetPropertyId();
    for (int index = 0; index < this.drawingBlocks.size(); ++index)
    {
      DrawingBlock existing = (DrawingBlock) this.drawingBlocks.elementAt(index);
      if (key < existing.GetPropertyId())
      {
        this.drawingBlocks.insertElementAt(block, index);
        flag = true;
        break;
      }
    }
    if (flag)
      return;
    // Reached when no larger id exists, including the first block.
    this.drawingBlocks.addElement(block);
  }

  // Returns the cached id for the image, encoding it to PNG only the first time; on repeats the
  // passed file type is ignored and only the use count grows.
  [LineNumberTable(new byte[] {159, 118, 162, 115, 100, 104, 109, 107, 143, 131, 135})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private int RegisterImage(java.awt.Image image, XlsImageWriter.ImageFormat fileType)
  {
    XlsImageWriter.CachedImage cached = (XlsImageWriter.CachedImage) this.imageCache.get(image);
    if (cached == null)
    {
      byte[] pngImageData = PNGEncoder.getPNGImageData(image);
      // The cache size before insertion becomes the new id, so ids run 0, 1, 2 without gaps.
      int size = this.imageCache.size();
      cached = new XlsImageWriter.CachedImage(fileType, size, pngImageData, null);
      this.imageCache.put(image, cached);
    }
    else
      XlsImageWriter.CachedImage.RegisterUse(cached);
    return XlsImageWriter.CachedImage.GetId(cached);
  }

  // The new reference's index is its position in the list and its key is the drawing id passed in.
  [LineNumberTable(new byte[] {159, 1, 98, 105, 140, 115, 110})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private XlsImageWriter.ImageReference CreateReference(int key)
  {
    if (this.imageReferences == null)
      this.imageReferences = new Vector();
    XlsImageWriter.ImageReference reference = new XlsImageWriter.ImageReference(this.imageReferences.size(), key);
    this.imageReferences.add(reference);
    return reference;
  }

  // Adds the three default property blocks; a failure is only logged, so construction continues
  // with the blocks that succeeded.
  [LineNumberTable(new byte[] {159, 27, 162, 99, 103, 131, 110, 186, 3, 98, 167, 104, 131, 112, 189, 3, 99, 168, 104, 131, 112, 189, 3, 99, 136})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private void InitDefaultBlocks()
  {
    int firstValue = 524296;
    try
    {
      this.AddBlock(new DrawingBlock(DrawingBlock.BlockKind.FitTextToShape, firstValue, null));
    }
    catch (Exception ex)
    {
      BaseUtils.printStackTrace(ex);
    }
    int secondValue = 134217793;
    try
    {
      this.AddBlock(new DrawingBlock(DrawingBlock.BlockKind.FillColor, secondValue, null));
    }
    catch (Exception ex)
    {
      BaseUtils.printStackTrace(ex);
    }
    int thirdValue = 134217792;
    try
    {
      this.AddBlock(new DrawingBlock(DrawingBlock.BlockKind.LineColor, thirdValue, null));
    }
    catch (Exception ex)
    {
      BaseUtils.printStackTrace(ex);
    }
  }

  // Builds the property table record: a header with block count and total length, every block's
  // fixed part, then all complex parts after them.
  [LineNumberTable(new byte[] {159, 12, 130, 231, 71, 109, 131, 99, 127, 6, 107, 106, 131, 99, 111, 170, 100, 100, 168, 105, 117, 11, 233, 69, 101, 137})]
  [MethodImpl(MethodImplOptions.NoInlining)]
  private MemoryStream BuildOptRecord()
  {
    MemoryStream memoryStream = new MemoryStream();
    int blockCount = this.drawingBlocks.size();
    int hasComplexData = 0;
    int totalLength = 0;
    Iterator iterator = this.drawingBlocks.iterator();
    while (iterator.hasNext())
    {
      DrawingBlock block = (DrawingBlock) iterator.next();
      totalLength += block.getLength();
      if (block.HasComplexData())
        hasComplexData = 1;
    }
    new EscherRecordHeader(EscherRecordHeader.EscherRecordType.Opt, blockCount, totalLength).WriteHeader(memoryStream);
    MemoryStream complexStream = null;
    // The side stream exists only if some block reports complex data; otherwise each Write
    // receives null for it.
    if (hasComplexData != 0)
      complexStream = new MemoryStream();
    for (int index = 0; index < blockCount; ++index)
    {
      DrawingBlock block = (DrawingBlock) this.drawingBlocks.elementAt(index);
      block.Write(memoryStream, complexStream);
    }
    // Complex data follows all fixed entries, in block order.
    if (complexStream != null)
      complexStream.writeTo(memoryStream);
    return memoryStream;
  }

  // Writes the drawing group to memStream as consecutive chunks, each preceded by a short type and
  // a short length.
  [LineNumberTable(new byte[]
  {
    159, 113, 130, 109, 100, 109, 194, 104, 104, 141, 109, 105, 110, 107, 108, 140,
    174, 114, 200, 106, 100, 102, 111, 101, 174, 137, 105, 109, 104, 104, 99, 99
  })]
  [MethodImpl(MethodImplOptions.NoInlining)]
  internal virtual void WriteImages(MemoryStream memStream)
  {
    int count = this.imageCache.size();
    // With no images nothing is written apart from a warning.
    if (count == 0)
    {
      BaseUtils.warning("xls export: no images saved");
      return;
    }
    int[] entrySizes = new int[count];
    int[] blipSizes = new int[count];
    Collection images = this.imageCache.values();
    int blipStoreSize = this.ComputeBlipSizes(count, entrySizes, blipSizes, images);
    MemoryStream optRecord = this.BuildOptRecord();
    int referenceCount = this.imageReferences.size();
    // Four fixed ints plus two per id block, four bytes each: two blocks give (4 + 4) * 4 = 32
    // bytes.
    int dggSize = (4 + referenceCount * 2) * 4;
    int splitMenuSize = this.splitMenuColors.Length * 4;
    // Adds the Dgg header, blip store header and split menu header (8 each) to their contents; the
    // property record size already includes its header.
    int totalSize = 8 + dggSize + 8 + blipStoreSize + optRecord.size() + 8 + splitMenuSize;
    MemoryStream drawingGroup = this.BuildDrawingGroup(count, entrySizes, blipSizes, images, blipStoreSize, optRecord, referenceCount, dggSize, splitMenuSize, totalSize);
    int remaining = drawingGroup.size();
    int offset = 0;
    while (remaining > 0)
    {
      // A 20000-byte group is written as 8224, 8224 and 3552 byte chunks.
      int chunk = java.lang.Math.min(remaining, 8224 /*0x2020*/);
      // Only the first chunk is tagged 235; every following chunk is tagged 60.
      if (offset == 0)
        memStream.writeInversShort(235);
      else
        memStream.writeInversShort(60);
      memStream.writeInversShort(chunk);
      drawingGroup.writeTo(memStream, offset, chunk);
      offset += chunk;
      remaining -= chunk;
    }
  }

  // Serialization is handed to the IKVM helper, which serializes the object's fields.
  [SecurityCritical]
  [HideFromJava]
  protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
  {
    Serialization.writeObject(this, info);
  }

  void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
  {
    this.GetObjectData(info, context);
  }

  // Restores the fields through the same helper used by GetObjectData.
  [HideFromJava]
  protected XlsImageWriter(SerializationInfo info, StreamingContext ctx)
  {
    Serialization.readObject(this, info);
  }

  // Image file kinds, each with a code written into the blip store entry and a size value.
  [Serializable]
  [InnerClass(null, Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
  [Signature("Ljava/lang/Enum<Lcom/solrivik/report/cl$c;>;")]
  internal sealed class ImageFormat : java.lang.Enum
  {
    public static XlsImageWriter.ImageFormat Png;
    public static XlsImageWriter.ImageFormat Jpg;
    private int code;
    private int size;

    [Signature("(II)V")]
    [LineNumberTable(new byte[] {159, 130, 162, 107, 104, 105})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private ImageFormat(string name, int ordinal, int code, int size)
      : base(name, ordinal)
    {
      this.code = code;
      this.size = size;
    }

    [LineNumberTable(61)]
    internal int GetCode()
    {
      return this.code;
    }

    [LineNumberTable(69)]
    internal int GetSize()
    {
      return this.size;
    }

    /// <summary>
    /// Static access to the code, the same value as GetCode.
    /// </summary>
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [LineNumberTable(39)]
    internal static int CodeOf(XlsImageWriter.ImageFormat format)
    {
      return format.code;
    }

    /// <summary>
    /// Png has ordinal 0 and code 6; Jpg has ordinal 1 and code 5.
    /// </summary>
    static ImageFormat()
    {
      XlsImageWriter.ImageFormat.Png = new XlsImageWriter.ImageFormat("PNG", 0, 6, 1760);
      XlsImageWriter.ImageFormat.Jpg = new XlsImageWriter.ImageFormat("JPG", 1, 5, 1130);
    }
  }

  // One encoded image in the cache: its id, format, checksum bytes, PNG data and the number of
  // times it was added.
  [InnerClass(null, Modifiers.Static | Modifiers.Private)]
  internal class CachedImage : java.lang.Object
  {
    private XlsImageWriter.ImageFormat format;
    private int id;
    private byte[] checksum;
    private byte[] data;
    private int useCount;

    /// <summary>
    /// Forwards to the private constructor; the access argument is not read, and the shown caller
    /// passes null.
    /// </summary>
    [Modifiers(Modifiers.Synthetic)]
    [LineNumberTable(378)]
    [HideFromJava]
    internal CachedImage(XlsImageWriter.ImageFormat format, int id, byte[] data, XlsImageWriter.ImageCachePrivateAccess access)
      : this(format, id, data)
    {
    }

    [LineNumberTable(378)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    internal static void RegisterUse(XlsImageWriter.CachedImage image)
    {
      image.IncrementUseCount();
    }

    /// <summary>
    /// Returns the value it stored; BuildDrawingGroup uses it with null to release the bytes.
    /// </summary>
    [LineNumberTable(378)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    internal static byte[] SetData(XlsImageWriter.CachedImage image, byte[] data)
    {
      return image.data = data;
    }

    [LineNumberTable(378)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    internal static int GetId(XlsImageWriter.CachedImage image)
    {
      return image.id;
    }

    [LineNumberTable(378)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    internal static XlsImageWriter.ImageFormat GetFormat(XlsImageWriter.CachedImage image)
    {
      return image.format;
    }

    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    [LineNumberTable(378)]
    internal static byte[] GetChecksum(XlsImageWriter.CachedImage image)
    {
      return image.checksum;
    }

    [LineNumberTable(378)]
    [Modifiers(Modifiers.Static | Modifiers.Synthetic)]
    [HideFromJava]
    internal static int GetUseCount(XlsImageWriter.CachedImage image)
    {
      return image.useCount;
    }

    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [LineNumberTable(378)]
    [HideFromJava]
    internal static byte[] GetData(XlsImageWriter.CachedImage image)
    {
      return image.data;
    }

    /// <summary>
    /// Data must be non-null, since it is hashed with Adler-32 here.
    /// </summary>
    [LineNumberTable(new byte[]{159, 43, 66, 233, 52, 206, 232, 73, 104, 104, 136, 103, 104, 136, 103, 106, 19, 199
    })]
    [MethodImpl(MethodImplOptions.NoInlining)]
    private CachedImage(XlsImageWriter.ImageFormat fileType, int index, byte[] data)
    {
      this.checksum = new byte[16];
      // Starts at one because creation is the first use; later uses go through RegisterUse.
      this.useCount = 1;
      this.format = fileType;
      this.id = index;
      this.data = data;
      java.util.zip.Adler32 adler32 = new java.util.zip.Adler32();
      adler32.update(data);
      long value = adler32.getValue();
      for (int index1 = 0; index1 < 8; ++index1)
      {
        value >>= 8 * index1;
        this.checksum[index1] = (byte) (value & 255L);
      }
    }

    [LineNumberTable(new byte[] {159, 39, 98, 111})]
    private void IncrementUseCount()
    {
      ++this.useCount;
    }
  }

  // Empty class with no state or behaviour; it appears only as a parameter type of the CachedImage
  // constructor above.
  [SpecialName]
  [InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
  [EnclosingMethod(null, null, null)]
  [Modifiers(Modifiers.Synthetic | Modifiers.Synchronized)]
  internal class ImageCachePrivateAccess : java.lang.Object
  {
    [HideFromJava]
    internal ImageCachePrivateAccess()
    {
    }
  }

  // An id block for one drawing key: ids start at 1024 times (index + 1) and offset counts how
  // many have been handed out.
  [InnerClass(null, Modifiers.Static | Modifiers.Private)]
  internal class ImageReference : java.lang.Object
  {
    /// <summary>
    /// Position in imageReferences and the block number; key is the drawing id written to the Dgg
    /// record plus one.
    /// </summary>
    private int index;
    private int offset;
    private int key;

    [LineNumberTable(new byte[] {158, 252, 66, 105, 104, 104})]
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal ImageReference(int index, int key)
    {
      this.index = index;
      this.key = key;
    }

    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [LineNumberTable(573)]
    [HideFromJava]
    internal static int GetKey(XlsImageWriter.ImageReference reference)
    {
      return reference.key;
    }

    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [LineNumberTable(573)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [HideFromJava]
    internal static int GetOffset(XlsImageWriter.ImageReference reference)
    {
      return reference.CurrentOffset();
    }

    [LineNumberTable(573)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [HideFromJava]
    internal static int GetBlipId(XlsImageWriter.ImageReference reference)
    {
      return reference.CalculateShapeId();
    }

    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [LineNumberTable(573)]
    [HideFromJava]
    internal static int GetIndex(XlsImageWriter.ImageReference reference)
    {
      return reference.index;
    }

    [LineNumberTable(573)]
    [Modifiers(Modifiers.Synthetic | Modifiers.Static)]
    [MethodImpl(MethodImplOptions.NoInlining)]
    [HideFromJava]
    internal static void Advance(XlsImageWriter.ImageReference reference)
    {
      reference.IncrementOffset();
    }

    /// <summary>
    /// Returns -1 once 1024 ids are used; index 1 with offset 3 gives 2051.
    /// </summary>
    [LineNumberTable(new byte[] {158, 250, 130, 99, 110, 151})]
    private int CalculateShapeId()
    {
      int shapeId = -1;
      if (this.offset < 1024 /*0x0400*/)
        shapeId = 1024 /*0x0400*/ * (this.index + 1) + this.offset;
      return shapeId;
    }

    [LineNumberTable(605)]
    private int CurrentOffset()
    {
      return this.offset;
    }

    [LineNumberTable(new byte[] {158, 246, 130, 111})]
    private void IncrementOffset()
    {
      ++this.offset;
    }
  }
}
