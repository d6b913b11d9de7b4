/*
 * Abstract base describing one group type. The constructor validates its arguments and freezes the
 * membership types and restrictions into unmodifiable copies, and the getters then return those
 * fixed values. Subclasses supply the display name, description and icon, and may override the
 * defaults for name uniqueness, priority, tree depth and create label. The nested
 * GroupTypeRestrictions is a hand-built Java-style enum whose seven constants fill the
 * restrictions set that isRestrictedBy tests.
 */
using System;
using System.Runtime.CompilerServices;
using Object = java.lang.Object;

namespace cytanor.usersandgroups.api.groups
{

	/// <summary>
	/// Provides a definition for a particular <seealso cref="GroupType"/> i.e. defines properties of groups of this type,
	/// such as name, memberships,usage restrictions, priority and more
	/// </summary>
	/// <seealso cref="MemberToTypeCardinality"/>
	public abstract class GroupTypeDef : Object
	{
        private readonly GroupType groupType;
        /// <summary>
        /// Holds a copy of the constructor argument; it is never null and never contains null.
        /// </summary>
        private readonly java.util.Set membershipTypes;
        private readonly MemberToTypeCardinality cardinality;
		private readonly java.util.Set restrictions;
        private readonly int priority;

		public abstract string getDisplayName();

		public abstract string getDescription();

		public abstract java.net.URL getIconURL(int i);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public GroupTypeDef(int priority, GroupType groupType, java.util.Set membershipTypes, MemberToTypeCardinality cardinality, params GroupTypeDef.GroupTypeRestrictions[] restrictions) {
            if (groupType == null)
            {
                throw new java.lang.IllegalArgumentException("group type must not be null");
            }
            if (membershipTypes == null)
            {
                throw new java.lang.IllegalArgumentException("set of membership types must not be null");
            }
            if (membershipTypes.contains(null))
            {
                throw new java.lang.IllegalArgumentException("set of membership types must not contain null");
            }
            if (cardinality == null)
            {
                throw new java.lang.IllegalArgumentException("cardinality must not be null");
            }
            if (restrictions == null)
            {
                throw new java.lang.IllegalArgumentException("restrictions must not be null");
            }
            // Zero cardinality with a non-empty membership set is contradictory. For example, Zero
            // with one membership type is rejected. Zero with an empty set passes, and so does any
            // other cardinality with an empty set.
            if (MemberToTypeCardinality.Zero.equals(cardinality) && !membershipTypes.isEmpty())
            {
                string message = java.lang.String.format("set of membership types must be empty if cardinality is set to \"Zero\": groupType=\"%s\", membershipTypes=\"%s\"", new object[] {
                    groupType.getName(),
                    membershipTypes});
                throw new java.lang.IllegalArgumentException(message);
            }
            this.priority = priority;
            this.groupType = groupType;
            // The caller's set is copied into a new HashSet before wrapping, so later changes to
            // it do not show through, and the wrapper makes the stored set read-only.
            this.membershipTypes = java.util.Collections.unmodifiableSet(new java.util.HashSet(membershipTypes));
            this.cardinality = cardinality;
            // Turning the varargs array into a set collapses repeats, so PreventRemoval passed
            // twice is stored once. An empty array yields an empty set, meaning no restrictions.
            this.restrictions = java.util.Collections.unmodifiableSet(new java.util.HashSet(java.util.Arrays.asList(restrictions)));
        }

        /// <summary>
        /// Shorthand for a type with no membership types. It passes an empty set with Zero
        /// cardinality, a combination the Zero check accepts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		public GroupTypeDef(int priority, GroupType groupType, params GroupTypeDef.GroupTypeRestrictions[] restrictions) : this(priority, groupType, java.util.Collections.emptySet(), MemberToTypeCardinality.Zero, restrictions) {

		}

		public GroupType getGroupType()
        {
			return groupType;
		}

        public java.util.Set getMembershipTypes() {
            return membershipTypes;
        }

		public MemberToTypeCardinality getMemberToTypeCardinality()
        {
			return cardinality;
		}

        public java.util.Set getRestrictions()
        {
			return restrictions;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public bool isRestrictedBy(GroupTypeDef.GroupTypeRestrictions restriction)
		{
			// Returns true only if the restriction was passed to the constructor.
			return restrictions.contains(restriction);
		}

		/// <summary>
		/// Defaults to false; subclasses override this to permit non-unique names.
		/// </summary>
		public virtual bool allowsNonUniqueNames()
		{
			return false;
		}

		public virtual int getPriority()
		{
			return priority;
		}

		/// <summary>
		/// Defaults to a depth of one; subclasses override this to allow deeper trees.
		/// </summary>
		public virtual int getMaxTreeLevel()
        {
			return 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getCreateLabel()
		{
			// Falls back to the subclass's display name unless overridden.
			return getDisplayName();
		}

		[Serializable]
		public sealed class GroupTypeRestrictions : java.lang.Enum
		{
			
			internal static GroupTypeDef.GroupTypeRestrictions preventCreation = new GroupTypeDef.GroupTypeRestrictions("PreventCreation", 0);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventRenaming = new GroupTypeDef.GroupTypeRestrictions("PreventRenaming", 1);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventRemoval = new GroupTypeDef.GroupTypeRestrictions("PreventRemoval", 2);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventDataEditing = new GroupTypeDef.GroupTypeRestrictions("PreventDataEditing", 3);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventMembershipEditing = new GroupTypeDef.GroupTypeRestrictions("PreventMembershipEditing", 4);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventPermissionEditing = new GroupTypeDef.GroupTypeRestrictions("PreventPermissionEditing", 5);
			
			internal static GroupTypeDef.GroupTypeRestrictions preventDeactivation = new GroupTypeDef.GroupTypeRestrictions("PreventDeactivation", 6);
			
			/// <summary>
			/// The order here matches ordinals 0 to 6 and is the order values() returns.
			/// </summary>
			private static GroupTypeDef.GroupTypeRestrictions[] allValues = new[]{preventCreation, preventRenaming, preventRemoval, preventDataEditing, preventMembershipEditing, preventPermissionEditing, preventDeactivation};

			[MethodImpl(MethodImplOptions.NoInlining)]
			private GroupTypeRestrictions(string name, int ordinal) : base(name, ordinal)
			{
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static GroupTypeDef.GroupTypeRestrictions[] values()
			{
				// A clone is returned so callers cannot reorder or replace entries in the shared
				// array.
				return (GroupTypeDef.GroupTypeRestrictions[]) allValues.Clone();
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			public static GroupTypeDef.GroupTypeRestrictions valueOf(string name)
			{
				// Delegates to java.lang.Enum.valueOf with this type's class. Matching is exact
				// and case-sensitive, so an unknown name such as "PreventEditing" throws
				// IllegalArgumentException.
				return (GroupTypeDef.GroupTypeRestrictions) java.lang.Enum.valueOf(ikvm.runtime.Util.getClassFromTypeHandle(typeof(GroupTypeDef.GroupTypeRestrictions).TypeHandle), name);
			}

            /// <summary>
            /// Public read-only accessors over the internal static constants, one per restriction.
            /// </summary>
            public static GroupTypeRestrictions PreventCreation 
			{

				get => preventCreation;
			}

            public static GroupTypeRestrictions PreventRenaming
            {

                get => preventRenaming;
            }

            public static GroupTypeRestrictions PreventRemoval
            {

                get => preventRemoval;
            }

            public static GroupTypeRestrictions PreventDataEditing
            {

                get => preventDataEditing;
            }

            public static GroupTypeRestrictions PreventMembershipEditing
            {

                get => preventMembershipEditing;
            }

            public static GroupTypeRestrictions PreventPermissionEditing
            {

                get => preventPermissionEditing;
            }

            public static GroupTypeRestrictions PreventDeactivation
            {

                get => preventDeactivation;
            }
        }
	}

}
