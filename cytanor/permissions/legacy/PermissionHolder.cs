/*
 * A legacy name for a user or a role. Equality, hashing and ordering all use a normalized name, in
 * which backslashes become forward slashes and the text is lowercased. Sorting puts every user
 * before every role and compares names only within the same type. .NET serialization is delegated
 * to the ikvm helpers.
 */
using System;
using System.Runtime.Serialization;
using System.Security;
using java.lang;

namespace cytanor.permissions.legacy
{

	[System.Serializable]
	[Obsolete]
	public class PermissionHolder : java.lang.Object, java.io.Serializable.__Interface, Comparable, IComparable, ISerializable
	{
		/// <summary>
		/// USER has ordinal 0 and ROLE ordinal 1. values hands out a copy so that callers cannot
		/// change the shared array.
		/// </summary>
		[System.Serializable]
		public sealed class TYPE : java.lang.Enum
		{
			internal static TYPE user;

			internal static TYPE role;

			private static TYPE[] valuesArray;

			private TYPE(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static TYPE[] values()
			{
				return (TYPE[])PermissionHolder.TYPE.valuesArray.Clone();
			}

			public static TYPE valueOf(string name)
			{
				return (PermissionHolder.TYPE)(object)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<PermissionHolder.TYPE>.Value, name);
			}

			static TYPE()
			{
				PermissionHolder.TYPE.user = new PermissionHolder.TYPE("USER", 0);
				PermissionHolder.TYPE.role = new PermissionHolder.TYPE("ROLE", 1);
				PermissionHolder.TYPE.valuesArray = new PermissionHolder.TYPE[]
				{
					PermissionHolder.TYPE.user,
					PermissionHolder.TYPE.role
				};
			}

			public static TYPE USER
			{
				get
				{
					return PermissionHolder.TYPE.user;
				}
			}

			public static TYPE ROLE
			{
				get
				{
					return PermissionHolder.TYPE.role;
				}
			}
		}

		private string name;

		private PermissionHolder.TYPE type;

		private string normalizedName;

		/// <summary>
		/// A USER always sorts before a ROLE regardless of name, so USER "b" against ROLE "a" gives
		/// -1. Within one type, "DOMAIN\Bob" and "domain/bob" compare as 0.
		/// </summary>
		public virtual int compareTo(PermissionHolder o)
		{
			if (this.type == o.type)
			{
				return java.lang.String.instancehelper_compareTo(this.normalizedName, o.normalizedName);
			}
			if (this.type == PermissionHolder.TYPE.user)
			{
				return -1;
			}
			return 1;
		}

		public virtual PermissionHolder.TYPE getType()
		{
			return this.type;
		}

		private PermissionHolder()
		{
		}

		public PermissionHolder(string name, PermissionHolder.TYPE userOrRole)
		{
			this.name = name;
			this.type = userOrRole;
			// The regex "\\\\" matches one backslash, so "DOMAIN\Bob" normalizes to "domain/bob".
			this.normalizedName = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_replaceAll(name, "\\\\", "/"));
		}

		public virtual string getName()
		{
			return this.name;
		}

		/// <summary>
		/// Equality matches compareTo returning 0: same type and same normalized name.
		/// </summary>
		public override bool equals(object obj)
		{
			if (obj is PermissionHolder)
			{
				PermissionHolder other = (PermissionHolder)obj;
				if (other.getType() == this.getType() && this.normalizedName.Equals(other.normalizedName))
				{
					return true;
				}
			}
			return false;
		}

		public override int hashCode()
		{
			// Uses the same two fields as equals, so equal holders hash alike.
			return java.lang.String.instancehelper_hashCode(this.normalizedName) + this.type.hashCode();
		}

		public override string toString()
		{
			// Shows the original, unnormalized name, for example "USER DOMAIN\Bob".
			return new StringBuilder().append(this.type).append(" ").append(this.name).toString();
		}

		/// <summary>
		/// An argument that is not a PermissionHolder fails the cast and throws.
		/// </summary>
		public virtual int compareTo(object obj)
		{
			return this.compareTo((PermissionHolder)obj);
		}

		int IComparable.CompareTo(object obj)
		{
			return this.compareTo(obj);
		}

		[SecurityCritical]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// Fields are restored through ikvm's readObject rather than assigned here.
		/// </summary>
		protected PermissionHolder(SerializationInfo info, StreamingContext context)
		{
			ikvm.@internal.Serialization.readObject(this, info);
		}
	}
}
