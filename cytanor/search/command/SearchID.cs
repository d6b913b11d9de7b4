/*
 * Identifies a search by an arbitrary non-null id together with a millisecond timestamp, which is
 * taken from the current clock when none is given. Equality and hashing depend on the id alone, so
 * two SearchIDs with the same id but different timestamps are equal.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using javax.annotation;
using java.io;
namespace cytanor.search.command
{
    [SourceFile("SourceFile")]
	public class SearchID : java.lang.Object
	{
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private object id;
        [Modifiers(Modifiers.Private | Modifiers.Final)]
        private long timestamp;
        
        [LineNumberTable(43)]
        public virtual long getTimestamp()
        {
            return this.timestamp;
        }
        
        [LineNumberTable(new byte[] {159, 134, 66, 105, 104, 104, 104})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchID(object id, long timestamp)
        {
            // A null id throws NullPointerException here, so equals and hashCode can use the id
            // without a null check.
            java.util.Objects.requireNonNull(id);
            this.id = id;
            this.timestamp = timestamp;
        }
        
        [LineNumberTable(new byte[] {159, 137, 162, 111})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SearchID(object id) : 
            this(id, java.lang.System.currentTimeMillis())
        {
        }
        
        [LineNumberTable(new byte[] {159, 130, 162, 114, 131})]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool equals(object obj)
        {
            // Needs the exact same runtime class; the timestamp is ignored.
            return obj != null && obj.GetType() == this.GetType() ? java.lang.Object.instancehelper_equals(this.id, ((SearchID)obj).id) : false;
        }
        
        [LineNumberTable(62)]
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int hashCode()
        {
            return java.lang.Object.instancehelper_hashCode(this.id);
        }
    }
}
