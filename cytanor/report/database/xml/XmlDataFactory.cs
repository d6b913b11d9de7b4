/*
 * Provides the XML form of the tree data factory: each opened connection's input stream is wrapped
 * in an XmlStreamReaderAdapter for parsing, and all loading, searching and table building comes
 * from TreeDataFactory.
 */
using cytanor.report.database;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.lang;
using java.net;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;


namespace cytanor.report.database.xml
{
    [Serializable]
    [SourceFile("SourceFile")]
    public class XmlDataFactory : TreeDataFactory
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(10)]
        public XmlDataFactory()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [LineNumberTable(18)]
        [Throws(new string[] { "java.lang.Exception" })]
        internal override IXmlReader CreateReader(URLConnection uRLConnection)
        {
            // getInputStream may throw; LoadTree catches and records that, then tries the next
            // file name.
            return new XmlStreamReaderAdapter(uRLConnection.getInputStream());
        }

        [HideFromJava]
        protected XmlDataFactory(SerializationInfo info, StreamingContext context)
    : base(info, context)
        {
        }
    }
}
