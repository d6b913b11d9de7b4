/*
 * Represents a text record holding one string for a name. Record.read fills it from the first
 * length-prefixed string of the data. writeData writes the whole text back as one length-prefixed
 * string.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    [SourceFile("SourceFile")]
    public class TxtRecord : Record
    { 
        private string text; 

        [LineNumberTable(new byte[] 
                                {
            159, 138, 98, 106, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TxtRecord(string domain, string text) : base(domain)
        { 
            this.text = text;
        } 

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getText()
        { 
            return this.text;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 136, 66, 123
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void writeData(MDNSOutputStream mdnsos)
        { 
            // Passes the full text, from index 0 to its length, so a record read by Record.read
            // writes back as the same single string.
            mdnsos.writeLengthAndUTF(this.text, 0, java.lang.String.instancehelper_length(this.text));
        } 

        [LineNumberTable(38)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            return ((((new java.lang.StringBuilder()).append(base.toString()).append(" ").append(this.getText()))
                .toString()));
        } 

        [LineNumberTable(44)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getType()
        { 
            // 16 is the same value as Record.TYPE_TXT, which Record.read matches to build this
            // type.
            return 16;
        } 
    } 
} 
