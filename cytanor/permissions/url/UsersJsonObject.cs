/*
 * Holds one user's entry in the JSON permission format: a user id plus a set of lowercase right
 * names. getPermission turns the names into a FilePermissions-style bit mask, and setPermission
 * adds the name for each recognised bit of a mask. Together they convert between the stored text
 * form and the integer form.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;

namespace cytanor.permissions.url
{
	[JsonData]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public class UsersJsonObject : java.lang.Object
{
		internal cytanor.id.GUID id;

		[global::IKVM.Attributes.Signature("Ljava/util/Set<Ljava/lang/String;>;")]
		private global::java.util.Set permissions;

		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			138,
			66,
			169
		})]
		internal UsersJsonObject()
		{
				// An empty set means getPermission returns 0 until names are added.
				this.permissions = new global::java.util.HashSet();
		}

		/// <summary>
		/// Each name is uppercased, looked up by constant name in PERMISSION_TYPES, and that
		/// constant's bit value is ORed in. The order of the names does not affect the result.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			136,
			130,
			99,
			127,
			2,
			116,
			99
		})]
		public virtual int getPermission()
		{
			int result = default;
			global::java.util.Iterator iterator = this.permissions.iterator();
			while (true)
			{
				if (iterator.hasNext())
				{
					string permission = (string)iterator.next();
					result |= cytanor.permissions.url.PermissionJsonUtils.PERMISSION_TYPES.valueOf(global::java.lang.String.instancehelper_toUpperCase(permission)).getBitValue();
					continue;
				}
				break;
			}
			return result;
		}

		/// <summary>
		/// Adds names and never removes them, so clearing a bit in a later mask has no effect. Mask
		/// 6 (4 | 2) adds "read" and "write", while bits other than 1, 2 and 4 are ignored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			133,
			130,
			103,
			156,
			103,
			156,
			103,
			156
		})]
		public virtual void setPermission(int mask)
		{
			if ((mask & cytanor.permissions.url.FilePermissions.TYPE_READ) == cytanor.permissions.url.FilePermissions.TYPE_READ)
			{
				this.permissions.add(global::java.lang.String.instancehelper_toLowerCase(cytanor.permissions.url.PermissionJsonUtils.PERMISSION_TYPES.READ.name()));
			}
			if ((mask & cytanor.permissions.url.FilePermissions.TYPE_WRITE) == cytanor.permissions.url.FilePermissions.TYPE_WRITE)
			{
				this.permissions.add(global::java.lang.String.instancehelper_toLowerCase(cytanor.permissions.url.PermissionJsonUtils.PERMISSION_TYPES.WRITE.name()));
			}
			if ((mask & cytanor.permissions.url.FilePermissions.TYPE_EXECUTE) == cytanor.permissions.url.FilePermissions.TYPE_EXECUTE)
			{
				this.permissions.add(global::java.lang.String.instancehelper_toLowerCase(cytanor.permissions.url.PermissionJsonUtils.PERMISSION_TYPES.EXECUTE.name()));
			}
		}
	}
}
