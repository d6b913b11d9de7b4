/*
 * Assigns a string key to each formula field reachable from an engine and records the path of
 * components leading to it. The constructor walks formula fields, area component trees, group
 * formulas, prompt defaults, sort formulas and two summary fields, sending each to Register.
 * Register fills four maps, so a field can be looked up from its key and a key, breadcrumb path or
 * referrer from a field. BreadCrumb holds one component, group or field plus its index under the
 * parent.
 */
using System;
using java.lang;

namespace cytanor.report.formula.debug
{
	public class PropertyKeyGenerator : global::java.lang.Object
	{
		/// <summary>
		/// Field to key; its key set is what getAllFields copies.
		/// </summary>
		private global::java.util.Map keysByField;

		/// <summary>
		/// Field to the object resolved from the last breadcrumb in its path.
		/// </summary>
		private global::java.util.Map referrersByField;

		private global::java.util.Map breadCrumbsByField;

		private global::java.util.Map fieldsByKey;

		/// <summary>
		/// If the first getFields call throws, all four maps stay empty. Each later try block stops
		/// at its first ReportException but keeps the entries it already registered.
		/// </summary>
		public PropertyKeyGenerator(Engine e)
		{
			keysByField = new global::java.util.HashMap();
			referrersByField = new global::java.util.HashMap();
			breadCrumbsByField = new global::java.util.HashMap();
			fieldsByKey = new global::java.util.HashMap();
			Fields fields;
			try
			{
				fields = e.getFields();
			}
			catch (global::cytanor.report.ReportException)
			{
				return;
			}
			try
			{
				fields = e.getFields();
				for (int i = 0; i < fields.getFormulaFieldsCount(); i++)
				{
					// Key is the prefix plus the field name, e.g. index 2 named Total gives
					// "formulafield2#Total".
					string text = new global::java.lang.StringBuilder().append("formulafield").append(i).append("#")
					              .toString();
					FormulaField formulaField = fields.getFormulaField(i);
					Register(new global::java.lang.StringBuilder().append(text).append(formulaField.getName()).toString(),
					  formulaField,
					  new BreadCrumb[]
					  	{
					  		new BreadCrumb((Field)null, i, null)
					  	});
				}
			}
			catch (global::cytanor.report.ReportException)
			{
			}

			// Areas, groups, prompts, sorts and both summary fields share this one try, so a
			// failure in the area loop also skips every section after it.
			try
			{
				for (int i = 0; i < e.getAreaCount(); i++)
				{
					// Area i gets the key prefix "i" with an empty path; AddComponent extends both
					// from there.
					AddComponent(new BreadCrumb(e.getArea(i), i, null),
					  new BreadCrumb[0],
					  Integer.toString(i));
				}
				for (int i = 0; i < e.getGroupCount(); i++)
				{
					// getGroup receives i + 1 while the key prefix uses i, so getGroup(1) yields
					// keys starting "group0#".
					Group group = e.getGroup(i + 1);
					string text = new global::java.lang.StringBuilder().append("group").append(i).append("#")
					              .toString();
					FormulaField groupDirectionFormula = group.getGroupDirectionFormula();
					if (groupDirectionFormula != null)
					{
						Register(new global::java.lang.StringBuilder().append(text).append(groupDirectionFormula.getName())
						  	.toString(),
						  groupDirectionFormula,
						  new BreadCrumb[]
						  	{
						  		new BreadCrumb(group, 0, null)
						  	});
					}
					FormulaField groupNameFormula = group.getGroupNameFormula();
					if (groupNameFormula != null)
					{
						Register(new global::java.lang.StringBuilder().append(text).append(groupNameFormula.getName()).toString(),
						  groupNameFormula,
						  new BreadCrumb[]
						  	{
						  		new BreadCrumb(group, 1, null)
						  	});
					}
					if (group.getSpecifiedOrder() != null)
					{
						SpecifiedOrder specifiedOrder = group.getSpecifiedOrder();
						// Specified order entries take the breadcrumb index 2 + j after direction
						// (0) and name (1), and their key ends in j instead of a name, e.g.
						// "group0#3".
						for (int j = 0; j < specifiedOrder.getCount(); j++)
						{
							Register(new global::java.lang.StringBuilder().append(text).append(j).toString(),
							  specifiedOrder.getFormulaField(j),
							  new BreadCrumb[]
							  	{
							  		new BreadCrumb(group, 2 + j, null)
							  	});
						}
					}
				}
				for (int k = 0; k < fields.getPromptFieldsCount(); k++)
				{
					PromptField promptField = fields.getPromptField(k);
					for (int j = 0; j < promptField.getDefaultValueCount(); j++)
					{
						DefaultValue defaultValue = promptField.getDefaultValue(j);
						if (defaultValue is FormulaDefaultValue)
						{
							FormulaField underlyingFormulaField = ((FormulaDefaultValue)defaultValue).getUnderlyingFormulaField();
							// Key holds both indices, e.g. prompt 3, default 1 gives "prompt3#1".
							Register(new global::java.lang.StringBuilder().append("prompt").append(k).append("#").append(j)
							  	.toString(),
							  underlyingFormulaField,
							  new BreadCrumb[]
							  	{
							  		new BreadCrumb(promptField, j, null)
							  	});
						}
					}
				}
				for (int l = 0; l < fields.getSortFieldsCount(); l++)
				{
					SortField sortField = fields.getSortField(l);
					if (sortField.getSortDirectionFormula() != null)
					{
						Register(new global::java.lang.StringBuilder().append("sort").append(l).toString(),
						  sortField.getSortDirectionFormula(),
						  new BreadCrumb[]
						  	{
						  		new BreadCrumb(sortField, 0, null)
						  	});
					}
				}
				if (e.getSFField() != null)
				{
					Register("rsf#0",
					  e.getSFField(),
					  new BreadCrumb[]
					  	{
					  		new BreadCrumb(e.getSFField(), 0, null)
					  	});
				}
				if (e.getGFField() != null)
				{
					Register("gsf#0",
					  e.getGFField(),
					  new BreadCrumb[]
					  	{
					  		new BreadCrumb(e.getGFField(), 0, null)
					  	});
				}
			}
			catch (global::cytanor.report.ReportException)
			{
			}
		}

		public virtual FormulaField getFieldForKey(string key)
		{
			return (FormulaField)fieldsByKey.get(key);
		}

		/// <summary>
		/// Recurses through the component tree; a breadcrumb without a component ends that branch
		/// without registering anything.
		/// </summary>
		private void AddComponent(BreadCrumb pkgbc, BreadCrumb[] pkgbcarr, string str)
		{
			ReportComponent component = pkgbc.getComponent();
			if (component == null)
			{
				return;
			}
			// The copy leaves the caller's array unchanged, so siblings each extend their parent's
			// path independently.
			BreadCrumb[] array = Append(pkgbcarr, pkgbc);
			global::java.util.List propertyFormulas = component.getPropertyFormulas();
			if (propertyFormulas != null)
			{
				for (int i = 0; i < propertyFormulas.size(); i++)
				{
					// Property formula i of component "0" gets key "0,i", while subcomponent i's
					// own formulas get "0,i,j", so the two never share a key.
					string text = new global::java.lang.StringBuilder().append(str).append(",").append(i).toString();
					FormulaField formulaField = (FormulaField)propertyFormulas.get(i);
					Register(text, formulaField, array);
				}
			}
			global::java.util.List subComponents = component.getSubComponents();
			if (subComponents != null)
			{
				for (int i = 0; i < subComponents.size(); i++)
				{
					string text = new global::java.lang.StringBuilder().append(str).append(",").append(i).toString();
					ReportComponent reportComponent = (ReportComponent)subComponents.get(i);
					AddComponent(new BreadCrumb(reportComponent, i, null), array, text);
				}
			}
		}

		/// <summary>
		/// The path must be non-empty, since the referrer comes from its last element; every caller
		/// here passes at least one breadcrumb. A field registered twice keeps only its latest key,
		/// path and referrer.
		/// </summary>
		private void Register(string str, FormulaField ff, params BreadCrumb[] pkgbcarr)
		{
			keysByField.put(ff, str);
			fieldsByKey.put(str, ff);
			breadCrumbsByField.put(ff, pkgbcarr);
			referrersByField.put(ff, BreadCrumb.GetReferrer(pkgbcarr[pkgbcarr.Length - 1]));
		}

		private BreadCrumb[] Append(BreadCrumb[] pkgbcarr, BreadCrumb pkgbc)
		{
			if (pkgbcarr.Length > 0)
			{
				BreadCrumb[] array = new BreadCrumb[pkgbcarr.Length + 1];
				global::System.Array.Copy(pkgbcarr, 0, array, 0, pkgbcarr.Length);
				array[pkgbcarr.Length] = pkgbc;
				return array;
			}
			return new BreadCrumb[] { pkgbc };
		}

		private static string CreateLabel(ReportComponent rc, int i)
		{
			// Labels are one-based, so index 0 reads " #1".
			string text = new global::java.lang.StringBuilder().append(" #").append(i + 1).toString();
			// The type checks run in order and the first match wins, so Section and Area come
			// before the FieldElement and Element checks.
			if (rc is Section)
			{
				return new global::java.lang.StringBuilder().append("Section").append(text).toString();
			}
			if (rc is Area)
			{
				Area area = (Area)rc;
				return new global::java.lang.StringBuilder().append(area.getTypeAsString()).append(" Area").toString();
			}
			if (rc is FieldElement)
			{
				FieldElement fieldElement = (FieldElement)rc;
				if (fieldElement.getField() != null)
				{
					// A field element bound to a field shows that field's reference name, e.g.
					// "Type {refName}"; an unbound one falls back to the number.
					return new global::java.lang.StringBuilder().append(fieldElement.getTypeAsString()).append(" {")
					       .append(fieldElement.getField().getRefName()).append("}")
					       .toString();
				}
				return new global::java.lang.StringBuilder().append(fieldElement.getTypeAsString()).append(text)
				       .toString();
			}
			if (rc is cytanor.report.Element)
			{
				cytanor.report.Element element = (cytanor.report.Element)rc;
				return new global::java.lang.StringBuilder().append(element.getTypeAsString()).append(text).toString();
			}
			if (rc is CrossTabDescriptionSection)
			{
				return "Crosstab Description";
			}
			return new global::java.lang.StringBuilder().append("Component ").append(text).toString();
		}

		public virtual global::java.util.Set getAllFields()
		{
			// Returns a copy, so changes to the set leave the generator's maps untouched.
			return new global::java.util.HashSet(keysByField.keySet());
		}

		public virtual string getKeyForField(FormulaField formulaField)
		{
			return (string)keysByField.get(formulaField);
		}

		public virtual object getReferrerForField(FormulaField formulaField)
		{
			return referrersByField.get(formulaField);
		}

		public virtual BreadCrumb[] getBreadCrumbsForField(FormulaField formulaField)
		{
			return (BreadCrumb[])breadCrumbsByField.get(formulaField);
		}

		internal static string ComponentLabel(ReportComponent rc, int i)
		{
			return CreateLabel(rc, i);
		}

		internal class AccessToken : global::java.lang.Object
		{
		}

		public class BreadCrumb : global::java.lang.Object
		{
			private ReportComponent component;

			private Group group;

			private Field field;

			private int indexToParent;

			/// <summary>
			/// Each internal constructor ignores the token and delegates to the private constructor
			/// of the same shape; every call shown passes null.
			/// </summary>
			internal BreadCrumb(Field @field, int indexToParent, AccessToken token) : this(@field, indexToParent)
			{
			}

			internal BreadCrumb(Group group, int indexToParent, AccessToken token) : this(group, indexToParent)
			{
			}

			internal BreadCrumb(ReportComponent component, int indexToParent, AccessToken token) : this(component, indexToParent)
			{
			}

			internal static object GetReferrer(BreadCrumb pkgbc)
			{
				return pkgbc.ResolveReferrer();
			}

			public virtual ReportComponent getComponent()
			{
				return component;
			}

			private BreadCrumb(Field @field, int indexToParent)
			{
				this.field = @field;
				this.indexToParent = indexToParent;
			}

			private BreadCrumb(Group group, int indexToParent)
			{
				this.group = group;
				this.indexToParent = indexToParent;
			}

			private BreadCrumb(ReportComponent component, int indexToParent)
			{
				this.component = component;
				this.indexToParent = indexToParent;
			}

			/// <summary>
			/// Returns the component first, then the group, then the field; each constructor sets
			/// only one of them.
			/// </summary>
			private object ResolveReferrer()
			{
				if (component != null)
				{
					return component;
				}
				if (group != null)
				{
					return group;
				}
				return field;
			}

			/// <summary>
			/// Checks the field before the group, the reverse of ResolveReferrer's order; a group
			/// is shown by its group name field's reference name.
			/// </summary>
			public override string toString()
			{
				if (component != null)
				{
					return PropertyKeyGenerator.ComponentLabel(component, indexToParent);
				}
				if (field != null)
				{
					return field.getRefName();
				}
				if (group != null)
				{
					return group.getGroupNameField().getRefName();
				}
				return base.toString();
			}
		}
	}
}
