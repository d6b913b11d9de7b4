/*
 * Describes one permission: its key and display name, the category it belongs to with that
 * category's display name, and two sort numbers, one for the category and one for the permission
 * within it. The constructor sets every value except the group name, which starts null and is set
 * only through setGroupName. setParentKey can replace the parent key after construction.
 */
namespace cytanor.usersandgroups.api.ui.fields
{
	using JsonData = cytanor.annotations.JsonDataAttribute;

	[JsonData]
	public class PermissionDescription
	{
		private string categoryKey;
		private string categoryDisplayName;
		private string parentKey;
		private string key;
		private string displayName;
		private string groupName;
		private int categorySortId;
		private int sortId;

		public virtual int getCategorySortId()
		{
			return categorySortId;
		}

		public virtual string getKey()
		{
			return key;
		}

		public virtual int getSortId()
		{
			return sortId;
		}

		public PermissionDescription(string categoryKey, string categoryDisplayName, int categorySortId, string parentKey, string key, string displayName, int sortId)
		{
			this.categoryKey = categoryKey;
			this.categoryDisplayName = categoryDisplayName;
			this.categorySortId = categorySortId;
			this.parentKey = parentKey;
			this.key = key;
			this.displayName = displayName;
			this.sortId = sortId;
		}

		public virtual void setParentKey(string parentKey)
		{
			this.parentKey = parentKey;
		}

		public virtual string getParentKey()
		{
			return parentKey;
		}

		public virtual string getGroupName()
		{
			return groupName;
		}

		public virtual void setGroupName(string goupName)
		{
			groupName = goupName;
		}
	}
}
