/*
 * Immutable, case-insensitive group-type key. The private constructor is reached only through of;
 * it rejects null, blank or over-long names and stores the name lowercased. Because equals,
 * hashCode and toString all use that stored form, of("Admin") and of("admin") produce equal
 * instances with equal hash codes.
 */
using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;
using StringBuilder = java.lang.StringBuilder;

namespace cytanor.usersandgroups.api.groups
{

	/// <summary>
	/// Represents a very simple human-readable group type (i.e. designates user groups of common sort). This is not an
	/// enumeration because the group types are meant to be extended by other bundles/modules. This class is immutable.
	/// </summary>
	/// <seealso cref="PredefinedUserGroup"/>
	/// <seealso cref="BuiltInGroupType"/>
	public class GroupType : Object
	{

		/// <summary>
		/// This limit is checked against the raw, untrimmed input before lowercasing, so leading
		/// and trailing spaces count toward the 100.
		/// </summary>
		public const int NAME_LENGTH_LIMIT = 100;

		private readonly string name;

        public virtual string getName()
        {
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static GroupType of(string name)
		{
			return new GroupType(name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			if (obj == null)
			{
				return false;
			}
			// This requires an exact runtime type match, so an instance never equals an object of
			// a different class.
			if (this.GetType() != obj.GetType())
			{
				return false;
			}
			GroupType other = (GroupType) obj;
			if (name == null)
			{
				return other.name == null;
			}
			return name == other.name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int hashCode() {
            const int prime = 31;
            int result = 1;
            // This is the usual 31-based formula with a single field. For the name "a" the string
            // hash is 97, giving 31 * 1 + 97 = 128.
            return prime * result + (name != null ? java.lang.String.instancehelper_hashCode(name) : 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GroupType(string name)
        {
            // Whitespace-only names fail here, but an accepted name keeps its leading and trailing
            // spaces.
            if (name == null || name.Trim().Length == 0)
            {
                throw new java.lang.IllegalArgumentException("name must not be null or empty after trim");
            }
            if (name.Length > NAME_LENGTH_LIMIT)
            {
                string message = java.lang.String.format("length of the name must not exceed limit of %d characters: %s", new object[] {
                    java.lang.Integer.valueOf(NAME_LENGTH_LIMIT),
                    name});
                throw new java.lang.IllegalArgumentException(message);
            }
            this.name = name.ToLower();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string toString() {
            return new StringBuilder().append("GroupType-").append(name).toString();
        }
    }
}
