using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;
using cytanor.id;

namespace cytanor.usersandgroups.api.groups
{

	/// <summary>
	/// Defines a predefined user group. This immutable class provides access to the name, type, initial data and GUID of this group.
	/// The name and the type provide a unique key for this group. The initial data is used when a new group instance is created.
	/// The GUID needs to be unique over the whole system and this is checked at startup.
	/// </summary>
	/// <seealso cref="GroupType"/>
	/// <seealso cref="MutableUserGroupData"/>
	public class PredefinedUserGroup : Object
	{
		private readonly string name;

        private readonly GroupType type;

        private readonly MutableUserGroupData initialData;

        private readonly GUID guid;

        public virtual string getName() {
            return name;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PredefinedUserGroup(string name, GroupType type, GUID guid, MutableUserGroupData initialData) {
            // Name, type and guid are stored without null checks; only initialData is dereferenced
            // in the constructor, so a null initialData throws here.
            this.name = name;
            this.type = type;
            this.guid = guid;
            // Copied so the caller's mutable data cannot change the initial data afterwards.
            this.initialData = initialData.copy();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PredefinedUserGroup(UserGroupKey groupKey, GUID guid, MutableUserGroupData initialData) {
            this.guid = guid;
            name = groupKey.getName();
            type = groupKey.getType();
            // Same defensive copy as in the other constructor, so both ways of building keep the
            // class immutable.
            this.initialData = initialData.copy();
        }

        public virtual GroupType getType() {
            return type;
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual MutableUserGroupData getInitialData() {
			// A fresh copy on each call, so each newly created group gets its own data and the
			// stored template stays unchanged.
			return initialData.copy();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual UserGroupKey getGroupKey() {
			// Built fresh from name and type, which together form the unique key of this group.
			return UserGroupKey.of(name, type);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getDisplayName() {
			return getName();
		}

        public virtual GUID getGuid() {
            return guid;
        }
    }
}
