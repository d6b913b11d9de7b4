/*
 * Keeps permission bit masks per user and per group, each in its own hashtable keyed by id. The
 * add methods OR new bits into whatever mask is already stored. The remove methods clear bits and
 * drop an entry once its mask reaches zero. The getters read a mask back or expose the stored ids.
 * As long as only these methods write the tables, no zero mask is ever stored, so every id in
 * either id set grants at least one bit.
 */
namespace cytanor.permissions.url{
	using global::System;


	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class EntryList : global::java.lang.Object
	{
	
	    /// <summary>
	    /// Maps each user id to its combined permission mask, boxed as an Integer; the group table
	    /// below has the same shape.
	    /// </summary>
	    [global::IKVM.Attributes.Signature("Ljava/util/Hashtable<Lcom/solrivik/id/GUID;Ljava/lang/Integer;>;")]
	    internal global::java.util.Hashtable userPermissions;
	
	    [global::IKVM.Attributes.Signature("Ljava/util/Hashtable<Lcom/solrivik/id/GUID;Ljava/lang/Integer;>;")]
	    internal global::java.util.Hashtable groupPermissions;
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 140, 162, 105, 108 })]
	    public EntryList()
	        : base()
	    {
	        // Both tables start empty, so every lookup returns the zero mask until something is
	        // added.
	        this.userPermissions = new global::java.util.Hashtable();
	        this.groupPermissions = new global::java.util.Hashtable();
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 130, 98, 100, 162, 99, 111, 152, 101, 116 })]
	    public virtual void addGroupPermission(global::cytanor.id.GUID groupId, global::System.Int32 permission)
	    {
	        {
	            // Adding zero bits would change nothing, and skipping it keeps any entry from
	            // holding a zero mask.
	            if (permission == 0)
	            {
	                return;
	            }
	            global::System.Int32 num = 0;
	            if (this.groupPermissions.containsKey(groupId))
	            {
	                // Existing bits are kept: with 4 stored and 2 added, 2 | 4 stores 6, and
	                // adding 4 again still leaves 6, so repeated adds are harmless.
	                num = ((global::java.lang.Integer)this.groupPermissions.get(groupId)).intValue();
	            }
	            global::System.Int32 num2 = permission | num;
	            // put replaces the old boxed value for this id rather than adding a second entry.
	            this.groupPermissions.put(groupId, new global::java.lang.Integer(num2));
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 135, 130, 100, 162, 99, 111, 152, 101, 116 })]
	    public virtual void addUserPermission(global::cytanor.id.GUID userId, global::System.Int32 permission)
	    {
	        {
	            // Same steps as addGroupPermission, applied to the user table.
	            if (permission == 0)
	            {
	                return;
	            }
	            global::System.Int32 num = 0;
	            if (this.userPermissions.containsKey(userId))
	            {
	                num = ((global::java.lang.Integer)this.userPermissions.get(userId)).intValue();
	            }
	            global::System.Int32 num2 = permission | num;
	            this.userPermissions.put(userId, new global::java.lang.Integer(num2));
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(137)]
	    public virtual global::System.Int32 getEntriesCount()
	    {
	        // User and group entries are counted separately, so an id present in both tables
	        // counts twice.
	        return this.userPermissions.size() + this.groupPermissions.size();
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
	    [global::IKVM.Attributes.LineNumberTable(128)]
	    public virtual global::java.util.Set getGroupIds()
	    {
	        // A Hashtable keySet is a view backed by the table, so later adds and removes show
	        // through it, and removing an id from the set removes its entry.
	        return this.groupPermissions.keySet();
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 125, 98, 115, 100, 131 })]
	    public virtual global::System.Int32 getGroupPermission(global::cytanor.id.GUID groupId)
	    {
	        {
	            global::java.lang.Integer value = (global::java.lang.Integer)this.groupPermissions.get(groupId);
	            // An id with no entry reads as 0, the same as holding no permissions.
	            return (value == null) ? 0 : value.intValue();
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.Signature("()Ljava/util/Set<Lcom/solrivik/id/GUID;>;")]
	    [global::IKVM.Attributes.LineNumberTable(120)]
	    public virtual global::java.util.Set getUserIds()
	    {
	        return this.userPermissions.keySet();
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 121, 66, 115, 100, 131 })]
	    public virtual global::System.Int32 getUserPermission(global::cytanor.id.GUID userId)
	    {
	        {
	            global::java.lang.Integer value = (global::java.lang.Integer)this.userPermissions.get(userId);
	            return (value == null) ? 0 : value.intValue();
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 117, 98, 114, 162, 115, 108, 100, 144, 180 })]
	    public virtual void removeGroupPermission(global::cytanor.id.GUID groupId, global::System.Int32 permission)
	    {
	        // A zero mask or an unknown id leaves nothing to clear, so the table is left
	        // untouched.
	        if (permission == 0 || !this.groupPermissions.containsKey(groupId))
	        {
	            return;
	        }
	        global::java.lang.Integer value = (global::java.lang.Integer)this.groupPermissions.get(groupId);
	        // permission ^ -1 flips every bit, so the AND clears exactly the requested bits: with
	        // 7 stored, removing 2 gives 7 & ~2 = 5, and removing 7 gives 0.
	        global::System.Int32 num = value.intValue() & (permission ^ -1);
	        // An empty mask removes the entry instead of storing zero, which also keeps the id out
	        // of getGroupIds and getEntriesCount.
	        if (num == 0)
	        {
	            this.groupPermissions.remove(groupId);
	        }
	        else
	        {
	            this.groupPermissions.put(groupId, new global::java.lang.Integer(num));
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 106, 130, 114, 130, 115, 108, 100, 144, 180 })]
	    public virtual void removeUserPermission(global::cytanor.id.GUID userId, global::System.Int32 permission)
	    {
	        // Mirrors removeGroupPermission on the user table, including dropping the entry when
	        // no bits remain.
	        if (permission == 0 || !this.userPermissions.containsKey(userId))
	        {
	            return;
	        }
	        global::java.lang.Integer value = (global::java.lang.Integer)this.userPermissions.get(userId);
	        global::System.Int32 num = value.intValue() & (permission ^ -1);
	        if (num == 0)
	        {
	            this.userPermissions.remove(userId);
	        }
	        else
	        {
	            this.userPermissions.put(userId, new global::java.lang.Integer(num));
	        }
	    }
	
	    [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
	    [global::IKVM.Attributes.LineNumberTable(new byte[] { 159, 137, 66, 110 })]
	    public virtual void removeAllGroups()
	    {
	        // Drops every group entry at once; user entries are kept.
	        this.groupPermissions.clear();
	    }
	}
}
