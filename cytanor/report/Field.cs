/*
 * Defines the abstract base for every kind of report field: its kind code, name, value type, group
 * and an optional referenced field. It also tracks which other objects reference the field. Names
 * get a prefix by kind ('#', '@', '?', '%') to form reference and placeholder text. rename relies
 * on that prefix to rewrite formula and SQL holders before it swaps the name. XML reading goes
 * through ReadAttribute and ApplyAttribute, which set the name, register database fields with the
 * definition and parse FieldId. WriteXml emits a Field element whose body comes from the
 * subclass's WriteContent.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using cytanor.lib.list;
using cytanor.report;
using cytanor.report.i18n;
using cytanor.report.parser;
using ikvm.@internal;
using IKVM.Attributes;
using IKVM.Runtime;
using java.io;
using java.lang;
using java.util;
using org.w3c.dom;
using org.xml.sax;

namespace cytanor.report
{
	[System.Serializable]
	[SourceFile("SourceFile")]
	[Implements(new string[] { "cytanor.report.ReferencedObject", "cytanor.report.parser.NodeParser", "java.io.Serializable" })]
	public abstract class Field : Object, ReferencedObject, NodeParser, Serializable.__Interface, ISerializable
	{
		[SpecialName]
		[InnerClass(null, Modifiers.Static | Modifiers.Synthetic)]
		[EnclosingMethod(null, null, null)]
		[Modifiers(Modifiers.Super | Modifiers.Synthetic)]
		internal class AttributeSwitchMap : Object
		{
			[Modifiers(Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			internal static int[] ordinalMap;

			[SpecialName]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static void InitSwitchMap()
			{
			}

			[LineNumberTable(637)]
			static AttributeSwitchMap()
			{
				// Each assignment is wrapped so that a missing constant only leaves its slot at 0
				// and the rest of the map still fills.
				ordinalMap = new int[FieldAttributeKind.values().Length];
				try
				{
					ordinalMap[FieldAttributeKind.Name.ordinal()] = 1;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					ordinalMap[FieldAttributeKind.GroupNumberType.ordinal()] = 2;
				}
				catch (NoSuchFieldError)
				{
				}
				try
				{
					ordinalMap[FieldAttributeKind.PromptValue.ordinal()] = 3;
				}
				catch (NoSuchFieldError)
				{
				}
			}

			[LineNumberTable(637)]
			[HideFromJava]
			internal AttributeSwitchMap()
				: base()
			{
			}
		}

		[System.Serializable]
		[Modifiers(Modifiers.Public | Modifiers.Final | Modifiers.Super | Modifiers.Enum)]
		[InnerClass(null, Modifiers.Public | Modifiers.Enum | Modifiers.Static | Modifiers.Final)]
		[Signature("Ljava/lang/Enum<Lcom/solrivik/report/Field$a;>;")]
		public sealed class FieldAttributeKind : Enum
		{
			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldAttributeKind DefaultAttribute;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldAttributeKind Name;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldAttributeKind GroupNumberType;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldAttributeKind PromptValue;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			internal static FieldAttributeKind Description;

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldAttributeKind DefaultAttributeValue
			{
				[HideFromJava]
				get
				{
					return DefaultAttribute;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldAttributeKind NameValue
			{
				[HideFromJava]
				get
				{
					return Name;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldAttributeKind GroupNumberTypeValue
			{
				[HideFromJava]
				get
				{
					return GroupNumberType;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldAttributeKind PromptValueValue
			{
				[HideFromJava]
				get
				{
					return PromptValue;
				}
			}

			[Modifiers(Modifiers.Public | Modifiers.Static | Modifiers.Final | Modifiers.Enum)]
			public static FieldAttributeKind DescriptionValue
			{
				[HideFromJava]
				get
				{
					return Description;
				}
			}

			[Modifiers(Modifiers.Private | Modifiers.Synthetic | Modifiers.Static | Modifiers.Final)]
			private static FieldAttributeKind[] valuesArray;

			[MethodImpl(MethodImplOptions.NoInlining)]
			[SpecialName]
			public static void InitStatics()
			{
			}

			[LineNumberTable(614)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			public static FieldAttributeKind valueOf(string name)
			{
				// Enum.valueOf throws IllegalArgumentException for a name that matches no constant
				// exactly; ReadAttribute catches that and keeps DefaultAttribute.
				return (FieldAttributeKind)Enum.valueOf(ClassLiteral<FieldAttributeKind>.Value, name);
			}

			[Signature("()V")]
			[LineNumberTable(614)]
			[MethodImpl(MethodImplOptions.NoInlining)]
			private FieldAttributeKind(string str, int i)
				: base(str, i)
			{
				System.GC.KeepAlive(this);
			}

			[MethodImpl(MethodImplOptions.NoInlining)]
			[LineNumberTable(614)]
			public static FieldAttributeKind[] values()
			{
				// Returns a copy, so callers cannot reorder or overwrite the shared array that
				// backs ordinal lookups.
				return (FieldAttributeKind[])valuesArray.Clone();
			}

			[LineNumberTable(new byte[] { 158, 245, 162, 127, 2, 127, 2, 241, 61 })]
			static FieldAttributeKind()
			{
				DefaultAttribute = new FieldAttributeKind("DefaultAttribute", 0);
				Name = new FieldAttributeKind("Name", 1);
				GroupNumberType = new FieldAttributeKind("GroupNumberType", 2);
				PromptValue = new FieldAttributeKind("PromptValue", 3);
				Description = new FieldAttributeKind("Description", 4);
				// The array order must match the ordinals passed to the constructors, because
				// values() and the switch map rely on it.
				valuesArray = new FieldAttributeKind[5] { DefaultAttribute, Name, GroupNumberType, PromptValue, Description };
			}

			[System.Serializable]
			[HideFromJava]
			public enum __Enum
			{
				DefaultAttribute,
				Name,
				GroupNumberType,
				PromptValue,
				Description
			}
		}

		// Report definition that owns this field. It is used for index lookup, the record list,
		// error collection and the selection formulas.
		internal ReportRendererBase Definition;

		// Kind code, one of the *_FIELD constants (10 to 17); it selects the name prefix, the type
		// label and the uniqueness check in rename.
		internal int type;

		internal string name;

		// Set to -1 by the constructor, so -1 means no sort position has been assigned.
		private int sortIndex;

		// Value type code from the NUMBER to DATETIME, CURSOR and UNKNOWN constants, or -1 when
		// unset. These codes share numbers with the kind codes (BINARY and DATABASE_FIELD are both
		// 14), so the two must not be mixed.
		internal int valueType;

		internal int PlacementIndex;

		internal int FieldId;

		// Group the field is assigned to. changeAllAliases only forwards to it while it is not
		// registered.
		private Group assignedGroup;

		// Another field this one points at. Its id is written to XML, alias changes are forwarded
		// to it, and group name fields build their reference name from it.
		private Field referencedField;

		// When the referenced field is compact its id is not written, and a compact GroupField
		// writes its group header instead of WriteContent output.
		internal bool IsCompact;

		public const int NUMBER = 6;

		public const int CURRENCY = 7;

		public const int BOOLEAN = 8;

		public const int DATE = 9;

		public const int TIME = 10;

		public const int STRING = 11;

		public const int BINARY = 14;

		public const int DATETIME = 15;

		public const int CURSOR = -10;

		public const int UNKNOWN = -1;

		public const int DATABASE_FIELD = 14;

		public const int FORMULA_FIELD = 13;

		public const int SUMMARY_FIELD = 11;

		public const int SPECIAL_FIELD = 10;

		public const int GROUP_NAME_FIELD = 12;

		public const int PARAMETER_FIELD = 16;

		public const int SORT_FIELD = 15;

		public const int SQL_FIELD = 17;

		// Keeps the list of objects that reference this field. The holder and count methods below
		// simply delegate to it.
		private ReferencedObjectTracker referenceTracker;

		protected internal abstract void WriteContent(PrintWriter pw, int i);

		[Throws(new string[] { "cytanor.report.ReportException" })]
		public abstract void setName(string str);

		[LineNumberTable(809)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getReferenceHolderCount()
		{
			return referenceTracker.getReferenceHolderCount();
		}

		[LineNumberTable(793)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual ReferenceHolder[] getReferenceHolders()
		{
			return referenceTracker.getReferenceHolders();
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal abstract object getValue();

		[LineNumberTable(260)]
		public virtual string getName()
		{
			return name;
		}

		[LineNumberTable(305)]
		public virtual Field getField()
		{
			return referencedField;
		}

		[LineNumberTable(new byte[] { 158, 202, 98, 111 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void addReferenceHolder(ReferenceHolder holder)
		{
			referenceTracker.addReferenceHolder(holder);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 158, 221, 66, 105, 143, 118, 145 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			// Alias changes reach through the chain of referenced fields first, then go to the
			// group.
			if (referencedField != null)
			{
				referencedField.changeAllAliases(oldAlias, newAlias, dc);
			}
			if (getGroup() != null && !getGroup().isRegistered())
			{
				getGroup().changeAllAliases(oldAlias, newAlias, dc);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 192, 130, 111 })]
		public virtual void removeReferenceHolder(ReferenceHolder holder)
		{
			referenceTracker.removeReferenceHolder(holder);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[] { 158, 170, 66, 108, 105, 102, 255, 0, 61, 231, 70 })]
		private void ValidateName(string str)
		{
			// Rejects any '}' anywhere in the name, since placeholder names are closed by '}'. For
			// example "a}b" fails on its second character.
			for (int i = 0; i < String.instancehelper_length(str); i++)
			{
				if (String.instancehelper_charAt(str, i) == '}')
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fpo, new object[1] { "}" });
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 162, 98, 140, 146 })]
		protected internal virtual string StripBraces(string str)
		{
			// Needs a non-empty string, because charAt(0) is read first. When the text starts with
			// '{', the first and last characters are both dropped without checking that the last
			// is '}': "{@Total}" becomes "@Total".
			if (String.instancehelper_charAt(str, 0) == '{')
			{
				str = String.instancehelper_substring(str, 1, String.instancehelper_length(str) - 1);
				return str;
			}
			return str;
		}

		[LineNumberTable(new byte[]
		{
			159, 5, 130, 103, 159, 13, 103, 131, 103, 131,
			103, 131, 103, 131, 103, 131, 103, 131, 103, 131,
			199
		})]
		internal static string GetTypeLabel(int i)
		{
			// Codes outside 10 to 17 keep the default "unknown". RegisterTypeNames maps the same
			// labels back to codes, so the two lists must stay in step.
			string label = "unknown";
			switch (i)
			{
			case 10:
				label = "SpecialVarField";
				break;
			case 11:
				label = "SummaryField";
				break;
			case 12:
				label = "GroupNameField";
				break;
			case 13:
				label = "FormulaField";
				break;
			case 14:
				label = "DatabaseField";
				break;
			case 15:
				label = "SortField";
				break;
			case 16:
				label = "PromptVarField";
				break;
			case 17:
				label = "SqlExprField";
				break;
			}
			return label;
		}

		[LineNumberTable(354)]
		public virtual Group getGroup()
		{
			return assignedGroup;
		}

		[LineNumberTable(new byte[] { 159, 73, 162, 159, 17, 159, 1, 159, 1, 159, 1, 191, 1, 159, 9 })]
		public virtual string getRefName()
		{
			// Builds the reference text used in expressions: formula "Total" becomes "@Total",
			// prompt becomes "?Total", summary "#Total" and SQL expression "%Total". A group name
			// field (12) becomes "Groupname:" plus its referenced field's reference name, and that
			// path needs a non-null referenced field.
			switch (type)
			{
			case 13:
				return new StringBuilder().append('@').append(name).toString();
			case 16:
				return new StringBuilder().append('?').append(name).toString();
			case 11:
				return new StringBuilder().append('#').append(name).toString();
			case 17:
				return new StringBuilder().append('%').append(name).toString();
			case 12:
				return new StringBuilder().append("Groupname:").append(getField().getRefName()).toString();
			default:
				return name;
			}
		}

		[LineNumberTable(341)]
		public virtual int getType()
		{
			return type;
		}

		[LineNumberTable(546)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string getTypeAsString()
		{
			return GetTypeLabel(type);
		}

		[LineNumberTable(413)]
		public virtual int getValueType()
		{
			return valueType;
		}

		[LineNumberTable(217)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal virtual string GetPrefixedName()
		{
			return PrefixName(type, getName());
		}

		[LineNumberTable(new byte[] { 158, 225, 66, 127, 5, 98, 103 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int indexOf()
		{
			try
			{
				// The definition looks the field up among its fields; a ReportException is printed
				// and turned into -1, so callers must treat a negative result as not found.
				return Definition.IndexOfField(false, this);
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return -1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			158, 217, 130, 105, 131, 104, 107, 110, 111, 102,
			106, 105, 137, 131, 106, 99, 115, 131, 109, 112,
			131, 102, 114, 163, 131, 107, 227, 37, 234, 95
		})]
		public virtual bool isUsed()
		{
			// Having no holders means the field is unused, and the holder array is not fetched.
			if (getReferenceHolderCount() == 0)
			{
				return false;
			}
			ReferenceHolder[] referenceHolders = getReferenceHolders();
			for (int i = 0; i < referenceHolders.Length; i++)
			{
				if (referenceHolders[i] is Field)
				{
					Field field = (Field)referenceHolders[i];
					int type = field.getType();
					// Formula holders: type 0 counts only if that formula is itself used (checked
					// recursively), types 1 to 3 always count, and any other type is skipped.
					if (type == 13)
					{
						FormulaField formulaField = (FormulaField)referenceHolders[i];
						if (formulaField.getFormulaType() == 0)
						{
							if (formulaField.isUsed())
							{
								return true;
							}
							continue;
						}
						if (formulaField.getFormulaType() == 3)
						{
							return true;
						}
						if (formulaField.getFormulaType() == 2 || formulaField.getFormulaType() == 1)
						{
							return true;
						}
						continue;
					}
					// Summary and SQL expression holders count only when they are used themselves,
					// so use is traced through chains of these fields.
					if (type == 11 || type == 17)
					{
						if (!field.isUsed())
						{
							continue;
						}
						return true;
					}
					// A sort field holder counts only when its getSort() value is 16 or more.
					// Field holders of any other kind never count.
					if (type == 15 && ((SortField)referenceHolders[i]).getSort() >= 16)
					{
						return true;
					}
				}
				else
				{
					// Any non-field holder other than a Join counts as a use, so a field
					// referenced only by joins reports false.
					if (!(referenceHolders[i] is Join))
					{
						return true;
					}
				}
			}
			return false;
		}

		[LineNumberTable(new byte[] { 159, 64, 162, 104 })]
		public virtual void setField(Field newField)
		{
			referencedField = newField;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 84, 66, 159, 9, 158, 158, 131, 158, 158 })]
		private static string PrefixName(int i, string str)
		{
			// Same prefixes as getRefName, but group name fields (12) get no special form here.
			// Database (14) and every other kind return the name as is.
			switch (i)
			{
			case 11:
				return new StringBuilder().append("#").append(str).toString();
			case 13:
				return new StringBuilder().append("@").append(str).toString();
			case 14:
				return str;
			case 16:
				return new StringBuilder().append("?").append(str).toString();
			case 17:
				return new StringBuilder().append("%").append(str).toString();
			default:
				return str;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 100, 66, 233, 159, 143, 232, 76, 136, 232, 160, 94, 237, 70 })]
		internal Field()
		{
			// -1 marks sort index, value type and placement as unset, and each field gets its own
			// reference tracker bound to itself.
			sortIndex = -1;
			valueType = -1;
			PlacementIndex = -1;
			referenceTracker = new ReferencedObjectTracker(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 99, 66, 111, 111, 111, 111, 111, 111, 111, 111 })]
		internal static void RegisterTypeNames(StringIntMap sim)
		{
			sim.put("SpecialVarField", 10);
			sim.put("SummaryField", 11);
			sim.put("GroupNameField", 12);
			sim.put("FormulaField", 13);
			sim.put("DatabaseField", 14);
			sim.put("SortField", 15);
			sim.put("PromptVarField", 16);
			sim.put("SqlExprField", 17);
		}

		internal abstract Field[] GetChildren(int i);

		[LineNumberTable(192)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string paramString()
		{
			// Joins the kind label with the localized "withName" message given the quoted name,
			// e.g. a formula named Total passes "'Total'".
			return new StringBuilder().append(getTypeAsString()).append(Msg.getMsg("withName", new object[1]
			{
				new StringBuilder().append("'").append(name)
					.append("'")
					.toString()
			})).toString();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 92, 66, 114, 131, 104, 105, 142 })]
		public override bool equals(object obj)
		{
			Field field = this;
			// Equality needs the exact same runtime class plus a case-insensitive name match, so
			// "Total" and "TOTAL" in two FormulaFields are equal. A null name equals only another
			// null name.
			if (obj == null || obj.GetType() != field.GetType())
			{
				return false;
			}
			Field field2 = (Field)obj;
			if (name == null)
			{
				return field2.name == null;
			}
			return String.instancehelper_equalsIgnoreCase(name, field2.name);
		}

		[LineNumberTable(new byte[] { 159, 86, 162, 115 })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual string getPlaceholderName()
		{
			// Wraps the prefixed name in braces, so summary field "Sum1" becomes "{#Sum1}".
			// ReadReferenceAttributes strips such braces again.
			string text = PrefixName(type, getName());
			return new StringBuilder().append("{").append(text).append("}")
				.toString();
		}

		[LineNumberTable(new byte[] { 159, 50, 66, 104 })]
		public virtual void setGroup(Group group)
		{
			assignedGroup = group;
		}

		[LineNumberTable(new byte[] { 159, 38, 98, 159, 90, 135, 135, 135, 135, 135, 135, 135, 135, 135 })]
		internal virtual string getValueTypeString()
		{
			// Only the named constants get labels; -1 and the extra codes 1024 and 2048 accepted
			// by setValueType all come back as "UNKNOWN".
			switch (valueType)
			{
			case NUMBER:
				return "NUMBER";
			case CURRENCY:
				return "CURRENCY";
			case BOOLEAN:
				return "BOOLEAN";
			case DATE:
				return "DATE";
			case TIME:
				return "TIME";
			case STRING:
				return "STRING";
			case BINARY:
				return "BINARY";
			case DATETIME:
				return "DATETIME";
			case CURSOR:
				return "CURSOR";
			default:
				return "UNKNOWN";
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 159, 28, 98, 255, 81, 77, 104, 131, 159, 17 })]
		public virtual void setValueType(int newValue)
		{
			// Accepts the listed constants plus 1024 and 2048 and stores them unchanged. Any other
			// value throws IllegalArgumentException and leaves valueType as it was.
			switch (newValue)
			{
			case CURSOR:
			case UNKNOWN:
			case NUMBER:
			case CURRENCY:
			case BOOLEAN:
			case DATE:
			case TIME:
			case STRING:
			case BINARY:
			case DATETIME:
			case 1024:
			case 2048:
				valueType = newValue;
				return;
			default:
				throw new IllegalArgumentException(new StringBuilder().append("Illegal argument for value type ").append(newValue).append(". Expected NUMBER,CURRENCY,BOOLEAN,DATE,TIME,STRING,BINARY,DATETIME or CURSOR")
					.toString());
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 21, 66, 104, 102, 135, 105, 152, 118, 179,
			137, 255, 5, 70, 227, 59, 162, 104, 205, 137,
			111, 106, 111, 168, 159, 28, 31, 52, 230, 69,
			106, 205, 113, 144, 169, 127, 32
		})]
		internal virtual void WriteXml(PrintWriter pw, int i)
		{
			// The element's own lines use the indent for level i, and the nested attribute lines
			// use level i + 1.
			string indent = BaseUtils.getIndent(i);
			i++;
			StringBuilder attributes = new StringBuilder();
			if (name != null)
			{
				XmlHelper.AppendProperty(attributes, i, FieldAttributeKind.Name.name(), name);
			}
			if (referencedField != null && !referencedField.IsCompact)
			{
				XmlHelper.AppendProperty(attributes, i, referencedField, "id");
			}
			// For non-prompt fields the value type is re-read through the virtual getter. On a
			// failure the error is added to the definition and -1 is written, and failures that
			// cannot be mapped are rethrown.
			if (!(this is PromptField))
			{
				try
				{
					valueType = getValueType();
				}
				catch (System.Exception e)
				{
					Exception ex = ByteCodeHelper.MapException<Exception>(e, ByteCodeHelper.MapFlags.None);
					if (ex == null)
					{
						throw;
					}
					valueType = -1;
					Definition.AddError(ex);
				}
			}
			string typeName = getTypeAsString();
			// The definition's primary and secondary selection formulas are labelled
			// RecordSelection and GroupSelection in place of their kind label.
			if (Definition.GetPrimaryFormula() == this)
			{
				typeName = "RecordSelection";
			}
			else if (Definition.GetSecondaryFormula() == this)
			{
				typeName = "GroupSelection";
			}
			// The id attribute is left out when indexOf is negative; indexOf runs twice here, once
			// for the test and once for the value.
			pw.print(new StringBuilder().append(indent).append("<").append("Field")
				.append(XmlHelper.FormatAttribute("type", typeName))
				.append((Definition == null || indexOf() < 0) ? "" : XmlHelper.FormatAttribute("id", XmlHelper.IntToString(indexOf())))
				.append(XmlHelper.FormatAttribute("valueType", XmlHelper.IntToString(valueType)))
				.append(">\n")
				.toString());
			if (attributes.length() > 0)
			{
				pw.print(attributes.toString());
			}
			if (this is GroupField && IsCompact)
			{
				((GroupField)this).PrintGroupHeader(pw, i);
			}
			else
			{
				WriteContent(pw, i);
			}
			pw.print(new StringBuilder().append(indent).append("<").append("/").append("Field")
				.append(">\n")
				.toString());
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 253, 130, 191, 16, 255, 7, 70, 227, 59, 98, 200, 227, 61, 130, 136, 105, 122, 215, 107, 218, 109, 227, 69 })]
		internal virtual void ApplyAttribute(int i, string str, ReportParser parser)
		{
			// The first handled code sets the name as ReadAttribute does and the second parses
			// FieldId; every other code is ignored.
			switch (i)
			{
			case 173:
				try
				{
					// When setName refuses the value with ReportException or
					// IllegalArgumentException, the raw value is stored anyway so loading can go
					// on.
					setName(str);
				}
				catch (ReportException)
				{
					name = str;
				}
				catch (IllegalArgumentException)
				{
					name = str;
				}
				// Database fields are added to the definition's record list only if no entry of
				// that name is there yet, which avoids duplicates when the name attribute is seen
				// again.
				if (this is DatabaseField && Definition.GetRecordList().IndexOfName(name) == -1)
				{
					Definition.GetRecordList().Add((DatabaseField)this);
				}
				if (type == 14)
				{
					ReportBlockReader.PassThroughField(Definition.GetDatabaseTables(), (DatabaseField)this);
				}
				break;
			case 204:
				FieldId = Integer.parseInt(str);
				break;
			default:
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 242, 162, 109, 100, 130, 135, 186, 3, 162, 191, 6, 255, 11, 70, 227, 59, 99, 200, 227, 61, 131, 136, 105, 122, 215, 107, 218, 109, 227, 69 })]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		internal virtual void ReadAttribute(string str, Attributes a)
		{
			// An attribute without a "value" entry is ignored entirely.
			string value = a.getValue("value");
			if (value == null)
			{
				return;
			}
			FieldAttributeKind kind = FieldAttributeKind.DefaultAttribute;
			try
			{
				// An unknown attribute name keeps DefaultAttribute, whose map slot is 0, so it
				// falls through the switch and does nothing.
				kind = FieldAttributeKind.valueOf(str);
			}
			catch (IllegalArgumentException)
			{
			}
			switch (AttributeSwitchMap.ordinalMap[kind.ordinal()])
			{
			case 1:
				try
				{
					setName(value);
				}
				catch (ReportException)
				{
					name = value;
				}
				catch (IllegalArgumentException)
				{
					name = value;
				}
				if (this is DatabaseField && Definition.GetRecordList().IndexOfName(name) == -1)
				{
					Definition.GetRecordList().Add((DatabaseField)this);
				}
				if (type == 14)
				{
					ReportBlockReader.PassThroughField(Definition.GetDatabaseTables(), (DatabaseField)this);
				}
				break;
			case 2:
				// Integer.parseInt throws NumberFormatException for non-numeric text, and that is
				// not caught here.
				FieldId = Integer.parseInt(value);
				break;
			// PromptValue is recognised but has no effect in this base class.
			case 3:
				break;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] { 158, 205, 98, 105, 131 })]
		public virtual bool checkNameExists(string nameToCheck)
		{
			// A field with no name never matches, even when nameToCheck is also null.
			if (name == null)
			{
				return false;
			}
			return String.instancehelper_equalsIgnoreCase(name, nameToCheck);
		}

		[LineNumberTable(817)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getRealReferenceCount()
		{
			return referenceTracker.getRealReferenceCount();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[LineNumberTable(new byte[]
		{
			158, 190, 162, 109, 159, 17, 108, 105, 101, 131,
			111, 255, 4, 58, 231, 73, 134, 108, 105, 106,
			102, 131, 112, 255, 4, 57, 234, 74, 134, 110,
			107, 102, 131, 112, 255, 4, 58, 233, 73, 134,
			110, 107, 102, 131, 112, 255, 4, 58, 233, 75,
			104, 169, 108, 125, 106, 106, 123, 108, 106, 250,
			58, 236, 74, 104, 122, 109, 13, 201, 107
		})]
		public virtual void rename(string newName)
		{
			Fields fields = Definition.getFields();
			// The new name must be unique, ignoring case, among fields of the same kind, skipping
			// this field itself. Database, group name, sort and special fields skip this check.
			switch (getType())
			{
			case 13:
				for (int n = 0; n < fields.getFormulaFieldsCount(); n++)
				{
					FormulaField formulaField = fields.getFormulaField(n);
					if (formulaField == this)
					{
						continue;
					}
					if (String.instancehelper_equalsIgnoreCase(formulaField.getName(), newName))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fon, new object[2] { "FormulaField", newName });
					}
				}
				break;
			case 16:
				int num;
				for (num = 0; num < fields.getPromptFieldsCount(); num++)
				{
					fields.getPromptField(num);
					PromptField promptField = fields.getPromptField(num);
					if (promptField == this)
					{
						continue;
					}
					if (String.instancehelper_equalsIgnoreCase(promptField.getName(), newName))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fon, new object[2] { "PromptVarField", newName });
					}
				}
				break;
			case 17:
				for (int l = 0; l < fields.getSQLExpressionFieldsCount(); l++)
				{
					SQLField sQLExpressionField = fields.getSQLExpressionField(l);
					if (sQLExpressionField == this)
					{
						continue;
					}
					if (String.instancehelper_equalsIgnoreCase(sQLExpressionField.getName(), newName))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fon, new object[2] { "SqlExprField", newName });
					}
				}
				break;
			case 11:
				for (int k = 0; k < fields.getSummaryFieldsCount(); k++)
				{
					SummaryField summaryField = fields.getSummaryField(k);
					if (summaryField == this)
					{
						continue;
					}
					if (String.instancehelper_equalsIgnoreCase(summaryField.getName(), newName))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fon, new object[2] { "SummaryField", newName });
					}
				}
				break;
			}
			// The '}' check comes after the uniqueness check, so a name that is both duplicate and
			// invalid reports the duplicate error.
			ValidateName(newName);
			ReferenceHolder[] referenceHolders = getReferenceHolders();
			// Holders are rewritten while the old name is still set, because GetPrefixedName reads
			// the current name. For example, renaming formula Total to Sum replaces "@Total" with
			// "@Sum" in formula and SQL holders.
			if (name != null)
			{
				foreach (ReferenceHolder holder in referenceHolders)
				{
					if (holder is FormulaField)
					{
						FormulaField formulaHolder = (FormulaField)holder;
						formulaHolder.RenameInFormula(GetPrefixedName(), PrefixName(type, newName), null);
					}
					else if (holder is SQLField)
					{
						SQLField sqlHolder = (SQLField)holder;
						sqlHolder.changeAliasName(GetPrefixedName(), PrefixName(type, newName));
					}
				}
			}
			// After the swap every holder drops and rebuilds its references so they resolve
			// against the new name. The refresh event is then raised with this field and 3.
			name = newName;
			foreach (ReferenceHolder holder in referenceHolders)
			{
				holder.resetReferences();
				holder.setReferences();
			}
			fields.RaiseRefreshEvent(this, 3);
		}

		/// <summary>
		/// Renames a table alias in what the field refers to. A field that names no table alias
		/// (most kinds) has nothing to rename; summary and SQL expression fields override this.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void changeAliasName(string str, string str2)
		{
		}

		[LineNumberTable(new byte[] { 158, 167, 162, 109, 109, 100, 146, 105, 110, 150 })]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected internal virtual void ReadReferenceAttributes(Attributes a)
		{
			// A missing "value" entry throws, and braces around the value are stripped before
			// lookup. Only the "id" reference name resolves and sets the referenced field; other
			// names are read but ignored.
			string value = a.getValue("name");
			string value2 = a.getValue("value");
			if (value2 == null)
			{
				throw new ReportException("Reference: value is empty ", 0);
			}
			string text = StripBraces(value2);
			if (String.instancehelper_equals(value, "id"))
			{
				setField(Definition.FindField(false, text));
			}
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Lorg/xml/sax/Attributes;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)Lcom/solrivik/report/parser/NodeParser;")]
		[LineNumberTable(960)]
		public virtual NodeParser parseElement(XMLTag group, string tag, Attributes atts, Map parserMap)
		{
			// Returns no child parser, so nested elements under a field get no handling in this
			// base class.
			return null;
		}

		[Signature("(Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(971)]
		public virtual void parseText(string text, Map parserMap)
		{
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lcom/solrivik/report/parser/XMLTag;Ljava/lang/String;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(981)]
		public virtual void parseEndElement(XMLTag group, string tag, Map parserMap)
		{
		}

		[LineNumberTable(991)]
		public virtual bool isDOMParser()
		{
			// Reports that this parser works from element callbacks rather than from a DOM node.
			return false;
		}

		[Throws(new string[] { "cytanor.report.parser.FatalParserException" })]
		[Signature("(Lorg/w3c/dom/Node;Ljava/util/Map<Ljava/lang/String;Ljava/lang/Object;>;)V")]
		[LineNumberTable(1002)]
		public virtual void parseDOM(Node node, Map parserMap)
		{
		}

		[LineNumberTable(1016)]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Field duplicate(string name)
		{
			// The base class always throws, so only a subclass that overrides duplicate can be
			// copied.
			throw new UnsupportedOperationException("duplicating only works for FormulaFields, PromptFields, SQLFields, and SummaryFields.");
		}

		[LineNumberTable(new byte[] { 158, 142, 66, 104 })]
		internal virtual void SetSortIndex(int i)
		{
			sortIndex = i;
		}

		[LineNumberTable(1032)]
		internal virtual int GetSortIndex()
		{
			return sortIndex;
		}

		[SecurityCritical]
		[HideFromJava]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Delegates to IKVM's serialization helper, which writes the object's Java-side state
			// into info.
			Serialization.writeObject(this, info);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Forwards the interface call to the virtual method so that subclass overrides are
			// used.
			this.GetObjectData(info, context);
		}

		[HideFromJava]
		protected Field(SerializationInfo info, StreamingContext context)
		{
			// Restores state through IKVM's serialization helper; the normal constructor's -1
			// defaults and new tracker are not set on this path.
			Serialization.readObject(this, info);
		}
	}
}
