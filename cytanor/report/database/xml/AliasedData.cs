/*
 * Exposes an existing column node under a new parent in the tree. Its value, type code and value
 * converter are all forwarded to that source node on each call, so reads always reflect the
 * source's current state.
 */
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
    internal class AliasedData : ColumnNode
    {
        /// <summary>
        /// Every read is forwarded to this node, and its name is copied as this node's name at
        /// construction.
        /// </summary>
        private ColumnNode source;

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(new byte[]
        {
            159, 137, 162, 113, 104
        })]
        public AliasedData(ColumnNode parent, ColumnNode source, Locale locale)
            : base(parent, source.getName(), locale)
        {
            this.source = source;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(32)]
        internal override object getValue()
        {
            return source.getValue();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(40)]
        internal override int getType()
        {
            return source.getType();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Signature("()Lcom/solrivik/report/database/csvdata/ValueConverter<*>;")]
        [LineNumberTable(48)]
        internal override ValueConverter GetValueConverter()
        {
            return source.GetValueConverter();
        }
    }
}
