/*
 * Names a user group by name and GroupType, which must both be given when the key is built through
 * of. The constructor rejects a null or blank name, a name over 100 characters, and a null type.
 * Equality ignores the case of the name, and hashCode hashes the lower-cased name so names
 * differing only in case hash alike.
 */
using java.lang;

namespace cytanor.usersandgroups.api.groups {
	
	public class UserGroupKey : Object
	{
		public const int NAME_LENGTH_LIMIT = 100;

		private string name;

		private GroupType type;

		public virtual string getName() {
		    return name;
		}

		public virtual GroupType getType() {
		    return type;
		}

		public static UserGroupKey of(string name, GroupType type) {
		    return new UserGroupKey(name, type);
		}

		/// <summary>
		/// Turns the exception from throwIfGroupNameIsInvalid into a boolean, so callers can test a
		/// name without catching anything.
		/// </summary>
		public static bool isValidGroupName(string groupName) {
		    try {
		        throwIfGroupNameIsInvalid(groupName);
		        return true;
		    } catch (IllegalArgumentException) {
		        return false;
		    }
		}

		public override bool equals(object obj) {
		    if (this == obj) {
		        return true;
		    }
		    // Comparing runtime types means an instance of a subclass never equals a plain
		    // UserGroupKey, even with the same name and type.
		    if (obj == null || GetType() != obj.GetType()) {
		        return false;
		    }
		    UserGroupKey other = (UserGroupKey)obj;
		    if (name == null) {
		        if (other.name != null) {
		            return false;
		        }
		    }
		    else if (!java.lang.String.instancehelper_equalsIgnoreCase(name, other.name)) {
		        return false;
		    }
		    if (type == null) {
		        if (other.type != null) {
		            return false;
		        }
		    }
		    else if (!type.equals(other.type)) {
		        return false;
		    }
		    return true;
		}

		public override string toString() {
		    return new StringBuilder().append("UserGroupKey [name=").append(name).append(", type=").append(type)
		        .append("]")
		        .toString();
		}

		private UserGroupKey(string name, GroupType type) {
		    throwIfGroupNameIsInvalid(name);
		    if (type == null) {
		        throw new IllegalArgumentException("type must not be null");
		    }
		    this.name = name;
		    this.type = type;
		}

		public static void throwIfGroupNameIsInvalid(string groupName) {
		    // Trimming is only used for the emptiness test. The stored name keeps its whitespace,
		    // so "  a  " is accepted and counts as 5 characters below.
		    if (groupName == null || java.lang.String.instancehelper_isEmpty(java.lang.String.instancehelper_trim(groupName))) {
		        throw new IllegalArgumentException("name must not be null or empty after trim");
		    }
		    // The limit is inclusive: a 100-character name passes and a 101-character name throws.
		    if (java.lang.String.instancehelper_length(groupName) > NAME_LENGTH_LIMIT) {
		        throw new IllegalArgumentException(new StringBuilder().append("Length of the name must not exceed 100 characters: ").append(groupName)
		            .toString());
		    }
		}

		public override int hashCode() {
		    int num = 31;
		    int num2 = 1;
		    // The standard 31-multiplier pattern, seeded with 1. If both name and type were null,
		    // the result would be 31*1+0 = 31, then 31*31+0 = 961.
		    int num3 = num * num2 + ((name != null) ? java.lang.String.instancehelper_hashCode(java.lang.String.instancehelper_toLowerCase(name)) : 0);
		    num3 = num * num3 + ((type != null) ? type.hashCode() : 0);
		    return num3;
		}
	}
}
