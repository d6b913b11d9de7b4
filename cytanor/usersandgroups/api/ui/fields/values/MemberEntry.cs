/*
 * Describes one member row, either a group or a user account, with its GUID, membership type key,
 * group type key, display name, and optional parent and child links. Static factories build
 * entries from a group, a user account or a bare GUID. setParents then derives the nesting level
 * and a slash-joined sort path from the parents' display names. Flags for dummy rows and for
 * blocking edits start as false.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using GUID = cytanor.id.GUID;
	using MembershipType = cytanor.usersandgroups.api.groups.MembershipType;
	using UserGroupInfo = cytanor.usersandgroups.api.groups.UserGroupInfo;
	using UserAccount = cytanor.usersandgroups.api.user.UserAccount;
	using ArrayList = java.util.ArrayList;
	using Function = java.util.function.Function;
	using Collectors = java.util.stream.Collectors;

	[JsonData]
	public class MemberEntry
	{
		private GUID guid;
		private string membershipType;
		private string membershipGroupKey;
		private Type entryType;
		private string entryTypeKey;
		private string displayName;
		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberParent;>;")]
		private ArrayList parents;
		[IKVM.Attributes.Signature("Ljava/util/ArrayList<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberChild;>;")]
		private ArrayList children;
		private bool dummy;
		private bool preventEditing;
		/// <summary>
		/// This is the number of parents after setParents, and 0 for an entry with none.
		/// </summary>
		private int level;
		/// <summary>
		/// This starts as the display name and becomes the parent names and the entry's own name
		/// joined by "/".
		/// </summary>
		private string sortPath;

		public virtual GUID getGuid()
		{
			return guid;
		}

		public virtual string getMembershipGroupKey()
		{
			return membershipGroupKey;
		}

		public virtual string getMembershipType()
		{
			return membershipType;
		}

		public static MemberEntry ofUserGroup(UserGroupInfo group)
		{
			return ofUserGroup(group, null);
		}

		public static MemberEntry ofUserGroup(UserGroupInfo group, MembershipType membershipType)
		{
			// A missing membership type is stored as the empty string, not null. Both the
			// membership group key and the entry type key come from the group's type name.
			string text = membershipType != null ? membershipType.getKey() : "";
			return new MemberEntry(group.getID(), text, group.getType().getName(), Type.group, group.getType().getName(), group.getDisplayName());
		}

		public virtual void setChildren(ArrayList children)
		{
			this.children = children;
		}

		public virtual void setParents(ArrayList parents)
		{
			// An empty list is treated like null, so getParents later returns null rather than an
			// empty list.
			if (parents != null && parents.isEmpty())
			{
				parents = null;
			}
			this.parents = parents;
			// With no parents, the level and sort path keep whatever values they held before.
			if (parents != null)
			{
				// For example, parents named "A" and "B" on an entry named "C" give level 2 and
				// sort path "A/B/C".
				level = parents.size();
				string str = (string)parents.stream().map(new DisplayNameFunction()).collect(Collectors.joining("/"));
				sortPath = new java.lang.StringBuilder().append(str).append("/").append(displayName).toString();
			}
		}

		public virtual void setPreventEditing(bool preventEditing)
		{
			int var = preventEditing ? 1 : 0;
			this.preventEditing = var != 0;
		}

		private MemberEntry(GUID guid, string membershipType, string membershipGroupKey, Type entryType, string entryTypeKey, string displayName)
		{
			parents = null;
			children = null;
			dummy = false;
			preventEditing = false;
			level = 0;
			this.guid = guid;
			this.membershipType = membershipType;
			this.membershipGroupKey = membershipGroupKey;
			this.entryType = entryType;
			this.entryTypeKey = entryTypeKey;
			this.displayName = displayName;
			sortPath = displayName;
		}

		/// <summary>
		/// Create a new object for a user as group member.
		/// </summary>
		/// <param name="member"> {@link UserAccount} </param>
		/// <param name="groupType"> {@link GroupType} </param>
		/// <param name="membershipType"> {@link MembershipType} </param>
		/// <returns> {@link MemberEntry} </returns>
		public static MemberEntry ofGroupMember(UserAccount member, cytanor.usersandgroups.api.groups.GroupType groupType, MembershipType membershipType)
		{
			string text = membershipType != null ? membershipType.getKey() : "";
			// For a user, the entry type key is the account type's enum name and the membership
			// group key is the given group type's name.
			return new MemberEntry(member.getID(), text, groupType.getName(), Type.user, member.getAccountType().name(), member.getDisplayName());
		}

		public static MemberEntry ofGroupMember(UserAccount member, cytanor.usersandgroups.api.groups.GroupType groupType)
		{
			return ofGroupMember(member, groupType, null);
		}

		public static MemberEntry ofGuid(GUID guid, Type entryType, string entryTypeKey, string displayName)
		{
			// Entries built from a bare GUID have an empty membership type and no membership group
			// key.
			return new MemberEntry(guid, "", null, entryType, entryTypeKey, displayName);
		}

		private MemberEntry()
		{
			parents = null;
			children = null;
			dummy = false;
			preventEditing = false;
			level = 0;
		}

		public virtual void setDummy(bool dummy)
		{
			int var = dummy ? 1 : 0;
			this.dummy = var != 0;
		}

		public virtual bool isDummy()
		{
			return dummy;
		}

		public virtual bool isPreventEditing()
		{
			return preventEditing;
		}

		[IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberParent;>;")]
		public virtual java.util.List getParents()
		{
			if (parents == null)
			{
				return null;
			}
			// This returns a new list, so callers can change it without touching the entry's own
			// list; the elements themselves are shared.
			return new ArrayList(parents);
		}

		[IKVM.Attributes.Signature("()Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberChild;>;")]
		public virtual java.util.List getChildren()
		{
			if (children == null)
			{
				return null;
			}
			return new ArrayList(children);
		}

		/// <summary>
		/// Maps a MemberParent to its display name for the stream in setParents. compose and
		/// andThen delegate to the interface's default implementations.
		/// </summary>
		private sealed class DisplayNameFunction : Function
		{
			internal DisplayNameFunction()
			{
			}
			public object apply(object parent)
			{
				return ((MemberParent)parent).getDisplayName();
			}
			public Function compose(Function before)
			{
                return Function.__DefaultMethods.compose(this, before);
            }
			public Function andThen(Function after)
			{
                return Function.__DefaultMethods.andThen(this, after);
            }
		}
	}
}
