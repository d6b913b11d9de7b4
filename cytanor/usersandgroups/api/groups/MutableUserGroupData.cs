/*
 * Holds user group values keyed by UserGroupField in a HashMap. Values set through put are checked
 * by the field's validate first. The copy and factory methods instead write straight into the new
 * object's map, taking each value from the field's copyValue, getDefaultValue or
 * getValidOrDefaultValue. getIncludedFields returns a new set, so changing that set does not
 * change this object.
 */
using cytanor.id;
using java.lang;
using java.util;

namespace cytanor.usersandgroups.api.groups {
	
	public class MutableUserGroupData : Object
	{
		private Map map;

		public virtual MutableUserGroupData copy() {
		    MutableUserGroupData mutableUserGroupData = new MutableUserGroupData();
		    Iterator iterator = map.entrySet().iterator();
		    while (iterator.hasNext()) {
		        Map.Entry entry = (Map.Entry)iterator.next();
		        UserGroupField userGroupField = (UserGroupField)entry.getKey();
		        mutableUserGroupData.map.put(userGroupField, userGroupField.copyValue(entry.getValue()));
		    }
		    return mutableUserGroupData;
		}

		public MutableUserGroupData() {
		    map = new HashMap();
		}

		/// <summary>
		/// Returns null when the field is absent, and also when null was stored and validate
		/// accepted it; containsField tells the two cases apart.
		/// </summary>
		public virtual object get(UserGroupField field) {
		    return map.get(field);
		}

		public virtual void put(UserGroupField field, object value) {
		    field.validate(value);
		    map.put(field, value);
		}

		public virtual bool containsField(UserGroupField field) {
		    return map.containsKey(field);
		}

		/// <summary>
		/// Walks fieldsToInclude, not this map, so fields held here but not listed are dropped. A
		/// listed field missing here gets its default only when insertDefaultValuesForMissingFields
		/// is true, and otherwise stays absent.
		/// </summary>
		public virtual MutableUserGroupData copyWithSpecifiedFieldsOnly(Collection fieldsToInclude, bool insertDefaultValuesForMissingFields) {
		    MutableUserGroupData mutableUserGroupData = new MutableUserGroupData();
		    Iterator iterator = fieldsToInclude.iterator();
		    while (iterator.hasNext()) {
		        UserGroupField userGroupField = (UserGroupField)iterator.next();
		        if (containsField(userGroupField)) {
		            object value = this.get(userGroupField);
		            mutableUserGroupData.map.put(userGroupField, userGroupField.copyValue(value));
		        }
		        else if (insertDefaultValuesForMissingFields) {
		            mutableUserGroupData.map.put(userGroupField, userGroupField.getDefaultValue());
		        }
		    }
		    return mutableUserGroupData;
		}

		public virtual bool isEmpty() {
		    return map.isEmpty();
		}

		/// <summary>
		/// Every field in groupFields ends up present: a field absent from groupData gets
		/// getDefaultValue, and a field present is passed with groupID to getValidOrDefaultValue.
		/// Keys of groupData that are not in groupFields are ignored.
		/// </summary>
		public static MutableUserGroupData createAndFillWithValidValues(GUID groupID, List groupFields, Map groupData) {
		    MutableUserGroupData mutableUserGroupData = new MutableUserGroupData();
		    Iterator iterator = groupFields.iterator();
		    while (iterator.hasNext()) {
		        UserGroupField userGroupField = (UserGroupField)iterator.next();
		        object validOrDefaultValue = ((!groupData.containsKey(userGroupField)) ? userGroupField.getDefaultValue() : userGroupField.getValidOrDefaultValue(groupData.get(userGroupField), groupID));
		        mutableUserGroupData.map.put(userGroupField, validOrDefaultValue);
		    }
		    return mutableUserGroupData;
		}

		public virtual void remove(UserGroupField field) {
		    map.remove(field);
		}

		public virtual Set getIncludedFields() {
		    return new HashSet(map.keySet());
		}
	}
}
