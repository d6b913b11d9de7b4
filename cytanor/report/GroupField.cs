/*
 * Represents the name of a report group as a Field and forwards its field access to the Group it
 * belongs to. On load, parseElement hands GROUP elements of element type 30 to the group and
 * builds a FormulaField for a SortDirectionFormula property. It sends every other tag to
 * ReadAttribute, which links the group through a Reference tag or sets the group index or
 * indentation. WriteContent and PrintGroupHeader write the settings back as XML properties and
 * area pairs, and validate checks the group's database field. At run time, getValue chooses the
 * displayed name from the group's sort direction, its name formula or its formatted database
 * value.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.@internal;
using cytanor.report.chart.format;
using cytanor.report.formula;
using cytanor.report.i18n;
using cytanor.report.parser;
using cytanor.report.util;
using Attributes = org.xml.sax.Attributes;
using PrintWriter = java.io.PrintWriter;
using StringBuilder = java.lang.StringBuilder;
using Integer = java.lang.Integer;
using IllegalStateException = java.lang.IllegalStateException;
using IllegalArgumentException = java.lang.IllegalArgumentException;
using Map = java.util.Map;

namespace cytanor.report
{
	[Serializable]
	[SourceFile("SourceFile")]
	[Implements(new[]{"cytanor.report.ReferenceHolder", "cytanor.report.Validatable"})]
	public class GroupField : Field, ReferenceHolder, Validatable
	{
		// Type code stored in this.type by both constructors.
		private const int GroupFieldType = 12;

		// Element type a GROUP element must carry for parseElement to return the group as its
		// parser.
		private const int GroupElementType = 30;

		// Formula type given to the FormulaField that parseElement builds for a sort direction
		// formula.
		private const int PropertyFormulaType = 3;

		// Values of getCustomizeGroupNameField, compared in getValueType and getName to choose
		// where the group name comes from.
		private const int CustomizeNotUsed = 0;

		private const int CustomizeDbField = 1;

		private const int CustomizeFormulaField = 2;

		// Values of getSortDirection that getValue checks before it falls back to the name formula
		// or the database value.
		private const int SortSpecifiedOrder = 3;

		private const int SortBySummaryOrder = 4;

		// Other-type value under which all values no specified-order entry matches are shown under
		// one shared "other" name.
		private const int OtherTypeGroupTogether = 0;

		// Set from a GroupNumber attribute or from tag 202 in ApplyAttribute, and read back
		// through GetGroupIndex.
		private int groupIndex;

		// Holds the objects that refer to this field, and every ReferenceHolder method delegates
		// to it.
		private ReferenceTracker referenceTracker;

		/// <summary>Writes the group number and the group areas of this field. </summary>
		protected internal virtual void PrintGroupHeader(PrintWriter pw, int ide)
		{
			// Properties are buffered and printed after any area pair, so areas written straight
			// to pw come first in the output.
			StringBuilder data = new StringBuilder();
			if (getGroup() != null)
			{
				if (!IsCompact)
				{
					// The group number is written zero-based: a group whose indexOf() is 3 is
					// written as "2". Compact output leaves it out.
					XmlHelper.AppendProperty(data, ide, "group_number", XmlHelper.IntToString(getGroup()
						.indexOf() - 1));
				}
				if (getGroup().Header == null && getGroup().Footer == null)
				{
					getGroup().writeAreaPair(pw, ide, !IsCompact);
				}
			}
			if (data.length() > 0)
			{
				pw.print(data.toString());
			}
		}

        /// <param name="ren">renderer of the report.
        /// </param>
        internal GroupField(ReportRendererBase ren)
		{
			// The tracker is created before the renderer check.
			referenceTracker = new ReferenceTracker(this);
			if (ren == null)
			{
				throw new IllegalStateException("no renderer");
			}
			this.type = GroupFieldType;
			this.Definition = ren;
		}

		public void resetReferences()
		{
			referenceTracker.resetReferences();
			return;
		}

		public void setReferences()
		{
			if (getGroup() != null)
			{
				   // Registers this field with its group as one of the objects holding a reference
				   // to it. Without a group nothing is registered.
				   getGroup().addReferenceHolder(this);
			}
			return;
		}
		
		/// <summary>Constructor for the Group object </summary>
		/// <param name="ren"> is the renderer of the report.
		/// </param>
		/// <param name="group"> is the group.
		/// </param>
		internal GroupField(ReportRendererBase ren, Group group)
		{
			referenceTracker = new ReferenceTracker(this);
			if (ren == null)
			{
				throw new IllegalStateException("no renderer");
			}
			this.type = GroupFieldType;
			this.Definition = ren;
			this.setGroup(group);
			// Back-link so the group knows which field shows its name.
			group.groupNameField = this;
		}

		/// <summary>
		/// Returns the dbField.
		/// </summary>
		/// <returns> DbField.
		/// </returns>
		public override Field getField()
		{
			// Without a group there is no database field, so null is returned.
			if (getGroup() != null)
			{
				return getGroup().getField();
			}
			return null;
		}

		/// <summary>
		/// Sets the dbField.
		/// </summary>
		/// <param name="newField">The dbField to set.
		/// </param>
		public override void setField(Field newField)
		{
			Group group = getGroup();
			if (group != null)
			{
				// Without a group the new field is dropped silently.
				group.setField(newField);
			}
		}

		/// <param name="i">the group index to set
		/// </param>
		internal virtual void SetGroupIndex(int i)
		{
			groupIndex = i;
		}

		public override Group getGroup()
		{
			return base.getGroup();
		}
		
		/// <summary>Process the start of an element . Called by the XMLParser. </summary>
		/// <param name="str">of an element with a name.
		/// </param>
		/// <param name="a">for the element.
		/// </param>
		internal override void ReadAttribute(string str, Attributes a)
		{
			string fd = a.getValue("value");
			// Attributes with no "value" are ignored, whatever kind they are.
			if (fd == null)
			{
				return;
			}
			// try according values
			GroupFieldKind hu = GroupFieldKind.DefaultAttribute;
			try
			{
				// Unknown tag names make valueOf throw IllegalArgumentException. The kind then
				// stays DefaultAttribute and the attribute goes to the base class.
				hu = GroupFieldKind.valueOf(str);
			}
			catch (IllegalArgumentException)
			{
			}
			if (hu == GroupFieldKind.Reference)
			{
				try
				{
					// A Reference is acted on only when its name attribute is "id". It then
					// resolves the referenced field, gets that field's group from the engine and
					// adopts it.
					if ("id".Equals(a.getValue("name")))
					{
						Field field = Fields.ParseFieldFromRef(a, this.Definition);
						Group group = this.Definition.getEngine().GetGroup(field);
						group.groupNameField = this;
						// An existing group on the referenced field is kept, not overwritten.
						if (field.getGroup() == null)
						{
							field.setGroup(group);
						}
						this.ReadReferenceAttributes(a);
						string od = a.getValue("printSection");
						if (od != null)
						{
							// printSection is parsed as a decimal integer and passed to the group.
							group.setSectionWillBePrinted(Integer.valueOf(od).intValue());
						}
						this.setGroup(group);
					}
				}
				catch (ReportException e)
				{
					BaseUtils.printStackTrace(e);
				}
			}
			else if (hu == GroupFieldKind.GroupNumber)
			{
				// The placement index is kept equal to the group index.
				this.SetGroupIndex(Integer.parseInt(fd));
				this.PlacementIndex = this.GetGroupIndex();
			}
			else if (hu == GroupFieldKind.Indentation)
			{
				// Relies on a group assigned earlier, for example by a preceding Reference
				// attribute.
				getGroup().setIndentation(Integer.parseInt(fd));
			}
			else
			{
				try
				{
					// Exceptions from the base class are swallowed, so an attribute it cannot read
					// is skipped.
					base.ReadAttribute(str, a);
				}
				catch (java.lang.Exception)
				{
				}
			}
		}

		/// <returns> the group index
		/// </returns>
		internal virtual int GetGroupIndex()
		{
			return groupIndex;
		}
		
		/// <summary>Sets the name field. </summary>
		/// <param name="name">of the field.
		/// </param>
		/// <exception cref="ReportException">not allowed.
		/// </exception>
		public override void setName(string name)
		{
			// The name cannot be set. It is always derived in getName from the group's settings.
			throw ReportExceptionFactory.createReportException(ReportErrorCode.UNRESOVLED_GROUP_REFERENCE, new object[0]);
		}
		
		/// <summary>gets the type of the group
		/// </summary>
		/// <returns>
		/// </returns>
		public virtual int getGroupType()
		{
			// The group type is the field id, also written as GroupNumberType.
			return this.FieldId;
		}
		
		/// <summary>Method declaration </summary>
		/// <returns> array of the class
		/// </returns>
		internal override Field[] GetChildren(int length)
		{
			// Array factory whose element type is GroupField.
			return new GroupField[length];
		}


		/// <summary>Writes the attributes of this field. </summary>
		/// <param name="pw">the target writer.
		/// </param>
		/// <param name="ide">the indentation.
		/// </param>
		protected internal override void WriteContent(PrintWriter pw, int ide)
		{
			StringBuilder data = new StringBuilder();
			// GroupNumberType is always written. The group properties follow only when a group is
			// set.
			XmlHelper.AppendProperty(data, ide, "GroupNumberType", 
				XmlHelper.IntToString(this.FieldId));
			if (getGroup() != null)
			{
				XmlHelper.AppendProperty(data, ide, "GroupNumber", XmlHelper.IntToString(getGroup()
					.indexOf() - 1));
				// group is a reference?
				if (getGroup().Header == null && (getGroup().Footer == null))
				{
					getGroup().writeAreaPair(pw, ide, true);
				}
				else
				{
					XmlHelper.AppendProperty(data, ide, getGroup().getField(), "id");
				}
			}
			if (data.length() > 0)
			{
				pw.print(data.toString());
			}
		}


		/// <summary>Handels the object (this field) and adds in the correct place of another
		/// object.
		/// </summary>
		/// <param name="tag"></param>
		/// <param name="name"></param>
		/// <param name="handler"></param>
		internal override void ApplyAttribute(int tag, string name, ReportParser handler)
		{
			// Tag 202 carries the group index as text. The field is also collected in the parser's
			// groupFields list.
			if (tag == 202)
			{
				SetGroupIndex(Integer.parseInt(name));
				handler.FieldCollection.groupFields.add(this);
			}
			else
	        {
				base.ApplyAttribute(tag, name, handler);
	        }
		}

		/// <summary>Gets the type for check of field. </summary>
		/// <returns> The type for check of field.
		/// @since 9.0
		/// </returns>
		public override int getValueType()
		{
			Group group = getGroup();
			Field groupField;
			// Formula mode types the value by the name formula and database mode by the name
			// database field. Any other code uses the group's own field. A group and the chosen
			// field must be present.
			switch (group.getCustomizeGroupNameField())
			{
				case CustomizeFormulaField:
				{
					groupField = group.getGroupNameFormula();
					break;
				}

				case CustomizeDbField:
				{
					groupField = group.getGroupNameDbField();
					break;
				}

				case CustomizeNotUsed:
				default:
				{
					groupField = group.getField();
					break;
				}
			}
			return groupField.getValueType();
		}


		public override string getName()
		{
			switch (getGroup().getCustomizeGroupNameField())
			{
				// Even when customizing is off, a name database field takes precedence over the
				// group's field.
				case CustomizeNotUsed:
				{
					if (getGroup().getGroupNameDbField() != null)
					{
						return getGroup().getGroupNameDbField().getName();
					}
					return getGroup().getField().getName();
				}

				case CustomizeDbField:
				{
					Field gf = getGroup().getGroupNameDbField();
					if (gf != null)
					{
						return gf.getName();
					}
					// The fallback name is also stored in the name member.
					return name = getField().getName();
				}

				case CustomizeFormulaField:
				{
					FormulaField ff = getGroup().getGroupNameFormula();
			        if (ff != null)
			        {
						// In formula mode the formula text itself serves as the name.
						return ff.getFormula();
			        }
					return name = getField().getName();
				}

				default:
				{
					// Fixed text for customize codes outside 0 to 2.
					return "unknown group name";
				}
			}
		}
		
		public void addReferencedObject(ReferencedObject reference)
		{
			referenceTracker.addReferencedObject(reference);
			return;
		}


		public ReferencedObject[] getReferencedObjects()
		{
			return referenceTracker.getReferencedObjects();
		}

		public int getRealReferencedObjectCount()
		{
			return referenceTracker.getRealReferencedObjectCount();
		}

		public int getReferencedObjectCount()
		{
			// Returns the real count, the same value as getRealReferencedObjectCount.
			return referenceTracker.getRealReferencedObjectCount();
		}

		public void removeReferencedObject(ReferencedObject reference)
		{
			referenceTracker.removeReferencedObject(reference);
			return;
		}
		
		/// <summary>Delegates the parse of a xml element.</summary>
		/// <param name="parser"> the <code>ElementParser</code>.
		/// </param>
		/// <param name="tag"> the tag name.
		/// </param>
		/// <param name="atts">the attributes.
		/// </param>
		/// <returns> The related <code>NodeParser</code> or null if the parsing is complete.
		/// </returns>
		public override NodeParser parseElement(XMLTag parser, string tag, Attributes atts, Map parserMap)
		{
			XMLTag newParser = XMLTag.getValueOf(tag);
			if (newParser == XMLTag.GROUP)
			{
				// Returning the group makes it the parser for the nested element. A GROUP element
				// of another type falls through to null.
				if (ReportLoaderHelper.ReadType(atts) == GroupElementType)
				{
					return getGroup();
				}
			}
			else if (newParser == XMLTag.PropertyFormula)
			{
				string propertyType = atts.getValue("propertyType");
				try
				{
					// Only SortDirectionFormula properties create a formula. Other property
					// formulas are ignored.
					if (propertyType != null && propertyType.Equals("SortDirectionFormula"))
					{
						FormulaField formulaField = new FormulaField(this.Definition);
						formulaField.setFormulaType(PropertyFormulaType);
						// The placeholder text is in place only while the property is assigned to
						// the group. It is emptied before the formula is returned as the parser
						// for the element.
						formulaField.SetFormulaText("0 // default value");
						string type = atts.getValue("propertyType");
						if (type != null)
						{
							formulaField.propertyToken = PropertyConstants.toToken(type);
							getGroup().assignProperty(formulaField.propertyToken, formulaField, null, false);
						}
						formulaField.SetFormulaText("");
						return formulaField;
					}
				}
				catch (IllegalStateException e)
				{
					// The error is logged and null is returned, so the element is dropped.
					BaseUtils.printStackTrace(e);
				}
			}
			else
			{
				// Any other tag is read as a single attribute, and its tag name picks the
				// GroupFieldKind.
				this.ReadAttribute(tag, atts);
			}
			return null;
		}

	
		public virtual Validity validate()
		{
			Group g = getGroup();
			// A missing group or a missing database field is an error with no detail.
			if (g == null)
			{
				return new Validity(Validity.States.ErrorState, null);
			}

			Validity result;
			if (getField() == null)
			{
				result = new Validity(Validity.States.ErrorState, null);
			}
			else
			{
				result = ReportRuntimeSupport.ValidateField(getField()); // Validate database field
			}

			if (!result.getState().equals(Validity.States.ValidState))
			{
				return result;
			}
			// Hierarchical grouping also requires a valid parent field. The first non-valid result
			// is returned.
			if (g.getHierarchicalGrouping())
			{
				// Validate parent field
				result = ReportRuntimeSupport.ValidateField(g.getParentField());
				if (!result.getState().equals(Validity.States.ValidState))
				{
					return result;
				}
			}
			return result;
		}


		/// <exception cref="ReportException"></exception>
		internal override object getValue()
		{
			ReportRowProcessor worker = Definition.GetDataSource();
			Group current_group = getGroup();
			// Specified order: each entry's formula is evaluated against the group's field. The
			// first one returning Boolean true supplies the entry's name, so if entry 1 of 0..2 is
			// true, getName(1) is returned. Null formulas and null results are skipped.
			if (current_group.getSortDirection() == SortSpecifiedOrder)
			{
				SpecifiedOrder sd = current_group.getSpecifiedOrder();
				for (int i = 0; i < sd.getCount(); i++)
				{
					if (sd.getFormulaField(i) == null)
					{
						continue;
					}
					object result = this.Definition.GetFormulaValue(sd.getFormulaField(i), current_group.getField());
					if (result == null)
					{
						continue;
					}
					if (result is java.lang.Boolean && ((java.lang.Boolean)result).booleanValue())
					{
						return sd.getName(i);
					}
				}
				// If nothing matched and unmatched values are grouped together, the shared other
				// name is used. Otherwise evaluation falls through to the checks below.
				if (sd.getOtherType() == OtherTypeGroupTogether)
				{
					return sd.getOtherName();
				}
			}
			// Summary order applies only to cached data. Group indexes are computed once, lazily,
			// from the zero-based group index.
			if (current_group.getSortDirection() == SortBySummaryOrder && worker.IsCached())
			{
				BySummaryOrder bySummaryOrder = current_group.getBySummaryOrder();
				if (bySummaryOrder.GetGroupIndexes() == null)
				{
					bySummaryOrder.ComputeGroups(worker.GetGroupIndex(this) - 1);
				}
				// A string at position column count minus one marks the row as belonging to the
				// "other" bucket.
				if (bySummaryOrder.GetGroupIndexes()[worker.GetColumnCount() - 1] is string)
				{
					return bySummaryOrder.getOtherName();
				}
			}
			// Any positive customize code takes this path and uses only the name formula. Without
			// one the value is null.
			if (current_group.customizeGroupNameField > 0)
			{
				FormulaField ff = current_group.groupNameFormula;
				if (ff == null)
				{
					return null;
				}
				Field f = current_group.getField();
				object ret = this.Definition.GetFormulaValue(ff, f);
				return ret;
			}
			else
			{
				// Default path: the group field's current value is formatted with the report's
				// time zone, locale, numeral language and formula comparer.
				object result = worker.GetFieldValue(true, current_group.getField());
				FormulaComparer comparer = this.Definition.GetFormulaContext().GetAstFactory();
				FormatingProperties fp = new FormatingProperties(Definition.getTimeZone()
					, Definition.currentLocale, Definition.getNumeralLanguage());
				return current_group.formatValue(result, fp, comparer, true);
			}
		}

        [HideFromJava]
        protected GroupField(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

		/// <summary>Bounded values for the content. </summary>
		[Serializable]
		internal sealed class GroupFieldKind : java.lang.Enum
		{
			/// <summary>a reference </summary>
			public static readonly GroupFieldKind DefaultAttribute;

			public static readonly GroupFieldKind GroupNumber;

			public static readonly GroupFieldKind Reference;

			public static readonly GroupFieldKind PropertyFormula;

			public static readonly GroupFieldKind Indentation;

			private static readonly GroupFieldKind[] valuesCache;

			public static GroupFieldKind valueOf(string name)
			{
				// Throws IllegalArgumentException for names outside the five constants, which
				// ReadAttribute catches.
				return (GroupFieldKind)(object)java.lang.Enum.valueOf(ClassLiteral<GroupFieldKind>.Value, name);
			}

			private GroupFieldKind(string str, int i)
				: base(str, i)
			{
			}

			public static GroupFieldKind[] values()
			{
				// Returns a copy, so callers cannot alter the cached array.
				return (GroupFieldKind[])valuesCache.Clone();
			}

			static GroupFieldKind()
			{
				// Ordinals 0 to 4 follow declaration order, and valuesCache keeps the same order.
				DefaultAttribute = new GroupFieldKind("DefaultAttribute", 0);
				GroupNumber = new GroupFieldKind("GroupNumber", 1);
				Reference = new GroupFieldKind("Reference", 2);
				PropertyFormula = new GroupFieldKind("PropertyFormula", 3);
				Indentation = new GroupFieldKind("Indentation", 4);
				valuesCache = new GroupFieldKind[5]
				{
					DefaultAttribute,
					GroupNumber,
					Reference,
					PropertyFormula,
					Indentation
				};
			}
		}
    }
}
