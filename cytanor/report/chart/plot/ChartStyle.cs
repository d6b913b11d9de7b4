/*
 * Common base for chart style families. It holds the style's name, which serves as its string
 * form, its hash source and the basis of subclass equality, and it declares the two things each
 * family supplies: a default plot and the datasets allowed for a chart. Its serialization members
 * pass state to and from the java-compatible helpers, so styles work through both
 * java.io.Serializable and ISerializable.
 */
namespace cytanor.report.chart.plot
{
    using global::System;
    using global::System.Runtime.CompilerServices;
    using global::System.Security;
    using global::IKVM.Attributes;
    using global::java.io;
    using global::java.lang;
    using global::java.util;
    using global::ikvm.@internal;
    using global::System.Runtime.Serialization;

    [Implements(new string[] {
        "java.io.Serializable"
    })]
    [global::System.Serializable]
    [SourceFile("ChartStyle.java")]
    public abstract class ChartStyle : global::java.lang.Object, java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
    {
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private string name;

        public abstract AbstractPlot getDefaultPlot();

        public abstract List getAllowedDatasets(Chart2 chart);

        [LineNumberTable(new byte[] {
            159, 129, 162, 101, 131, 105, 131
        })]
        public override bool equals(object obj)
        {
            // Gives true for the same object or for any other ChartStyle, whatever its name or
            // type, and false for null or non-styles; subclasses call this first and add their own
            // type and name checks.
            if (this == obj)
            {
                return true;
            }
            if (!(obj is ChartStyle))
            {
                return false;
            }
            return true;
        }

        [LineNumberTable(47)]
        public override string toString()
        {
            return name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 119, 130, 127, 0, 109, 106, 106,
            110, 106, 106
        })]
        internal virtual global::java.lang.StringBuilder BuildStyleAttribute()
        {
            // Produces text of the form style="name" followed by a space; for "XYStyle.SCATTER"
            // the result is style="XYStyle.SCATTER" with a trailing space. The builder is returned
            // so the caller can append more.
            var sb = new global::java.lang.StringBuilder(global::java.lang.String.instancehelper_length("style") + global::java.lang.String.instancehelper_length(toString()) + 2);
            sb.append("style");
            sb.append('=');
            sb.append('"');
            sb.append(toString());
            sb.append('"');
            sb.append(' ');
            return sb;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[] {
            159, 133, 130, 105, 104
        })]
        protected internal ChartStyle(string name)
        {
            this.name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(69)]
        public override int hashCode()
        {
            // Hashes the name, so any two objects that a subclass's equals treats as equal, having
            // the same name, also get the same hash.
            return global::java.lang.String.instancehelper_hashCode(name);
        }

        // Wraps this object in the java.io.Serializable value type by storing the reference in it.
        [HideFromJava]
        public static implicit operator java.io.Serializable(ChartStyle obj)
        {
            java.io.Serializable result;
            result.__ref__ = obj;
            return result;
        }

        // Writes this object's state through the library helper; ISerializable.GetObjectData below
        // forwards here, so overriding this method changes both paths.
        [HideFromJava]
        [SecurityCritical]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.writeObject(this, info);

        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
        {
            this.GetObjectData(info, context);
        }

        [HideFromJava]
        protected ChartStyle(SerializationInfo info, StreamingContext context) => global::ikvm.@internal.Serialization.readObject(this, info);
    }
}
