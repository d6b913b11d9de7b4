/*
 * Holds one font description (name, height, option bits, color index, weight, underline and
 * whether the name is two-byte) and writes it as a little-endian binary record. The constructor
 * derives the weight, color index and record length from its arguments. MatchesKey lets callers
 * find an existing record with the same key before creating another, and WriteTo emits the fields
 * in a fixed order. Serialization is delegated to the shared writeObject and readObject helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using global::cytanor.shared.utils;
using global::IKVM.Attributes;
using global::ikvm.@internal;
using global::java.lang;

namespace cytanor.report
{
    [Implements(new string[] { "java.io.Serializable" })]
    [SourceFile("SourceFile")]
    [System.Serializable]
    public class TextRecord : Object, java.io.Serializable.__Interface, ISerializable
    {
        private string fontName;
        private int recordLength;
        private int height;
        private int options;
        private int colorIndex;
        private int weight;
        private int escapement;
        private int underline;
        private int charset;
        // Number of characters in fontName, written in the record's name-length field.
        private int nameLength;

        private bool unicode;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] 
        { 
            159, 133, 161, 67, 233, 40, 104, 108,
            108, 104, 136, 232, 83, 104, 104, 104,
            105, 103, 140, 106, 102, 137, 109, 117,
            235, 75
        })]
        public TextRecord(bool b, string str, int fontHeight, int fontOptions, int fontColor, int fontUnderline)
        {
            int num = (b ? 1 : 0);
            
            options = 0;
            // Defaults kept when the arguments don't override them: a negative fontColor leaves
            // 32767, and clear option bit 1 leaves weight 400.
            colorIndex = 32767;
            weight = 400;
            escapement = 0;
            underline = 0;
            charset = 0;
            unicode = num != 0;
            fontName = str;
            height = fontHeight;
            options = fontOptions;
            if ((fontOptions & 1) != 0)
                weight = 700;
            // The sbyte cast keeps only the low byte as a signed value, so 200 is stored as -56.
            underline = (sbyte)fontUnderline;
            if (fontColor >= 0)
                colorIndex = fontColor;
            nameLength = String.instancehelper_length(str);
            int num2 = (num == 0) ? nameLength : (nameLength * 2);
            // Counts the bytes WriteTo emits after its two leading shorts: five shorts, four
            // single bytes and the name-length short make 16, plus the name. "Arial" gives 21, or
            // 26 as a two-byte name.
            recordLength = 16 + num2;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] 
        { 
            159, 112, 66, 255, 22, 69, 131
        })]
        internal virtual bool MatchesKey(string str, int fontHeight, int fontOptions, int fontColor, int fontUnderline)
        {
            // Compares against the stored values, so a record built with a negative color only
            // matches fontColor 32767, and a cast underline only matches its stored byte.
            if (String.instancehelper_equals(fontName, str)
                && height == fontHeight
                && options == fontOptions
                && colorIndex == fontColor
                && underline == fontUnderline)
            {
                return true;
            }
            return false;
        }

        [LineNumberTable(new byte[] 
        { 
            159, 117, 161, 67, 100, 134
        })]
        internal static int WithFlag(int n, bool b)
        {
            int num = (b ? 1 : 0);
            // Sets bit 8 in n when the flag is true and leaves n unchanged otherwise: 1 becomes 9.
            if (num != 0)
                n |= 8;
            return n;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] 
        { 
            159, 125, 162, 105, 109, 109, 109, 109,
            109, 109, 109, 136, 109, 104, 115, 105,
            108, 110, 8, 233, 70, 109, 138
        })]
        internal virtual void WriteTo(MemoryStream memoryStream)
        {
            // Every short is written low byte first; the first two shorts are the record id and
            // the length from the constructor.
            memoryStream.writeInversShort(49);
            memoryStream.writeInversShort(recordLength);
            memoryStream.writeInversShort(height);
            memoryStream.writeInversShort(options);
            memoryStream.writeInversShort(colorIndex);
            memoryStream.writeInversShort(weight);
            memoryStream.writeInversShort(escapement);
            // Underline and charset each take one byte followed by a zero byte.
            memoryStream.write(underline);
            memoryStream.write(0);
            memoryStream.write(charset);
            memoryStream.write(0);
            // The name length shares a two-byte field with the value 256 OR'd into it for unicode names.
            memoryStream.writeInversShort(unicode ? (nameLength | 256) : nameLength);
            if (unicode)
            {
                // Two-byte names write each char as a short, matching the nameLength * 2 used in
                // the record length.
                for (int i = 0; i < nameLength; i++)
                {
                    int num = String.instancehelper_charAt(fontName, i);
                    memoryStream.writeInversShort(num);
                }
                return;
            }

            // The one-byte branch writes the bytes BaseUtils.getBytes returns, while the record
            // length counts one byte per character.
            byte[] bytes = BaseUtils.getBytes(fontName);
            memoryStream.write(bytes);
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => Serialization.writeObject(this, info);

        // The explicit interface method forwards to the protected virtual one so subclasses can
        // override it.
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            GetObjectData(info, context);
        }

        [HideFromJava]
        protected TextRecord(SerializationInfo info, StreamingContext context) => Serialization.readObject(this, info);
    }
}
