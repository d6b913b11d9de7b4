/*
 * Writes images into RTF output as hex-encoded picture groups, either as raster blips (JPEG or
 * PNG) or as a WMF metafile, optionally wrapped in drawing-shape property groups. WriteImage
 * chooses the payload bytes and WriteBlip writes the picture header and hex data. That output goes
 * to targetStream when one is set, otherwise to the document writer's page buffer followed by a
 * paragraph end. WriteBehindTextShape sets targetStream only around its own WriteImage call so the
 * picture lands inside the shape's property group. imageCache keeps raw image bytes by string key
 * for the writer's lifetime, so repeated keys skip PNG re-encoding.
 */
using System;
using cytanor.shared.utils;
using cytanor.graphics.encode;
using cytanor.report;
using cytanor.report.encode;
using cytanor.report.renderer.doc;
using cytanor.report.util;
using java.awt;
using java.awt.image;
using java.util;

namespace cytanor.report.renderer.rtf
{
	/// <summary>
	/// Writes images as RTF picture blocks and shapes.
	/// </summary>
	internal class RtfImageWriter : java.lang.Object
	{
		private static byte[] ParEnd;

		private static byte[] ParEndPard;

		internal static byte[] PictStart;

		internal static byte[] PicHeightPrefix;

		private static byte[] WmfTag;

		private static byte[] JpegBlipTag;

		private static byte[] PngBlipTag;

		internal static byte[] EmfBlipTag;

		private RtfDocumentWriter writer;

		/// <summary>
		/// Maps an image key string to the raw JPEG or PNG bytes last written for it; the first
		/// entry for a key is kept.
		/// </summary>
		private HashMap imageCache;

		/// <summary>
		/// When non-null, WriteBlip copies its output here instead of appending it to the page
		/// buffer.
		/// </summary>
		private MemoryStream targetStream;

		/// <summary>
		/// When true, WriteBlip appends a closing brace before copying to targetStream; it has no
		/// effect in page-buffer mode.
		/// </summary>
		private bool closeGroup;

		internal static byte[] EncodeHex(byte[] barr)
		{
			if (barr == null)
			{
				return null;
			}
			int num = barr.Length;
			return HexEncode(barr, num);
		}

		/// <summary>
		/// b1 selects EMF, sized from i2 and i3 divided by 15 (1500 becomes 100), with b2 passed to
		/// the EMF encoder; otherwise the image goes through WMF. A null image or any encoder
		/// exception yields null, so callers must check the result.
		/// </summary>
		private static byte[] EncodeMetafile(Image i1, bool b1, int i2, int i3, bool b2)
		{
			int num = (b1 ? 1 : 0);
			int num2 = (b2 ? 1 : 0);
			if (i1 == null)
			{
				BaseUtils.error("RendererRTF writeImage: img == null");
				return null;
			}
			byte[] data;
			if (num != 0)
			{
				try
				{
					EmfEncoder encoder = new EmfEncoder(i2, i3, num2 != 0);
					encoder.DrawImage(i1, 0, 0, i2 / 15, i3 / 15, 0, 0, -1, -1, null, ImageUtils.HostPanel, false, false);
					data = encoder.ToBytes();
				}
				catch (Exception ex)
				{
					BaseUtils.printStackTrace(ex);
					return null;
				}
			}
			else
			{
				WmfEncoder encoder = new WmfEncoder();
				try
				{
					encoder.WriteImage(i1, 0, 0);
					data = encoder.GetBytes();
					encoder.close();
				}
				catch (Exception ex)
				{
					BaseUtils.printStackTrace(ex);
					return null;
				}
			}
			return EncodeHex(data);
		}

		public static void Initialize()
		{
		}

		/// <summary>
		/// iarr holds x, y, width goal and height goal, with the goals in twips. b prefixes a
		/// paragraph reset and shape position. Payload order: bytes cached under str, replaced by
		/// barr when given; if neither is JPEG or PNG, the image is re-encoded to PNG. Nothing is
		/// emitted if all of these fail.
		/// </summary>
		internal virtual void WriteImage(Image i, byte[] barr, string str, int[] iarr, bool b)
		{
			int num = (b ? 1 : 0);
			MemoryStream imageStream = new MemoryStream();
			if (i != null)
			{
				if (num != 0)
				{
					imageStream.write(RtfWriter2.ParagraphResetToken);
					((RtfRenderer)writer.PageHandler()).GetPage().WriteShapePosition(imageStream, iarr[0], iarr[1], iarr[2], iarr[3], true, false);
					// Sets the font size from the height divided by 15 only below 48: a height of
					// 600 gives 40 and writes it, while 720 gives 48 and writes no size.
					if (iarr[3] / 15 < 48)
					{
						imageStream.write(RtfWriter2.FontSizeToken);
						imageStream.writeIntAsString(iarr[3] / 15);
					}
					imageStream.write(10);
				}
				int num2 = 1;
				byte[] array = null;
				int width = i.getWidth(ImageUtils.HostPanel);
				int height = i.getHeight(ImageUtils.HostPanel);
				if (str != null)
				{
					array = (byte[])imageCache.get(str);
				}
				if (barr != null)
				{
					array = barr;
				}
				if (array != null)
				{
					if (IsJpeg(array))
					{
						WriteBlip(JpegBlipTag, width, height, iarr[2], iarr[3], array, imageStream);
						num2 = 0;
					}
					else if (IsPng(array))
					{
						WriteBlip(PngBlipTag, width, height, iarr[2], iarr[3], array, imageStream);
						num2 = 0;
					}
				}
				if (num2 != 0)
				{
					array = PNGEncoder.getPNGImageData(i);
					if (array != null)
					{
						WriteBlip(PngBlipTag, width, height, iarr[2], iarr[3], array, imageStream);
					}
				}
				// An existing cache entry is never overwritten, even when barr supplied different
				// bytes.
				if (str != null && array != null && !imageCache.containsKey(str))
				{
					imageCache.put(str, array);
				}
			}
		}

		/// <summary>
		/// picw and pich carry the pixel size. The goal sizes are written only when both are
		/// nonzero, so a zero width or height leaves the reader to size the picture from the pixel
		/// size.
		/// </summary>
		private void WriteBlip(byte[] barr1, int i1, int i2, int i3, int i4, byte[] barr2, MemoryStream ms)
		{
			ms.write(PictStart);
			ms.writeIntAsString(i1);
			ms.write(PicHeightPrefix);
			ms.writeIntAsString(i2);
			if (i3 != 0 && i4 != 0)
			{
				ms.writeASCII("\\picwgoal");
				ms.writeIntAsString(i3);
				ms.writeASCII("\\pichgoal");
				ms.writeIntAsString(i4);
			}
			ms.write(barr1);
			ms.write(EncodeHex(barr2));
			if (targetStream != null)
			{
				if (closeGroup)
				{
					ms.write(125);
				}
				ms.writeTo(targetStream);
			}
			else
			{
				writer.AddToPageBuffer(0, ms);
				writer.AddToPageBuffer(0, ParEnd);
			}
		}

		private static bool IsJpeg(byte[] barr)
		{
			// Checks only the two-byte JPEG start-of-image marker, and the length must exceed 2,
			// so a bare two-byte array is not treated as JPEG.
			if (barr.Length > 2 && barr[0] == 255 && barr[1] == 216)
			{
				return true;
			}
			return false;
		}

		private static bool IsPng(byte[] barr)
		{
			// Matches the first four bytes of the PNG signature (0x89 followed by the letters P,
			// N, G).
			if (barr.Length > 3 && barr[0] == 137 && (sbyte)barr[1] == 80 && (sbyte)barr[2] == 78 && (sbyte)barr[3] == 71)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Turns each of the first i bytes into two uppercase hex digits, so the output is twice as
		/// long. A nibble of 9 or less maps to '0'+n, otherwise to 55+n, which gives 'A' to 'F'.
		/// For example, 0xAF gives high nibble 10, so 'A' (65), and low nibble 15, so 'F' (70).
		/// Returns null if i exceeds the array length.
		/// </summary>
		private static byte[] HexEncode(byte[] barr, int i)
		{
			if (i > barr.Length)
			{
				return null;
			}
			byte[] array = new byte[2 * i];
			int num = 0;
			for (int j = 0; j < i; j++)
			{
				int num2 = (barr[j] >> 4) & 15;
				int num3 = barr[j] & 15;
				byte[] array2 = array;
				int num4 = num++;
				sbyte b = (sbyte)((num2 <= 9) ? (48 + num2) : (55 + num2));
				array2[num4] = (byte)b;
				byte[] array3 = array;
				int num5 = num++;
				b = (sbyte)((num3 <= 9) ? (48 + num3) : (55 + num3));
				array3[num5] = (byte)b;
			}
			return array;
		}

		internal RtfImageWriter(RtfDocumentWriter z)
		{
			writer = z;
			imageCache = new HashMap();
			closeGroup = false;
		}

		internal virtual void SetTargetStream(MemoryStream ms)
		{
			targetStream = ms;
		}

		internal virtual void SetCloseGroup(bool b)
		{
			int num = (b ? 1 : 0);
			closeGroup = num != 0;
		}

		/// <summary>
		/// The shape stream is registered in the page buffer before anything is written to it, so
		/// its shape header precedes the picture that WriteImage adds afterwards. The two trailing
		/// brace pairs are appended after the picture.
		/// </summary>
		internal virtual void WriteShape(Image i, byte[] barr, string str1, int[] iarr1, int[] iarr2, BoxStyle z, string str2)
		{
			MemoryStream memoryStream = new MemoryStream();
			writer.AddToPageBuffer(0, memoryStream);
			RtfShapeWriter shape = new RtfShapeWriter(iarr1[0], iarr1[1], iarr1[2], iarr1[3], z, writer, memoryStream);
			shape.Open(75);
			memoryStream.write(BaseUtils.getBytes("{\\sp{\\sn pibFlags}{\\sv 2}}"));
			memoryStream.write(BaseUtils.getBytes("{\\sp{\\sn fRecolorFillAsPicture}{\\sv 0}}"));
			memoryStream.write(BaseUtils.getBytes("{\\sp{\\sn fUseShapeAnchor}{\\sv 0}}"));
			memoryStream.write(BaseUtils.getBytes("{\\sp{\\sn fBackground}{\\sv 1}}"));
			shape.AddHyperlink(str2);
			memoryStream.write(BaseUtils.getBytes("{\\sp{\\sn pib}{\\sv "));
			WriteImage(i, barr, str1, iarr2, false);
			writer.AddToPageBuffer(0, BaseUtils.getBytes("\n}}"));
			writer.AddToPageBuffer(0, BaseUtils.getBytes("\n}}"));
		}

		internal virtual void WriteBehindTextShape(Image i, byte[] barr, int[] iarr1, int[] iarr2, BoxStyle z, MemoryStream ms)
		{
			if (i == null)
			{
				return;
			}
			if (ms == null)
			{
				ms = new MemoryStream();
				writer.AddToPageBuffer(0, ms);
			}
			RtfShapeWriter shape = new RtfShapeWriter(iarr1[0], iarr1[1], iarr1[2], iarr1[3], z, writer, ms);
			shape.OpenPictureFrame();
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fFlipH}{\\sv 0}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fFlipV}{\\sv 0}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fLockCropping}{\\sv 1}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn pib}{\\sv "));
			// Redirecting to ms makes WriteBlip write the picture into this shape's pib value
			// rather than the page buffer. Resetting to null afterwards keeps later WriteImage
			// calls in page-buffer mode.
			targetStream = ms;
			WriteImage(i, barr, null, iarr2, false);
			targetStream = null;
			ms.write(BaseUtils.getBytes("\n}}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn pibFlags}{\\sv 2}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fLine}{\\sv 0}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn posrelh}{\\sv 0}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fLayoutInCell}{\\sv 1}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fBehindDocument}{\\sv 1}}"));
			ms.write(BaseUtils.getBytes("{\\sp{\\sn fLayoutInCell}{\\sv 1}}}"));
			ms.write(BaseUtils.getBytes("\n}"));
		}

		/// <summary>
		/// With a caller-supplied stream, the WMF picture is written inline and closed with a
		/// brace. With a null stream, a standalone framed paragraph is built and the stream, the
		/// hex data and a paragraph end are appended to the page buffer in that order. A null image
		/// only reports an error.
		/// </summary>
		internal virtual void WritePictureData(Image i, int[] iarr, MemoryStream ms)
		{
			if (i == null)
			{
				BaseUtils.error("RTF Image: image == null");
			}
			else
			{
				int num = 1;
				if (ms == null)
				{
					ms = new MemoryStream();
					num = 0;
				}
				// The false flag selects WMF, so the width and height arguments do not affect the
				// encoding here.
				byte[] array = EncodeMetafile(i, false, iarr[2], iarr[3], false);
				if (array == null)
				{
					BaseUtils.error("RTF: Image can not be proceeded");
					return;
				}
				else if (num == 0)
				{
					RtfWriter2.WriteFrameProperties(ms, writer.FileBuilder());
					ms.write(RtfWriter2.ParagraphEndToken);
					ms.write(10);
					ms.write(RtfWriter2.ParagraphResetToken);
					((RtfRenderer)writer.PageHandler()).GetPage().WriteShapePosition(ms, iarr[0], iarr[1], iarr[2], iarr[3], false, true);
					ms.write(10);
				}
				int width = i.getWidth(ImageUtils.HostPanel);
				int height = i.getHeight(ImageUtils.HostPanel);
				ms.write(PictStart);
				// Scales the pixel size by 127/72, so 72 pixels become 127 and 144 pixels become
				// 254, using integer division.
				ms.writeIntAsString(width * 127 / 72);
				ms.write(PicHeightPrefix);
				ms.writeIntAsString(height * 127 / 72);
				ms.write(BaseUtils.getBytes("\\picwgoal"));
				ms.writeIntAsString(iarr[2]);
				ms.write(BaseUtils.getBytes("\\pichgoal"));
				ms.writeIntAsString(iarr[3]);
				ms.write(WmfTag);
				if (num != 0)
				{
					ms.write(array);
					ms.write(125);
				}
				else
				{
					writer.AddToPageBuffer(0, ms);
					writer.AddToPageBuffer(0, array);
					writer.AddToPageBuffer(0, ParEndPard);
				}
			}
		}

		static RtfImageWriter()
		{
			ParEnd = BaseUtils.getBytes("}\\par");
			ParEndPard = BaseUtils.getBytes("}\\par\\pard");
			PictStart = BaseUtils.getBytes("{\\pict\\picw");
			PicHeightPrefix = BaseUtils.getBytes("\\pich");
			WmfTag = BaseUtils.getBytes("\\wmetafile8\n");
			JpegBlipTag = BaseUtils.getBytes("\\jpegblip\n");
			PngBlipTag = BaseUtils.getBytes("\\pngblip\n");
			EmfBlipTag = BaseUtils.getBytes("\\emfblip\n");
		}
	}
}
