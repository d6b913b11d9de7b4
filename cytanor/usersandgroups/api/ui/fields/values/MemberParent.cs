/*
 * One group above a member, identified by GUID and display name, with the entry type always set to
 * group. MemberEntry.setParents reads these display names to build its sort path.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using GUID = cytanor.id.GUID;

	[JsonData]
	public class MemberParent
	{
		private GUID guid;
		private Type entryType;
		private string displayName;

		public virtual GUID getGUID()
		{
			return guid;
		}

		public virtual string getDisplayName()
		{
			return displayName;
		}

		public MemberParent(GUID guid, string displayName)
		{
			entryType = Type.group;
			this.guid = guid;
			this.displayName = displayName;
		}

		private MemberParent()
		{
			entryType = Type.group;
		}
	}
}
