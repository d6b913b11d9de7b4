/*
 * Keeps an ordered list of named value ranges, each paired with a property formula, plus a setting
 * for records that match none of them and the name of the group those records go into. Names and
 * formulas live in two parallel arrays; every insert or remove rebuilds both so they keep the same
 * length and order. Ranges load in two ways: readProperties walks a DOM element, and parseElement
 * takes one SAX tag at a time. Both route through add(name, formula), which creates the formula
 * through the report's fields, so SetFieldSource must be called first. WriteXml writes the list
 * and the two settings back out, and AppendExclusions turns the formulas into one condition that
 * matches records outside every range.
 */
using System;
using cytanor.report.parser;

namespace cytanor.report
{
	/// <summary>
	/// Takes part in parsing only through parseElement: isDOMParser returns false, and the DOM,
	/// end-element and text callbacks do nothing.
	/// </summary>
	[Serializable]
	public class SpecifiedOrder : global::java.lang.Object, global::cytanor.report.parser.NodeParser, global::java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// These values are stored in otherType, but setOtherType accepts any int without checking
		/// it against them.
		/// </summary>
		public const int OTHER_RECORDS_GROUP_TO_OTHERS = 0;
		public const int OTHER_RECORDS_DISCARD = 1;
		public const int OTHER_RECORDS_LEAVE_IN_OWN_GROUP = 2;

		/// <summary>
		/// add and setFormula require this formula type on every field; add(string, string) creates
		/// its fields with it, so they pass the check.
		/// </summary>
		private const int PropertyFormulaType = 3;
		/// <summary>
		/// Used by the constructor, and by readProperties when setOtherName rejects a value.
		/// </summary>
		private const string DefaultOtherName = "Other";

		/// <summary>
		/// names[i] and formulas[i] describe the same range. add, InsertAt and setName refuse a
		/// name that is already held, comparing with string Equals.
		/// </summary>
		private string[] names;
		private FormulaField[] formulas;
		/// <summary>
		/// AppendExclusions sets this to null and rebuilds it on every call, so it keeps nothing
		/// between calls.
		/// </summary>
		private java.lang.StringBuilder exclusionFormula;
		private int otherType;
		private string otherName;
		/// <summary>
		/// add(string, string) dereferences this, so it must be set before ranges are added by
		/// formula text or loaded from XML.
		/// </summary>
		private ReportBase report;

		public SpecifiedOrder()
		{
			names = new string[0];
			formulas = new FormulaField[0];
			otherType = 0;
			otherName = DefaultOtherName;
		}

		internal virtual void SetFieldSource(ReportBase report)
		{
			this.report = report;
		}

		/// <summary>
		/// Passes the alias rename to every range formula; the range names themselves stay as they
		/// are.
		/// </summary>
		internal virtual void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			if (formulas != null && formulas.Length > 0)
			{
				for (int i = 0; i < formulas.Length; i++)
				{
					formulas[i].RenameInFormula(oldAlias, newAlias, dc);
				}
			}
		}

		/// <summary>
		/// With one range at depth 0, this writes the opening list tag with count="1", one child
		/// range tag indented two spaces that carries the name and formula attributes, the two
		/// other-records properties at depth 1, and the closing tag. A blank line follows every
		/// line.
		/// </summary>
		internal virtual void WriteXml(java.lang.StringBuilder sb, int depth)
		{
			string indent = BaseUtils.getIndent(depth);
			sb.append(new java.lang.StringBuilder().append(indent).append("<").append(XMLTag.ValueRangeList.name()).append(XmlHelper.FormatAttribute("count", XmlHelper.IntToString(names.Length))).append(">\n").append("\n").toString());
			for (int i = 0; i < names.Length; i++)
			{
				sb.append(new java.lang.StringBuilder().append(indent).append("  ").append("<").append(XMLTag.ValueRange.name()).append(XmlHelper.FormatAttribute("name", names[i])).append(XmlHelper.FormatAttribute("formula", formulas[i].getFormula())).append("/>\n").append("\n").toString());
			}
			// Depth is raised only for the two properties, then restored so the closing tag lines
			// up with the opening tag.
			depth++;
			XmlHelper.AppendProperty(sb, depth, AttributeName.Others.name(), XmlHelper.IntToString(otherType));
			XmlHelper.AppendProperty(sb, depth, AttributeName.OthersGroupName.name(), otherName);
			depth--;
			string closingIndent = BaseUtils.getIndent(depth);
			sb.append(new java.lang.StringBuilder().append(closingIndent).append("</").append(XMLTag.ValueRangeList.name()).append(">\n").append("\n").toString());
		}

		/// <summary>
		/// Returns 0 when names is null; findName loops up to this count.
		/// </summary>
		public int getCount()
		{
			if (names == null)
			{
				return 0;
			}
			return names.Length;
		}

		/// <summary>
		/// CheckIndex rejects only negative indexes; an index at or past the count fails at the
		/// array access.
		/// </summary>
		public virtual FormulaField getFormulaField(int idx)
		{
			CheckIndex(idx);
			return PropertyConstants.setPropertyDefault(formulas[idx], null, 8);
		}

		/// <summary>
		/// Shifts the tail right by one. Example: names [A,B,C], index 1, name X: A is copied, B
		/// and C move to slots 2 and 3, and X goes into slot 1, giving [A,X,B,C]. An index equal to
		/// the count appends; a larger one throws. Returns the index.
		/// </summary>
		private int InsertAt(int index, string name, FormulaField formula)
		{
			CheckIndex(index);
			if (name == null)
			{
				throw ExceptionFactory.InvalidIntArgumentException(index, "Name is null", null);
			}
			if (index > names.Length)
			{
				throw ExceptionFactory.InvalidIntArgumentException(index, "Index", null);
			}
			// Repeated here because move calls InsertAt directly. By then move has already removed
			// the entry, so reinserting the same name passes.
			if (findName(name) >= 0)
			{
				throw ExceptionFactory.NameAlreadyExistsException("SpecifiedOrder", name, null);
			}
			string[] newNames = new string[names.Length + 1];
			FormulaField[] newFormulas = new FormulaField[formulas.Length + 1];
			Array.Copy(names, 0, newNames, 0, index);
			Array.Copy(formulas, 0, newFormulas, 0, index);
			Array.Copy(names, index, newNames, index + 1, names.Length - index);
			Array.Copy(formulas, index, newFormulas, index + 1, formulas.Length - index);
			newNames[index] = name;
			newFormulas[index] = formula;
			names = newNames;
			formulas = newFormulas;
			return index;
		}

		/// <summary>
		/// Turns a name into its index for the name-based remove and move, and throws when the name
		/// is absent.
		/// </summary>
		private int GetExistingIndex(string name)
		{
			int index = findName(name);
			if (index < 0)
			{
				throw ExceptionFactory.NameNotFoundException(name, null);
			}
			return index;
		}

		/// <summary>
		/// Checks run in this order: null name, null formula, wrong formula type, duplicate name.
		/// The range is appended, and the return value is the count before the insert.
		/// </summary>
		public virtual int add(string name, FormulaField formula)
		{
			if (name == null)
			{
				throw new java.lang.IllegalArgumentException("Parameter 'name' is null.");
			}
			if (formula == null)
			{
				throw new java.lang.IllegalArgumentException("Parameter 'formula' is null.");
			}
			if (formula.formulaType != PropertyFormulaType)
			{
				throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("A property formula field is required here, but ").append(FormulaField.GetFormulaTypeName(formula.formulaType)).append(" found.").toString());
			}
			if (findName(name) >= 0)
			{
				throw ExceptionFactory.NameAlreadyExistsException("SpecifiedOrder", name, null);
			}
			return InsertAt(names.Length, name, formula);
		}

		/// <summary>
		/// The duplicate check runs before addFormulaField, so a rejected name never creates a
		/// formula field. The new field gets the range's name.
		/// </summary>
		public virtual int add(string name, string formula)
		{
			if (findName(name) >= 0)
			{
				throw ExceptionFactory.NameAlreadyExistsException("SpecifiedOrder", name, null);
			}
			FormulaField field = report.getFields().addFormulaField(name, formula, PropertyFormulaType);
			return add(name, field);
		}

		private void CheckIndex(int index)
		{
			if (index < 0)
			{
				throw ExceptionFactory.NegativeParameterException("index", index, null);
			}
		}

		/// <summary>
		/// A linear search that returns the first match or -1. Equals is called on name, so name
		/// must be non-null whenever the list is non-empty.
		/// </summary>
		public virtual int findName(string name)
		{
			for (int i = 0; i < getCount(); i++)
			{
				if (name.Equals(names[i]))
				{
					return i;
				}
			}
			return -1;
		}

		public virtual string getName(int idx)
		{
			CheckIndex(idx);
			return names[idx];
		}

		/// <summary>
		/// The target idx+offset must fall within [0, count-1]. Example: [A,B,C,D] with move(1, 2)
		/// gives target 3; removing B leaves [A,C,D], and inserting at 3 gives [A,C,D,B]. The same
		/// FormulaField object is reinserted after remove has called resetReferences on it.
		/// </summary>
		public virtual void move(int idx, int offset)
		{
			CheckIndex(idx);
			if (offset == 0)
			{
				return;
			}
			if (offset + idx < 0)
			{
				throw ExceptionFactory.InvalidIntArgumentException(offset, "Offset", null);
			}
			if (offset + idx >= names.Length)
			{
				throw ExceptionFactory.InvalidIntArgumentException(offset, "Offset", null);
			}
			string name = getName(idx);
			FormulaField formula = getFormulaField(idx);
			remove(idx);
			InsertAt(idx + offset, name, formula);
		}

		/// <summary>
		/// Example: [A,B,C] with remove(1) copies A, then copies C into slot 1, giving [A,C]. An
		/// index past the end fails in getFormulaField, before anything changes.
		/// </summary>
		public virtual void remove(int idx)
		{
			CheckIndex(idx);
			FormulaField formula = getFormulaField(idx);
			formula.resetReferences();
			string[] newNames = new string[names.Length - 1];
			FormulaField[] newFormulas = new FormulaField[formulas.Length - 1];
			Array.Copy(names, 0, newNames, 0, idx);
			Array.Copy(formulas, 0, newFormulas, 0, idx);
			Array.Copy(names, idx + 1, newNames, idx, names.Length - idx - 1);
			Array.Copy(formulas, idx + 1, newFormulas, idx, formulas.Length - idx - 1);
			names = newNames;
			formulas = newFormulas;
		}

		/// <summary>
		/// Rejects null and empty names; readProperties catches this for the "Attribute" form only.
		/// </summary>
		public virtual void setOtherName(string otherName)
		{
			if (otherName == null || otherName.Length == 0)
			{
				throw ExceptionFactory.EmptyArgumentException("OtherName", null);
			}
			this.otherName = otherName;
		}

		public virtual void setOtherType(int otherType)
		{
			this.otherType = otherType;
		}

		public virtual string getFormula(int idx)
		{
			CheckIndex(idx);
			return formulas[idx].getFormula();
		}

		internal virtual void AppendExclusions(java.lang.StringBuilder sb)
		{
			// The exclusion text is rebuilt on every call from the current ranges and formulas.
			// With formulas A and B it reads " NOT (A) AND  NOT (B)". With no ranges it is empty.
			exclusionFormula = null;
			if (exclusionFormula == null)
			{
				exclusionFormula = new java.lang.StringBuilder();
				for (int i = 0; i < names.Length; i++)
				{
					exclusionFormula.append(" NOT (");
					exclusionFormula.append(formulas[i].getFormula());
					exclusionFormula.append(")");
					if (i < names.Length - 1)
					{
						exclusionFormula.append(" AND ");
					}
				}
			}
			// Adds no outer parentheses or leading connector around the exclusion text.
			sb.append(exclusionFormula.toString());
		}

		public virtual void remove(string name)
		{
			remove(GetExistingIndex(name));
		}

		public virtual void move(string name, int offset)
		{
			move(GetExistingIndex(name), offset);
		}

		/// <summary>
		/// Checks the formula before the index. Only the formula is replaced; the range name and
		/// the new field's name are left as they are.
		/// </summary>
		public virtual void setFormula(int idx, FormulaField formula)
		{
			if (formula == null)
			{
				throw new java.lang.IllegalArgumentException("Parameter 'formula' is null.");
			}
			if (formula.formulaType != PropertyFormulaType)
			{
				throw new java.lang.IllegalArgumentException(new java.lang.StringBuilder().append("A property formula field is required here, but ").append(FormulaField.GetFormulaTypeName(formula.formulaType)).append(" found.").toString());
			}
			CheckIndex(idx);
			if (idx >= formulas.Length)
			{
				throw ExceptionFactory.InvalidIntArgumentException(idx, "Index", null);
			}
			formulas[idx] = formula;
		}

		/// <summary>
		/// Giving the same name back to its own index is allowed. The duplicate check runs before
		/// the upper-bound check. The formula field is renamed too, so both stay in step.
		/// </summary>
		public virtual void setName(int idx, string name)
		{
			if (name == null)
			{
				throw new java.lang.IllegalArgumentException("Parmeter 'name' is null.");
			}
			CheckIndex(idx);
			int existing = findName(name);
			if (existing >= 0 && existing != idx)
			{
				throw ExceptionFactory.NameAlreadyExistsException("SpecifiedOrder", name, null);
			}
			if (idx >= names.Length)
			{
				throw ExceptionFactory.InvalidIntArgumentException(idx, "Index", null);
			}
			names[idx] = name;
			formulas[idx].setName(name);
		}

		public virtual string getOtherName()
		{
			return otherName;
		}

		public virtual int getOtherType()
		{
			return otherType;
		}

		/// <summary>
		/// After a fixed numeric prefix, lists each range as {"name","formula"}, using the formula
		/// object's string form, not getFormula. otherName is appended only when otherType is 0.
		/// </summary>
		public virtual string paramString()
		{
			java.lang.StringBuilder result = new java.lang.StringBuilder();
			result.append(java.lang.Integer.toString(63)).append(":");
			int count = names.Length;
			result.append("{");
			for (int i = 0; i < count; i++)
			{
				result.append("{\"").append(names[i]).append("\",\"").append(formulas[i]).append("\"}");
				if (i < count - 1)
				{
					result.append(",");
				}
			}
			result.append("}");
			result.append(otherType != 0 ? null : otherName);
			return result.toString();
		}

		/// <summary>
		/// These are the same strings that readProperties matches on the name of "Attribute"
		/// elements.
		/// </summary>
		internal static void RegisterNameKeys(global::cytanor.lib.list.StringIntMap map)
		{
			map.put("others group name", 272);
			map.put("others", 273);
		}

		/// <summary>
		/// Accepts two layouts for the settings: "Attribute" elements whose name is "others" or
		/// "others group name" with a value attribute, or elements named after AttributeName.Others
		/// and AttributeName.OthersGroupName. Non-element children such as whitespace text are
		/// skipped.
		/// </summary>
		internal virtual void readProperties(global::org.w3c.dom.Element element)
		{
			string countValue = element.getAttribute("count");
			if (countValue.Length > 0)
			{
				java.lang.Integer.parseInt(countValue);
			}
			global::org.w3c.dom.NodeList children = element.getChildNodes();
			for (int i = 0; i < children.getLength(); i++)
			{
				if (!(children.item(i) is global::org.w3c.dom.Element))
				{
					continue;
				}
				global::org.w3c.dom.Element child = (global::org.w3c.dom.Element)children.item(i);
				string nodeName = child.getNodeName();
				if ("ValueRange".Equals(nodeName))
				{
					string name = child.getAttribute("name");
					string formula = child.getAttribute("formula");
					try
					{
						// Absent DOM attributes come back as empty strings. Any
						// java.lang.Exception from add, such as a duplicate name, is swallowed and
						// that range is skipped.
						add(name, formula);
					}
					catch (java.lang.Exception)
					{
					}
				}
				else if ("Attribute".Equals(nodeName))
				{
					string attributeName = child.getAttribute("name");
					if (attributeName.Length > 0)
					{
						if (attributeName.Equals("others"))
						{
							string value = child.getAttribute("value");
							if (value.Length > 0)
							{
								// A non-numeric value throws NumberFormatException out of
								// readProperties, since no catch is around it.
								setOtherType(java.lang.Integer.parseInt(value));
							}
						}
						else if (attributeName.Equals("others group name"))
						{
							string value = child.getAttribute("value");
							if (value != null && value.Length > 0)
							{
								try
								{
									setOtherName(value);
								}
								catch (java.lang.Exception)
								{
									// Falls back to the default name when setOtherName throws.
									otherName = DefaultOtherName;
								}
							}
						}
					}
				}
				else if (AttributeName.Others.name().Equals(nodeName))
				{
					string value = child.getAttribute("value");
					if (value.Length > 0)
					{
						setOtherType(java.lang.Integer.parseInt(value));
					}
				}
				else if (AttributeName.OthersGroupName.name().Equals(nodeName))
				{
					string value = child.getAttribute("value");
					if (value.Length > 0)
					{
						// Unlike the "Attribute" form, this call is not wrapped, so a rejection
						// propagates.
						setOtherName(value);
					}
				}
			}
		}

		/// <summary>
		/// Compares range names, formula text from getFormula, otherType and otherName; report is
		/// not compared.
		/// </summary>
		public override bool equals(object obj)
		{
			if (!(obj is SpecifiedOrder))
			{
				return false;
			}
			SpecifiedOrder other = (SpecifiedOrder)obj;
			if (names.Length != other.names.Length)
			{
				return false;
			}
			for (int i = 0; i < names.Length; i++)
			{
				if (!names[i].Equals(other.names[i]))
				{
					return false;
				}
				if (!formulas[i].getFormula().Equals(other.formulas[i].getFormula()))
				{
					return false;
				}
			}
			if (otherType != other.otherType)
			{
				return false;
			}
			if (!otherName.Equals(other.otherName))
			{
				return false;
			}
			return true;
		}

		public virtual bool isDOMParser()
		{
			return false;
		}

		public virtual void parseDOM(global::org.w3c.dom.Node node, global::java.util.Map parserMap)
		{
		}

		/// <summary>
		/// valueOf throws IllegalArgumentException, a RuntimeException, for a tag name it does not
		/// know; that is logged as an unknown tag. The case numbers come from TagSwitchMap:
		/// ValueRange is 1, OthersGroupName is 2, Others is 3. Always returns null, so no child
		/// parser is returned.
		/// </summary>
		public virtual NodeParser parseElement(XMLTag group, string tagName, global::org.xml.sax.Attributes atts, global::java.util.Map parserMap)
		{
			string name = null;
			string formula = null;
			try
			{
				SpecifiedOrderTag tag = SpecifiedOrderTag.valueOf(tagName);
				switch (TagSwitchMap.OrdinalMap[tag.ordinal()])
				{
					case 1:
						name = atts.getValue("name");
						formula = atts.getValue("formula");
						// A range with a missing attribute is logged and skipped. A
						// ReportException from add is logged with its stack trace; other failures
						// reach the outer handlers.
						if (name == null || formula == null)
						{
							BaseUtils.error(new java.lang.StringBuilder().append("problem with ValueRange tag: [name='").append(name).append("', formula='").append(formula).append("']").toString());
							break;
						}
						try
						{
							add(name, formula);
						}
						catch (ReportException ex)
						{
							BaseUtils.error(new java.lang.StringBuilder().append("problem with ValueRange tag: [name='").append(name).append("', formula='").append(formula).append("']").toString());
							BaseUtils.printStackTrace(ex);
						}
						break;
					case 2:
						setOtherName(atts.getValue("value"));
						break;
					case 3:
						// A non-numeric value throws NumberFormatException, which is also logged
						// as an unknown tag.
						setOtherType(java.lang.Integer.valueOf(atts.getValue("value")).intValue());
						break;
				}
			}
			catch (java.lang.RuntimeException ex)
			{
				BaseUtils.printStackTrace(ex);
				BaseUtils.error(new java.lang.StringBuilder().append("unknown tag: ").append(tagName).toString());
			}
			catch (java.lang.Exception)
			{
				BaseUtils.error(new java.lang.StringBuilder().append("unknown tag: ").append(tagName).toString());
			}
			return null;
		}

		public virtual void parseEndElement(XMLTag group, string tag, global::java.util.Map parserMap)
		{
		}

		public virtual void parseText(string text, global::java.util.Map parserMap)
		{
		}

		/// <summary>
		/// Both serialization directions, this method and the constructor below, delegate to the
		/// runtime's Java-style object serialization helpers.
		/// </summary>
		[global::System.Security.SecurityCritical]
		protected virtual void GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.writeObject(this, info);

		void global::System.Runtime.Serialization.ISerializable.GetObjectData(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => this.GetObjectData(info, context);

		protected SpecifiedOrder(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) => global::ikvm.@internal.Serialization.readObject(this, info);

		/// <summary>
		/// valueOf matches these exact, case-sensitive names.
		/// </summary>
		[Serializable]
		internal sealed class SpecifiedOrderTag : global::java.lang.Enum
		{
			public static SpecifiedOrderTag ValueRange = new SpecifiedOrderTag("ValueRange", 0);

			public static SpecifiedOrderTag Others = new SpecifiedOrderTag("Others", 1);

			public static SpecifiedOrderTag OthersGroupName = new SpecifiedOrderTag("OthersGroupName", 2);

			private static SpecifiedOrderTag[] allValues = new SpecifiedOrderTag[] { ValueRange, Others, OthersGroupName };

			private SpecifiedOrderTag(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static SpecifiedOrderTag[] values()
			{
				// Returns a copy, so callers cannot change allValues.
				return (SpecifiedOrderTag[])allValues.Clone();
			}

			public static SpecifiedOrderTag valueOf(string name)
			{
				return (SpecifiedOrderTag)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<SpecifiedOrderTag>.Value, name);
			}
		}

		/// <summary>
		/// Its enum names are used as element names in WriteXml and matched in readProperties.
		/// </summary>
		[Serializable]
		public sealed class AttributeName : global::java.lang.Enum
		{
			internal static AttributeName DefaultAttribute = new AttributeName("DefaultAttribute", 0);

			internal static AttributeName Others = new AttributeName("Others", 1);

			internal static AttributeName OthersGroupName = new AttributeName("OthersGroupName", 2);

			private static AttributeName[] allValues = new AttributeName[] { DefaultAttribute, Others, OthersGroupName };

			private AttributeName(string name, int ordinal) : base(name, ordinal)
			{
			}

			public static AttributeName[] values()
			{
				return (AttributeName[])allValues.Clone();
			}

			public static AttributeName valueOf(string name)
			{
				return (AttributeName)global::java.lang.Enum.valueOf(global::ikvm.@internal.ClassLiteral<AttributeName>.Value, name);
			}

			public static AttributeName DefaultAttributeItem
			{
				get
				{
					return DefaultAttribute;
				}
			}

			public static AttributeName OthersItem
			{
				get
				{
					return Others;
				}
			}

			public static AttributeName OthersGroupNameItem
			{
				get
				{
					return OthersGroupName;
				}
			}
		}

		/// <summary>
		/// Indexed by SpecifiedOrderTag ordinal, each entry gives the case label used in
		/// parseElement's switch. Example: OthersGroupName, ordinal 2, maps to 2; Others, ordinal
		/// 1, maps to 3. An entry left at 0 matches no case.
		/// </summary>
		internal class TagSwitchMap : global::java.lang.Object
		{
			internal static int[] OrdinalMap;

			static TagSwitchMap()
			{
				OrdinalMap = new int[SpecifiedOrderTag.values().Length];
				try
				{
					OrdinalMap[SpecifiedOrderTag.ValueRange.ordinal()] = 1;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[SpecifiedOrderTag.OthersGroupName.ordinal()] = 2;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
				try
				{
					OrdinalMap[SpecifiedOrderTag.Others.ordinal()] = 3;
				}
				catch (global::java.lang.NoSuchFieldError)
				{
				}
			}
		}
	}
}
