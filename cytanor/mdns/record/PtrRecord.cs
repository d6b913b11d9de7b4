/*
 * Represents a pointer record from a service type name to a service instance name. Record.read
 * builds it from the record name plus a second name read from the data. When it is sent,
 * Record.writeTo writes the header and wraps writeData's output with its length.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    [SourceFile("SourceFile")]
    public class PtrRecord : Record
    { 
        private string serviceName; 

        [LineNumberTable(new byte[] 
                                {
            159, 138, 98, 106, 104
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PtrRecord(string serviceType, string serviceName) : base(serviceType)
        { 
            // The base constructor stores the service type as the record's own name; only the
            // target instance name is kept here.
            this.serviceName = serviceName;
        } 

        [LineNumberTable(26)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getServiceName()
        { 
            return this.serviceName;
        } 

        [LineNumberTable(32)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            return ((((new java.lang.StringBuilder()).append(base.toString()).append(" ").append(this.serviceName))
                .toString()));
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 133, 130, 111
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void writeData(MDNSOutputStream mdnsos)
        { 
            // The data part is just the instance name, so its length is whatever writeName
            // produces for it.
            mdnsos.writeName(this.serviceName);
        } 

        [LineNumberTable(44)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getType()
        { 
            return Record.TYPE_PTR;
        } 
    } 
} 
