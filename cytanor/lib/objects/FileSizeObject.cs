/*
 * Wraps a non-null byte count, held as a java.lang.Long, so it can be sorted and displayed. The
 * typed compareTo orders instances by numeric size. toString divides the count by 1024 until its
 * whole part is at most 512, names the unit from Byte up to TB, and formats the number with the
 * two-decimal formatter built for the constructor's locale. Both untyped comparison methods cast
 * their argument and delegate to the typed one.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.text;
using java.util;
using Object = java.lang.Object;

namespace cytanor.lib.objects
{
    [Signature("Ljava/lang/Object;Ljava/lang/Comparable<Lcom/solrivik/lib/objects/FileSizeObject;>;")]
    [SourceFile("SourceFile")]
    [Implements(new string[]{"java.lang.Comparable"})]
    public class FileSizeObject : Object, Comparable
    {

        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private Long size;

        private NumberFormat numberFormat;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(46)]
        public virtual int compareTo(FileSizeObject fileSize)
        {
            // Compares the raw counts numerically, so 1024 sorts before 2048 no matter how
            // toString scales them for display.
            return size.compareTo(fileSize.size);
        }

        [LineNumberTable(new byte[]
        {
        159, 137, 162, 105, 100, 145, 109, 109,
        109, 104
        })]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FileSizeObject(Long longValue, Locale locale)
        {
            if (longValue == null)
            {
                // Rejecting null here lets compareTo and toString unbox the size without further
                // checks.
                throw new NullPointerException("longValue should not be null.");
            }

            numberFormat = NumberFormat.getNumberInstance(locale);
            // Setting both the minimum and the maximum to 2 fixes the output at exactly two
            // decimals, so even an unscaled count shows them, as in 100.00 Byte with an English
            // locale.
            numberFormat.setMinimumFractionDigits(2);
            numberFormat.setMaximumFractionDigits(2);
            size = longValue;
        }

        [LineNumberTable(38)]
        public virtual Long getLongValue()
        {
            return size;
        }

        [LineNumberTable(new byte[]
        {
        159, 129, 130, 110, 131, 114, 110, 167,
        103, 127, 9, 125, 158, 126, 134, 126,
        131, 126, 131, 126, 131, 222
        })]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        {
            double value = size.doubleValue();
            int unit = 0;
            // Testing the floor means a value is scaled only when it is 513 or more in its current
            // unit. 512 bytes stays 512.00 Byte, 600 bytes becomes 0.5859 and is shown as 0.59 KB,
            // and 1536 bytes becomes 1.50 KB.
            while (java.lang.Math.floor(value) > 512.0)
            {
                value /= 1024.0;
                unit++;
            }
            string prefix = "";
            string number = new StringBuilder().append(prefix).append(numberFormat.format(java.lang.Double.valueOf(value))).toString();
            string text = new StringBuilder().append(number).append(" ").toString();
            // The number of divisions picks the unit name, and a count of 0 falls through to the
            // default branch.
            switch (unit)
            {
                case 1:
                    return new StringBuilder().append(text).append("KB").toString();
                case 2:
                    return new StringBuilder().append(text).append("MB").toString();
                case 3:
                    return new StringBuilder().append(text).append("GB").toString();
                case 4:
                    return new StringBuilder().append(text).append("TB").toString();
                default:
                    return new StringBuilder().append(text).append("Byte").toString();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Modifiers(Modifiers.Public | Modifiers.Bridge | Modifiers.Synthetic)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [LineNumberTable(12)]
        public virtual int compareTo(object @object)
        {
            return this.compareTo((FileSizeObject)@object);
        }

        int IComparable.CompareTo(object c)
        {
            return compareTo(c);
        }
    }
}
