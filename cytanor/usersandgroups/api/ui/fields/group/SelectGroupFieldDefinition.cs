/*
 * Base for group fields whose value is picked from a list of options. Subclasses supply the
 * current choice through getValue and the list through getOptions. getFieldValue turns the current
 * choice into JSON and wraps it with the grouping type, the keys and the two flags. One
 * constructor fixes the display type "fieldtype_select", and the other lets subclasses pass their
 * own.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	[global::IKVM.Attributes.Signature("<T:Ljava/lang/Object;>Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<TT;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class SelectGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		/// <summary>
		/// May return null or an option with a null value; getFieldValue then sends an empty option
		/// instead.
		/// </summary>
		public abstract global::cytanor.usersandgroups.api.ui.fields.SelectOption getValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi);

		/// <summary>
		/// Not called here. ParentIdGroupFieldDefinition implements it as a filtered, paged list of
		/// groups.
		/// </summary>
		public abstract global::cytanor.usersandgroups.api.ui.fields.SelectOptionResult getOptions(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi, string str, int i1, int i2);

		/// <summary>
		/// Passed to SelectFieldValue by getFieldValue. Subclasses override it to return true.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(78)]
		public virtual bool allowsCustomValue()
		{
			return false;
		}

		/// <summary>
		/// Read only by getFieldValue, which copies it onto the returned value.
		/// </summary>
		[global::IKVM.Attributes.LineNumberTable(86)]
		public virtual bool allowsMultipleValues()
		{
			return false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 132, 130, 103, 105,
			108, 109, 138, 155, 127,
			1, 118, 109
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.SelectFieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo groupInfo)
		{
			string text = "";
			// text keeps the raw selected value for the preview check, while text2 is the JSON the
			// client receives.
			global::cytanor.usersandgroups.api.ui.fields.SelectOption value = getValue(groupInfo);
			string text2;
			// A missing option or a null value is sent as the JSON of an empty option, so the
			// client always gets an object.
			if (value != null && value.getValue() != null)
			{
				// With ParentIdGroupFieldDefinition and a group that has no parent, the option is
				// ("", ""). Its value is non-null, so the option is serialized here, but the empty
				// text still hides it from the preview.
				text2 = new global::cytanor.lib.json.Json().toJson(value);
				text = value.getValue();
			}
			else
			{
				text2 = new global::cytanor.lib.json.Json().toJson(new global::cytanor.usersandgroups.api.ui.fields.SelectOption("", ""));
			}
			var selectFieldValue = new global::cytanor.usersandgroups.api.ui.fields.SelectFieldValue(getGroupingType(), getGroupKey(), getFieldKey(), text2, allowsCustomValue());
			// Hidden from the preview when the selected value is empty.
			selectFieldValue.setVisibleInPreview(text != null && !global::java.lang.String.instancehelper_isEmpty(text));
			selectFieldValue.setAllowsMultipleValues(allowsMultipleValues());
			return selectFieldValue;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 137, 130, 113
		})]
		public SelectGroupFieldDefinition(string groupKey, string fieldKey, int prio) : base(groupKey, fieldKey, "fieldtype_select", prio)
		{
		}

		/// <summary>
		/// For subclasses that need a display type other than "fieldtype_select".
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 134, 98, 110
		})]
		public SelectGroupFieldDefinition(string groupKey, string fieldKey, string displayType, int prio) : base(groupKey, fieldKey, displayType, prio)
		{
		}

		/// <summary>
		/// Untyped entry that only forwards to getFieldValue.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(13)]
		public virtual global::cytanor.usersandgroups.api.ui.fields.values.FieldValue __na4cab722c7fc3095fb0cd52c(global::cytanor.usersandgroups.api.groups.UserGroupInfo ugi)
		{
			return getFieldValue(ugi);
		}
	}
}
