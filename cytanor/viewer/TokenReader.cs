/*
 * Parses a binary packet into typed values. readTokens checks a four-byte signature, a
 * total-length field and a trailing Adler-32 checksum, then walks records made of an id, a size
 * and a payload, handing each id to load. All readers share the data buffer and the offset cursor
 * and move the cursor forward as they read. Most build on readInt's variable-length integer or
 * read4ByteInt's fixed big-endian integer. tokenSize and oldOffset bound the current record, so
 * readTokens can jump to the next record however much load consumed, and readError can tell
 * whether an optional last field is present. Because load is virtual, subclasses can handle
 * further ids.
 */
using System;
using System.Runtime.CompilerServices;

using IKVM.Attributes;

using java.awt;
using java.awt.geom;
using java.lang;
using java.util.zip;

namespace cytanor.viewer
{
[SourceFile("SourceFile")]
[Implements(new string[]{"cytanor.viewer.ByteConstants", "java.lang.Runnable"})]
public class TokenReader : java.lang.Object, ByteConstants, Runnable
{
	// The whole packet, from its signature to its trailing checksum.
	protected internal byte[] data;
	// Read cursor into data; every read method advances it past the bytes it consumes.
	protected internal int offset;
	// Payload length of the record being loaded, as given in its header.
	protected internal int tokenSize;
	// Offset where the current record's payload starts; readTokens resumes at oldOffset +
	// tokenSize.
	protected internal int oldOffset;

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 26, 65, 68, 108, 102, 138, 191, 1, 102, 102, 159, 1, 157})]
	internal static string ByteToHex(byte b)
	{
        // C# byte is unsigned, so value is 0..255. For 0x3C, high = 3 gives "3" and low = 12 gives
        // (char)(55 + 12) = 'C', so the result is "3C".
        int value = b;
		int high = (value & 240) / 16;
		string str;
		if (high < 10)
			str = java.lang.String.valueOf(high);
		else
			str = new StringBuilder().append("").append((char) (55 + high)).toString();
		int low = value & 15;
		if (low < 10)
			return new StringBuilder().append(str).append(java.lang.String.valueOf(low)).toString();
		return new StringBuilder().append(str).append((char) (55 + low)).toString();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 32, 130, 105, 119, 104, 230, 61, 231, 70, 104, 45, 167, 106, 112, 106})]
	internal static void AppendHexDump(byte[] barr, int i1, int i2, StringBuffer sb)
	{
		int index = i1;
		while (index < i1 + i2)
		{
			// Each byte becomes two hex digits and a space.
			sb.append(TokenReader.ByteToHex((byte) (sbyte) barr[index])).append(' ');
			// The sbyte cast makes bytes of 128 and up negative, so they too become '.' (46), as
			// do control bytes. This changes barr itself, which is why HexDump passes in a copy.
			if ((sbyte)barr[index] < 32)
				barr[index] = 46;
            index++;
		}
		// Pads a short last row with three blanks per missing byte, so the text column lines up
		// with full 16-byte rows.
		while (index < i1 + 16)
		{
			sb.append("   ");
			index++;
		}
		sb.append(' ');
		// The same bytes, now with dots in place, are shown as text after the hex column.
		sb.append(java.lang.String.newhelper(barr, i1, i2));
		sb.append('\n');
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 35, 66, 104, 109, 101, 103, 127, 8, 23, 200, 106})]
	internal static string HexDump(byte[] barr, int i1, int i2)
	{
		StringBuffer stringBuffer = new StringBuffer(i2);
		// Cloned because AppendHexDump overwrites unprintable bytes in the array it gets.
		byte[] copy = (byte[]) barr.Clone();
		int end = i2 + i1;
		int position = i1;
		while (position < end)
		{
			// Each row starts with its offset as four hex digits built from two bytes, e.g.
			// position 0x12 gives "0012  ". For i1 = 0 and i2 = 20 there are two rows: 16 bytes,
			// then 4 bytes padded out.
			stringBuffer.append(TokenReader.ByteToHex((byte) (position >> 8))).append(TokenReader.ByteToHex((byte) position)).append("  ");
			TokenReader.AppendHexDump(copy, position, end - position <= 16 ? end - position : 16, stringBuffer);
			position += 16;
		}
		stringBuffer.append('\n');
		return stringBuffer.toString();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] { 159, 116, 66, 159, 5, 104, 103, 104, 136, 110, 191, 5, 3, 99, 136, 131, 105, 101, 233, 70, 105, 101, 131, 238, 70 })]
	protected internal virtual bool load(int token)
	{
		// Record ids not listed here are ignored, and readTokens skips their payload by size.
		int num = token;
		switch (num)
		{
		case 0:
			// The first string is logged as the server version, and the second is a number that is
			// compared with 2.1 below.
			string name = readString();
			ViewerUtils.logServerVersion(name);
			string str = readString();
			ViewerUtils.setVersionInfo(str, name);
			try
			{
				double version = (double) java.lang.Double.valueOf(str).doubleValue();
                // A version above 2.1 is flagged as outdated; a version that cannot be parsed is
                // only printed.
                ViewerUtils.SetOutdated((version > 2.1));
			}
			catch (NumberFormatException ex)
			{
				ViewerUtils.printStackTrace(ex);
			}
			break;
		case 1:
			ViewerException viewerException = readError();
			// readError returns null for a negative code, and such a record is skipped.
			if (viewerException != null)
				throw viewerException;
			break;
		case 80:
			PromptData[] prompts = readPrompts();
			// A non-null prompt list comes back to the caller as a ViewerException that carries
			// it.
			if (prompts != null)
                throw new ViewerException(prompts);
			break;
		}
		// Always true in this version; readTokens stops early only when an override returns false.
		return true;
	}
	
	[LineNumberTable(270)]
	protected internal int read4ByteInt()
	{
        // Big-endian. Only the first byte is cast to sbyte, so it carries the sign. For example 00
        // 00 01 2C gives 256 + 44 = 300, and FF FF FF FF gives -1. The shifted parts don't
        // overlap, so the sum equals a bitwise OR.
        int byte1 = (sbyte) this.data[this.offset++] << 24;
        int byte2 = this.data[this.offset++] << 16;
        int byte3 = this.data[this.offset++] << 8;
        int byte4 = this.data[this.offset++];
        return byte1 + byte2 + byte3 + byte4;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(288)]
	protected internal long read8ByteLong()
	{
        // C# evaluates operands left to right, so the first four bytes become the high half. The
        // mask stops the low half's sign from spilling into the high 32 bits.
        return (long) this.read4ByteInt() << 32 | this.read4ByteInt() & 4294967295L;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(262)]
	protected internal bool readBoolean()
	{
        // Any nonzero value counts as true, including the -1 that a lone zero byte decodes to.
        return this.readInt() != 0;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(297)]
	protected internal double readDouble()
	{
        IKVM.Runtime.DoubleConverter doubleConverter = new IKVM.Runtime.DoubleConverter();
        // The eight bytes are read as the raw bit pattern of a double.
        return IKVM.Runtime.DoubleConverter.ToDouble(this.read8ByteLong(), ref doubleConverter);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 99, 162, 104, 104, 104, 104, 105, 105, 105, 105, 127, 2, 101, 151})]
	protected internal virtual ViewerException readError()
	{
        int errorCode = this.read4ByteInt();
        string text1 = this.readString();
        string text2 = this.readString();
        string text3 = this.readString();
        string text4 = this.readString();
        string text5 = this.readString();
        int number = this.readInt();
        string text6 = this.readString();
        // The last string is read only if the record still has bytes left, so a record that ends
        // after text6 still parses, with null for it.
        string text7 = this.offset >= this.oldOffset + this.tokenSize ? null : this.readString();
        if (errorCode >= 0)
            return new ViewerException(errorCode, text1, text2, text3, text4, text5, number, text6, text7);
        return null;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(279)]
	protected internal float readFloat()
	{
        IKVM.Runtime.FloatConverter floatConverter = new IKVM.Runtime.FloatConverter();
        // The four bytes are the raw bit pattern of a float.
        return IKVM.Runtime.FloatConverter.ToFloat(this.read4ByteInt(), ref floatConverter);
	}
	
	[LineNumberTable(new byte[]{159, 86, 98, 156, 100, 195, 135, 105, 103, 131, 229, 60, 233, 71, 134, 104, 102, 137, 166, 106, 63, 3, 201})]
	protected internal int readInt()
	{
        // A lone zero byte stands for -1, which string and array readers take as null.
        int first = this.data[this.offset++];
        if (first == 0)
            return -1;
        // The number of leading zero bits in the first byte, plus one, sets the length: 1xxxxxxx
        // is one byte, 01xxxxxx is two, and so on. The marker bit is then cleared.
        int mask = 128;
        int length;
        for (length = 1; length < 8 && (mask & first) != mask; ++length)
            mask >>= 1;
        int value;
        // Five to eight leading positions give negative values of one to four bytes. For 0x09 the
        // marker is at length 5, so length becomes 1 and the value is (9 ^ 8) - 8 = -7.
        if (length > 4)
        {
            length += -4;
            value = (first ^ mask) - mask;
        }
        else
            value = first ^ mask;
        // The remaining bytes are appended big-endian. For 41 2C the first byte gives 1 at length
        // 2, then 1 << 8 | 0x2C = 300.
        for (int index = 1; index < length; ++index)
        {
            value = value << 8 | this.data[this.offset++];
        }
        return value;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] { 159, 107, 66, 104, 100, 131, 104, 106, 107, 103, 100, 103, 103, 103, 103, 103, 103, 106, 106, 106, 106, 106, 106, 103, 103, 108, 111, 177, 234, 41, 234, 90 })]
	protected internal PromptData[] readPrompts()
	{
		int length = readInt();
		// A count of 0 means no prompts. A count of -1 from a zero byte is not caught here; it
		// fails checkArrayLength and throws.
		if (length == 0)
			return null;
		checkArrayLength(length, 1);
		PromptData[] promptDataArray = new PromptData[length];
		for (int index = 0; index < length; ++index)
		{
			// A flag per entry: 1 means full prompt data follows, and anything else gives a
			// placeholder with no more bytes read.
			int num = readInt() == 1 ? 1 : 0;
			if (num != 0)
			{
				// Arguments are evaluated left to right, and that is the order on the wire: three
				// strings, two string arrays, an int, six flags, and three strings. The cascading
				// parent and the display name follow.
				promptDataArray[index] = new PromptData(readString(), readString(), readString(), readStringArray(), readStringArray(), readInt(), readInt() == 1, readInt() == 1, readInt() == 1, readInt() == 1, readInt() == 1, readInt() == 1, readString(), readString(), readString());
				promptDataArray[index].setCascadingParent(readString());
				promptDataArray[index].setDisplayName(readString());
			}
			else
				promptDataArray[index] = new PromptData(true);
		}
		return promptDataArray;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 66, 98, 104, 101, 131, 104, 103, 63, 33, 167})]
	protected internal virtual string readString()
	{
        int length = this.readInt();
        // A zero byte gives null, while a length of 0 gives an empty string.
        if (length < 0)
            return null;
        this.checkArrayLength(length, 2);
		char[] chArray = new char[length];
        for (int index = 0; index < length; ++index)
        {
            // Each char takes two big-endian bytes, so 00 41 gives 'A'.
            int high = this.data[this.offset++] << 8;
            int low = this.data[this.offset++];
            chArray[index] = (char) (high | low);
        }
        return new string(chArray);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 94, 162, 109, 104, 42, 167})]
	protected internal string[] readStringArray()
	{
        int length = this.readInt();
        // Unlike readString, there is no null case here, so a -1 length throws.
        this.checkArrayLength(length, 1);
        string[] strArray = new string[length];
        for (int index = 0; index < strArray.Length; ++index)
            strArray[index] = this.readString();
        return strArray;
	}

	private void checkArrayLength(int length, int bytesPerElement)
	{
        // Checks only a lower bound: each element must have at least bytesPerElement bytes left.
        // Dividing the remaining bytes avoids overflow from multiplying. With 10 bytes left and 4
        // per element, at most 2 elements pass.
        int available = this.data.Length - this.offset;
        if (length < 0 || length > available / bytesPerElement)
            throw new ViewerException(0, "Invalid array size in the received data", null, null, null, null, 0, new StringBuilder().append("size: ").append(length).append(", available bytes: ").append(available).toString());
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(321)]
	protected internal virtual int readTwip()
	{
        // Coordinates use the same variable-length encoding as readInt.
        return this.readInt();
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(27)]
	public TokenReader()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 132, 98, 104, 223, 120, 105, 141, 127, 0, 111, 126, 106, 135, 189, 104, 107, byte.MaxValue, 40, 70, 112, 105, 104, 120, 107, 103, byte.MaxValue, 36, 69, 136, 108, 107, 105, 205, 141, 107, 162, 116, 99})]
	protected internal virtual void readTokens()
	{
        // Packet layout: four signature bytes, a 4-byte total length, the records, then a 4-byte
        // Adler-32 of everything before it. The smallest packet that passes the checks is 12 bytes
        // with no records.
        this.offset = 0;
        if (this.data == null || this.data.Length < 4
            || (sbyte) this.data[this.offset++] != 26
            || (sbyte) this.data[this.offset++] != 88
            || (sbyte) this.data[this.offset++] != 77
            || (sbyte) this.data[this.offset++] != 76)
        {
            if (this.data == null)
                this.data = new byte[0];
            // The detail of the error is a hex dump of at most the first 200 bytes, marked when
            // the data is longer, or a fixed text when nothing was received.
            string str = TokenReader.HexDump(this.data, 0, java.lang.Math.min(this.data.Length, 200));
            if (this.data.Length > 200)
                str = new StringBuilder().append(str).append("\n................").toString();
            else if (this.data.Length == 0)
                str = "<no data received>";
            throw new ViewerException(0, cytanor.viewer.i18n.Messages.getMsg("error.data_received"), null, null, null, null, 0, str);
        }
        int headerLength = this.read4ByteInt();
        if (headerLength != this.data.Length)
            throw new ViewerException(0, "The length of the data is different with the received data", null, null, null, null, 0, new StringBuilder().append("Header length:").append(headerLength).append("\nPaket length:").append(this.data.Length).toString());
        // The checksum sits in the last four bytes and is compared as a signed int. Casting
        // getValue's long keeps the same 32 bits that read4ByteInt returns.
        this.offset = this.data.Length - 4;
        int expectedChecksum = this.read4ByteInt();
        Adler32 adler32 = new Adler32();
        adler32.update(this.data, 0, this.data.Length - 4);
        int actualChecksum = (int) adler32.getValue();
        if (expectedChecksum != actualChecksum)
            throw new ViewerException(0, "There was an error in the data transmission: checksums differ.", null, null, null, null, 0, new StringBuilder().append("expected: ").append(expectedChecksum).append(", got: ").append(actualChecksum).toString());
        // The records start right after the signature and the length field.
        this.offset = 8;
        int end = this.data.Length - 4;
        while (this.offset < end)
        {
            int token = this.readInt();
            this.tokenSize = this.readInt();
            this.oldOffset = this.offset;
            if (!this.load(token))
                break;
            // The cursor is set from the record header, not from what load read, so unknown or
            // partly read records are skipped cleanly.
            this.offset = this.oldOffset + this.tokenSize;
        }
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 90, 66, 104, 101, 131, 104, 104, 42, 167})]
	protected internal float[] readFloatArray()
	{
        int length = this.readInt();
        // A zero byte gives null; each float needs exactly four bytes.
        if (length < 0)
            return null;
        this.checkArrayLength(length, 4);
        float[] singleArray = new float[length];
        for (int index = 0; index < singleArray.Length; ++index)
            singleArray[index] = this.readFloat();
        return singleArray;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 60, 130, 104, 104, 104, 103, 106, 10, 199})]
	protected internal virtual Polygon readPolygon()
	{
        int count = this.readInt();
        // Each point has two twips of at least one byte each, hence 2 bytes per point.
        this.checkArrayLength(count, 2);
        int[] xPoints = new int[count];
        int[] yPoints = new int[count];
        for (int index = 0; index < count; ++index)
        {
            xPoints[index] = this.readTwip();
            yPoints[index] = this.readTwip();
        }
        return new Polygon(xPoints, yPoints, count);
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 56, 130, 141, 104, 159, 7, 131, 115, 134, 115, 131, 127, 0, 131, 127, 12, 131, 167})]
	protected internal virtual Shape readShape()
	{
        // The first int is the winding rule. Segments then follow, each an opcode and its
        // coordinates: 0 moveTo, 1 lineTo, 2 quadTo, 3 curveTo, 4 close. A -1 (a lone zero byte)
        // ends the path.
        GeneralPath generalPath = new GeneralPath(this.readInt());
        while (true)
        {
            // An opcode not listed here consumes only itself, and the loop reads the next one.
            switch (this.readInt())
            {
                case -1:
                    return generalPath;
                case 0:
                    generalPath.moveTo(this.readFloat(), this.readFloat());
                    break;
                case 1:
                    generalPath.lineTo(this.readFloat(), this.readFloat());
                    break;
                case 2:
                    generalPath.quadTo(this.readFloat(), this.readFloat(), this.readFloat(), this.readFloat());
                    break;
                case 3:
                    generalPath.curveTo(this.readFloat(), this.readFloat(), this.readFloat(), this.readFloat(), this.readFloat(), this.readFloat());
                    break;
                case 4:
                    generalPath.closePath();
                    break;
            }
        }
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(new byte[]{159, 48, 66, 98, 103, 108, 109, 103, 108, 109, 237, 57})]
	protected internal virtual GradientPaint readGradientPaint()
	{
        float x1 = this.readFloat();
        float y1 = this.readFloat();
        int argb1 = this.read4ByteInt();
        // The true flag keeps the alpha channel from the top byte of the ARGB value.
        Color colorFromArgb1 = new Color(argb1, true);
        float x2 = this.readFloat();
        float y2 = this.readFloat();
        int argb2 = this.read4ByteInt();
        Color colorFromArgb2 = new Color(argb2, true);
        // Whether the gradient is cyclic.
        bool flag = this.readBoolean();
        return new GradientPaint(x1, y1, colorFromArgb1, x2, y2, colorFromArgb2, flag);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
    [LineNumberTable(new byte[] { 159, 44, 66, 136, 118, 127, 35, 131, 104, 149, 131, 103, 39, 167 })]
	protected internal virtual byte[] readByteArray()
	{
        int length = this.readInt();
        // Unlike the other array readers, this one logs and returns null for an empty or oversized
        // length instead of throwing. It advances offset past the copied bytes.
        if (length < 1 || length > this.data.Length - this.offset)
        {
            ViewerUtils.printStackTrace(new java.lang.Exception(new StringBuilder().append("Invalid byte array size: ").append(length).append(". Amount of available bytes: ").append(this.data.Length - this.offset).toString()));
            return null;
        }
        byte[] numArray = new byte[length];
        // Raw bytes, copied as is with no per-element decoding.
        IKVM.Runtime.ByteCodeHelper.arraycopy_primitive_1(this.data, this.offset, numArray, 0, length);
        this.offset += length;
        return numArray;
	}
	
	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(415)]
	protected internal virtual AffineTransform readTransform()
	{
        double num1 = this.readDouble();
        double num2 = this.readDouble();
        double num3 = this.readDouble();
        double num4 = this.readDouble();
        double num5 = this.readDouble();
        double num6 = this.readDouble();
        // The order is Java's AffineTransform constructor order: m00, m10, m01, m11, m02, m12.
        return new AffineTransform(num1, num2, num3, num4, num5, num6);
	}
	
	[LineNumberTable(482)]
	public virtual void run()
	{
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	[LineNumberTable(489)]
	protected internal double getProtocolVersion()
	{
        // Parses the version string from ViewerUtils; a text that is not a number throws
        // NumberFormatException to the caller.
        return (double) java.lang.Double.valueOf(ViewerUtils.getProtocolVersion()).doubleValue();
	}
}
}
