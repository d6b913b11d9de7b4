/*
 * Reversibly scrambles strings into uppercase hex text and back, using a fresh random 16-byte key
 * stored in front of the data it masks. encrypt writes a two-byte length, the UTF-8 bytes and
 * random padding, then chains each byte with the previous plain byte and a key byte. decrypt
 * strips the prefix, undoes the same chain and reads the length back. Both methods share
 * hexToBytes and bytesToHex and turn null into the empty string.
 */
namespace cytanor.lib.util
{
    using System;
    using global::System.Runtime.CompilerServices;
    
    
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class Encryption : global::java.lang.Object
    {
        private const int KEY_LENGTH = 16;
        
        [global::IKVM.Attributes.ModifiersAttribute(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
        private static string[] HEX_DIGITS;
        
        /// <summary>
        /// Marker prefix on every encrypt output; decrypt returns any input without it unchanged.
        /// </summary>
        private const string ENCRYPT_XOR = "00";
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string decrypt(string value)
        {
            if (value == null)
            {
                return "";
            }
            if (value.StartsWith(ENCRYPT_XOR, StringComparison.Ordinal))
            {
                int start = ENCRYPT_XOR.Length;
                // The 16-byte key occupies the 32 hex characters right after the prefix;
                // everything after them is masked data.
                byte[] key = hexToBytes(value.Substring(start, 2 * KEY_LENGTH));
                byte[] data = hexToBytes(value.Substring(start + 2 * KEY_LENGTH));
                byte previous = 0;
                for (int i = 0; i < data.Length; i++)
                {
                    // Undoes the chain: each recovered plain byte becomes previous for the next
                    // step, so bytes must be processed strictly from first to last.
                    byte plain = (byte)(data[i] ^ previous ^ key[i % 15]);
                    data[i] = plain;
                    previous = plain;
                }
                // The length is stored little-endian in the first two bytes, e.g. 0x05,0x00 gives
                // 5; decoding starts at offset 2 and stops after that many bytes, so the trailing
                // random padding is dropped.
                int length = data[0] + (data[1] << 8);
                return global::java.lang.String.newhelper(data, 2, length, global::java.nio.charset.StandardCharsets.UTF_8);
            }
            return value;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string encrypt(string value)
        {
            if (value == null)
            {
                return "";
            }
            byte[] key = new byte[KEY_LENGTH];
            global::java.util.Random random = new global::java.security.SecureRandom();
            random.nextBytes(key);
            byte[] bytes = global::java.lang.String.instancehelper_getBytes(value, global::java.nio.charset.StandardCharsets.UTF_8);
            // Rounds the text length plus the two length bytes up to a multiple of 16: for a
            // 5-byte string, (5+2+15) & ~15 = 16, so 9 padding bytes follow the text.
            byte[] data = new byte[bytes.Length + 2 + 15 & 2147483632];
            // Fills the whole buffer first so the padding after the text is random; the length
            // header and the copied text then overwrite the front.
            random.nextBytes(data);
            for (int i = 0; i < 2; i++)
            {
                data[i] = (byte)(bytes.Length >> i * 8);
            }
            global::System.Array.Copy(bytes, 0, data, 2, bytes.Length);
            byte previous = 0;
            for (int i = 0; i < data.Length; i++)
            {
                byte plain = data[i];
                // previous keeps the plain byte, not the masked one, which is exactly what decrypt
                // rebuilds step by step.
                data[i] = (byte)(plain ^ previous ^ key[i % 15]);
                previous = plain;
            }
            return ENCRYPT_XOR + bytesToHex(key) + bytesToHex(data);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] hexToBytes(string str)
        {
            byte[] result = new byte[str.Length / 2];
            for (int i = 0; i < result.Length; i++)
            {
                // Each pair of hex characters becomes one byte; a trailing odd character is
                // ignored, and non-hex input throws from parseInt.
                result[i] = (byte)global::java.lang.Integer.parseInt(str.Substring(2 * i, 2), 16);
            }
            return result;
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string bytesToHex(byte[] barr)
        {
            global::java.lang.StringBuffer buffer = new global::java.lang.StringBuffer(barr.Length * 2);
            for (int i = 0; i < barr.Length; i++)
            {
                // byte is unsigned here, so shifting by 4 yields the high nibble without sign
                // extension; the digits table makes the output uppercase.
                buffer.append(HEX_DIGITS[barr[i] >> 4 & 15]);
                buffer.append(HEX_DIGITS[barr[i] & 15]);
            }
            return buffer.toString();
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Encryption()
        {
        }
        
        static Encryption()
        {
            HEX_DIGITS = new string[] {
                    "0",
                    "1",
                    "2",
                    "3",
                    "4",
                    "5",
                    "6",
                    "7",
                    "8",
                    "9",
                    "A",
                    "B",
                    "C",
                    "D",
                    "E",
                    "F"};
        }
    }
}
