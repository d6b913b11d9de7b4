/*
 * Presents an integer group field as text: the value read from the group's field becomes its
 * decimal string, and it is visible in preview only when above zero. A null group reads as 0, so
 * it gives "0" but stays hidden. A null stored value gives null text, which is also hidden.
 */
namespace cytanor.usersandgroups.api.ui.fields.group
{
	[global::IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/lang/Integer;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class IntegerGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		/// <summary>
		/// Uses the fieldtype_integer display type; the four-argument constructor lets a subclass
		/// pick another.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 66, 113
		})]
		public IntegerGroupFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_integer", prio)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 135, 162, 110
		})]
		public IntegerGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, fieldKey, displayType, prio)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 133, 162, 104, 100,
			157, 115, 119
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			global::java.lang.Integer integer = global::java.lang.Integer.valueOf(0);
			if (userGroup != null)
			{
				integer = (global::java.lang.Integer)userGroup.getValue(global::cytanor.usersandgroups.api.groups.UserGroupManager.getRecoveryEnabledInstance().getField(getFieldKey()));
			}
			// For example, 5 becomes "5" and is shown, while -3 becomes "-3" and is hidden.
			var fieldValue = new global::cytanor.usersandgroups.api.ui.fields.values.FieldValue((integer == null) ? null : integer.toString());
			fieldValue.setVisibleInPreview(integer != null && integer.intValue() > 0);
			return fieldValue;
		}
	}
}
