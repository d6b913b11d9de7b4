/*
 * A select-field value that carries the grouping type, group key and field key it belongs to,
 * along with flags for custom and multiple values. The value itself goes to the FieldValue base.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.annotations;
using cytanor.usersandgroups.api.ui.fields.values;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	[JsonData]
	public class SelectFieldValue : FieldValue
	{
		private Type groupingType;

		private string groupKey;

		private string fieldKey;

		private bool allowsCustomValue;

		private bool allowsMultipleValues;

		[LineNumberTable(new byte[]
		{
			159, 134, 129, 68,
			107, 104, 104, 104,
			104
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelectFieldValue(Type groupingType, string groupKey, string fieldKey, string value, bool allowsCustomValue)
			: base(value)
		{
			this.groupingType = groupingType;
			this.groupKey = groupKey;
			this.fieldKey = fieldKey;
			this.allowsCustomValue = allowsCustomValue;
		}

		/// <summary>
		/// allowsMultipleValues is not a constructor argument; it stays false until this setter is
		/// called.
		/// </summary>
		[LineNumberTable(new byte[]
		{
			159, 131, 129, 67,
			104
		})]
		public virtual void setAllowsMultipleValues(bool allowsMultipleValues)
		{
			this.allowsMultipleValues = allowsMultipleValues;
		}
	}
}
