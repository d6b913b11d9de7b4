/*
 * Holds the start, length and offset of one font table as three integers that are set at
 * construction and read back through the internal accessors.
 */
namespace cytanor.font.truetype
{
    [global::IKVM.Attributes.SourceFileAttribute("SourceFile")]
    public class TableRecord : global::java.lang.Object
    {
        private int start;
        
        private int length;
        
        private int offset;
        
        [global::IKVM.Attributes.LineNumberTableAttribute(32)]
        internal virtual int Start()
        {
            return start;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(40)]
        internal virtual int Length()
        {
            return length;
        }
        
        [global::IKVM.Attributes.LineNumberTableAttribute(49)]
        internal virtual int getOffset()
        {
            return offset;
        }
        
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.LineNumberTableAttribute(new byte[] {
                159, 137, 98, 105, 104, 104, 104})]
        internal TableRecord(int start, int length, int offset) : 
                base()
        {
            this.start = start;
            this.length = length;
            this.offset = offset;
        }
    }
}
