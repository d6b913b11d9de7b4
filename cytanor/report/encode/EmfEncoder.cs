/*
 * Builds an enhanced-metafile (EMF) record stream in memory, in Output. The constructor writes a
 * header with placeholder counts, a save-DC record, a zero window origin and a black colour. After
 * that, each overridden drawing callback from MetafileEncoder appends records through
 * WriteRecordStart, which also counts them. Drawing calls widen the minX..maxY extents in units 15
 * times the written record coordinates. Pens, brushes and fonts are nested GdiObject types:
 * Release snapshots the base drawState, IsInUse compares against it, and Activate emits the create
 * record. ToBytes closes the stream with restore-DC and end records, patches the header's size and
 * count fields in place, and returns the bytes only once.
 */
using System;
using cytanor.shared.utils;
using IKVM.Runtime;
using java.awt;
using java.awt.geom;
using java.awt.image;
using java.lang;

namespace cytanor.report.encode
{
	public class EmfEncoder : MetafileEncoder
	{
		/// <summary>
		/// Receives every record; ToBytes sets it to null, so a second ToBytes only warns and
		/// returns null. Nested object classes write through it too.
		/// </summary>
		internal MemoryStream Output;

		/// <summary>
		/// Extents widened by UpdateBounds; they start at 0, so the tracked box always contains the
		/// origin. Units are 15 times record coordinates: a LineTo to (2,3) widens them by (30,45).
		/// </summary>
		private int minX;

		private int maxX;

		private int minY;

		private int maxY;

		/// <summary>
		/// Header bounds are written as 0 and never changed; the frame fields are derived from the
		/// page size in WriteHeader.
		/// </summary>
		private int boundsLeft;

		private int boundsRight;

		private int boundsTop;

		private int boundsBottom;

		private int frameLeft;

		private int frameRight;

		private int frameTop;

		private int frameBottom;

		/// <summary>
		/// fileSize, recordCount, handleCount and paletteEntries go into the header as placeholders
		/// and are overwritten at fixed byte offsets by ToBytes.
		/// </summary>
		private int fileSize;

		private int recordCount;

		private int handleCount;

		private int descriptionLength;

		/// <summary>
		/// 108 is the byte length of the fixed header fields, so the description characters start
		/// right after them.
		/// </summary>
		private int descriptionOffset;

		private int paletteEntries;

		/// <summary>
		/// pixelFormatSize, pixelFormatOffset and openGl are not assigned in this class, so the
		/// header carries 0 for them.
		/// </summary>
		private int pixelFormatSize;

		private int pixelFormatOffset;

		private int openGl;

		/// <summary>
		/// Entries written into the end record by WriteEof; null gives a count of 0.
		/// </summary>
		private int[] palette;

		private int pageWidth;

		private int pageHeight;

		public static void RunStaticInit()
		{
		}

		/// <summary>
		/// Order matters: the header must be first so the offsets ToBytes patches stay valid, and
		/// WriteDefaults must precede any drawing records.
		/// </summary>
		public EmfEncoder(int width, int height, bool strokeScaled)
			: base()
		{
			// Counted in UTF-16 characters; the header record grows by 2 bytes per character.
			descriptionLength = "solrivik Clear Reports ".Length;
			descriptionOffset = 108;
			pageWidth = width;
			pageHeight = height;
			Output = new MemoryStream();
			WriteHeader();
			WriteDefaults();
			Initialize();
			SetStrokeScaled(strokeScaled);
		}

		public virtual int GetPageWidth()
		{
			return pageWidth;
		}

		public virtual int GetPageHeight()
		{
			return pageHeight;
		}

		public override byte[] ToBytes()
		{
			if (Output == null)
			{
				BaseUtils.warning("the emf was already encoded");
				return null;
			}

			// The restore-DC record pairs with the save-DC written by WriteDefaults in the
			// constructor.
			ResetState();
			WriteRestoreDc();
			WriteEof();
			// Measured after the end record, so the size covers every byte, and recordCount
			// already includes the end record.
			fileSize = Output.size();
			handleCount = GetLastObjectIndex();
			// Offsets follow WriteHeader's layout: 8-byte record start, 16 bounds, 16 frame,
			// signature and version, then size at 48, count at 52, a 16-bit handle count at 56 and
			// palette entries at 68.
			Output.replaceDWord(fileSize, 48);
			Output.replaceDWord(recordCount, 52);
			Output.replaceWord(handleCount, 56);
			Output.replaceDWord(paletteEntries, 68);
			byte[] bytes = Output.toByteArray();
			Output = null;
			return bytes;
		}

		public virtual void SetPolyFillMode(bool winding)
		{
			// Winding gives 2, otherwise 1, written as a 12-byte record of type 19.
			int mode = winding ? 2 : 1;
			WriteIntParamRecord(19, mode);
		}

		public virtual void SetIdentityTransform()
		{
			// Gives [1,0,0,1,0,0]: entries 0 and 3 are 1 and the rest stay 0.
			double[] matrix = new double[6];
			matrix[0] = 1.0;
			matrix[3] = 1.0;
			OnSetTransform(matrix);
		}

		/// <summary>
		/// Static forwarders the nested pen, brush and font classes use to write through the
		/// encoder.
		/// </summary>
		internal static void WriteHeaderRecord(EmfEncoder encoder, int type, int size)
		{
			encoder.WriteRecordStart(type, size);
		}

		internal static void WriteIntRecord(EmfEncoder encoder, MemoryStream stream, int value)
		{
			encoder.WriteInt(stream, value);
		}

		/// <summary>
		/// Despite its name, this writes the four colour bytes via WriteColor, not a rectangle.
		/// </summary>
		internal static void WriteRectRecord(EmfEncoder encoder, MemoryStream stream, int red, int green, int blue, int alpha)
		{
			encoder.WriteColor(stream, red, green, blue, alpha);
		}

		/// <summary>
		/// Null or empty text writes nothing, not even the background-mode records. Otherwise the
		/// text record is wrapped between background mode 1 and mode 2 records.
		/// </summary>
		private void WriteExtTextOut(int left, int top, int right, int bottom, int graphicsMode, float scaleX, float scaleY, int x, int y, string text)
		{
			int length = text == null ? 0 : text.Length;
			if (length == 0)
			{
				return;
			}

			SetBackgroundMode(1);
			int options = 0;
			int rectLeft = 0;
			int rectTop = 0;
			int rectRight = -1;
			int rectBottom = -1;
			// Rounds the character count up to even so the character data fills whole 4-byte
			// units: "abc" gives 4, a record size of 84 and one zero short of padding.
			int paddedLength = (length + 1) / 2 * 2;
			int offDx = 0;
			int recordSize = 76 + paddedLength * 2;
			// 76 bytes precede the characters: 8 record start, 16 bounds, 4 mode, 8 scales, 8
			// point, and 4 each for length, offset and options, then a 16-byte rectangle and 4 for
			// offDx.
			int stringOffset = 76;
			WriteRecordStart(84, recordSize);
			WriteInt(Output, left);
			WriteInt(Output, top);
			WriteInt(Output, right);
			WriteInt(Output, bottom);
			WriteInt(Output, graphicsMode);
			// The scales are stored as raw float bit patterns in integer slots.
			int scaleXBits = Float.floatToIntBits(scaleX);
			int scaleYBits = Float.floatToIntBits(scaleY);
			WriteInt(Output, scaleXBits);
			WriteInt(Output, scaleYBits);
			WriteInt(Output, x);
			WriteInt(Output, y);
			WriteInt(Output, length);
			WriteInt(Output, stringOffset);
			WriteInt(Output, options);
			WriteInt(Output, rectLeft);
			WriteInt(Output, rectTop);
			WriteInt(Output, rectRight);
			WriteInt(Output, rectBottom);
			WriteInt(Output, offDx);
			int padding = paddedLength - length;
			for (int index = 0; index < length; index++)
			{
				int character = text[index];
				WriteShort(Output, character);
			}

			for (int index = 0; index < padding; index++)
			{
				WriteShort(Output, 0);
			}

			SetBackgroundMode(2);
		}

		/// <summary>
		/// Bounds are the min/max of the first count points: (1,5), (4,2) and (3,3) give left 1,
		/// top 2, right 4, bottom 5. With count 0, left and top stay 100000 and right and bottom
		/// stay -100000.
		/// </summary>
		private void WritePolyRecord(int type, int count, int[] xs, int[] ys)
		{
			int left = 100000;
			int top = 100000;
			int right = -100000;
			int bottom = -100000;
			for (int index = 0; index < count; index++)
			{
				if (xs[index] > right)
				{
					right = xs[index];
				}

				if (xs[index] < left)
				{
					left = xs[index];
				}

				if (ys[index] > bottom)
				{
					bottom = ys[index];
				}

				if (ys[index] < top)
				{
					top = ys[index];
				}
			}

			// Multiplied by 15 to match the units of the extents fields.
			UpdateBounds(left * 15, top * 15);
			UpdateBounds(right * 15, bottom * 15);
			// 28 is the 8-byte record start, a 16-byte rectangle and the 4-byte count; each point
			// adds 8 bytes.
			int recordSize = 28 + count * 8;
			WriteRecordStart(type, recordSize);
			WriteRect(left, top, right, bottom);
			WriteInt(Output, count);
			for (int index = 0; index < count; index++)
			{
				WriteInt(Output, xs[index]);
				WriteInt(Output, ys[index]);
			}
		}

		private void WriteColor(MemoryStream stream, int red, int green, int blue, int alpha)
		{
			// With zero alpha, the red, green and blue arguments are replaced by -1 before the
			// four single-byte writes.
			if (alpha == 0)
			{
				red = -1;
				green = -1;
				blue = -1;
			}

			stream.write(red);
			stream.write(green);
			stream.write(blue);
			stream.write(alpha);
		}

		internal override void SetColor(Color color)
		{
			// 12 bytes: the 8-byte record start plus four colour bytes.
			WriteRecordStart(24, 12);
			WriteColor(Output, color.getRed(), color.getGreen(), color.getBlue(), color.getAlpha());
		}

		/// <summary>
		/// Continues a record BrushObject has already started: it writes the bitmap offsets, then
		/// the DIB, then patches the bits size and the record size. The paint image must be a
		/// BufferedImage, because the cast throws otherwise.
		/// </summary>
		private void WriteTexturePattern(TexturePaint paint, int handle, int recordSizePosition, int headerSize)
		{
			int infoSize = 40;
			Image image = paint.getImage();
			BufferedImage bufferedImage = (BufferedImage)image;
			Rectangle2D anchor = paint.getAnchorRect();
			int width = bufferedImage.getWidth();
			int height = bufferedImage.getHeight();
			int anchorWidth = ByteCodeHelper.d2i(anchor.getWidth());
			int anchorHeight = ByteCodeHelper.d2i(anchor.getHeight());
			// When the anchor size differs, the image is rescaled: an 8×8 image with a 16×16
			// anchor is encoded as 16×16 pixels.
			if (width != anchorWidth || height != anchorHeight)
			{
				image = bufferedImage.getScaledInstance(anchorWidth, anchorHeight, Image.SCALE_DEFAULT);
				width = anchorWidth;
				height = anchorHeight;
			}

			int startX = 0;
			int startY = 0;
			int pixelCount = width * height;
			object[] pixels = new object[1];
			// ExtractPixels fills pixels[0]; its returned colour model supplies bitsPerPixel.
			ColorModel colorModel = ExtractPixels(pixels, pixelCount, image, startX, startY, width, height);
			object pixelData = pixels[0];
			int bitsPerPixel = colorModel.getPixelSize();
			WriteInt(Output, headerSize);
			WriteInt(Output, infoSize);
			// The bitmap info starts at headerSize, is 40 bytes long, and the bits follow it; for
			// the brush's 32-byte header, that puts the bits at 72.
			WriteInt(Output, headerSize + infoSize);
			// Remembers where the bits-size placeholder sits so it can be patched once
			// WriteDibHeader returns the byte count.
			int bitsSizePosition = Output.size();
			WriteInt(Output, 0);
			int bitsSize = WmfEncoder.WriteDibHeader(Output, width, height, bitsPerPixel, 0, 0, 0, null, pixelData, false, 0, null);
			Output.replaceDWord(bitsSize, bitsSizePosition);
			// The record size is bits plus 40 plus the header; recordSizePosition points at the
			// size field of the record start.
			Output.replaceDWord(bitsSize + infoSize + headerSize, recordSizePosition);
		}

		/// <summary>
		/// Writes a type-81 record with a placeholder size that is patched after the DIB data is
		/// written.
		/// </summary>
		private void WriteStretchDib(object pixels, int bitsPerPixel, int srcWidth, int srcHeight, int rop, int usage, byte[] colors, int dibParameter, int x, int y, int destWidth, int destHeight, int left, int top, int right, int bottom, bool dibFlag, Color background)
		{
			int srcX = 0;
			int srcY = 0;
			// +4 skips the type field to reach the size field that WriteRecordStart is about to
			// write.
			int recordSizePosition = Output.size() + 4;
			WriteRecordStart(81, 0);
			// The incoming coordinates are in 15× units and are divided and truncated here: x=155
			// becomes 10.
			WriteInt(Output, ByteCodeHelper.d2i(left / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(top / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(right / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(bottom / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(x / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(y / 15.0));
			WriteInt(Output, srcX);
			WriteInt(Output, srcY);
			WriteInt(Output, srcWidth);
			WriteInt(Output, srcHeight);
			// 80 is the offset of the bitmap info: 8 start, 16 bounds, 8 destination point, 16
			// source rectangle, four 4-byte offset/size fields, usage, rop and 8 for the
			// destination size.
			WriteInt(Output, 80);
			int infoSize = 40 + ((colors == null) ? 0 : colors.Length);
			WriteInt(Output, infoSize);
			WriteInt(Output, 80 + infoSize);
			int bitsSizePosition = Output.size();
			WriteInt(Output, 0);
			WriteInt(Output, usage);
			WriteInt(Output, rop);
			WriteInt(Output, destWidth);
			WriteInt(Output, destHeight);
			// WriteDibHeader writes the info header, the colours and the pixels, and returns the
			// pixel byte count.
			int bitsSize = WmfEncoder.WriteDibHeader(Output, srcWidth, srcHeight, bitsPerPixel, 0, 0, dibParameter, colors, pixels, dibFlag, 0, null);
			Output.replaceDWord(bitsSize, bitsSizePosition);
			Output.replaceDWord(bitsSize + infoSize + 80, recordSizePosition);
			// Bounds use the undivided coordinates, which are already in 15× units.
			UpdateBounds(x, y);
			UpdateBounds(x + destWidth, y + destHeight);
		}

		/// <summary>
		/// Writes a type-114 record with the same placeholder-and-patch scheme as WriteStretchDib,
		/// but with a 108-byte fixed part.
		/// </summary>
		private void WriteAlphaBlend(object pixels, int bitsPerPixel, int srcWidth, int srcHeight, int rop, int usage, byte[] colors, int dibParameter, int x, int y, int destWidth, int destHeight, int left, int top, int right, int bottom, bool dibFlag, ColorModel colorModel, int colorModelOption, int sourceAlpha, int alphaFormat, Color background)
		{
			int srcX = 0;
			int srcY = 0;
			int recordSizePosition = Output.size() + 4;
			WriteRecordStart(114, 0);
			WriteInt(Output, ByteCodeHelper.d2i(left / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(top / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(right / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(bottom / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(x / 15.0));
			WriteInt(Output, ByteCodeHelper.d2i(y / 15.0));
			WriteInt(Output, destWidth);
			WriteInt(Output, destHeight);
			// Four blend bytes: 0, 0, the constant source alpha and the alpha format; DrawPixels
			// passes 255 and 1.
			Output.write(0);
			Output.write(0);
			Output.write(sourceAlpha);
			Output.write(alphaFormat);
			WriteInt(Output, srcX);
			WriteInt(Output, srcY);
			// An identity transform as six float bit patterns, then four zero background-colour
			// bytes.
			WriteInt(Output, Float.floatToIntBits(1f));
			WriteInt(Output, Float.floatToIntBits(0f));
			WriteInt(Output, Float.floatToIntBits(0f));
			WriteInt(Output, Float.floatToIntBits(1f));
			WriteInt(Output, Float.floatToIntBits(0f));
			WriteInt(Output, Float.floatToIntBits(0f));
			Output.write(0);
			Output.write(0);
			Output.write(0);
			Output.write(0);
			WriteInt(Output, usage);
			// 108 counts 8 start, 16 bounds, 16 destination, 4 blend, 8 source point, 24
			// transform, 4 colour, 4 usage, four offset/size fields and 8 for the source size.
			WriteInt(Output, 108);
			int infoSize = 40 + ((colors == null) ? 0 : colors.Length);
			WriteInt(Output, infoSize);
			WriteInt(Output, 108 + infoSize);
			int bitsSizePosition = Output.size();
			WriteInt(Output, 0);
			WriteInt(Output, srcWidth);
			WriteInt(Output, srcHeight);
			int bitsSize = WmfEncoder.WriteDibHeader(Output, srcWidth, srcHeight, bitsPerPixel, 0, 0, dibParameter, colors, pixels, dibFlag, colorModelOption, colorModel);
			Output.replaceDWord(bitsSize, bitsSizePosition);
			Output.replaceDWord(bitsSize + infoSize + 108, recordSizePosition);
			UpdateBounds(x, y);
			UpdateBounds(x + destWidth, y + destHeight);
		}

		/// <summary>
		/// Every record begins here, so recordCount counts each record, the header included. The
		/// size passed must be the full record length or be patched later.
		/// </summary>
		private void WriteRecordStart(int type, int size)
		{
			WriteInt(Output, type);
			WriteInt(Output, size);
			recordCount++;
		}

		private void WriteIntParamRecord(int type, int value)
		{
			int size = 12;
			WriteRecordStart(type, size);
			WriteInt(Output, value);
		}

		/// <summary>
		/// Only widens the extents; since they start at 0, negative coordinates can lower the
		/// minimums but positive ones never raise them.
		/// </summary>
		private void UpdateBounds(int x, int y)
		{
			if (minX > x)
			{
				minX = x;
			}

			if (maxX < x)
			{
				maxX = x;
			}

			if (minY > y)
			{
				minY = y;
			}

			if (maxY < y)
			{
				maxY = y;
			}
		}

		private void WriteWindowOrg(int x, int y)
		{
			WriteRecordStart(10, 16);
			WriteInt(Output, x);
			WriteInt(Output, y);
		}

		/// <summary>
		/// Each entry is narrowed to float and written as bits. The 32-byte size matches only a
		/// 6-entry matrix.
		/// </summary>
		internal override void OnSetTransform(double[] matrix)
		{
			WriteRecordStart(35, 32);
			for (int index = 0; index < matrix.Length; index++)
			{
				float value = (float)matrix[index];
				WriteInt(Output, Float.floatToIntBits(value));
			}
		}

		private void WritePadding(int count)
		{
			for (int index = 0; index < count; index++)
			{
				WriteShort(Output, 0);
			}
		}

		private void SetBackgroundMode(int mode)
		{
			WriteIntParamRecord(18, mode);
		}

		private void WriteInt(MemoryStream stream, int value)
		{
			stream.writeInverseInt(value);
		}

		private void WriteShort(MemoryStream stream, int value)
		{
			stream.writeInversShort(value);
		}

		private void WriteRect(int left, int top, int right, int bottom)
		{
			WriteInt(Output, left);
			WriteInt(Output, top);
			WriteInt(Output, right);
			WriteInt(Output, bottom);
		}

		/// <summary>
		/// 16 bytes: the 8-byte record start plus x and y.
		/// </summary>
		private void WritePointRecord(int type, int x, int y)
		{
			int size = 16;
			WriteRecordStart(type, size);
			WriteInt(Output, x);
			WriteInt(Output, y);
		}

		/// <summary>
		/// Writes the first count characters as 16-bit values; count must not exceed the text
		/// length, and with count 0 the text may be null.
		/// </summary>
		private void WriteChars(string text, int count)
		{
			for (int index = 0; index < count; index++)
			{
				int character = text[index];
				WriteShort(Output, character);
			}
		}

		/// <summary>
		/// The record size is 108 plus 2 per description character; the count fields written here
		/// are placeholders patched by ToBytes.
		/// </summary>
		private void WriteHeader()
		{
			boundsLeft = 0;
			boundsTop = 0;
			boundsRight = 0;
			boundsBottom = 0;
			// The bounds are all 0, so frameLeft and frameTop come out as 0.
			frameLeft = ByteCodeHelper.d2i(boundsLeft * 0.2646484375 * 100.0);
			frameTop = ByteCodeHelper.d2i(boundsTop * 0.2643229166666667 * 100.0);
			// Integer arithmetic runs first and truncates: pageWidth 612 gives 77724/72 = 1079,
			// then ×15.00369…/15 ≈ 1079.27, which truncates to 1079.
			frameRight = frameLeft + ByteCodeHelper.d2i(pageWidth * 127 / 72 * 15.00369094488189 / 15.0);
			frameBottom = frameTop + ByteCodeHelper.d2i(pageHeight * 127 / 72 * 15.00369094488189 / 15.0);
			WriteRecordStart(1, 108 + descriptionLength * 2);
			WriteInt(Output, boundsLeft);
			WriteInt(Output, boundsTop);
			WriteInt(Output, boundsRight);
			WriteInt(Output, boundsBottom);
			WriteInt(Output, frameLeft);
			WriteInt(Output, frameTop);
			WriteInt(Output, frameRight);
			WriteInt(Output, frameBottom);
			WriteInt(Output, 1179469088);
			WriteInt(Output, 65536);
			WriteInt(Output, fileSize);
			WriteInt(Output, recordCount);
			WriteShort(Output, handleCount);
			WriteShort(Output, 0);
			WriteInt(Output, descriptionLength);
			WriteInt(Output, descriptionOffset);
			WriteInt(Output, paletteEntries);
			WriteInt(Output, 1024);
			WriteInt(Output, 768);
			WriteInt(Output, 271);
			WriteInt(Output, 203);
			WriteInt(Output, pixelFormatSize);
			WriteInt(Output, pixelFormatOffset);
			WriteInt(Output, openGl);
			WriteInt(Output, 271000);
			WriteInt(Output, 203000);
			WriteChars("solrivik Clear Reports ", "solrivik Clear Reports ".Length);
		}

		/// <summary>
		/// The record size is 20 plus 4 per palette entry: start, count, offset, entries, then a
		/// trailing copy of the size. Without a palette, the record is 20 bytes.
		/// </summary>
		private void WriteEof()
		{
			int size = 20;
			int count = (palette == null) ? 0 : palette.Length;
			int recordSize = size + 4 * count;
			WriteRecordStart(14, recordSize);
			WriteInt(Output, count);
			// 16 is the offset of the palette entries from the record start: 8-byte start, count
			// and offset.
			WriteInt(Output, 16);
			for (int index = 0; index < count; index++)
			{
				WriteInt(Output, palette[index]);
			}

			WriteInt(Output, recordSize);
		}

		private void WriteSaveDc()
		{
			WriteRecordStart(33, 8);
		}

		private void WriteRestoreDc()
		{
			WriteRecordStart(34, 12);
			Output.writeInverseInt(-1);
		}

		/// <summary>
		/// Runs right after the header, so these are the first drawing-state records; the save-DC
		/// here is undone by ToBytes.
		/// </summary>
		private void WriteDefaults()
		{
			WriteSaveDc();
			WriteWindowOrg(0, 0);
			SetColor(Color.black);
		}

		/// <summary>
		/// Types 2, 3 and 1 map to pen, brush and font; any other type warns and returns null
		/// without writing anything.
		/// </summary>
		internal override MetafileEncoder.GdiObject CreateObject(int type, int handle)
		{
			MetafileEncoder.GdiObject gdiObject;
			switch (type)
			{
				case 2:
					gdiObject = new PenObject(this);
					break;
				case 3:
					gdiObject = new BrushObject(this);
					break;
				case 1:
					gdiObject = new FontObject(this);
					break;
				default:
					{
						BaseUtils.warning("unknown type of gdi objects " + type);
						return null;
					}
			}

			// Release copies the current drawState into the new object; type and handle are
			// assigned afterwards.
			gdiObject.Release();
			gdiObject.type = type;
			gdiObject.handle = handle;
			return gdiObject;
		}

		internal override void OnSelectObject(int handle)
		{
			// 12-byte record carrying only the handle; deletion below uses the same layout with
			// type 40.
			WriteIntParamRecord(37, handle);
		}

		internal override void OnDeleteObject(int handle)
		{
			WriteIntParamRecord(40, handle);
		}

		internal override void OnDrawText(int left, int top, int right, int bottom, int graphicsMode, float scaleX, float scaleY, int x, int y, string text)
		{
			// Bounds take the raw coordinates, while the record gets them divided by 15 and
			// truncated (x=100 becomes 6). The rectangle is passed through undivided.
			UpdateBounds(x, y);
			int scaledX = ByteCodeHelper.d2i(x / 15.0);
			int scaledY = ByteCodeHelper.d2i(y / 15.0);
			WriteExtTextOut(left, top, right, bottom, graphicsMode, scaleX, scaleY, scaledX, scaledY, text);
		}

		internal override void DrawPixels(object pixels, int bitsPerPixel, int srcWidth, int srcHeight, int rop, int usage, byte[] colors, int dibParameter, int x, int y, int destWidth, int destHeight, int left, int top, int right, int bottom, bool unusedFlag, bool dibFlag, ColorModel colorModel, bool hasAlpha, Color background)
		{
			// Alpha images go to an alpha-blend record with constant alpha 255 and format 1;
			// others go to a stretch-DIB record.
			if (hasAlpha)
			{
				int sourceAlpha = 0xFF;
				int alphaFormat = 1;
				WriteAlphaBlend(pixels, bitsPerPixel, srcWidth, srcHeight, rop, usage, colors, dibParameter, x, y, destWidth, destHeight, left, top, right, bottom, dibFlag, colorModel, 0, sourceAlpha, alphaFormat, background);
			}
			else
			{
				WriteStretchDib(pixels, bitsPerPixel, srcWidth, srcHeight, rop, usage, colors, dibParameter, x, y, destWidth, destHeight, left, top, right, bottom, dibFlag, background);
			}
		}

		internal override void OnBeginRecord()
		{
			// 8-byte records with no payload.
			WriteRecordStart(59, 8);
		}

		internal override void OnEndRecord()
		{
			WriteRecordStart(60, 8);
		}

		internal override void OnMoveTo(float x, float y)
		{
			// Bounds truncate before scaling, while the record rounds: x=2.6 widens the bounds by
			// 30 but writes 3.
			UpdateBounds(ByteCodeHelper.f2i(x) * 15, ByteCodeHelper.f2i(y) * 15);
			WritePointRecord(27, java.lang.Math.round(x), java.lang.Math.round(y));
		}

		internal override void OnLineTo(float x, float y)
		{
			UpdateBounds(ByteCodeHelper.f2i(x) * 15, ByteCodeHelper.f2i(y) * 15);
			WritePointRecord(54, java.lang.Math.round(x), java.lang.Math.round(y));
		}

		/// <summary>
		/// Writes the three rounded points as a type-5 poly record; no transform is written.
		/// </summary>
		internal override void OnSetMatrix(float x1, float y1, float x2, float y2, float x3, float y3)
		{
			int count = 3;
			int[] xs = new int[]
			{
				java.lang.Math.round(x1),
				java.lang.Math.round(x2),
				java.lang.Math.round(x3)
			};
			int[] ys = new int[]
			{
				java.lang.Math.round(y1),
				java.lang.Math.round(y2),
				java.lang.Math.round(y3)
			};
			WritePolyRecord(5, count, xs, ys);
		}

		internal override void OnReleasePen()
		{
			// 24 bytes: the record start plus an all-zero rectangle.
			int size = 24;
			WriteRecordStart(64, size);
			int left = 0;
			int top = 0;
			int right = 0;
			int bottom = 0;
			WriteRect(left, top, right, bottom);
		}

		internal override void OnReleaseBrush()
		{
			int size = 24;
			WriteRecordStart(62, size);
			int left = 0;
			int top = 0;
			int right = 0;
			int bottom = 0;
			WriteRect(left, top, right, bottom);
		}

		internal override void OnTransparentBackgroundChanged(bool transparent)
		{
			int size = 12;
			WriteRecordStart(67, size);
			// Transparent gives 5, otherwise 1.
			int mode = transparent ? 5 : 1;
			WriteInt(Output, mode);
		}

		internal static void WriteCharsRecord(EmfEncoder encoder, string text, int count)
		{
			encoder.WriteChars(text, count);
		}

		internal static void WritePaddingRecord(EmfEncoder encoder, int count)
		{
			encoder.WritePadding(count);
		}

		internal static void WriteTexturePatternRecord(EmfEncoder encoder, TexturePaint paint, int handle, int recordSizePosition, int headerSize)
		{
			encoder.WriteTexturePattern(paint, handle, recordSizePosition, headerSize);
		}

		static EmfEncoder()
		{
			// Runs the base ResetStatics once, before the type is first used.
			MetafileEncoder.ResetStatics();
		}

		/// <summary>
		/// Captures the drawing state in Release and emits a pen-creation record carrying a handle,
		/// style, width, colour and dash entries.
		/// </summary>
		internal class PenObject : MetafileEncoder.GdiObject
		{
			private Color penColor;

			private int width;

			private int penHeight;

			private int style;

			private Paint penPaint;

			private Stroke stroke;

			private int dashCount;

			private float[] dashArray;

			internal EmfEncoder owner2;

			internal PenObject(EmfEncoder owner)
				: base(owner)
			{
				owner2 = owner;
				dashArray = null;
			}

			/// <summary>
			/// Snapshots the pen state. A BasicStroke with dashes forces style 7 here and also ORs
			/// 7 into the live drawState style.
			/// </summary>
			internal override void Release()
			{
				penColor = owner2.drawState.color;
				width = owner2.drawState.penWidth;
				style = owner2.drawState.penStyle;
				penPaint = owner2.drawState.paint;
				stroke = owner2.drawState.stroke;
				if (stroke != null && stroke is BasicStroke)
				{
					BasicStroke basicStroke = (BasicStroke)stroke;
					dashArray = basicStroke.getDashArray();
					dashCount = (dashArray == null) ? 0 : dashArray.Length;
					if (dashCount > 0)
					{
						style = 7;
						owner2.drawState.penStyle |= 7;
					}
				}
			}

			internal override void Activate()
			{
				// Size is (13 + max(1, dashCount)) × 4 bytes: no dashes gives 56 bytes, three
				// dashes gives 64.
				int entryCount = 13 + ((dashCount == 0) ? 1 : dashCount);
				WriteHeaderRecord(owner2, 95, entryCount * 4);
				WriteIntRecord(owner2, owner2.Output, handle);
				WriteIntRecord(owner2, owner2.Output, 0);
				WriteIntRecord(owner2, owner2.Output, 0);
				WriteIntRecord(owner2, owner2.Output, 0);
				WriteIntRecord(owner2, owner2.Output, 0);
				// Reads the style from the live drawState at activation, not from the snapshot.
				int penStyle = owner2.drawState.penStyle;
				WriteIntRecord(owner2, owner2.Output, penStyle);
				WriteIntRecord(owner2, owner2.Output, width);
				WriteIntRecord(owner2, owner2.Output, 0);
				WriteRectRecord(owner2, owner2.Output, penColor.getRed(), penColor.getGreen(), penColor.getBlue(), penColor.getAlpha());
				WriteIntRecord(owner2, owner2.Output, 0);
				WriteIntRecord(owner2, owner2.Output, dashCount);
				if (dashCount == 0)
				{
					// One zero entry keeps the record at its 14-entry minimum when there are no
					// dashes.
					WriteIntRecord(owner2, owner2.Output, 0);
				}
				else
				{
					for (int index = 0; index < dashCount; index++)
					{
						// Dash lengths are truncated to integers: 2.5 becomes 2.
						WriteIntRecord(owner2, owner2.Output, ByteCodeHelper.f2i(dashArray[index]));
					}
				}
			}

			internal override bool IsInUse()
			{
				// True only while the current paint, colour, stroke, width, height and style equal
				// the values Release captured.
				return owner2.ArePaintsEqual(penPaint, owner2.drawState.paint, penColor, owner2.drawState.color) && owner2.AreStrokesEqual(stroke, owner2.drawState.stroke, width, owner2.drawState.penWidth, penHeight, owner2.drawState.penHeight, style, owner2.drawState.penStyle);
			}
		}

		internal class BrushObject : MetafileEncoder.GdiObject
		{
			internal int style;

			internal int hatch;

			internal Color brushColor;

			internal Paint brushPaint;

			internal EmfEncoder owner3;

			internal BrushObject(EmfEncoder owner)
				: base(owner)
			{
				owner3 = owner;
			}

			/// <summary>
			/// Snapshots colour, style, hatch and paint from drawState.
			/// </summary>
			internal override void Release()
			{
				brushColor = owner3.drawState.color;
				style = owner3.drawState.brushStyle;
				hatch = owner3.drawState.brushHatch;
				brushPaint = owner3.drawState.paint;
			}

			/// <summary>
			/// A texture paint gives a pattern record; any other non-null paint is cleared and
			/// falls through to the 24-byte solid-brush record.
			/// </summary>
			internal override void Activate()
			{
				if (brushPaint != null)
				{
					if (brushPaint is TexturePaint)
					{
						// Remembers the size field's position; the size is written as 0 and
						// patched by WriteTexturePattern.
						int recordSizePosition = owner3.Output.size() + 4;
						WriteHeaderRecord(owner3, 94, 0);
						WriteIntRecord(owner3, owner3.Output, handle);
						WriteIntRecord(owner3, owner3.Output, 0);
						// 32 bytes precede the bitmap info: 8 start, handle, usage and four
						// offset/size fields.
						int headerSize = 32;
						WriteTexturePatternRecord(owner3, (TexturePaint)brushPaint, handle, recordSizePosition, headerSize);
						return;
					}

					// Clearing the live paint changes what later IsInUse comparisons see.
					owner3.drawState.paint = null;
				}

				// 24 bytes: record start, handle, style, four colour bytes and hatch.
				WriteHeaderRecord(owner3, 39, 24);
				WriteIntRecord(owner3, owner3.Output, handle);
				WriteIntRecord(owner3, owner3.Output, style);
				WriteRectRecord(owner3, owner3.Output, brushColor.getRed(), brushColor.getGreen(), brushColor.getBlue(), brushColor.getAlpha());
				WriteIntRecord(owner3, owner3.Output, hatch);
			}

			internal override bool IsInUse()
			{
				return hatch == owner3.drawState.brushHatch && style == owner3.drawState.brushStyle && owner3.ArePaintsEqual(brushPaint, owner3.drawState.paint, brushColor, owner3.drawState.color);
			}
		}

		internal class FontObject : MetafileEncoder.GdiObject
		{
			internal FontKey fontKey;

			internal string primaryName;

			internal string secondaryName;

			internal int charSet;

			internal int fontWeight;

			internal int italic;

			internal int underline;

			internal int strikeOut;

			internal int fontSize;

			internal int[] panose;

			internal int pitchAndFamily;

			internal Color textColor;

			internal EmfEncoder owner4;

			internal FontObject(EmfEncoder owner)
				: base(owner)
			{
				owner4 = owner;
				panose = new int[]
				{
					1,
					1,
					1,
					1,
					1,
					1,
					0,
					0,
					0,
					0
				};
				pitchAndFamily = 0;
			}

			/// <summary>
			/// Builds a FontKey from the current font family, style, size, text angle, orientation
			/// flag and height-scaling flag.
			/// </summary>
			internal override void Release()
			{
				textColor = owner4.drawState.color;
				string family = owner4.drawState.font.getFamily();
				fontKey = new FontKey(owner4, family, owner4.drawState.font.getStyle(), owner4.drawState.font.getSize(), owner4.drawState.textAngle, owner4.drawState.rotateOrientation, owner4.drawState.scaleHeight);
			}

			internal override void Activate()
			{
				// 332 bytes: 8 start, 4 handle, 92 font data, 128 and 64 for the two names, 24 for
				// six ints, 10 panose bytes and 2 padding.
				int recordSize = 332;
				WriteHeaderRecord(owner4, 82, recordSize);
				WriteIntRecord(owner4, owner4.Output, handle);
				fontKey.WriteFontData();
				int primaryLength = (primaryName == null) ? 0 : primaryName.Length;
				int secondaryLength = (secondaryName == null) ? 0 : secondaryName.Length;
				// primaryName and secondaryName are not assigned in this class, so they have
				// length 0 and all 64 and 32 slots become zero shorts.
				WriteCharsRecord(owner4, primaryName, primaryLength);
				// For a name longer than its slot, the padding count goes negative, WritePadding
				// writes nothing, and the record outgrows 332.
				WritePaddingRecord(owner4, 64 - primaryLength);
				WriteCharsRecord(owner4, secondaryName, secondaryLength);
				WritePaddingRecord(owner4, 32 - secondaryLength);
				WriteIntRecord(owner4, owner4.Output, charSet);
				WriteIntRecord(owner4, owner4.Output, fontWeight);
				WriteIntRecord(owner4, owner4.Output, italic);
				WriteIntRecord(owner4, owner4.Output, underline);
				WriteIntRecord(owner4, owner4.Output, strikeOut);
				WriteIntRecord(owner4, owner4.Output, fontSize);
				// Each of the ten panose values is written as a single byte.
				for (int index = 0; index < 10; index++)
				{
					owner4.Output.write(panose[index]);
				}

				WritePaddingRecord(owner4, 1);
			}

			internal override bool IsInUse()
			{
				// Compares only through FontKey.Matches, so colour and the height-scaling flag do
				// not affect reuse.
				return fontKey.Matches(owner4.drawState.font.getFamily(), owner4.drawState.font.getStyle(), owner4.drawState.font.getSize(), owner4.drawState.textAngle, owner4.drawState.rotateOrientation);
			}
		}

		internal class FontKey
		{
			private int height;

			private int size;

			private int width;

			private int escapement;

			private int orientation;

			private int weight;

			private int italic;

			private int underline;

			private int strikeOut;

			private int charSet;

			private int outPrecision;

			private int clipPrecision;

			private int quality;

			private int pitchAndFamily;

			private string faceName;

			private int style;

			internal EmfEncoder owner;

			/// <summary>
			/// Derives the font fields from the style and size flags; the height field starts at 0
			/// before it is adjusted.
			/// </summary>
			internal FontKey(EmfEncoder owner, string faceName, int style, int size, int angle, bool rotateOrientation, bool scaleHeight)
			{
				this.owner = owner;
				escapement = 0;
				orientation = 0;
				weight = 400;
				charSet = 0;
				this.faceName = faceName;
				this.style = style;
				this.size = size;
				// Since height starts at 0, the result is negative: size 150 with scaleHeight
				// gives d2i(0 - 10.0) = -10, and without it gives -150.
				if (scaleHeight)
				{
					height = ByteCodeHelper.d2i(height - this.size / 15.0);
				}
				else
				{
					height -= this.size;
				}

				// Style bit 1 raises the weight from 400 to 700; bits 2, 4 and 8 are kept as their
				// masked values and later written as single bytes.
				if ((style & 1) != 0)
				{
					weight = 700;
				}

				italic = this.style & 2;
				underline = this.style & 4;
				strikeOut = this.style & 8;
				// Angle in tenths: 45 becomes 450; orientation copies it only when
				// rotateOrientation is set.
				escapement = angle * 10;
				if (rotateOrientation)
				{
					orientation = escapement;
				}
			}

			internal virtual bool Matches(string faceName, int style, int size, int angle, bool rotateOrientation)
			{
				// Face names compare case-insensitively; style and size must be equal, and angle ×
				// 10 must equal the stored escapement.
				bool matches = string.Equals(this.faceName, faceName, StringComparison.OrdinalIgnoreCase) && this.style == style && this.size == size && angle * 10 == escapement;
				if (matches && rotateOrientation)
				{
					// With rotateOrientation, a match also needs orientation to equal escapement,
					// which holds when the key was built with that flag or the angle is 0.
					matches = orientation == escapement;
				}

				return matches;
			}

			/// <summary>
			/// Writes 92 bytes: five ints, eight single bytes (outPrecision, clipPrecision, quality
			/// and pitchAndFamily stay 0), then the face name padded to 32 characters.
			/// </summary>
			internal virtual void WriteFontData()
			{
				WriteIntRecord(owner, owner.Output, height);
				WriteIntRecord(owner, owner.Output, width);
				WriteIntRecord(owner, owner.Output, escapement);
				WriteIntRecord(owner, owner.Output, orientation);
				WriteIntRecord(owner, owner.Output, weight);
				owner.Output.write(italic);
				owner.Output.write(underline);
				owner.Output.write(strikeOut);
				owner.Output.write(charSet);
				owner.Output.write(outPrecision);
				owner.Output.write(clipPrecision);
				owner.Output.write(quality);
				owner.Output.write(pitchAndFamily);
				int length = (faceName == null) ? 0 : faceName.Length;
				WriteCharsRecord(owner, faceName, length);
				WritePaddingRecord(owner, 32 - length);
			}
		}
	}
}
