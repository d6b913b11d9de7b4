/*
 * Wraps an AWT image that is held either decoded (srcImage) or as encoded bytes (rawData), and
 * converts between the two forms lazily, caching each result. Almost every Image and BufferedImage
 * call is forwarded through getBI. getBI decodes rawData via getImage, or redraws a
 * non-BufferedImage source into an ARGB BufferedImage and keeps that copy in srcImage. getRawData
 * does the reverse: it encodes to PNG for four-band images and to JPEG otherwise, then caches the
 * bytes. Java serialization writes a boolean tag followed by either a raster plus color model
 * (zipped above a pixel limit) or length-prefixed raw bytes, and the .NET ISerializable path hands
 * off to the same machinery.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using IKVM.Attributes;
using IKVM.Runtime;
using cytanor.lib.io;
using javax.imageio;
using javax.imageio.metadata;
using javax.imageio.stream;
using java.awt;
using java.awt.image;
using java.io;
using java.lang;
using java.nio.charset;
using java.util;
using java.util.zip;
using ikvm.@internal;

namespace cytanor.cache.image
{
    
    /// <summary>
    /// The constructor guarantees that at least one of srcImage or non-empty rawData is set, so
    /// every accessor can reach a decoded or encoded form.
    /// </summary>
    [Implements(new string[]
    {
        "cytanor.cache.SolrivikSerializable",
        "cytanor.cache.MemorySize",
        "java.io.Serializable"
    })]
    [Signature("Lcom/solrivik/cache/image/DummyIntermediateImage;Lcom/solrivik/cache/SolrivikSerializable<Lcom/solrivik/cache/image/SerializableImage;Lcom/solrivik/cache/image/ImageSerializer;>;Lcom/solrivik/cache/MemorySize;Ljava/io/Serializable;")]
    [SourceFile("SourceFile")]
    [Serializable]
    public class SerializableImage : DummyIntermediateImage, SolrivikSerializable, MemorySize, java.io.Serializable.__Interface, ISerializable
    {
        [LineNumberTable(new byte[]
        {
            159, 122, 162, 105, 159, 
            47
        })]
        public override string toString()
        {
            // When a decoded image exists, its size is reported without forcing a BufferedImage
            // conversion; only the raw-bytes-only case decodes through getBI and uses
            // BufferedImage's own text.
            bool flag = this.srcImage != null;
            string result;
            if (flag)
            {
                result = new StringBuilder().append("Image(").append(this.srcImage.getWidth(null)).append("x").append(this.srcImage.getHeight(null)).append(")")
                    .toString();
            }
            else
            {
                result = this.getBI().toString();
            }
            return result;
        }

        [LineNumberTable(new byte[]
        {
            159, 119, 130, 
            111
        })]
        public override void addTileObserver(TileObserver to)
        {
            // Like the other forwarding members, this may trigger decoding or an ARGB redraw on
            // its first call, because getBI materializes the BufferedImage on demand.
            this.getBI().addTileObserver(to);
        }

        [LineNumberTable(new byte[]
        {
            159, 117, 129, 
            67, 111
        })]
        public override void coerceData(bool isAlphaPremultiplied)
        {
            int num = isAlphaPremultiplied ? 1 : 0;
            this.getBI().coerceData(num != 0);
        }

        [LineNumberTable(110)]
        public override WritableRaster copyData(WritableRaster outRaster)
        {
            return this.getBI().copyData(outRaster);
        }

        [LineNumberTable(118)]
        public override Graphics2D createGraphics()
        {
            return this.getBI().createGraphics();
        }

        [LineNumberTable(126)]
        public override WritableRaster getAlphaRaster()
        {
            return this.getBI().getAlphaRaster();
        }

        [LineNumberTable(134)]
        public override ColorModel getColorModel()
        {
            return this.getBI().getColorModel();
        }

        [LineNumberTable(142)]
        public override Raster getData()
        {
            return this.getBI().getData();
        }

        [LineNumberTable(150)]
        public override Raster getData(Rectangle rect)
        {
            return this.getBI().getData(rect);
        }

        [LineNumberTable(158)]
        public override int getHeight()
        {
            return this.getBI().getHeight();
        }

        [LineNumberTable(new byte[]
        {
            158, 244, 130, 137, 191, 
            10, 3, 98, 173
        })]
        public virtual Image getImage()
        {
            // Decoding happens once; the result is cached in srcImage. ImageIO.read returns null
            // when no reader recognizes the bytes, in which case srcImage stays null and the next
            // call tries again.
            bool flag = this.srcImage == null;
            if (flag)
            {
                try
                {
                    this.srcImage = ImageIO.read(new cytanor.lib.io.FastByteArrayInputStream(this.rawData));
                }
                catch (IOException ex)
                {
                    // The checked IOException is rethrown as an unchecked IllegalStateException,
                    // so callers of this accessor see no checked exception.
                    IOException ex2 = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                    IOException ex3 = ex2;
                    throw new IllegalStateException(ex3);
                }
            }
            return this.srcImage;
        }

        [LineNumberTable(166)]
        public override int getMinTileX()
        {
            return this.getBI().getMinTileX();
        }

        [LineNumberTable(174)]
        public override int getMinTileY()
        {
            return this.getBI().getMinTileY();
        }

        [LineNumberTable(182)]
        public override int getMinX()
        {
            return this.getBI().getMinX();
        }

        [LineNumberTable(190)]
        public override int getMinY()
        {
            return this.getBI().getMinY();
        }

        [LineNumberTable(198)]
        public override int getNumXTiles()
        {
            return this.getBI().getNumXTiles();
        }

        [LineNumberTable(206)]
        public override int getNumYTiles()
        {
            return this.getBI().getNumYTiles();
        }

        [LineNumberTable(new byte[]
        {
            159, 6, 98, 140, 110, 
            143, 127, 6, 104, 113, 
            103, 131, 103, 100, 159, 
            2, 102, 159, 18, 223, 
            21, 3, 99, 132, 136, 
            127, 41, 106, 114, 104, 
            132, 102, 151, 222, 3, 
            99, 142, 101, 191, 17, 
            141
        })]
        public virtual byte[] getRawData()
        {
            // Encoding runs only when no bytes are cached yet. If rawData was supplied to the
            // constructor, it is returned unchanged even when an image was also given.
            bool flag = this.rawData == null;
            if (flag)
            {
                BufferedImage bufferedImage;
                object obj;
                // A RenderedImage can be handed to the image writers directly; any other Image is
                // first drawn into a TYPE_INT_ARGB BufferedImage so the writers get pixel data.
                if (this.srcImage is RenderedImage)
                {
                    obj = (RenderedImage)this.srcImage;
                }
                else
                {
                    bufferedImage = new BufferedImage(this.srcImage.getWidth(null), this.srcImage.getHeight(null), BufferedImage.TYPE_INT_ARGB);
                    Graphics graphics = bufferedImage.getGraphics();
                    graphics.drawImage(this.srcImage, 0, 0, null);
                    graphics.dispose();
                    obj = bufferedImage;
                }
                FastByteArrayOutputStream fastByteArrayOutputStream = new FastByteArrayOutputStream();
                bool flag2 = true;
                object obj2 = obj;
                RenderedImage renderedImage = (obj2 != null) ? (obj2 as RenderedImage) : null;
                // The band count picks the format. Four bands (for example ARGB) go to PNG so the
                // alpha channel survives; any other count goes to JPEG, which has no alpha.
                int numBands = renderedImage.getSampleModel().getNumBands();
                try
                {
                    bool flag3 = numBands == 4;
                    if (flag3)
                    {
                        object obj3 = obj;
                        string suffix = "png";
                        MemoryCacheImageOutputStream output = new MemoryCacheImageOutputStream(fastByteArrayOutputStream);
                        string suffix2 = suffix;
                        object obj4 = obj3;
                        RenderedImage image = (obj4 != null) ? (obj4 as RenderedImage) : null;
                        // ImageIO.write returns false rather than throwing when no registered
                        // writer accepts this image's layout, which routes control to the fallback
                        // below.
                        flag2 = ImageIO.write(image, suffix2, output);
                    }
                    else
                    {
                        object obj5 = obj;
                        OutputStream os = fastByteArrayOutputStream;
                        object obj6 = obj5;
                        RenderedImage ri = (obj6 != null) ? (obj6 as RenderedImage) : null;
                        this.writeJPG(ri, os);
                    }
                }
                catch (IOException ex)
                {
                    // A write failure here is not fatal; clearing the flag sends control into the
                    // redraw-and-retry path.
                    IOException ex2 = ByteCodeHelper.MapException<IOException>(ex, ByteCodeHelper.MapFlags.NoRemapping);
                    IOException ex3 = ex2;
                    flag2 = false;
                }
                bool flag4 = !flag2;
                if (flag4)
                {
                    // A fresh stream discards whatever partial output the failed attempt left
                    // behind.
                    fastByteArrayOutputStream = new FastByteArrayOutputStream();
                    // The image is redrawn into a standard layout that writers accept: 2 is
                    // TYPE_INT_ARGB for four bands, and 1 is TYPE_INT_RGB otherwise. For example,
                    // an image with three bands becomes TYPE_INT_RGB and is written as JPEG.
                    bufferedImage = new BufferedImage(renderedImage.getWidth(), renderedImage.getHeight(), (numBands == 4) ? 2 : 1);
                    Graphics graphics2 = bufferedImage.getGraphics();
                    graphics2.drawImage((Image)obj, 0, 0, null);
                    graphics2.dispose();
                    bool flag5 = true;
                    try
                    {
                        bool flag6 = numBands == 4;
                        if (flag6)
                        {
                            flag5 = ImageIO.write(bufferedImage, "png", new MemoryCacheImageOutputStream(fastByteArrayOutputStream));
                        }
                        else
                        {
                            this.writeJPG(bufferedImage, fastByteArrayOutputStream);
                        }
                    }
                    catch (IOException ex4)
                    {
                        IOException ex5 = ByteCodeHelper.MapException<IOException>(ex4, ByteCodeHelper.MapFlags.NoRemapping);
                        // Unlike the first attempt, an IOException on the retry is fatal.
                        throw new IllegalStateException(ex5);
                    }
                    bool flag7 = !flag5;
                    // Only the PNG branch can leave flag5 false; the JPEG path signals failure
                    // solely by exception.
                    if (flag7)
                    {
                        string msg = new StringBuilder().append("Unable to write image '").append(obj).append("', most likely an approriate writer SPI is missing.")
                            .toString();
                        throw new IllegalStateException(msg);
                    }
                }
                // Caching the bytes means later calls and serialization reuse them without
                // encoding again.
                this.rawData = fastByteArrayOutputStream.toByteArray();
            }
            return this.rawData;
        }

        [LineNumberTable(230)]
        public override int[] getRGB(int startX, int startY, int w, int h, int[] rgbArray, int offset, int scansize)
        {
            return this.getBI().getRGB(startX, startY, w, h, rgbArray, offset, scansize);
        }

        [LineNumberTable(238)]
        public override int getRGB(int x, int y)
        {
            return this.getBI().getRGB(x, y);
        }

        [LineNumberTable(246)]
        public override WritableRaster getRaster()
        {
            return this.getBI().getRaster();
        }

        [LineNumberTable(254)]
        public override SampleModel getSampleModel()
        {
            return this.getBI().getSampleModel();
        }

        [LineNumberTable(262)]
        public override Vector getSources()
        {
            return this.getBI().getSources();
        }

        [LineNumberTable(270)]
        public override BufferedImage getSubimage(int x, int y, int w, int h)
        {
            return this.getBI().getSubimage(x, y, w, h);
        }

        [LineNumberTable(278)]
        public override Raster getTile(int tileX, int tileY)
        {
            return this.getBI().getTile(tileX, tileY);
        }

        [LineNumberTable(286)]
        public override int getTileGridXOffset()
        {
            return this.getBI().getTileGridXOffset();
        }

        [LineNumberTable(294)]
        public override int getTileGridYOffset()
        {
            return this.getBI().getTileGridYOffset();
        }

        [LineNumberTable(302)]
        public override int getTileHeight()
        {
            return this.getBI().getTileHeight();
        }

        [LineNumberTable(310)]
        public override int getTileWidth()
        {
            return this.getBI().getTileWidth();
        }

        [LineNumberTable(318)]
        public override int getTransparency()
        {
            return this.getBI().getTransparency();
        }

        [LineNumberTable(326)]
        public override int getType()
        {
            return this.getBI().getType();
        }

        [LineNumberTable(334)]
        public override int getWidth()
        {
            return this.getBI().getWidth();
        }

        [LineNumberTable(new byte[]
        {
            158, 248, 66, 118, 104, 
            104, 140, 109, 106, 106, 
            105
        })]
        private void writeJPG(RenderedImage ri, OutputStream os)
        {
            // Uses the first registered JPEG writer. Calling next on an empty iterator throws
            // NoSuchElementException, so the method needs at least one JPEG writer to be present.
            ImageWriter imageWriter = (ImageWriter)ImageIO.getImageWritersByFormatName("jpg").next();
            ImageWriteParam defaultWriteParam = imageWriter.getDefaultWriteParam();
            // Mode 2 is ImageWriteParam.MODE_EXPLICIT, which is required for the explicit quality
            // of 0.9 to be honored instead of the writer's default.
            defaultWriteParam.setCompressionMode(2);
            defaultWriteParam.setCompressionQuality(0.9f);
            imageWriter.setOutput(new MemoryCacheImageOutputStream(os));
            // The image is wrapped with no thumbnails and no metadata, so only pixel data is
            // written.
            IIOImage iioimage = new IIOImage(ri, null, null);
            imageWriter.write(null, iioimage, defaultWriteParam);
            imageWriter.dispose();
        }

        [LineNumberTable(342)]
        public override WritableRaster getWritableTile(int tileX, int tileY)
        {
            return this.getBI().getWritableTile(tileX, tileY);
        }

        [LineNumberTable(350)]
        public override Point[] getWritableTileIndices()
        {
            return this.getBI().getWritableTileIndices();
        }

        [LineNumberTable(358)]
        public override bool hasTileWriters()
        {
            return this.getBI().hasTileWriters();
        }

        [LineNumberTable(366)]
        public override bool isAlphaPremultiplied()
        {
            return this.getBI().isAlphaPremultiplied();
        }

        [LineNumberTable(374)]
        public override bool isTileWritable(int tileX, int tileY)
        {
            return this.getBI().isTileWritable(tileX, tileY);
        }

        [LineNumberTable(new byte[]
        {
            159, 47, 130, 
            112
        })]
        public override void releaseWritableTile(int tileX, int tileY)
        {
            this.getBI().releaseWritableTile(tileX, tileY);
        }

        [LineNumberTable(new byte[]
        {
            159, 45, 130, 
            111
        })]
        public override void removeTileObserver(TileObserver to)
        {
            this.getBI().removeTileObserver(to);
        }

        [LineNumberTable(new byte[]
        {
            159, 43, 130, 
            111
        })]
        public override void setData(Raster r)
        {
            this.getBI().setData(r);
        }

        [LineNumberTable(438)]
        public override ImageCapabilities getCapabilities(GraphicsConfiguration gc)
        {
            return this.getBI().getCapabilities(gc);
        }

        [LineNumberTable(446)]
        public override Image getScaledInstance(int width, int height, int hints)
        {
            return this.getBI().getScaledInstance(width, height, hints);
        }

        [LineNumberTable(new byte[]
        {
            159, 41, 130, 
            121
        })]
        public override void setRGB(int startX, int startY, int w, int h, int[] rgbArray, int offset, int scansize)
        {
            this.getBI().setRGB(startX, startY, w, h, rgbArray, offset, scansize);
        }

        // Only this single-pixel overload locks on the instance; the bulk setRGB overload and the
        // other forwarders do not.
        [LineNumberTable(new byte[]
        {
            159, 39, 130, 
            113
        })]
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
        public override void setRGB(int x, int y, int rgb)
        {
            this.getBI().setRGB(x, y, rgb);
        }

        [LineNumberTable(new byte[]
        {
            159, 37, 130, 
            110
        })]
        public override void flush()
        {
            this.getBI().flush();
        }

        [LineNumberTable(430)]
        public override float getAccelerationPriority()
        {
            return this.getBI().getAccelerationPriority();
        }

        [LineNumberTable(new byte[]
        {
            159, 29, 130, 
            112
        })]
        public override void setAccelerationPriority(float priority)
        {
            this.getBI().setAccelerationPriority(priority);
        }

        [LineNumberTable(new byte[]
        {
            159, 26, 66, 103, 140, 
            104, 111, 115, 144, 99, 
            105, 146, 127, 0, 104, 
            113, 103, 131, 105, 104, 
            121, 105, 104, 115, 114, 
            106, 111, 104, 104, 114, 
            111, 104, 104, 99, 110, 
            142, 99, 104, 104, 110, 
            143
        })]
        private void writeObject(ObjectOutputStream stream)
        {
            // Writes the non-transient fields, which here is persistenceKey. srcImage and rawData
            // are marked NonSerialized and are written by hand below in a tagged form.
            stream.defaultWriteObject();
            // Cached encoded bytes take precedence. Pixel data is written only when no encoded
            // form exists yet.
            bool flag = this.rawData == null;
            if (flag)
            {
                Image image = this.srcImage;
                // The BufferedImage is written as-is only when both the raster and color model
                // serializers report they can handle it; otherwise it is redrawn into a supported
                // type.
                bool flag2 = !(image is BufferedImage) || !RasterSerializer.canWrite(((BufferedImage)image).getRaster()) || !ColorModelSerializer.canWrite(((BufferedImage)image).getColorModel());
                if (flag2)
                {
                    bool flag3 = true;
                    bool flag4 = image is BufferedImage;
                    if (flag4)
                    {
                        // A non-BufferedImage keeps hasAlpha true and is redrawn as TYPE_INT_ARGB.
                        // A BufferedImage whose color model has no alpha uses type 5,
                        // TYPE_3BYTE_BGR.
                        flag3 = ((BufferedImage)image).getColorModel().hasAlpha();
                    }
                    // getWidth and getHeight go through getBI, which may already have replaced a
                    // non-BufferedImage srcImage with an ARGB copy; getImage then returns that
                    // copy.
                    BufferedImage bufferedImage = new BufferedImage(this.getWidth(), this.getHeight(), flag3 ? 2 : 5);
                    Graphics graphics = bufferedImage.getGraphics();
                    graphics.drawImage(this.getImage(), 0, 0, null);
                    graphics.dispose();
                    image = bufferedImage;
                }
                BufferedImage bufferedImage2 = (BufferedImage)image;
                // A true tag tells readObject to expect a raster and color model rather than
                // length-prefixed bytes.
                stream.writeBoolean(true);
                // The pixel count decides compression with a strict greater-than. For example,
                // 1200x900 = 1,080,000 is zipped, while 1000x1000 = 1,000,000 is written
                // uncompressed.
                bool flag5 = bufferedImage2.getWidth() * bufferedImage2.getHeight() > 1000000;
                stream.writeBoolean(flag5);
                bool flag6 = flag5;
                if (flag6)
                {
                    // Two entries, "raster" and then "colormodel", are written through one
                    // ObjectOutputStream layered on the zip stream. Flushing before each
                    // closeEntry pushes buffered object data into the correct entry.
                    ZipOutputStream zipOutputStream = new ZipOutputStream(stream, StandardCharsets.UTF_8);
                    zipOutputStream.putNextEntry(new ZipEntry("raster"));
                    ObjectOutputStream objectOutputStream = new ObjectOutputStream(zipOutputStream);
                    RasterSerializer.write(bufferedImage2.getRaster(), objectOutputStream);
                    objectOutputStream.flush();
                    zipOutputStream.closeEntry();
                    zipOutputStream.putNextEntry(new ZipEntry("colormodel"));
                    ColorModelSerializer.write(bufferedImage2.getColorModel(), objectOutputStream);
                    objectOutputStream.flush();
                    zipOutputStream.closeEntry();
                }
                else
                {
                    RasterSerializer.write(bufferedImage2.getRaster(), stream);
                    ColorModelSerializer.write(bufferedImage2.getColorModel(), stream);
                }
            }
            else
            {
                // A false tag marks the encoded form. The int length written before the bytes lets
                // readObject size its buffer exactly.
                stream.writeBoolean(false);
                this.getRawData();
                stream.writeInt(this.rawData.Length);
                stream.write(this.rawData);
            }
        }

        [LineNumberTable(new byte[]
        {
            159, 13, 66, 103, 108, 
            168, 100, 104, 104, 105, 
            109, 104, 109, 99, 104, 
            136, 122, 99, 114, 143
        })]
        private void readObject(ObjectInputStream stream)
        {
            // The reads must mirror writeObject's order exactly: default fields, then the form
            // tag, then the compression flag or the byte length.
            stream.defaultReadObject();
            bool flag = stream.readBoolean();
            if (flag)
            {
                bool flag2 = stream.readBoolean();
                WritableRaster writableRaster;
                ColorModel colorModel;
                if (flag2)
                {
                    // Positions the stream at the "raster" entry, then replaces the local stream
                    // with a CacheObjectInputStream over the zip data so both serializers read
                    // decompressed content.
                    ZipInputStream zipInputStream = new ZipInputStream(stream);
                    zipInputStream.getNextEntry();
                    stream = new cytanor.classloader.ObjectStreams.CacheObjectInputStream(zipInputStream);
                    writableRaster = RasterSerializer.read((cytanor.classloader.ObjectStreams.CacheObjectInputStream)stream);
                    // Advances to the "colormodel" entry, which is written second, before the
                    // color model is read.
                    zipInputStream.getNextEntry();
                    colorModel = ColorModelSerializer.read((cytanor.classloader.ObjectStreams.CacheObjectInputStream)stream);
                }
                else
                {
                    writableRaster = RasterSerializer.read(stream);
                    colorModel = ColorModelSerializer.read(stream);
                }
                // The color model's premultiplied flag is reused, so the rebuilt BufferedImage
                // agrees with its raster's layout. Properties are null.
                this.srcImage = new BufferedImage(colorModel, writableRaster, colorModel.isAlphaPremultiplied(), null);
            }
            else
            {
                // Only the bytes are restored; srcImage stays null and is decoded lazily the first
                // time getImage or getBI is called.
                this.rawData = new byte[stream.readInt()];
                stream.readFully(this.rawData);
            }
        }

        [LineNumberTable(new byte[]
        {
            158, 234, 162, 135, 105, 
            140, 105, 113, 109, 104, 
            104, 132, 159, 7, 100, 
            131, 100, 131, 100, 131, 
            100, 131, 228, 69, 110, 
            142, 105, 131, 187, 137, 
            142
        })]
        public virtual long getSizeInMemory()
        {
            // Starts from a fixed overhead of 628 + 864 = 1492 and adds 187 more when a decoded
            // image is held.
            int num = 628;
            num += 864;
            bool flag = this.srcImage != null;
            if (flag)
            {
                num += 187;
                bool flag2 = this.srcImage is BufferedImage;
                if (flag2)
                {
                    BufferedImage bufferedImage = (BufferedImage)this.srcImage;
                    WritableRaster raster = bufferedImage.getRaster();
                    DataBuffer dataBuffer = raster.getDataBuffer();
                    int size = 1;
                    int dataType = dataBuffer.getDataType();
                    // The sizes follow the DataBuffer type codes: 0 BYTE is 1 byte, 2 SHORT is 2,
                    // 3 INT is 4, 4 FLOAT is 4, 5 DOUBLE is 8. Any other code, including 1 USHORT,
                    // keeps the default of 1.
                    switch (dataType)
                    {
                        case 0:
                            size = 1;
                            break;
                        case 2:
                            size = 2;
                            break;
                        case 4:
                            size = 4;
                            break;
                        case 3:
                            size = 4;
                            break;
                        case 5:
                            size = 8;
                            break;
                    }
                    // Example: a 100x100 TYPE_INT_ARGB image has an int buffer (4 bytes per
                    // element), 1 data element, and 10,000 buffer elements. That gives 1492 + 187
                    // + 4 + 40,000 + 408 = 42,091.
                    int num2 = num + raster.getNumDataElements() * size;
                    num = num2 + dataBuffer.getSize() * size;
                    num += 408;
                }
                else
                {
                    int numComponents = this.getColorModel().getNumComponents();
                    // This branch assigns rather than adds, so the base overhead is dropped; a
                    // 100x100 image with 4 components gives 40,000. getColorModel and getWidth go
                    // through getBI, which turns srcImage into an ARGB BufferedImage.
                    num = this.getWidth() * this.getHeight() * numComponents;
                }
            }
            bool flag3 = this.rawData != null;
            if (flag3)
            {
                // Encoded bytes add their length plus 24. For example, 5,000 cached bytes add
                // 5,024 to whatever the image part contributed.
                num += this.rawData.Length + 24;
            }
            return num;
        }

        [LineNumberTable(new byte[]
        {
            158, 240, 98, 110, 141, 
            105, 109, 100, 163, 127, 
            6, 104, 113, 103, 104
        })]
        private BufferedImage getBI()
        {
            BufferedImage result;
            // A decoded BufferedImage is returned directly, so after the first conversion every
            // forwarding call takes this path.
            bool flag = this.srcImage is BufferedImage;
            if (flag)
            {
                result = (BufferedImage)this.srcImage;
            }
            else
            {
                bool flag2 = this.srcImage == null;
                if (flag2)
                {
                    // ImageIO decoding yields a BufferedImage, and getImage has already cached it
                    // in srcImage, so it can be returned without a copy.
                    BufferedImage bufferedImage = (BufferedImage)this.getImage();
                    bool flag3 = bufferedImage != null;
                    if (flag3)
                    {
                        return bufferedImage;
                    }
                }
                // Any other Image is drawn once into a TYPE_INT_ARGB BufferedImage that replaces
                // srcImage, so later calls find a BufferedImage and skip redrawing.
                BufferedImage bufferedImage2 = new BufferedImage(this.srcImage.getWidth(null), this.srcImage.getHeight(null), BufferedImage.TYPE_INT_ARGB);
                Graphics graphics = bufferedImage2.getGraphics();
                graphics.drawImage(this.srcImage, 0, 0, null);
                graphics.dispose();
                this.srcImage = bufferedImage2;
                result = (BufferedImage)this.srcImage;
            }
            return result;
        }

        [LineNumberTable(771)]
        public virtual ImageSerializer getSerializer()
        {
            return SerializableImage.serializer;
        }

        // The pixel threshold above which writeObject zips the raster and color model.
        private const int UNCOMPRESSED_WRITE_LIMIT = 1000000;

        // A single serializer is shared by every instance and is created in the static
        // constructor.
        [Modifiers(Modifiers.Private | Modifiers.Static | Modifiers.Final)]
        private static ImageSerializer serializer;

        // Excluded from default serialization; writeObject and readObject carry it as a raster
        // plus color model.
        [NonSerialized]
        private Image srcImage;

        // Excluded from default serialization; written by hand with an int length prefix when
        // present.
        [NonSerialized]
        private byte[] rawData;

        // Not marked NonSerialized, so defaultWriteObject and defaultReadObject carry it along
        // with the object.
        private PersistenceKey persistenceKey;

        [LineNumberTable(54)]
        static SerializableImage()
        {
            SerializableImage.serializer = new ImageSerializer();
        }

        [LineNumberTable(755)]
        public virtual PersistenceKey getPersistenceKey()
        {
            return this.persistenceKey;
        }

        [LineNumberTable(new byte[]
        {
            158, 208, 162, 104
        })]
        public virtual void setPersistenceKey(PersistenceKey key)
        {
            this.persistenceKey = key;
        }

        [LineNumberTable(new byte[]
        {
            159, 126, 162, 105, 105, 
            145, 107, 145, 104, 104
        })]
        public SerializableImage(Image image, byte[] rawData)
        {
            // Rejects nesting one SerializableImage inside another. Supplying both an image and
            // bytes is allowed; the bytes then win for getRawData and serialization.
            bool flag = image is SerializableImage;
            if (flag)
            {
                throw new IllegalArgumentException("Do not cascadate SerializableImage");
            }
            bool flag2 = image == null;
            if (flag2)
            {
                // An empty array counts as missing, so a null image requires at least one byte of
                // encoded data.
                bool flag3 = rawData == null || rawData.Length == 0;
                if (flag3)
                {
                    throw new IllegalArgumentException("image or rawData must not be null.");
                }
            }
            this.srcImage = image;
            this.rawData = rawData;
        }

        [LineNumberTable(711)]
        public override int getWidth(ImageObserver observer)
        {
            return this.getBI().getWidth(observer);
        }

        [LineNumberTable(719)]
        public override int getHeight(ImageObserver observer)
        {
            return this.getBI().getHeight(observer);
        }

        [LineNumberTable(727)]
        public override ImageProducer getSource()
        {
            return this.getBI().getSource();
        }

        [LineNumberTable(735)]
        public override Graphics getGraphics()
        {
            // Always throws, no matter which form the image is held in.
            throw new IllegalStateException("Not supported call for this immutable image");
        }

        [LineNumberTable(743)]
        public override object getProperty(string name, ImageObserver observer)
        {
            return this.getBI().getProperty(name, observer);
        }

        [LineNumberTable(214)]
        public override object getProperty(string name)
        {
            return this.getBI().getProperty(name);
        }

        [LineNumberTable(222)]
        public override string[] getPropertyNames()
        {
            return this.getBI().getPropertyNames();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [HideFromJava]
        SolrivikSerializer SolrivikSerializable.getSerializer()
        {
            return this.getSerializer();
        }

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [SecurityCritical]
        [HideFromJava]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The .NET serialization entry point hands this object and the SerializationInfo to
            // Serialization.writeObject.
            Serialization.writeObject(this, info);
        }

        [HideFromJava]
        protected SerializableImage(SerializationInfo info, StreamingContext context)
        {
            // The deserialization constructor fills this instance from the SerializationInfo
            // through Serialization.readObject.
            Serialization.readObject(this, info);
        }
    }
}
