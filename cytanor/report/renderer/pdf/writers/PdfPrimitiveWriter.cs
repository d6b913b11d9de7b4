/*
 * Serializes low-level PDF tokens into a MemoryStream: escaped literal strings, names with # hex
 * escapes, D: dates and ten-digit zero-padded numbers. WriteLiteralString wraps bytes in
 * parentheses and escapes each one through WriteNameByte. WriteDate and WriteEncryptedString check
 * the PdfContext for an encryption object. When one is present they key it with SetObjectId, run
 * Encrypt and write CryptoUtils.ToLiteralString output instead of the plain parenthesized form.
 */
namespace cytanor.report.renderer.pdf.writers
{
    public class PdfPrimitiveWriter: java.lang.Object {


        //================================================================================
        // Methods
        //================================================================================
      
        /// <summary>Writes one pdf char.</summary>
        /// <param name="b">the char.</param>
        /// <param name="ms">the stream.</param>
        public static void WriteNameByte(byte b, cytanor.shared.utils.MemoryStream ms) {
            // The sbyte cast sign-extends, so bytes 128 to 255 become -128 to -1, never match an
            // escape case and fall through to default.
            int i = (sbyte) b;
            switch (i)
            {
                // Backspace, tab, newline, form feed and carriage return become a backslash (92)
                // followed by b, t, n, f or r. For example, byte 9 is written as 92, 116, which is
                // the two characters \t.
                case 8:

                    ms.write(92);
                    ms.write(98);

                    return;
                case 9:

                    ms.write(92);
                    ms.write(116);

                    return;
                case 10:

                    ms.write(92);
                    ms.write(110);

                    return;
                case 12:

                    ms.write(92);
                    ms.write(102);

                    return;
                case 13:

                    ms.write(92);
                    ms.write(114);

                    return;
                // The parentheses and the backslash get a backslash prefix, so a lone ) inside the
                // data cannot end the literal string early.
                case 40:
                case 41:
                case 92:

                    ms.write(92);
                    ms.write(i);

                    return;
                default:
                {
                    ms.write(i);
                    return;
                }
            }
        }

        /// <summary>Writes one pdf binary string.</summary>
        /// <param name="barr">the string.</param>
        /// <param name="ms">the stream.</param>
        public static void WriteLiteralString(byte[] barr, cytanor.shared.utils.MemoryStream ms) {
            // A null array writes nothing, not even an empty pair of parentheses.
            if (barr == null) {
                return;
            }
            // 40 and 41 are the opening and closing parentheses that delimit the literal string.
            ms.write(40);
            for (int index = 0; index < barr.Length; ++index)
            {
                WriteNameByte(barr[index], ms);
            }
            ms.write(41);
        }

        /// <summary>Writes one pdf date.</summary>
        /// <param name="d">the date.</param>
        /// <param name="ms">the stream.</param>
        public static void WriteDate(java.util.Date d, cytanor.shared.utils.MemoryStream ms, int i, cytanor.report.renderer.pdf.model.PdfContext j)
        {
            // The no-argument GregorianCalendar uses the default time zone, so the fields and the
            // offset below follow the machine's zone.
            var calendar1 = new java.util.GregorianCalendar();
            calendar1.setTime(d);
            // The "00" pattern pads to two digits. MONTH is zero-based, hence the +1, so March (2)
            // becomes "03".
            var decimalFormat = new java.text.DecimalFormat("00");
            var ms1 = new cytanor.shared.utils.MemoryStream();
            ms1.write(cytanor.font.FontMapper.getBytes("D:"));
            // The year is written unpadded by writeIntAsString.
            ms1.writeIntAsString(calendar1.get(java.util.Calendar.YEAR));
            var local1 =  decimalFormat.format(calendar1.get(java.util.Calendar.MONTH) + 1);
            ms1.write(cytanor.font.FontMapper.getBytes(local1));
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(calendar1.get(java.util.Calendar.DAY_OF_MONTH))));
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(calendar1.get(java.util.Calendar.HOUR_OF_DAY))));
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(calendar1.get(java.util.Calendar.MINUTE))));
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(calendar1.get(java.util.Calendar.SECOND))));
            // The offset is in milliseconds and includes daylight saving. For example, +5:30 is
            // 19800000, so num2 = 5, num3 = 1800000 / 60000 = 30, and the output is +05'30.
            int num1 = calendar1.get(java.util.Calendar.ZONE_OFFSET) + calendar1.get(java.util.Calendar.DST_OFFSET);
            int num2 = global::System.Math.Abs(num1) / 3600000;
            int num3 = global::System.Math.Abs(num1) % 3600000 / 60000;
            if (num1 > 0)
            {
                ms1.write(43);
            }
            else if (num1 < 0)
            {
                ms1.write(45);
            }
            else
            {
                // A zero offset writes Z in place of a sign and is still followed by 00'00.
                ms1.write(90);
            }
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(num2)));
            // 39 is the apostrophe that separates offset hours from minutes.
            ms1.write(39);
            ms1.write(cytanor.font.FontMapper.getBytes(decimalFormat.format(num3)));
            // With encryption, the raw date bytes go through Encrypt without parentheses; the result of
            // CryptoUtils.ToLiteralString is what reaches the stream.
            if (j.GetEncryption() != null)
            {
                int generation = 0;
                // SetObjectId must run before Encrypt so the cipher is keyed for object i. The generation is
                // always 0 here.
                j.GetEncryption().SetObjectId(i, generation);
                var bytes =
                    j.GetEncryption()
                        .Encrypt(ms1.toByteArray())
                        .toByteArray();
                var barr1 = cytanor.report.renderer.pdf.sec.CryptoUtils.ToLiteralString(bytes, bytes.Length);
                ms.write(barr1);
            }
            else
            {
                // The plain form adds a closing apostrophe after the minutes, as in
                // (D:20XX0301120000+05'30').
                ms.write(40);
                ms1.writeTo(ms);
                ms.write(39);
                ms.write(41);
            }
        }

          /// <summary>Writes one pdf binary string.</summary>
          /// <param name="barr">the bytes to write.</param>
          /// <param name="ms">the stream.</param>
          /// <param name="i">the object number.</param>
        public static void WriteEncryptedString(byte[] barr, cytanor.shared.utils.MemoryStream ms, int i, cytanor.report.renderer.pdf.model.PdfContext j)
        {
            // With no encryption this falls back to the escaped literal form from
            // WriteLiteralString.
            if (j.GetEncryption() != null)
            {
                // The object number keys the cipher before Encrypt. The generation is fixed at 0,
                // matching WriteDate.
                j.GetEncryption().SetObjectId(i, 0);
                var num = j.GetEncryption().Encrypt(barr).toByteArray();
                var barr1 = cytanor.report.renderer.pdf.sec.CryptoUtils.ToLiteralString(num, num.Length);
                ms.write(barr1);
            }
            else
                WriteLiteralString(barr, ms);
        }

        /// <summary>Writes one pdf string.</summary>
        /// <param name="str">the string.</param>
        /// <param name="ms">the stream.</param>
        public static void WriteName(string str, cytanor.shared.utils.MemoryStream ms) {
            // Each char is treated as a 16-bit value. Only 33 to 126 can be written raw.
            for (int index = 0; index < java.lang.String.instancehelper_length(str); ++index) {
                int num = java.lang.String.instancehelper_charAt(str, index);
                if (num < 33 || num > 126) {
                    // For chars above 255, the high byte is emitted as its own # escape first. For
                    // example, U+0141 writes # plus byte 0x01, then # plus byte 0x41.
                    int i1 = (int) (sbyte) (num >> 8 & (int) byte.MaxValue);
                    int i2 = (int) (sbyte) (num & (int) byte.MaxValue);
                    if (i1 != 0) {
                        ms.write(35);
                        ms.writeByteAsHexString(i1);
                    }
                    ms.write(35);
                    ms.writeByteAsHexString(i2);
                }
                else {
                    // The delimiters % ( ) / < > [ ] { } are hex-escaped even though they are
                    // printable. continue moves to the next character of the for loop, skipping
                    // the raw write.
                    switch (num) {
                        case 37:
                        case 40:
                        case 41:
                        case 47:
                        case 60:
                        case 62:
                        case 91:
                        case 93:
                        case 123:
                        case 125:
                            int i = (int) (sbyte) (num & (int) byte.MaxValue);
                            ms.write(35);
                            ms.writeByteAsHexString(i);
                            continue;
                    }
                    ms.write(num);
                }
            }
        }

        /// <summary>Writes a number padded with zeros to ten digits.</summary>
        /// <param name="ms">the memory stream.</param>
        /// <param name="i">the number.</param>
        public static void WriteZeroPaddedNumber(cytanor.shared.utils.MemoryStream ms, int i) {
            // Ten zero digits pad any non-negative value to exactly ten characters, for example
            // 1234 becomes "0000001234". A negative value gains a leading minus and is eleven
            // characters long.
            var df = new java.text.DecimalFormat("0000000000");

            // getBytes uses the platform default charset. The output is only digits and possibly a
            // minus sign, which stay single ASCII bytes in common charsets.
            ms.write(java.lang.String.instancehelper_getBytes(df.format(i)));
        }
    }
}
