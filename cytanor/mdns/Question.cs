/*
 * Holds one query entry, made of a name with a record type and class. It writes them in
 * question-section order: the name first, then type and class as 16-bit values.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System;
using System.Runtime.CompilerServices;

namespace cytanor.mdns
{ 
    [SourceFile("SourceFile")]
    public class Question : java.lang.Object
    { 
        private string name; 

        private int recordType; 

        private int recordClass; 

        [LineNumberTable(new byte[] 
                                {
            159, 138, 98, 105, 104, 104, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Question(string name, int recordType, int recordClass)
        { 
            this.name = name;
            this.recordType = recordType;
            this.recordClass = recordClass;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 135, 66, 109, 109, 111
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void writeTo(MDNSOutputStream @out)
        { 
            // Field order matters to the reader: name, then type, then class. There is no TTL or
            // length prefix, unlike Record.writeTo.
            @out.writeName(this.name);
            @out.writeShort(this.recordType);
            @out.writeShort(this.recordClass);
        } 

        [LineNumberTable(38)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getName()
        { 
            return this.name;
        } 

        [LineNumberTable(44)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            // Produces the name, type and class separated by spaces. For example, a name with type
            // 12 and class 1 prints as "name 12 1".
            return ((((new java.lang.StringBuilder()).append(this.name).append(" ").append(this.recordType).append(" ").append(this.recordClass))
                .toString()));
        } 
    } 
} 
