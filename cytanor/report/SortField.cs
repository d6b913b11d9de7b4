/*
 * Represents one sort entry of a report: it binds to another field by name, holds a sort order,
 * and can carry a property formula that picks the direction when the report runs. setName finds
 * and binds the target field. setReferences and resetReferences register or drop this object as a
 * reference holder on that field and on the formula, while a ReferenceTracker keeps the objects
 * that refer to this one. Report XML is read through parseElement and ApplyAttribute and written
 * by WriteContent. ResolveSortDirection evaluates the formula once and caches the number until a
 * new formula is set.
 */
using System;
using System.Runtime.Serialization;
using IKVM.Runtime;
namespace cytanor.report
{
	[Serializable]
	public class SortField : Field, ReferenceHolder, Validatable
	{
		/// <summary>
		/// Raw order code; setSort limits it to the five constants below, but ApplyAttribute writes
		/// it without that check.
		/// </summary>
		internal int SortOrder;
		private FormulaField sortDirectionFormula;
		/// <summary>
		/// Cached result of ResolveSortDirection; null means it has not been computed yet, and
		/// setSortDirectionFormula resets it to null.
		/// </summary>
		private java.lang.Number sortDirectionValue;
		/// <summary>
		/// setSort accepts these five values, but ResolveSortDirection accepts only 0 to 2 from a
		/// formula result.
		/// </summary>
		public const int ASCENDING_ORDER = 0;
		public const int DESCENDING_ORDER = 1;
		public const int ORIGINAL_ORDER = 2;
		public const int ASCENDING_ALPHA_NUMERIC_ORDER = 16;
		public const int DESCENDING_ALPHA_NUMERIC_ORDER = 17;
		private ReferenceTracker references;
		public virtual int getSort()
		{
			return this.SortOrder;
		}
		public virtual void setSortDirectionFormula(FormulaField formula)
		{
			// Detaches the previous formula before anything else, so it is released even when the
			// new formula is then rejected by an exception.
			FormulaField.ResetAndDetach(this.sortDirectionFormula);
			if (formula != null && !formula.isEmpty())
			{
				if (formula.getFormulaType() != 3)
				{
					string text = "Wrong type of formula. Only type FormulaField.FORMULA_PROPERTY is permitted.";
					int num = 0;
					throw new ReportException(text, num);
				}
				formula.setReferences();
				// A formula that reaches database, SQL or special fields is rejected; its
				// references are reset first so the rejected formula does not stay registered on
				// those fields.
				if (ReportRuntimeSupport.ContainsReferencedObject(formula, ikvm.@internal.ClassLiteral<DatabaseField>.Value, false) || ReportRuntimeSupport.ContainsReferencedObject(formula, ikvm.@internal.ClassLiteral<SQLField>.Value, false) || ReportRuntimeSupport.ContainsReferencedObject(formula, ikvm.@internal.ClassLiteral<SpecialField>.Value, false))
				{
					formula.resetReferences();
					string text2 = "Wrong formula. Sort Direction formula must not contains DatabaseFields, SQLFields or SpecialFields.";
					int num2 = 0;
					throw new ReportException(text2, num2);
				}
			}
			// An empty formula clears the direction formula rather than being stored, so isEmpty
			// decides between removing and replacing it.
			if (formula != null && formula.isEmpty())
			{
				this.sortDirectionFormula = null;
			}
			else
			{
				this.sortDirectionFormula = formula;
			}
			// Drops the cached direction so the next ResolveSortDirection evaluates the new
			// formula.
			this.sortDirectionValue = null;
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.setReferences();
			}
		}
		internal SortField(ReportRendererBase ren)
		{
			// The tracker must exist before any reference call, because every ReferencedObject
			// method below forwards to it.
			this.references = new ReferenceTracker(this);
			this.Definition = ren;
			this.type = 15;
		}
		public void resetReferences()
		{
			this.references.resetReferences();
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.resetReferences();
			}
		}
		public void setReferences()
		{
			try
			{
				// Binds the target field lazily by name when none is set; a ReportException from
				// the lookup is swallowed so the formula references below still get set.
				Field field = this.getField();
				if (field == null)
				{
					field = this.Definition.FindField(false, this.name);
					this.setField(field);
				}
				if (field == null)
				{
					// With no target field this returns early, so the direction formula's
					// references are not set in that case.
					return;
				}
				field.addReferenceHolder(this);
			}
			catch (ReportException)
			{
			}
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.setReferences();
			}
		}
		public virtual void setSort(int sort)
		{
			switch (sort)
			{
			case 0:
			case 1:
			case 2:
			case 16:
			case 17:
				this.SortOrder = sort;
				return;
			default:
				throw ExceptionFactory.InvalidIntArgumentException(sort, "sort", cytanor.report.i18n.ReportErrorCode.flz);
			}
		}
		public virtual FormulaField getSortDirectionFormula()
		{
			// Without a stored formula, the default is built from the current sort order, so
			// callers always get a formula to show.
			return PropertyConstants.setPropertyDefault(this.sortDirectionFormula, java.lang.Integer.valueOf(this.getSort()), 6);
		}
		internal virtual int ResolveSortDirection()
		{
			// Runs the formula only on the first call after a new formula is set. Every failure
			// falls back to SortOrder: a mapped Java exception, a null result, or a result outside
			// 0 to 2. Example: a formula returning 5 with SortOrder 1 logs an error and caches 1.
			if (this.sortDirectionValue == null)
			{
				try
				{
					this.sortDirectionValue = (java.lang.Number)this.sortDirectionFormula.EvaluateForField(null, this.sortDirectionValue);
				}
				catch (System.Exception ex)
				{
					// Exceptions that map to no java.lang.Exception are rethrown rather than
					// logged.
					if (ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None) == null)
					{
						throw;
					}
					BaseUtils.error(new java.lang.StringBuilder().append("Wrong Sort Formula for SortField: ").append(this.getField()).toString());
					this.sortDirectionValue = new java.lang.Integer(this.SortOrder);
				}
				if (this.sortDirectionValue == null)
				{
					BaseUtils.error(new java.lang.StringBuilder().append("Sort Direction Formula from SortField: ").append(this.getField()).append(" returns null.").toString());
					this.sortDirectionValue = new java.lang.Integer(this.SortOrder);
				}
				if (this.sortDirectionValue.intValue() < 0 || this.sortDirectionValue.intValue() > 2)
				{
					BaseUtils.error(new java.lang.StringBuilder().append("Wrong value: ").append(this.sortDirectionValue.intValue()).append(" of Sort Direction Formula from SortField: ").append(this.getField()).append(". Allowed values see SortField.").toString());
					this.sortDirectionValue = new java.lang.Integer(this.SortOrder);
				}
			}
			return this.sortDirectionValue.intValue();
		}
		public override void setName(string name)
		{
			// References are dropped first and set again only on success, so after a thrown
			// exception or a missing Definition this field stays unregistered.
			this.resetReferences();
			if (name == null || java.lang.String.instancehelper_length(name) == 0)
			{
				string @string = "The name of a sort field cannot be empty";
				throw new java.lang.IllegalArgumentException(@string);
			}
			// Renaming to the current name only restores the references.
			if (java.lang.String.instancehelper_equals(name, this.name))
			{
				this.setReferences();
				return;
			}
			if (this.Definition == null)
			{
				return;
			}
			FormulaField formulaField = this.Definition.getFields().getFormulaField(name);
			if (formulaField != null)
			{
				// A formula field as the sort target only triggers a warning when the helper
				// returns a message; it does not block the rename.
				string text = ReportRuntimeSupport.GetWhilePrintingError(formulaField, "sort");
				if (text != null)
				{
					BaseUtils.warning(text);
				}
			}
			// Sort field names must be unique within the report's sort fields.
			if (Fields.ContainsFieldName(this.Definition.sortFields, name))
			{
				throw ExceptionFactory.NameAlreadyExistsException("SortField", name, null);
			}
			// The target must already exist in the report, otherwise the rename fails with an
			// IllegalArgumentException.
			Field field = this.Definition.FindField(true, name);
			if (field == null)
			{
				string @string = new java.lang.StringBuilder().append("No field with name ").append(name).append(" exists. Add it first.").toString();
				throw new java.lang.IllegalArgumentException(@string);
			}
			this.setField(field);
			this.name = name;
			this.setReferences();
		}
		internal override Field[] GetChildren(int i)
		{
			// Allocates an empty SortField array of length i for the base class.
			return new SortField[i];
		}
		protected internal override void WriteContent(java.io.PrintWriter pw, int i)
		{
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			// The order is always written as the Operation property, and the formula only when one
			// is stored.
			XmlHelper.AppendProperty(stringBuilder, i, "Operation", XmlHelper.IntToString(this.SortOrder));
			if (this.sortDirectionFormula != null)
			{
				this.sortDirectionFormula.WriteXml(stringBuilder, i, "SortDirectionFormula");
			}
			if (stringBuilder.length() > 0)
			{
				pw.print(stringBuilder);
			}
		}
		internal sealed override void ApplyAttribute(int i, string str, ReportParser parser)
		{
			// Attribute 176 holds the order as a decimal string; it is stored directly, without
			// setSort's range check.
			if (i == 176)
			{
				this.SortOrder = java.lang.Integer.parseInt(str);
			}
			else
			{
				base.ApplyAttribute(i, str, parser);
			}
		}
		internal override void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			base.changeAllAliases(oldAlias, newAlias, dc);
			if (this.sortDirectionFormula != null)
			{
				// Keeps the direction formula's text in step when a datasource alias is renamed.
				this.sortDirectionFormula.RenameInFormula(oldAlias, newAlias, dc);
			}
		}
		public void addReferencedObject(ReferencedObject reference)
		{
			this.references.addReferencedObject(reference);
		}
		public ReferencedObject[] getReferencedObjects()
		{
			return this.references.getReferencedObjects();
		}
		public int getRealReferencedObjectCount()
		{
			return this.references.getRealReferencedObjectCount();
		}
		public int getReferencedObjectCount()
		{
			return this.references.getReferencedObjectCount();
		}
		public void removeReferencedObject(ReferencedObject reference)
		{
			this.references.removeReferencedObject(reference);
		}
		public override bool isUsed()
		{
			// Every sort field reports itself as used.
			return true;
		}
		public override bool equals(object obj)
		{
			// Equality adds SortOrder to the base comparison; the direction formula is not
			// compared.
			return obj is SortField && base.equals(obj) && this.SortOrder == ((SortField)obj).SortOrder;
		}
		public override int getValueType()
		{
			// Returns -1 while no target field is bound.
			if (this.getField() == null)
			{
				return -1;
			}
			return this.getField().getValueType();
		}
		public virtual void updateName()
		{
			// Needs a bound field; the name follows the field's reference name.
			this.name = this.getField().getRefName();
		}
		public override cytanor.report.parser.NodeParser parseElement(cytanor.report.parser.XMLTag group, string tag, org.xml.sax.Attributes atts, java.util.Map parserMap)
		{
			try
			{
				// Maps the tag to a case number through SortFieldKindMap. Unknown tags get 0 and
				// fall to the base parser.
				switch (SortField.SortFieldKindMap.OrdinalMap[SortField.SortFieldKind.FromName(tag).ordinal()])
				{
				case 1:
					this.setField(Fields.ParseFieldElement(atts, this.Definition));
					break;
				case 2:
					// A name already set is not overwritten by a later Name element.
					if (this.name == null)
					{
						this.name = atts.getValue("value");
					}
					break;
				case 3:
					// Goes through setSort, so an order outside the five constants raises an
					// exception here, which is not a ReportException.
					this.setSort(java.lang.Integer.valueOf(atts.getValue("value")).intValue());
					break;
				case 4:
				{
					try
					{
						FormulaField formulaField = new FormulaField(this.Definition);
						formulaField.setFormulaType(3);
						// The text "0" makes the formula non-empty so setSortDirectionFormula
						// keeps it instead of clearing it. The text is then emptied, and the
						// formula is returned so the element's content is parsed into it.
						formulaField.SetFormulaText("0");
						string value = atts.getValue("propertyType");
						if (value != null)
						{
							formulaField.propertyToken = PropertyConstants.toToken(value);
						}
						this.setSortDirectionFormula(formulaField);
						formulaField.SetFormulaText("");
						return formulaField;
					}
					catch (System.Exception ex)
					{
						java.lang.Exception mapped = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (mapped == null)
						{
							throw;
						}
						// A mapped Java exception is logged and null returned, so no nested parser
						// is used.
						BaseUtils.error(mapped);
						return null;
					}
				}
				default:
					return base.parseElement(group, tag, atts, parserMap);
				}
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}
		public virtual Validity validate()
		{
			// A sort field with no bound target is an error.
			if (this.getField() == null)
			{
				return new Validity(Validity.States.ErrorState, ExceptionFactory.EmptyArgumentException("valueType", null));
			}
			if (this.getField() is Validatable)
			{
				// An error in the target field becomes a depending error here, carrying the
				// target's error data.
				Validity validity = ((Validatable)this.getField()).validate();
				if (validity.hasState(new Validity.States[]
				{
					Validity.States.ErrorState,
					Validity.States.DependingErrorState
				}))
				{
					return new Validity(Validity.States.DependingErrorState, validity.getErrorData());
				}
			}
			return new Validity(Validity.States.ValidState, null);
		}
		internal override object getValue()
		{
			return null;
		}
		/// <summary>
		/// Deserialization constructor; all state is restored by the base class.
		/// </summary>
		protected SortField(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		[Serializable]
		internal sealed class SortFieldKind : java.lang.Enum
		{
			public static SortField.SortFieldKind ReferenceKind;
			public static SortField.SortFieldKind NameKind;
			public static SortField.SortFieldKind OperationKind;
			public static SortField.SortFieldKind UnknownKind;
			public static SortField.SortFieldKind PropertyFormulaKind;
			/// <summary>
			/// Tag name to kind; "Unknown" has no entry, so it resolves to UnknownKind by the
			/// fallback in Lookup.
			/// </summary>
			private static java.util.HashMap byName;
			private static SortField.SortFieldKind[] allValues;
			internal static SortField.SortFieldKind FromName(string str)
			{
				return SortField.SortFieldKind.Lookup(str);
			}
			private SortFieldKind(string str, int i) : base(str, i)
			{
			}
			private static SortField.SortFieldKind Lookup(string str)
			{
				SortField.SortFieldKind kind = (SortField.SortFieldKind)SortField.SortFieldKind.byName.get(str);
				if (kind == null)
				{
					// Any tag not in the map becomes UnknownKind instead of null, so callers can
					// index by ordinal safely.
					kind = SortField.SortFieldKind.UnknownKind;
				}
				return kind;
			}
			public static SortField.SortFieldKind[] values()
			{
				// Returns a copy so callers cannot change the shared array.
				return (SortField.SortFieldKind[])SortField.SortFieldKind.allValues.Clone();
			}
			public static SortField.SortFieldKind valueOf(string name)
			{
				return (SortField.SortFieldKind)java.lang.Enum.valueOf(ikvm.@internal.ClassLiteral<SortField.SortFieldKind>.Value, name);
			}
			static SortFieldKind()
			{
				SortField.SortFieldKind.ReferenceKind = new SortField.SortFieldKind("Reference", 0);
				SortField.SortFieldKind.NameKind = new SortField.SortFieldKind("Name", 1);
				SortField.SortFieldKind.OperationKind = new SortField.SortFieldKind("Operation", 2);
				SortField.SortFieldKind.UnknownKind = new SortField.SortFieldKind("Unknown", 3);
				SortField.SortFieldKind.PropertyFormulaKind = new SortField.SortFieldKind("PropertyFormula", 4);
				SortField.SortFieldKind.allValues = new SortField.SortFieldKind[]
				{
					SortField.SortFieldKind.ReferenceKind,
					SortField.SortFieldKind.NameKind,
					SortField.SortFieldKind.OperationKind,
					SortField.SortFieldKind.UnknownKind,
					SortField.SortFieldKind.PropertyFormulaKind
				};
				SortField.SortFieldKind.byName = new java.util.HashMap();
				SortField.SortFieldKind.byName.put("Reference", SortField.SortFieldKind.ReferenceKind);
				SortField.SortFieldKind.byName.put("Name", SortField.SortFieldKind.NameKind);
				SortField.SortFieldKind.byName.put("Operation", SortField.SortFieldKind.OperationKind);
				SortField.SortFieldKind.byName.put("PropertyFormula", SortField.SortFieldKind.PropertyFormulaKind);
			}
		}
		internal class SortFieldKindMap : java.lang.Object
		{
			/// <summary>
			/// Indexed by SortFieldKind ordinal, giving the case number used in parseElement.
			/// UnknownKind's slot stays 0, which sends it to the default branch.
			/// </summary>
			internal static int[] OrdinalMap;
			static SortFieldKindMap()
			{
				SortField.SortFieldKindMap.OrdinalMap = new int[SortField.SortFieldKind.values().Length];
				try
				{
					// Each entry is set in its own try block, so one failing assignment does not
					// stop the others.
					SortField.SortFieldKindMap.OrdinalMap[SortField.SortFieldKind.ReferenceKind.ordinal()] = 1;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SortField.SortFieldKindMap.OrdinalMap[SortField.SortFieldKind.NameKind.ordinal()] = 2;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SortField.SortFieldKindMap.OrdinalMap[SortField.SortFieldKind.OperationKind.ordinal()] = 3;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
				try
				{
					SortField.SortFieldKindMap.OrdinalMap[SortField.SortFieldKind.PropertyFormulaKind.ordinal()] = 4;
				}
				catch (java.lang.NoSuchFieldError)
				{
				}
			}
		}
	}
}
