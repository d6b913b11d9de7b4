/*
 * Abstract description of one UI field: the group it belongs to, the type that groups it, its key,
 * its display type and a priority. Subclasses supply only the label. The class stores its
 * constructor arguments and never changes them afterwards. The FIELDTYPE_* constants are plain
 * string identifiers shared with code that chooses display types.
 */
using System;
using System.Runtime.CompilerServices;
using IKVM.Attributes;

namespace cytanor.usersandgroups.api.ui.fields
{
	[SourceFile("SourceFile")]
	public abstract class FieldDefinition : java.lang.Object
	{
		/// <summary>
		/// Display-type identifier strings; this class does not check displayType against them.
		/// </summary>
		public const string FIELDTYPE_CURRENCY = "fieldtype_currency";

		public const string FIELDTYPE_BOOLEAN = "fieldtype_boolean";

		public const string FIELDTYPE_STRING = "fieldtype_string";

		public const string FIELDTYPE_STRING_LIST = "fieldtype_string_list";

		public const string FIELDTYPE_MULTILINE = "fieldtype_multiline";

		public const string FIELDTYPE_INTEGER_LIST = "fieldtype_integer_list";

		public const string FIELDTYPE_COMMA_SEPARATED = "fieldtype_comma_separated";

		public const string FIELDTYPE_INTEGER = "fieldtype_integer";

		public const string FIELDTYPE_DOUBLE = "fieldtype_double";

		public const string FIELDTYPE_SELECT = "fieldtype_select";

		public const string FIELDTYPE_PERMISSION = "fieldtype_permission";

		public const string FIELDTYPE_MEMBERS = "fieldtype_members";

		public const string FIELDTYPE_LOGINS = "fieldtype_logins";

		public const string FIELDTYPE_STAYLOGGEDINSESSIONS = "fieldtype_stayloggedinsessions";

		public const string FIELDTYPE_ACCOUNTSETTINGS = "fieldtype_accountsettings";

		public const string FIELDTYPE_HINT = "fieldtype_hint";

		public const string FIELDTYPE_TIMERANGE = "fieldtype_timerange";

		/// <summary>
		/// Key of the group this field belongs to.
		/// </summary>
		private string groupKey;

		/// <summary>
		/// Type used to group fields, stored as given.
		/// </summary>
		private Type groupingType;

		/// <summary>
		/// Key identifying the field within its group.
		/// </summary>
		private string fieldKey;

		/// <summary>
		/// Free string, typically one of the FIELDTYPE_* identifiers, though nothing here enforces
		/// that.
		/// </summary>
		private string displayType;

		/// <summary>
		/// Returned unchanged by getPriority; this class applies no ordering or range check.
		/// </summary>
		private int priority;

		[LineNumberTable(new byte[]
		{
			159, 131, 66, 105, 
			104, 104, 104, 105,
			105
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FieldDefinition(string groupKey, Type groupingType, string fieldKey, string displayType, int priority)
		{
			// Every argument is stored as passed, so nulls are kept; there are no setters, so
			// values are fixed after construction.
			this.groupKey = groupKey;
			this.groupingType = groupingType;
			this.fieldKey = fieldKey;
			this.displayType = displayType;
			this.priority = priority;
		}

		[LineNumberTable(57)]
		public virtual string getGroupKey()
		{
			return this.groupKey;
		}

		[LineNumberTable(65)]
		public virtual Type getGroupingType()
		{
			return this.groupingType;
		}

		[LineNumberTable(73)]
		public virtual string getFieldKey()
		{
			return this.fieldKey;
		}

		[LineNumberTable(81)]
		public virtual string getDisplayType()
		{
			return this.displayType;
		}

		[LineNumberTable(89)]
		public virtual int getPriority()
		{
			return this.priority;
		}

		/// <summary>
		/// Each subclass decides how the label is produced.
		/// </summary>
		public abstract string getLabel();
	}
}
