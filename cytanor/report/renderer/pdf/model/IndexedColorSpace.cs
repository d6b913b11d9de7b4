/*
 * Describes an image drawn through an indexed palette over DeviceRGB. The constructor checks that
 * the palette holds three bytes for each entry from 0 through hiVal, trimming any extras.
 * GetColorSpace turns the palette into the color space array, writing it as hex. WriteImageData
 * separately inflates an image's samples, drops one leading byte per row for non-interlaced data,
 * and compresses the result back onto the image.
 */
using java.io;
using java.lang;
using java.util;
using java.util.zip;
using cytanor.lib.util;
using cytanor.logging;
using cytanor.report.renderer.pdf.writers;

namespace cytanor.report.renderer.pdf.model;

public class IndexedColorSpace : FlateImage
{
	private static string baseColorSpace;

	private int hiVal;

	private byte[] lookupTable;

	public static void NoOp()
	{
	}

	internal IndexedColorSpace(PdfContext context, byte[] imageData, int width, int height, string name, int hiVal, byte[] lookupTable)
		: base(context, imageData, width, height, 3)
	{
		this.hiVal = hiVal;
		// For hiVal 255 the table needs 3*256 = 768 bytes; fewer bytes throw, and more are cut to
		// 768 with a warning.
		int num = 3 * (hiVal + 1);
		if (lookupTable.Length < num)
		{
			string text = new StringBuilder().append("number of values in lookup table ").append(lookupTable.Length).append(" must be equal to 3*( hival+1 )= ")
				.append(num)
				.toString();
			throw new IllegalArgumentException(text);
		}
		if (lookupTable.Length > num)
		{
			LogManager.getApplicationLogger().warn(new StringBuilder().append("number of values in lookup table ").append(lookupTable.Length).append(" will be trunkate to 3*( hival+1 )=")
				.append(num)
				.toString());
			this.lookupTable = Arrays.copyOf(lookupTable, num);
		}
		else
		{
			this.lookupTable = lookupTable;
		}
	}

	/// <summary>
	/// Repacks the inflated samples into width*height*getBitDepth()/8 bytes and stores them compressed on
	/// the image again.
	/// </summary>
	internal static void WriteImageData(DecodedImageInfo image)
	{
		byte[] array = ReadInflatedData(image);
		int width = image.getWidth();
		int height = image.getHeight();
		int num = image.getBitDepth();
		int num2 = width * height * num / 8;
		byte[] array2 = new byte[num2];
		int num3 = 8;
		int num4 = num;
		int num5 = ((num == -1) ? (-num3) : (num3 / num4));
		int num6 = num5;
		if (image.getInterlace() == 0)
		{
			int num7 = 0;
			for (int i = 0; i < num2; i++)
			{
				// With depth 8 and width 4 the step is 1, so i = 0 and i = 4 hit a multiple of
				// width, and one input byte is skipped before each row of 4 output bytes.
				int num8 = i * num6;
				int num9 = width;
				int num10 = ((width != -1) ? (num8 % num9) : 0);
				if (num10 == 0)
				{
					num7++;
				}
				array2[i] = array[num7++];
			}
		}
		image.setData(FlateCompressor.Compress(array2));
	}

	private void AppendLookupTable(StringBuilder builder, byte[] table)
	{
		builder.append("<");
		int num = 0;
		byte[] array = table;
		for (int i = 0; i < array.Length; i++)
		{
			int num2 = array[i];
			// A space after every third byte keeps each RGB triple together; for example,
			// 255,0,0,0,0,255 gives <FF0000 0000FF>].
			if (num == 3)
			{
				builder.append(' ');
				num = 0;
			}
			builder.append(String.format("%02X", new object[] { Byte.valueOf((byte)num2) }));
			num++;
		}
		builder.append(">]");
	}

	private static byte[] ReadInflatedData(DecodedImageInfo image)
	{
		return IOFunctions.readBytes(new InflaterInputStream(new ByteArrayInputStream(image.getData())));
	}

	protected internal override string GetColorSpace()
	{
		StringBuilder stringBuilder = new StringBuilder();
		stringBuilder.append("[/Indexed /");
		stringBuilder.append(baseColorSpace);
		stringBuilder.append(' ');
		stringBuilder.append(hiVal);
		stringBuilder.append(' ');
		AppendLookupTable(stringBuilder, lookupTable);
		return stringBuilder.toString();
	}

	static IndexedColorSpace()
	{
		// The base color space is one static value, DeviceRGB, shared by every instance.
		FlateImage.InitializeType();
		baseColorSpace = "DeviceRGB";
	}
}
