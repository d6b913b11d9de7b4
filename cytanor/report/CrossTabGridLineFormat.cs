/*
 * Holds the width, style and color of one cross-tab grid line and provides static helpers that
 * work with lists of these formats. PopulateDefaultFormats fills an empty list with sixteen
 * identical entries, and WriteGridLineStyles writes an XML GridLineStyle element for each entry
 * that differs from those values. RegisterAttributeKeys maps three attribute names to the integer
 * keys that ParseIntAttribute and ParseObjectAttribute switch on. Value equality, hashing, cloning
 * and .NET serialization round out the type.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Security;
using IKVM.Attributes;

using cytanor.lib.list;
using java.lang;
using java.util;

namespace cytanor.report
{
    [Serializable]
    [Implements(new string[] { "java.io.Serializable", "java.lang.Cloneable" })]
    [SourceFile("SourceFile")]
    public class CrossTabGridLineFormat : java.lang.Object, java.io.Serializable.__Interface, java.lang.Cloneable.__Interface, ISerializable
    {
        // Line thickness; written as the lowercased LineWidth attribute and compared against 20 by
        // IsDefaultLine.
        public int width;

        // Line style code; IsDefaultLine treats 1 as the default.
        public int style;

        // Line color as an int; IsDefaultLine treats 0 as the default.
        public int color;

        // Sixteen position constants, 0 through 15, cover the row-label, column-label and cell
        // areas; PopulateDefaultFormats creates the same number of entries.
        public const int ROW_LABELS_VERTICAL_LINE = 0;

        public const int ROW_LABELS_HORIZONTAL_LINE = 1;

        public const int ROW_LABELS_TOP_BORDER = 2;

        public const int ROW_LABELS_BOTTOM_BORDER = 3;

        public const int ROW_LABELS_LEFT_BORDER = 4;

        public const int ROW_LABELS_RIGHT_BORDER = 5;

        public const int COL_LABELS_VERTICAL_LINE = 6;

        public const int COL_LABELS_HORIZONTAL_LINE = 7;

        public const int COL_LABELS_TOP_BORDER = 8;

        public const int COL_LABELS_BOTTOM_BORDER = 9;

        public const int COL_LABELS_LEFT_BORDER = 10;

        public const int COL_LABELS_RIGHT_BORDER = 11;

        public const int CELLS_VERTICAL_LINE = 12;

        public const int CELLS_HORIZONTAL_LINE = 13;

        public const int CELLS_BOTTOM_BORDER = 14;

        public const int CELLS_RIGHT_BORDER = 15;

        [LineNumberTable(new byte[] { 159, 103, 66, 233, 159, 124, 232, 70, 232, 70, 232, 160, 121 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CrossTabGridLineFormat()
        {
            // A newly constructed instance has width 1, so IsDefaultLine returns false for it and
            // WriteGridLineStyles would emit it; PopulateDefaultFormats overwrites the width with
            // 20.
            this.width = 1;
            this.style = 1;
            this.color = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] { 159, 66, 130, 136, 111, 142, 122, 166, 159, 23, 127, 58, 127, 63, 127, 63, 159, 53, 237, 50, 234, 80 })]
        [Signature("(Ljava/lang/StringBuilder;ILjava/util/ArrayList<Lcom/solrivik/report/CrossTabGridLineFormat;>;)V")]
        internal static void WriteGridLineStyles(StringBuilder buffer, int depth, ArrayList formats)
        {
            // The indent is computed once and reused for every element written to the buffer.
            string indent = BaseUtils.getIndent(depth);
            int index = 0;

            while (true)
            {
                int count = formats.size();
                if (index >= count)
                {
                    return;
                }

                CrossTabGridLineFormat format = (CrossTabGridLineFormat)formats.get(index);
                int lineStyle = format.style;
                int lineWidth = format.width;
                int lineColor = format.color;
                // Entries matching style 1, width 20 and color 0 are skipped. The list index still
                // advances, so each written id keeps the entry's position in the list.
                bool isDefault = IsDefaultLine(lineStyle, lineWidth, lineColor);
                if (!isDefault)
                {
                    buffer.append(indent + "<" + "GridLineStyle" + " ");
                    string idName = java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Id.name());
                    // The id is the list index. For example, entry 3 with style 2 yields an
                    // element shaped like <GridLineStyle id="3" style="2" linewidth="20"
                    // color="0"/>, with attribute names taken from the lowercased enum constant
                    // names.
                    buffer.append(idName + "=" + '"' + XmlHelper.IntToString(index) + '"' + ' ');
                    string styleName = java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Style.name());
                    buffer.append(styleName + "=" + '"' + XmlHelper.IntToString(lineStyle) + '"' + ' ');
                    string widthName = java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.LineWidth.name());
                    buffer.append(widthName + "=" + '"' + XmlHelper.IntToString(lineWidth) + '"' + ' ');
                    string colorName = java.lang.String.instancehelper_toLowerCase(AbstractLineElement.LineAttribute.Color.name());
                    buffer.append(colorName + "=" + '"' + XmlHelper.IntToString(lineColor) + '"');
                    buffer.append("/>\n");
                }

                ++index;
            }
        }

        [LineNumberTable(new byte[] { 159, 101, 130, 105, 104, 103, 104, 104, 105, 233, 59, 231, 72 })]
        [Signature("(Ljava/util/ArrayList<Lcom/solrivik/report/CrossTabGridLineFormat;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void PopulateDefaultFormats(ArrayList formats)
        {
            // This only runs when the list is empty, so existing entries are never replaced or
            // padded. A partially filled list stays as it is.
            if (formats.size() == 0)
            {
                int index = 0;

                while (true)
                {
                    if (index >= 16)
                    {
                        return;
                    }

                    CrossTabGridLineFormat format = new CrossTabGridLineFormat();
                    format.style = 1;
                    format.color = 0;
                    // Width 20 together with style 1 and color 0 matches IsDefaultLine, so
                    // WriteGridLineStyles omits every entry created here.
                    format.width = 20;
                    formats.add(format);
                    index = index + 1;
                }
            }
        }

        [Throws(new string[] { "java.lang.CloneNotSupportedException" })]
        [LineNumberTable(182)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override object clone() => base.clone();

        [LineNumberTable(new byte[] { 159, 86, 66, 101, 131, 100, 131, 111, 131, 104, 111, 131, 111, 131, 111, 131 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            if (obj == null)
            {
                return false;
            }

            // The exact runtime type must match, so a subclass instance never equals a base
            // instance even when all three fields are equal.
            if (this.GetType() != obj.GetType())
            {
                return false;
            }

            CrossTabGridLineFormat other = (CrossTabGridLineFormat)obj;
            if (this.color != other.color)
            {
                return false;
            }

            if (this.style != other.style)
            {
                return false;
            }

            if (this.width != other.width)
            {
                return false;
            }

            return true;
        }

        [LineNumberTable(new byte[] { 159, 90, 162, 100, 99, 109, 109, 110 })]
        public override int hashCode()
        {
            // This hash mixes the same three fields that equals compares, which keeps it
            // consistent with equals. For color 0, style 1 and width 20: 31*1+0=31, 31*31+1=962,
            // 31*962+20=29842.
            int result = 1;
            int withColor = 31 * result + this.color;
            int withStyle = 31 * withColor + this.style;
            return 31 * withStyle + this.width;
        }

        [LineNumberTable(new byte[] { 159, 72, 130, 144, 175 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ParseIntAttribute(int key, string value, IntList values)
        {
            // Only key 464, registered as "gridLineFormat", is handled here; any other key is
            // ignored. A non-numeric value makes Integer.parseInt throw NumberFormatException.
            switch (key)
            {
                case 464:
                {
                    int number = Integer.parseInt(value);
                    values.addElement(number);
                    break;
                }
            }
        }

        [LineNumberTable(new byte[] { 159, 77, 162, 219, 110, 131, 174 })]
        [Signature("(ILjava/lang/String;Ljava/util/ArrayList<Ljava/lang/Object;>;)V")]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ParseObjectAttribute(int key, string value, ArrayList values)
        {
            switch (key)
            {
                // Key 462 ("gridLineStyleBool") uses Boolean.valueOf, which yields true only for
                // "true" in any letter case and false for anything else, including null.
                case 462:
                {
                    java.lang.Boolean flag = java.lang.Boolean.valueOf(value);
                    values.add(flag);
                    break;
                }
                default:
                {
                    // Key 463 ("gridLineStyleInt") is boxed as an Integer, and the Integer
                    // constructor throws NumberFormatException on non-numeric text. Every other
                    // key returns without adding to the list.
                    if (key != 463)
                    {
                        return;
                    }

                    Integer number = new Integer(value);
                    values.add(number);
                    break;
                }
            }
        }

        [LineNumberTable(new byte[] { 159, 94, 130, 101, 131, 102, 131, 100, 131 })]
        internal static bool IsDefaultLine(int lineStyle, int lineWidth, int lineColor)
        {
            // Returns true only when style is 1, width is 20 and color is 0, the same values
            // PopulateDefaultFormats assigns.
            if (lineStyle != 1)
            {
                return false;
            }
            else if (lineWidth != 20)
            {
                return false;
            }
            else
            {
                return lineColor == 0;
            }
        }

        [LineNumberTable(253)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString() => "GridLineFormat: width " + this.width + ", style " + this.style + ", color " + this.color;

        [LineNumberTable(new byte[] { 159, 69, 130, 114, 114, 114 })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void RegisterAttributeKeys(StringIntMap sim)
        {
            // These keys are the values ParseObjectAttribute and ParseIntAttribute switch on, so
            // changing a number here requires changing the matching case there.
            sim.put("gridLineStyleBool", 462);
            sim.put("gridLineStyleInt", 463);
            sim.put("gridLineFormat", 464);
        }

        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.writeObject(this, info);

        [HideFromJava]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) => this.GetObjectData(info, context);

        [HideFromJava]
        protected CrossTabGridLineFormat(SerializationInfo info, StreamingContext context) => ikvm.@internal.Serialization.readObject(this, info);
    }
}
