/*
 * Builds an in-memory file of sized records that places raster images as bitmaps, each with a
 * 40-byte info header. The constructor writes a file header whose size and count fields start at
 * zero. Each WriteImage or WriteImageOptions call appends a group of records: set a window origin
 * and a stretch mode, write the bitmap record, then put both settings back. Every record writer
 * reports its length in 16-bit words to AddRecordSize, which keeps the running total and the
 * largest record. GetBytes closes the file by patching those totals into the header, so it comes
 * after the last image.
 */
using java.awt;
using java.awt.image;
using cytanor.report.util;
using cytanor.shared.utils;

namespace cytanor.report.encode
{
    public sealed class WmfEncoder : java.lang.Object
    {
        /// <summary>
        /// Holds the header and every record in write order; GetBytes patches header fields in
        /// place by byte offset.
        /// </summary>
        private MemoryStream stream;
        /// <summary>
        /// Running file length in 16-bit words. It starts at 3 because the 6-byte end record that
        /// GetBytes appends is never passed to AddRecordSize; the header then adds 9.
        /// </summary>
        private int fileSize;
        /// <summary>
        /// Length in words of the longest record passed to AddRecordSize, patched into the header
        /// at byte offset 12.
        /// </summary>
        private int maxRecordSize;
        private int objectCount;
        /// <summary>
        /// Decremented by DeleteObject each time a pending record is actually deleted.
        /// </summary>
        private int objectsInUse;
        /// <summary>
        /// Pending object records (PendingRecord) that GetBytes deletes, last to first, before
        /// closing the file.
        /// </summary>
        private java.util.ArrayList records;
        /// <summary>
        /// Handle of the current pen, or -1 for none; DeleteObject resets it when that handle is
        /// deleted. The font and brush fields below work the same way.
        /// </summary>
        private int selectedPen;
        private int selectedFont;
        private int selectedBrush;

        /// <summary>
        /// Sets the counters and writes the header at once, so every later record follows it in the
        /// stream.
        /// </summary>
        public WmfEncoder()
        {
            fileSize = 3;
            maxRecordSize = 0;
            objectCount = 0;
            objectsInUse = 0;
            records = new java.util.ArrayList();
            selectedPen = -1;
            selectedFont = -1;
            selectedBrush = -1;
            stream = new MemoryStream();
            WriteHeader();
        }

        public bool WriteImage(Image image, int x, int y)
        {
            return WriteImageOptions(image, x, y, false);
        }

        /// <summary>
        /// Closes the underlying stream.
        /// </summary>
        public void close()
        {
            stream.close();
        }

        /// <summary>
        /// Each call appends a restore record and an end record, so it belongs after the last image
        /// has been written. Fields are patched by byte offset in the header: the total word count
        /// at 6, the object count at 10 and the largest record at 12. The end record is written
        /// after patching because its 3 words were counted from the start.
        /// </summary>
        public byte[] GetBytes()
        {
            // Walks from the end of the list so the most recent pending record is deleted first.
            for (int i = records.size() - 1; i >= 0; i--)
            {
                DeleteRecordAt(i);
            }
            WriteRestoreDc();
            stream.replaceDWord(fileSize, 6);
            stream.replaceWord(objectCount, 10);
            stream.replaceDWord(maxRecordSize, 12);
            WriteEndRecord();
            return stream.getBuffer();
        }

        /// <summary>
        /// Writes a 40-byte bitmap info header and then the pixel rows, and returns the pixel byte
        /// count. That count is also patched into the size field at sizePosition. With 32 bits and
        /// alpha, the header states 24 bits, and WriteRgbPixels drops one byte per pixel to match.
        /// </summary>
        internal static int WriteDibHeader(MemoryStream ms, int width, int height, int bitCount, int xPelsPerMeter, int yPelsPerMeter, int colorsUsed, byte[] palette, object pixels, bool hasAlpha, int sourceBitCount, ColorModel colorModel)
        {
            int headerBitCount = (bitCount == 32 && hasAlpha) ? 24 : bitCount;
            ms.writeInverseInt(40);
            ms.writeInverseInt(width);
            ms.writeInverseInt(height);
            ms.writeInversShort(1);
            ms.writeInversShort(headerBitCount);
            ms.writeInverseInt(0);
            // The image-size field is written as 0 here and replaced once the pixel writer reports
            // how many bytes it wrote.
            int sizePosition = ms.size();
            ms.writeInverseInt(0);
            ms.writeInverseInt(xPelsPerMeter);
            ms.writeInverseInt(yPelsPerMeter);
            ms.writeInverseInt(colorsUsed);
            ms.writeInverseInt(colorsUsed);
            if (palette != null)
            {
                ms.write(palette);
            }
            // Row length in bytes rounded up to a multiple of 4. For width 5 at 24 bits:
            // (120+31)>>3 = 18, and 18 & -4 = 16, which covers the 15 pixel bytes plus 1 padding
            // byte.
            int stride = ((width * headerBitCount + 31) >> 3) & -4;
            int written;
            if (palette != null)
            {
                written = WriteIndexedPixels(ms, pixels, bitCount, stride, width, height, sourceBitCount);
            }
            else
            {
                written = WriteRgbPixels(ms, pixels, stride, width, height, bitCount, hasAlpha, headerBitCount, sourceBitCount, colorModel);
            }
            ms.replaceDWord(written, sizePosition);
            return written;
        }

        /// <summary>
        /// Writes a 4-word delete record for the handle and marks the record with type -1, so a
        /// second call on it returns false without writing. It returns false when the deleted
        /// handle was the selected font, pen or brush, after resetting that selection to -1.
        /// Otherwise it returns true.
        /// </summary>
        private bool DeleteObject(WmfEncoder.PendingRecord record)
        {
            int type = WmfEncoder.PendingRecord.GetRecordType(record);
            int handle = WmfEncoder.PendingRecord.GetObjectHandle(record);
            // A type of -1 marks a record already deleted, so nothing is written and no count
            // changes.
            if (type == -1)
                return false;
            int size = 4;
            this.stream.writeInverseInt(size);
            this.stream.writeInversShort(496);
            this.stream.writeInversShort((short)handle);
            AddRecordSize(size);
            WmfEncoder.PendingRecord.SetRecordType(record, -1);
            this.objectsInUse--;
            // Deleting the handle that is currently selected clears the selection, so a later
            // write cannot refer to a handle that no longer exists.
            if (type == 763 && this.selectedFont == handle)
            {
                this.selectedFont = -1;
                return false;
            }

            if (type == 762 && this.selectedPen == handle)
            {
                this.selectedPen = -1;
                return false;
            }

            if (type == 764 && this.selectedBrush == handle)
            {
                this.selectedBrush = -1;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same layout as WriteDibHeader, but it takes int pixels and states bitCount as given.
        /// WriteStretchDib uses it for every image. With a palette the indexed writer is used;
        /// without one, WritePixels writes colour triples.
        /// </summary>
        internal static int WriteIndexedDibHeader(MemoryStream ms, int width, int height, int bitCount, int xPelsPerMeter, int yPelsPerMeter, int colorsUsed, byte[] palette, int[] pixels)
        {
            ms.writeInverseInt(40);
            ms.writeInverseInt(width);
            ms.writeInverseInt(height);
            ms.writeInversShort(1);
            ms.writeInversShort(bitCount);
            ms.writeInverseInt(0);
            int sizePosition = ms.size();
            ms.writeInverseInt(0);
            ms.writeInverseInt(xPelsPerMeter);
            ms.writeInverseInt(yPelsPerMeter);
            ms.writeInverseInt(colorsUsed);
            ms.writeInverseInt(colorsUsed);
            if (palette != null)
            {
                ms.write(palette);
            }
            // For width 3 at 4 bits: (12+31)>>3 = 5, and 5 & -4 = 4 bytes per row.
            int stride = ((width * bitCount + 31) >> 3) & -4;
            int written;
            if (palette != null)
            {
                written = WriteIndexedPixels(ms, pixels, bitCount, stride, width, height, 0);
            }
            else
            {
                written = WritePixels(ms, pixels, stride, width, height, bitCount, null);
            }
            ms.replaceDWord(written, sizePosition);
            return written;
        }

        /// <summary>
        /// Writes rows from the last source row to the first and returns the byte count that goes
        /// into the header. The int[] path packs several indices per byte. The byte[] paths handle
        /// only 1 and 8 bits; any other depth logs an error and returns 0.
        /// </summary>
        private static int WriteIndexedPixels(MemoryStream ms, object pixels, int bitCount, int stride, int width, int height, int unused)
        {
            // With 1 bit this packs eight indices per byte, and with 4 bits it packs two.
            int pixelsPerByte = 8 / bitCount;
            if (pixels is int[])
            {
                int[] values = (int[])pixels;
                // This is the difference between the stride and the byte-rounded row length. For
                // width 3 at 4 bits, 4 - (12+7)/8 = 4 - 2 = 2 padding bytes.
                int padding = stride - (width * bitCount + 7) / 8;
                for (int row = height - 1; row >= 0; row--)
                {
                    for (int column = 0; column < width; column += pixelsPerByte)
                    {
                        int value = 0;
                        // Packs indices high bits first. At 4 bits, indices 3 and 5 give (3<<4)|5
                        // = 0x35. Positions past the row end are packed as 0.
                        for (int bit = 0; bit < pixelsPerByte; bit++)
                        {
                            int shifted = (sbyte)(value << bitCount);
                            int index = column + bit;
                            int pixel = index < width ? values[row * width + index] : 0;
                            value = (sbyte)(shifted | (sbyte)pixel);
                        }
                        ms.write(value);
                    }
                    for (int i = 0; i < padding; i++)
                    {
                        ms.write(0);
                    }
                }
                return stride * height;
            }
            // Reads (width+7)/8 source bytes per row and writes each byte as 1 if it is non-zero
            // and 0 otherwise, then pads the row to the stride.
            if (bitCount == 1)
            {
                int paddedRow = stride;
                int rowBytes = (width + 7) / 8;
                int padding = paddedRow - rowBytes;
                byte[] bytes = (byte[])pixels;
                for (int row = height - 1; row >= 0; row--)
                {
                    int offset = row * rowBytes;
                    for (int i = 0; i < rowBytes; i++)
                    {
                        int value = (sbyte)bytes[offset + i];
                        if (value != 0)
                        {
                            value = 1;
                        }
                        ms.write(value);
                    }
                    for (int i = 0; i < padding; i++)
                    {
                        ms.write(0);
                    }
                }
                return stride * height;
            }
            if (bitCount == 8)
            {
                // Rounds the row up to a multiple of 4. Width 10 gives 8 + 4 = 12, so 2 padding
                // bytes of 0xFF follow each row.
                int paddedRow = width / 4 * 4;
                if (width % 4 > 0)
                {
                    paddedRow += 4;
                }
                int padding = paddedRow - width;
                byte[] bytes = (byte[])pixels;
                for (int row = height - 1; row >= 0; row--)
                {
                    for (int column = 0; column < width; column++)
                    {
                        ms.write((sbyte)bytes[row * width + column]);
                    }
                    for (int i = 0; i < padding; i++)
                    {
                        ms.write(-1);
                    }
                }
                return paddedRow * height;
            }
            // The error is logged and 0 is returned, so the header's size field ends up as 0.
            BaseUtils.error("ERROR in pixel format " + bitCount);
            return 0;
        }

        /// <summary>
        /// Passes hasAlpha as true and keeps the output depth equal to bitCount. A null colour
        /// model turns premultiplication off.
        /// </summary>
        private static int WritePixels(MemoryStream ms, object pixels, int stride, int width, int height, int bitCount, ColorModel colorModel)
        {
            return WriteRgbPixels(ms, pixels, stride, width, height, bitCount, true, bitCount, 0, colorModel);
        }

        /// <summary>
        /// Writes each pixel as blue, green, red and, at 32 output bits, alpha. Rows go from last
        /// to first, and each row is padded to the stride. Input with neither int[] nor byte[]
        /// pixels writes nothing and returns 0.
        /// </summary>
        private static int WriteRgbPixels(MemoryStream ms, object pixels, int stride, int width, int height, int bitCount, bool hasAlpha, int outputBitCount, int unused, ColorModel colorModel)
        {
            bool withAlpha = outputBitCount == 32;
            // Premultiplication applies only to 32-bit output with a translucent colour model;
            // every other case copies the channels as they are.
            bool premultiply = withAlpha && colorModel != null && colorModel.getTransparency() == Transparency.__Fields.TRANSLUCENT;
            int result = 0;
            if (pixels is int[])
            {
                int padding = withAlpha ? stride - 4 * width : stride - 3 * width;
                int[] values = (int[])pixels;
                for (int row = height - 1; row >= 0; row--)
                {
                    int offset = row * width;
                    for (int column = 0; column < width; column++)
                    {
                        int pixel = values[offset + column];
                        int alpha;
                        int blue;
                        int green;
                        int red;
                        if (premultiply)
                        {
                            alpha = colorModel.getAlpha(pixel);
                            blue = colorModel.getBlue(pixel);
                            green = colorModel.getGreen(pixel);
                            red = colorModel.getRed(pixel);
                            if (alpha != 255)
                            {
                                // Integer scaling by alpha: with alpha 128, blue 200 becomes
                                // 200*128/255 = 100.
                                blue = blue * alpha / 255;
                                green = green * alpha / 255;
                                red = red * alpha / 255;
                            }
                        }
                        else
                        {
                            blue = pixel & 255;
                            green = (pixel >> 8) & 255;
                            red = (pixel >> 16) & 255;
                            alpha = (pixel >> 24) & 255;
                            // A pixel that is fully zero (0x00000000) is written as opaque white,
                            // 255 in every channel.
                            if (alpha == 0 && (pixel & 0xFFFFFF) == 0)
                            {
                                alpha = red = green = blue = 255;
                            }
                        }
                        ms.write((sbyte)blue);
                        ms.write((sbyte)green);
                        ms.write((sbyte)red);
                        if (withAlpha)
                        {
                            ms.write(alpha);
                        }
                    }
                    for (int i = 0; i < padding; i++)
                    {
                        ms.write(0);
                    }
                }
                result = stride * height;
            }
            else if (pixels is byte[])
            {
                byte[] bytes = (byte[])pixels;
                // outputBytes starts as the depth stated in the header. When the source has
                // exactly one more byte per pixel, skipFirst drops the first byte of each pixel. A
                // 32-bit source with alpha is forced to 3 output bytes with that same skip, to
                // match the 24 bits stated by WriteDibHeader.
                int bytesPerPixel = bitCount / 8;
                int outputBytes = outputBitCount / 8;
                bool skipFirst = bytesPerPixel - outputBytes == 1;
                if (bitCount == 32 && hasAlpha)
                {
                    outputBytes = 3;
                    skipFirst = true;
                }
                byte[] pixel = new byte[bytesPerPixel];
                int start = 1;
                for (int row = height - 1; row >= 0; row--)
                {
                    int offset = row * width;
                    int padding = stride - outputBytes * width;
                    for (int column = 0; column < width; column++)
                    {
                        for (int k = 0; k < bytesPerPixel; k++)
                        {
                            pixel[k] = bytes[(offset + column) * bytesPerPixel + k];
                        }
                        if (skipFirst)
                        {
                            // This reads pixel[3], so the skip path needs at least 4 source bytes
                            // per pixel. An all-zero pixel becomes 0xFF in every byte, as in the
                            // int path.
                            if (pixel[3] == 0 && pixel[0] == 0 && pixel[1] == 0 && pixel[2] == 0)
                            {
                                pixel[0] = pixel[1] = pixel[2] = pixel[3] = 0xFF;
                            }
                            for (int k = start; k < outputBytes + start; k++)
                            {
                                ms.write((sbyte)pixel[k]);
                            }
                        }
                        else
                        {
                            // Without the skip, bytes 1 onward come first and byte 0 is written
                            // last. A 3-byte pixel p0 p1 p2 is written as p1 p2 p0.
                            for (int k = 1; k < outputBytes; k++)
                            {
                                ms.write((sbyte)pixel[k]);
                            }
                            ms.write((sbyte)pixel[0]);
                        }
                    }
                    for (int i = 0; i < padding; i++)
                    {
                        ms.write(0);
                    }
                }
                result = stride * height;
            }
            return result;
        }

        /// <summary>
        /// Reads the image into an int array and builds a palette for indexed colour models, then
        /// appends the origin, mode and bitmap records. It returns false with no records written if
        /// pixel grabbing is interrupted or aborted. When scale is true, the destination extents
        /// are 15 times the pixel size.
        /// </summary>
        public bool WriteImageOptions(Image image, int x, int y, bool scale)
        {
            // Width and height are read with ImageUtils.HostPanel as the observer. The pixels
            // array is sized width*height from these values.
            int width = image.getWidth(ImageUtils.HostPanel);
            int height = image.getHeight(ImageUtils.HostPanel);
            int[] pixels = new int[width * height];
            byte[] palette = null;
            int colorsUsed = 0;
            int usage = 0;
            ColorModel colorModel;
            if (!(image is BufferedImage))
            {
                // PixelGrabber fills pixels with ARGB ints, one per pixel, in row order.
                PixelGrabber grabber = new PixelGrabber(image, 0, 0, width, height, pixels, 0, width);
                try
                {
                    grabber.grabPixels();
                }
                catch (java.lang.InterruptedException)
                {
                    BaseUtils.error("interrupted waiting for pixels!");
                    return false;
                }
                if ((grabber.getStatus() & ImageObserver.__Fields.ABORT) != 0)
                {
                    BaseUtils.error("image fetch aborted or errored");
                    return false;
                }
                colorModel = grabber.getColorModel();
            }
            else
            {
                BufferedImage bufferedImage = (BufferedImage)image;
                colorModel = bufferedImage.getColorModel();
                DataBuffer dataBuffer = bufferedImage.getRaster().getDataBuffer();
                if (dataBuffer is DataBufferInt)
                {
                    // Uses the raster's own int array in place of the one allocated above.
                    pixels = ((DataBufferInt)dataBuffer).getData();
                }
                else if (!(colorModel is IndexColorModel))
                {
                    // Non-indexed samples (several bytes per pixel, grey, 16-bit) are read as
                    // ARGB, since this path writes them as 24-bit colour.
                    pixels = bufferedImage.getRGB(0, 0, width, height, pixels, 0, width);
                }
                else
                {
                    bool isByteBuffer = dataBuffer.getDataType() == DataBuffer.TYPE_BYTE;
                    // Copies raw colour indices. This relies on the buffer holding no more
                    // elements than width*height, the length of pixels.
                    for (int i = 0; i < dataBuffer.getSize(); i++)
                    {
                        pixels[i] = dataBuffer.getElem(i);
                        if (isByteBuffer)
                        {
                            pixels[i] = pixels[i] & 255;
                        }
                    }
                }
            }
            int bitCount = colorModel.getPixelSize();
            // Non-indexed colour models are written as 24-bit, so alpha is not kept in this path.
            if (bitCount == 32 || !(colorModel is IndexColorModel))
                bitCount = 24;
            // Builds a palette of 4 bytes per map entry in blue, green, red order, with 0xFF as
            // the fourth byte. A map of 2 colours gives an 8-byte palette.
            if (colorModel is IndexColorModel)
            {
                IndexColorModel indexModel = (IndexColorModel)colorModel;
                colorsUsed = indexModel.getMapSize();
                byte[] reds = new byte[colorsUsed];
                byte[] greens = new byte[colorsUsed];
                byte[] blues = new byte[colorsUsed];
                int paletteEntries = 0;
                if (bitCount == 1)
                    paletteEntries = 2;
                else if (bitCount == 4)
                    paletteEntries = 16;
                else if (bitCount == 8)
                    paletteEntries = 256;
                // The palette is sized from the map size, so it holds exactly the colours the
                // header declares.
                palette = new byte[4 * colorsUsed];
                indexModel.getReds(reds);
                indexModel.getGreens(greens);
                indexModel.getBlues(blues);
                for (int i = 0; i < colorsUsed; i++)
                {
                    palette[4 * i] = blues[i];
                    palette[4 * i + 1] = greens[i];
                    palette[4 * i + 2] = reds[i];
                    palette[4 * i + 3] = 0xFF;
                }
            }
            // The window origin is set to the negated position before the bitmap record and put
            // back to 0,0 after it. The stretch mode is likewise set to 4 and then 1, so records
            // written later see the same settings as before the image.
            WriteWindowOrigin(-x, -y);
            WriteStretchBltMode(4);
            WriteStretchDib(pixels, bitCount, height, width, 13369376, usage, palette, colorsUsed, scale);
            WriteStretchBltMode(1);
            WriteWindowOrigin(0, 0);
            return true;
        }

        /// <summary>
        /// Writes a bitmap record with a zero size placeholder, the raster operation, the usage,
        /// source extents with a zero origin, and destination extents with a zero origin. The
        /// bitmap header and pixels follow. The record length in words is then patched in at
        /// sizePosition and added to the file totals.
        /// </summary>
        private void WriteStretchDib(int[] pixels, int bitCount, int height, int width, int rasterOperation, int usage, byte[] palette, int colorsUsed, bool scale)
        {
            int sizePosition = stream.size();
            stream.writeInverseInt(0);
            stream.writeInversShort(3907);
            stream.writeInverseInt(rasterOperation);
            stream.writeInversShort(usage);
            stream.writeInversShort(height);
            stream.writeInversShort(width);
            stream.writeInversShort(0);
            stream.writeInversShort(0);
            if (scale)
            {
                // Destination extents are multiplied by 15 when scaling, so width 100 becomes
                // 1500. Source extents stay at the pixel size.
                stream.writeInversShort(height * 15);
                stream.writeInversShort(width * 15);
            }
            else
            {
                stream.writeInversShort(height);
                stream.writeInversShort(width);
            }
            stream.writeInversShort(0);
            stream.writeInversShort(0);
            // 34 words covers the 28 fixed bytes written above plus the 40-byte bitmap header, 68
            // bytes in all.
            int headerWords = 34;
            int dataSize = WriteIndexedDibHeader(stream, width, height, bitCount, 0, 0, colorsUsed, palette, pixels);
            // dataSize is the pixel byte count, always even because rows are padded to multiples
            // of 4. For a 3×2 image at 24 bits, 24 bytes give 34 + 12 = 46 words, and a palette
            // adds half its byte length.
            int recordSize = headerWords + dataSize / 2;
            if (palette != null)
                recordSize += palette.Length / 2;
            AddRecordSize(recordSize);
            stream.replaceDWord(recordSize, sizePosition);
        }

        private void WriteWindowOrigin(int x, int y)
        {
            // 10 bytes: the 4-byte size, the 2-byte function value and two 2-byte coordinates, y
            // first.
            int size = 5;
            stream.writeInverseInt(size);
            stream.writeInversShort(523);
            stream.writeInversShort(y);
            stream.writeInversShort(x);
            AddRecordSize(size);
        }

        /// <summary>
        /// i is a record length in 16-bit words. It raises the largest-record figure if needed and
        /// adds to the running file length that GetBytes patches into the header.
        /// </summary>
        private void AddRecordSize(int i)
        {
            if (i > maxRecordSize)
                maxRecordSize = i;
            fileSize += i;
        }

        private void WriteStretchBltMode(int mode)
        {
            // 10 bytes: the 4-byte size, the 2-byte function value and the mode written as a
            // 4-byte int.
            int size = 5;
            stream.writeInverseInt(size);
            stream.writeInversShort(263);
            stream.writeInverseInt(mode);
            AddRecordSize(size);
        }

        /// <summary>
        /// Returns false for an index past the end of the list; otherwise the result comes from
        /// DeleteObject.
        /// </summary>
        private bool DeleteRecordAt(int i)
        {
            if (i >= records.size())
            {
                return false;
            }
            WmfEncoder.PendingRecord record = (WmfEncoder.PendingRecord)records.get(i);
            return this.DeleteObject(record);
        }

        private void WriteRestoreDc()
        {
            // 8 bytes: the size, the function value and a -1 argument, which is 4 words.
            int size = 4;
            stream.writeInverseInt(size);
            stream.writeInversShort(295);
            stream.writeInversShort(-1);
            AddRecordSize(size);
        }

        /// <summary>
        /// Writes 18 bytes, which is 9 words. The zeros at byte offsets 6, 10 and 12 are
        /// placeholders that GetBytes replaces with the word count, the object count and the
        /// largest record.
        /// </summary>
        private void WriteHeader()
        {
            stream.writeInversShort(1);
            stream.writeInversShort(9);
            stream.writeInversShort(768);
            stream.writeInverseInt(0);
            stream.writeInversShort(0);
            stream.writeInverseInt(0);
            stream.writeInversShort(0);
            fileSize += 9;
        }

        /// <summary>
        /// Its 3 words are already in the starting value of fileSize, so this record skips
        /// AddRecordSize.
        /// </summary>
        private void WriteEndRecord()
        {
            stream.writeInverseInt(3);
            stream.writeInversShort(0);
        }

        /// <summary>
        /// Holds a record type and an object handle. The type is set to -1 once DeleteObject has
        /// written the delete record for the handle.
        /// </summary>
        internal class PendingRecord : java.lang.Object
        {
            private int type;

            private int objectHandle;

            internal static int GetRecordType(WmfEncoder.PendingRecord record)
            {
                return record.type;
            }

            internal static int GetObjectHandle(WmfEncoder.PendingRecord record)
            {
                return record.objectHandle;
            }

            /// <summary>
            /// Returns the value it stores, so a call can be used as an expression.
            /// </summary>
            internal static int SetRecordType(WmfEncoder.PendingRecord record, int value)
            {
                record.type = value;
                return value;
            }
        }
    }
}
