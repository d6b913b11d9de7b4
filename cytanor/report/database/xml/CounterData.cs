/*
 * A leaf column whose value is a running count: each IncrementCount call adds one, and getValue
 * boxes the current total as a java.lang.Integer with a fixed type code.
 */
using cytanor.report.database;
using cytanor.report.database.csvdata;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.database.xml
{
    [SourceFile("SourceFile")]
    internal class CounterData : ColumnNode
    {
        /// <summary>
        /// Starts at zero, and IncrementCount is its only writer, so getValue reports how many
        /// increments have happened so far.
        /// </summary>
        private int count;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 136, 66, 108
        })]
        internal CounterData(ColumnNode parent, string name, Locale locale)
            : base(parent, name, locale)
        {
        }

        [LineNumberTable(new byte[]
        {
            159, 135, 162, 111
        })]
        internal virtual void IncrementCount()
        {
            count++;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(39)]
        internal override object getValue()
        {
            return Integer.valueOf(count);
        }

        [LineNumberTable(47)]
        internal override int getType()
        {
            // The same code is returned whatever the count is.
            return 6;
        }
    }
}
