/*
 * Builds a group field whose content is the text from the abstract getHint and which is never tied
 * to a stored value. The constructor passes a null field key and "fieldtype_hint" to the base
 * class. getFieldValue wraps the hint in a plain FieldValue, and convertFromString returns
 * submitted text unchanged.
 */
using System;

namespace cytanor.usersandgroups.api.ui.fields.group
{
	/// <summary>
	/// Read-only field that shows the text from getHint and has no label.
	/// </summary>
	[global::IKVM.Attributes.Signature("Lcom/solrivik/usersandgroups/api/ui/fields/group/GroupFieldDefinition<Ljava/lang/String;>;")]
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	public abstract class HintGroupFieldDefinition : global::cytanor.usersandgroups.api.ui.fields.group.GroupFieldDefinition
	{
		/// <summary>
		/// Called on every getFieldValue call, so the text is not cached here.
		/// </summary>
		public abstract string getHint();

		[global::IKVM.Attributes.LineNumberTable(37)]
		public override string convertFromString(string value)
		{
			return value;
		}

		/// <summary>
		/// Takes no field key, because the hint never reads or writes a stored group value.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 138, 130, 113
		})]
		public HintGroupFieldDefinition(string groupKey, int prio) : base(groupKey, null, "fieldtype_hint", prio)
		{
		}

		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159, 136, 130, 104, 104,
			104
		})]
		public override global::cytanor.usersandgroups.api.ui.fields.values.FieldValue getFieldValue(global::cytanor.usersandgroups.api.groups.UserGroupInfo userGroup)
		{
			// userGroup is not read, so the same hint comes back for any group, including null.
			string text = getHint();
			var fieldValue = new global::cytanor.usersandgroups.api.ui.fields.values.FieldValue(text);
			// Hints are never shown in the preview.
			fieldValue.setVisibleInPreview(false);
			return fieldValue;
		}

		[global::IKVM.Attributes.LineNumberTable(45)]
		public override string getLabel()
		{
			// No label, since the hint text is the whole content.
			return null;
		}

		/// <summary>
		/// Untyped entry that only forwards to convertFromString.
		/// </summary>
		[global::System.Runtime.CompilerServices.MethodImpl(256)]
		[global::IKVM.Attributes.Modifiers(4161)]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::IKVM.Attributes.LineNumberTable(10)]
		public virtual object __n7fc0b8c2546d97bcc132cacb(string str)
		{
			return convertFromString(str);
		}
	}
}
