/*
 * One node in a tree of child groups, holding a GUID, a display name and an optional list of
 * further MemberChild nodes. Both constructors fix the entry type to group. setChildren stores the
 * given list itself, not a copy.
 */
namespace cytanor.usersandgroups.api.ui.fields.values
{
	using JsonData = cytanor.annotations.JsonDataAttribute;
	using GUID = cytanor.id.GUID;
	using List = java.util.List;

	[JsonData]
	public class MemberChild
	{
		private GUID guid;
		private Type entryType;
		private string displayName;
		[IKVM.Attributes.Signature("Ljava/util/List<Lcom/solrivik/usersandgroups/api/ui/fields/values/MemberChild;>;")]
		private List children;

		public virtual GUID getGUID()
		{
			return guid;
		}

		public virtual string getDisplayName()
		{
			return displayName;
		}

		public virtual void setChildren(List children)
		{
			this.children = children;
		}

		public MemberChild(GUID guid, string displayName)
		{
			entryType = Type.group;
			this.guid = guid;
			this.displayName = displayName;
		}

		private MemberChild()
		{
			entryType = Type.group;
		}
	}
}
