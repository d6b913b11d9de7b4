/*
 * Represents a service record: priority, weight, port and target host name attached to a service
 * instance name. Record.read builds it by reading the three 16-bit values and then the target name
 * from the data. writeData writes them back in that same order, so the two must stay in step.
 */
using IKVM.Attributes;
using IKVM.Runtime;
using System.Runtime.CompilerServices;

namespace cytanor.mdns.record
{ 
    [SourceFile("SourceFile")]
    public class SrvRecord : Record
    { 
        private int priority;

        private int weight;

        private int port;

        private string target; 

        [LineNumberTable(new byte[] 
                                {
            159, 137, 162, 106, 104, 104, 105, 105
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SrvRecord(string serviceType, int priority, int weight, int port, string target) : base(serviceType)
        { 
            // Argument order matches the wire order Record.read uses: priority, weight, port, then
            // target.
            this.priority = priority;
            this.weight = weight;
            this.port = port;
            this.target = target;
        } 

        [LineNumberTable(35)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string getTarget()
        { 
            return this.target;
        } 

        [LineNumberTable(43)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual int getPort()
        { 
            return this.port;
        } 

        [LineNumberTable(new byte[] 
                                {
            159, 130, 98, 109, 109, 109, 111
                                })]
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override void writeData(MDNSOutputStream mdnsos)
        { 
            mdnsos.writeShort(this.priority);
            mdnsos.writeShort(this.weight);
            mdnsos.writeShort(this.port);
            // The target name comes last because it is the only variable-length field.
            mdnsos.writeName(this.target);
        } 

        [LineNumberTable(58)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int getType()
        { 
            return Record.TYPE_SRV;
        } 

        [LineNumberTable(64)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString()
        { 
            // Appends only the target, e.g. "SrvRecord [name]: target host.local.".
            return ((((new java.lang.StringBuilder()).append(base.toString()).append(": target ").append(this.target)).toString()));
        } 
    } 
} 
