/*
 * Keeps the report's field collections (formula, prompt, SQL, summary, sort, group-name, special
 * and database fields) in arrays that live on the shared ReportRendererBase. This class holds no
 * copies of them, so every add, remove and move replaces or rewrites the renderer's arrays
 * directly. Adds build a longer array through AppendField and announce the new field to registered
 * refresh listeners through RaiseRefreshEvent. Removes go through RemoveFieldAt, which refuses a
 * field still referenced by anything other than report elements and joins. Formula, prompt, SQL
 * and summary adds then re-link untyped formulas through RefreshFormulaReferences, unless
 * SetReferencesEnabled(false) has paused that. Static helpers resolve field references while XML
 * is read and write the collections back out, and ReplaceAliases renames database fields and the
 * summaries, formulas, groups, SQL, sort fields and subreport links that depend on them, restoring
 * the old names if the renaming fails.
 */
using System;

using ikvm.@internal;

using java.io;
using java.lang;
using java.util;

using javax.swing.@event;

namespace cytanor.report
{

	[Serializable]
	public class Fields : java.lang.Object, java.io.Serializable.__Interface
	{
		/// <summary>
		/// Owner of every field array used here; each getter reads the renderer's current array, so
		/// a replacement made by one method is seen at once by all the others.
		/// </summary>
		private ReportRendererBase renderer;

		/// <summary>
		/// Not serialized, so it is null after construction and after deserialization until
		/// addListener creates it; RaiseRefreshEvent and removeListener treat null as "no
		/// listeners".
		/// </summary>
		[NonSerialized]
		private EventListenerList listenerList;

		/// <summary>
		/// Line elements that LinkGroupsAndSections walks to attach end sections; each entry is
		/// cast to AbstractLineElement there, so the list must hold only that type.
		/// </summary>
		internal java.util.List elements;

		/// <summary>
		/// Group fields still to be linked to their groups by LinkGroupsAndSections; this list is
		/// separate from renderer.groupFields, starts out null, and must be filled before that
		/// method runs.
		/// </summary>
		internal java.util.List groupFields;

		/// <summary>
		/// True from the constructor; while false, RefreshFormulaReferences returns at once, so
		/// many fields can be added without re-linking formulas after each one.
		/// </summary>
		private bool referencesEnabled;

		/// <summary>
		/// Callers in this class pass cause 0 after an add, 1 after a remove, 2 when a formula's
		/// reference counts changed, and 3 after a move or an alias rewrite; a null field is
		/// accepted only with cause 3, otherwise a RuntimeException is thrown before any listener
		/// runs.
		/// </summary>
		internal virtual void RaiseRefreshEvent(Field f, int i)
		{
			bool condition = f == null && i != 3;
			if (condition)
			{
				throw new RuntimeException("Field is null");
			}
			bool condition2 = this.listenerList == null;
			bool bl = condition2;
			if (!bl)
			{
				object[] listeners = this.listenerList.getListenerList();
				// EventListenerList keeps class/listener pairs in one flat array, so the scan
				// starts at the last pair's class slot and steps back by 2; with two listeners the
				// array has 4 slots and indexes 2 and then 0 are visited, so the listener added
				// last is notified first.
				int index = listeners.Length - 2;
				condition = index >= 0;
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					// Only entries registered under the FieldsRefreshListener class object match
					// (compared by reference); other listener types in the same list are passed
					// over.
					condition = (listeners[index] == ClassLiteral<RenderDataCache.FieldsRefreshListener>.Value);
					bool condition3 = condition;
					if (condition3)
					{
						RenderDataCache.FieldsRefreshListener listener = (RenderDataCache.FieldsRefreshListener)listeners[index + 1];
						// Cause names are set up before each event is built, and each listener
						// gets its own event object carrying the engine, the field and the cause.
						RenderDataCache.FieldsRefreshEvent.InitializeCauseNames();
						// An exception thrown by a listener leaves this method and skips the
						// listeners that were not yet reached; NotifyRefreshSafely is the wrapper
						// that catches and logs such failures.
						listener.refresh(new RenderDataCache.FieldsRefreshEvent(this.renderer.getEngine(), f, i));
					}
					index -= 2;
					condition = (index >= 0);
				}
			}
		}

		/// <summary>
		/// Forces the engine to load before the bounds check; CheckIndex throws
		/// IndexOutOfBoundsException for a negative index or one at or past the count, and a null
		/// array counts as empty.
		/// </summary>
		public virtual FormulaField getFormulaField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.formulaFields);
			FormulaField result = this.renderer.formulaFields[idx];
			return result;
		}

		/// <summary>
		/// Unlike the indexed getter this does not call EnsureLoaded; a null array counts as 0. The
		/// prompt, SQL, summary, group-name, sort and special counts below follow the same pattern.
		/// </summary>
		public virtual int getFormulaFieldsCount()
		{
			bool condition = this.renderer.formulaFields == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.formulaFields.Length;
			}
			return result;
		}

		/// <summary>
		/// Same checks as getFormulaField(int), with the prompt array read through the renderer's
		/// GetPromptFields accessor.
		/// </summary>
		public virtual PromptField getPromptField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.GetPromptFields());
			PromptField result = this.renderer.GetPromptFields()[idx];
			return result;
		}

		public virtual int getPromptFieldsCount()
		{
			bool condition = this.renderer.GetPromptFields() == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.GetPromptFields().Length;
			}
			return result;
		}

		public virtual SQLField getSQLExpressionField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.sqlFields);
			SQLField result = this.renderer.sqlFields[idx];
			return result;
		}

		public virtual int getSQLExpressionFieldsCount()
		{
			bool condition = this.renderer.sqlFields == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.sqlFields.Length;
			}
			return result;
		}

		public virtual SummaryField getSummaryField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.summaryFields);
			SummaryField result = this.renderer.summaryFields[idx];
			return result;
		}

		public virtual int getSummaryFieldsCount()
		{
			bool condition = this.renderer.summaryFields == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.summaryFields.Length;
			}
			return result;
		}

		/// <summary>
		/// Accepts only types 0 and 3; any other type passes the name check and then ends in
		/// IllegalArgumentException. A null or blank name is rejected only for type 0, with the
		/// message looked up from the fpm error code.
		/// </summary>
		public virtual FormulaField addFormulaField(string name, string formula, int type)
		{
			bool condition = type == 0;
			if (condition)
			{
				bool condition2 = name == null || name.Trim().Length == 0;
				if (condition2)
				{
					throw new IllegalArgumentException(cytanor.report.i18n.Msg.getMsg(cytanor.report.i18n.ReportErrorCode.fpm.name(), new object[0]));
				}
			}
			switch (type)
			{
			case 0:
			case 3:
			{
				// Formula statics are initialised before the first FormulaField is built.
				FormulaField.InitializeFormulaFieldStatics();
				FormulaField formulaField = new FormulaField(this.renderer);
				formulaField.setFormulaType(type);
				bool condition3 = name != null;
				if (condition3)
				{
					// The stored name is trimmed; a type 3 formula may come with a null name, in
					// which case no name is set here.
					formulaField.setName(name.Trim());
				}
				formulaField.setFormula(formula);
				// A value type of -1 makes this formula one of those RefreshFormulaReferences
				// re-links, since that method only touches formulas with value type -1.
				formulaField.valueType = -1;
				// A type 3 formula is not appended, so the indexed getters and counts never see
				// it; it is still announced to listeners, passed to the reference refresh and
				// returned to the caller.
				bool condition4 = type != 3;
				if (condition4)
				{
					this.renderer.formulaFields = (FormulaField[])Fields.AppendField(this.renderer.formulaFields, formulaField);
				}
				this.RaiseRefreshEvent(formulaField, 0);
				// The new formula is passed as the one to skip, so only the other formulas are
				// re-linked against the updated collection.
				this.RefreshFormulaReferences(formulaField);
				return formulaField;
			}
			}
			throw new IllegalArgumentException("Illegal type of formula: " + Convert.ToString(type));
		}

		/// <summary>
		/// The type picks which collection to search; 14 asks the record list directly and any
		/// unlisted type throws through ExceptionFactory. A null array yields false, and each
		/// field's own checkNameExists decides what counts as a match.
		/// </summary>
		public virtual bool checkIfNameExists(int type, string name)
		{
			Field[] fields;
			switch (type)
			{
			case 10:
				fields = this.renderer.specialFields;
				break;
			case 11:
				fields = this.renderer.summaryFields;
				break;
			case 12:
				fields = this.renderer.groupFields;
				break;
			case 13:
				fields = this.renderer.formulaFields;
				break;
			case 14:
				return this.renderer.GetRecordList().ContainsName(name);
			case 15:
				fields = this.renderer.sortFields;
				break;
			case 16:
				fields = this.renderer.GetPromptFields();
				break;
			case 17:
				fields = this.renderer.sqlFields;
				break;
			default:
				throw ExceptionFactory.InvalidIntArgumentException(type, "type", null);
			}
			return Fields.ContainsFieldName(fields, name);
		}

		/// <summary>
		/// Does nothing when there are no summary fields; RemoveFieldAt throws when the field is
		/// still referenced outside elements and joins, and then the array stays as it was and no
		/// event is raised.
		/// </summary>
		public virtual void removeSummaryField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.summaryFields == null;
			bool bl = condition;
			if (!bl)
			{
				this.CheckIndex(idx, this.renderer.summaryFields);
				// The field is read before the array is replaced, so the remove event can still
				// carry it.
				SummaryField summaryField = this.renderer.summaryFields[idx];
				this.renderer.summaryFields = (SummaryField[])this.RemoveFieldAt(this.renderer.summaryFields, idx);
				this.RaiseRefreshEvent(summaryField, 1);
			}
		}

		internal Fields(ReportRendererBase renderer)
		{
			this.groupFields = null;
			this.referencesEnabled = true;
			this.renderer = renderer;
		}

		/// <summary>
		/// Appends and announces a new name field for group g; unlike the public adds, this does
		/// not refresh formula references.
		/// </summary>
		internal virtual GroupField AddGroupNameField(Group g)
		{
			GroupField groupField = new GroupField(this.renderer, g);
			this.renderer.groupFields = (GroupField[])Fields.AppendField(this.renderer.groupFields, groupField);
			this.RaiseRefreshEvent(groupField, 0);
			return groupField;
		}

		/// <summary>
		/// Returns a new array one slot longer with f last; farr itself is never changed, so
		/// callers must store the result back on the renderer.
		/// </summary>
		internal static Field[] AppendField(Field[] farr, Field f)
		{
			int num = 0;
			bool condition = farr != null;
			if (condition)
			{
				num = farr.Length;
			}
			// The new array comes from f.GetChildren, so the callers' casts (for example to
			// SummaryField[]) depend on it giving an array of matching element type.
			Field[] array = f.GetChildren(num + 1);
			// One slot means farr was null or empty, so there is nothing to copy. For a farr of 2
			// fields the array has 3 slots: slots 0 and 1 are copied and f goes into slot 2.
			bool condition2 = array.Length == 1;
			if (condition2)
			{
				array[0] = f;
			}
			else
			{
				System.Array.Copy(farr, 0, array, 0, num);
				array[array.Length - 1] = f;
			}
			return array;
		}

		/// <summary>
		/// The name is trimmed and the value type set before the prompt is appended; the reference
		/// refresh runs with no formula excluded, and before the event here, the reverse of the
		/// order used in addFormulaField.
		/// </summary>
		public virtual PromptField addPromptField(string name, string text, int type)
		{
			PromptField promptField = new PromptField(this.renderer);
			promptField.setName(name.Trim());
			promptField.promptText = text;
			promptField.setValueType(type);
			this.renderer.SetPromptFields((PromptField[])Fields.AppendField(this.renderer.GetPromptFields(), promptField));
			this.RefreshFormulaReferences(null);
			this.RaiseRefreshEvent(promptField, 0);
			return promptField;
		}

		/// <summary>
		/// The index is read straight from the array with no CheckIndex first, so an invalid index
		/// fails on that access; RemoveFieldAt can still refuse a field that is referenced.
		/// </summary>
		internal virtual void RemoveGroupNameFieldAt(int i)
		{
			GroupField groupField = this.renderer.groupFields[i];
			this.renderer.groupFields = (GroupField[])this.RemoveFieldAt(this.renderer.groupFields, i);
			this.RaiseRefreshEvent(groupField, 1);
		}

		public virtual GroupField getGroupNameField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.groupFields);
			GroupField result = this.renderer.groupFields[idx];
			return result;
		}

		public virtual int getGroupNameFieldsCount()
		{
			bool condition = this.renderer.groupFields == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.groupFields.Length;
			}
			return result;
		}

		/// <summary>
		/// CheckIndex throws rather than returning false, so a null result comes only from a null
		/// sort array; an index out of range still throws.
		/// </summary>
		public virtual SortField getSortField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.sortFields != null && this.CheckIndex(idx, this.renderer.sortFields);
			SortField result;
			if (condition)
			{
				result = this.renderer.sortFields[idx];
			}
			else
			{
				result = null;
			}
			return result;
		}

		public virtual int getSortFieldsCount()
		{
			int result = 0;
			bool condition = this.renderer.sortFields != null;
			if (condition)
			{
				result = this.renderer.sortFields.Length;
			}
			return result;
		}

		/// <summary>
		/// Run after loading: replaces null arrays with empty ones, binds group fields that have
		/// only a stored position to their group, refreshes summary counters, then points each line
		/// element at the section whose id it stores.
		/// </summary>
		internal virtual void LinkGroupsAndSections()
		{
			// From here on these arrays are never null, so later code can use Length without a
			// null check.
			if (this.renderer.formulaFields == null)
			{
				this.renderer.formulaFields = new FormulaField[0];
			}
			if (this.renderer.summaryFields == null)
			{
				this.renderer.summaryFields = new SummaryField[0];
			}
			if (this.renderer.groupFields == null)
			{
				this.renderer.groupFields = new GroupField[0];
			}
			if (this.renderer.GetPromptFields() == null)
			{
				this.renderer.SetPromptFields(new PromptField[0]);
			}
			if (this.renderer.sqlFields == null)
			{
				this.renderer.sqlFields = new SQLField[0];
			}
			for (int i = 0; i < this.groupFields.size(); i++)
			{
				GroupField groupField = (GroupField)this.groupFields.get(i);
				// A negative index is skipped; a successful match below also leaves the index at
				// -1, so a second run will not bind the field again.
				if (groupField.GetGroupIndex() < 0)
				{
					continue;
				}
				if (groupField.getGroup() == null)
				{
					// Only groups with a field count as positions: the stored index is lowered
					// once per such group, and the group at which it was 0 before lowering is
					// chosen.
					for (int j = 0; j < this.renderer.GetGroups().Length; j++)
					{
						Group group = this.renderer.GetGroups()[j];
						if (group.getField() != null)
						{
							// Example: index 2 with groups A, B (no field), C and D: A moves it
							// 2→1, B is skipped, C moves it 1→0, and D moves it 0→-1 and is chosen
							// because its value before lowering was 0.
							int groupIndex = groupField.GetGroupIndex();
							groupField.SetGroupIndex(groupIndex - 1);
							if (groupIndex == 0)
							{
								groupField.setGroup(group);
								// Only a field of type 12 becomes the group's name field on this
								// path; other types are bound to the group but not set as its name
								// field.
								if (groupField.type == 12)
								{
									group.groupNameField = groupField;
								}
								break;
							}
						}
					}
				}
				else
				{
					// An already bound field becomes the group's name field only when the group
					// type is 2.
					Group group = groupField.getGroup();
					if (group.getGroupType() == 2)
					{
						group.groupNameField = groupField;
					}
				}
			}
			// Counters are updated after the group links are in place and before the end sections
			// are resolved.
			ReportRuntimeSupport.UpdateSummaryCounters(this.renderer);
			for (int j = 0; j < this.elements.size(); j++)
			{
				AbstractLineElement lineElement = (AbstractLineElement)this.elements.get(j);
				// Priority holds the id of the section the element ends in; -1 means none and the
				// element is left alone.
				int endSectionId = lineElement.Priority;
				if (endSectionId == -1)
				{
					continue;
				}
				for (int k = 0; k < this.renderer.GetGroups().Length; k++)
				{
					// A group with a null header Sections array is skipped for headers; for
					// footers only the footer object is null-checked, so a present footer must
					// have a Sections array.
					if (this.renderer.GetGroups()[k].Header.Sections != null)
					{
						for (int m = 0; m < this.renderer.GetGroups()[k].Header.Sections.Length; m++)
						{
							if (this.renderer.GetGroups()[k].Header.Sections[m].GetSectionId() == endSectionId)
							{
								// There is no break, so when several sections share the id the
								// last match wins, with footers after headers and later groups
								// after earlier ones.
								lineElement.setEndSection(this.renderer.GetGroups()[k].Header.Sections[m]);
							}
						}
					}
					if (this.renderer.GetGroups()[k].Footer != null)
					{
						for (int n = 0; n < this.renderer.GetGroups()[k].Footer.Sections.Length; n++)
						{
							if (this.renderer.GetGroups()[k].Footer.Sections[n].GetSectionId() == endSectionId)
							{
								lineElement.setEndSection(this.renderer.GetGroups()[k].Footer.Sections[n]);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Keeps only type 0 formulas, in their original order; the first pass counts them so the
		/// new array has the exact size. Example: types [0,3,0,1] give a count of 2 and the array
		/// [f0, f2]. A null array is left null.
		/// </summary>
		internal virtual void CompactFormulaFields()
		{
			int num = 0;
			bool condition = this.renderer.formulaFields != null;
			bool bl = condition;
			if (bl)
			{
				int i = 0;
				condition = (i < this.renderer.formulaFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					condition = (this.renderer.formulaFields[i].getFormulaType() == 0);
					bool bl2 = condition;
					if (bl2)
					{
						num++;
					}
					i++;
					condition = (i < this.renderer.formulaFields.Length);
				}
				FormulaField[] array = new FormulaField[num];
				int num2 = 0;
				int j = 0;
				condition = (j < this.renderer.formulaFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					condition = (this.renderer.formulaFields[j].getFormulaType() == 0);
					bool bl2 = condition;
					if (bl2)
					{
						array[num2] = this.renderer.formulaFields[j];
						num2++;
					}
					j++;
					condition = (j < this.renderer.formulaFields.Length);
				}
				this.renderer.formulaFields = array;
			}
		}

		/// <summary>
		/// Turns the automatic formula re-linking in RefreshFormulaReferences on or off; with it
		/// off, adds still append and raise events.
		/// </summary>
		internal virtual void SetReferencesEnabled(bool b)
		{
			int enabled = b ? 1 : 0;
			this.referencesEnabled = (enabled != 0);
		}

		/// <summary>
		/// Calls the report's RaiseRefreshEvent and turns any exception, including a failing
		/// listener or a null field with a cause other than 3, into a logged stack trace and an
		/// info line.
		/// </summary>
		internal static void NotifyRefreshSafely(ReportBase report, Field f, int i)
		{
			try
			{
				report.getFields().RaiseRefreshEvent(f, i);
			}
			catch (System.Exception t)
			{
				BaseUtils.printStackTrace(t);
				BaseUtils.info("Problems occurred while submit refresh event.");
			}
		}

		/// <summary>
		/// Reads the field reference from the refname attribute, falling back to value when refname
		/// is absent, and passes the group id attribute along as the one-based index used only for
		/// group-name fields.
		/// </summary>
		internal static Field ParseFieldFromRef(org.xml.sax.Attributes attributes, ReportRendererBase renderer)
		{
			string value = attributes.getValue("refname");
			bool condition = value == null;
			if (condition)
			{
				value = attributes.getValue("value");
			}
			return Fields.FindFieldByTypeAndName(value, Group.readIdAttribute(attributes), renderer);
		}

		/// <summary>
		/// Renames database fields whose table alias equals oldAlias, used or not, and then the
		/// fields and formulas that depend on them.
		/// </summary>
		public virtual void changeAllAliases(string oldAlias, string newAlias, Datasource dc)
		{
			this.ReplaceAliases(oldAlias, newAlias, dc, false);
		}

		/// <summary>
		/// Returns null when there is no record list; otherwise the lookup by name is left to the
		/// record list.
		/// </summary>
		public virtual DatabaseField getDatabaseField(string dbColName)
		{
			bool condition = this.renderer.GetRecordList() == null;
			DatabaseField result;
			if (condition)
			{
				result = null;
			}
			else
			{
				result = this.renderer.GetRecordList().GetFieldByName(dbColName);
			}
			return result;
		}

		/// <summary>
		/// Case-insensitive lookup in which the first match wins; the scan stops at the first null
		/// entry and returns null even if a later entry would match.
		/// </summary>
		public virtual PromptField getPromptField(string fieldName)
		{
			PromptField[] array = this.renderer.GetPromptFields();
			bool condition = array == null;
			PromptField result;
			if (condition)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < array.Length);
				while (true)
				{
					bool bl = !condition;
					if (bl)
					{
						break;
					}
					PromptField promptField = array[i];
					condition = (promptField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					condition = promptField.name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
					bl2 = condition;
					if (bl2)
					{
						result = promptField;
						return result;
					}
					i++;
					condition = (i < array.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Removes a prompt, first cutting cascade links from other prompts that use it as parent;
		/// a prompt bound to a stored-procedure parameter is refused with the fnw error before
		/// anything changes.
		/// </summary>
		public virtual void removePromptField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.GetPromptFields() == null;
			bool bl = condition;
			if (!bl)
			{
				this.CheckIndex(idx, this.renderer.GetPromptFields());
				PromptField promptField = this.renderer.GetPromptFields()[idx];
				condition = promptField.isParameterOfStoredProcedure();
				bool bl2 = condition;
				if (bl2)
				{
					object[] array = new object[0];
					throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fnw, array);
				}
				// Each holder that is a prompt whose default values cascade from this prompt gets
				// a plain FieldValueProvider instead.
				ReferenceHolder[] referenceHolders = promptField.getReferenceHolders();
				int num = 0;
				condition = (num < referenceHolders.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					ReferenceHolder referenceHolder = referenceHolders[num];
					PromptField promptField2 = referenceHolder as PromptField;
					condition = (promptField2 != null);
					bl2 = condition;
					if (bl2)
					{
						PromptField promptField3 = promptField2;
						DynamicValueProvider defaultValueProvider = promptField3.getDefaultValueProvider();
						CascadingValueProvider cascadingValueProvider = defaultValueProvider as CascadingValueProvider;
						bool flag = cascadingValueProvider != null;
						bl2 = flag;
						if (bl2)
						{
							CascadingValueProvider cascadingValueProvider2 = cascadingValueProvider;
							condition = (cascadingValueProvider2.getParent()).equals(promptField);
							bl2 = condition;
							if (bl2)
							{
								// The replacement keeps the cascading provider's values,
								// descriptions and sort type, so the dependent prompt keeps its
								// list but no longer depends on the removed parent.
								promptField3.setDefaultValueProvider(new FieldValueProvider(cascadingValueProvider2.getValues(), cascadingValueProvider2.getDescriptions(), cascadingValueProvider2.getSortType()));
							}
						}
					}
					num++;
					condition = (num < referenceHolders.Length);
				}
				// The array is rebuilt without the prompt through RemoveFieldAt, whose reference
				// check can still throw.
				this.renderer.SetPromptFields((PromptField[])this.RemoveFieldAt(this.renderer.GetPromptFields(), idx));
				this.RaiseRefreshEvent(promptField, 1);
			}
		}

		/// <summary>
		/// Turns a field element read from XML into a Field: the type attribute is mapped through
		/// XmlHelper.symbols and the value attribute is read according to that type.
		/// </summary>
		internal static Field ParseFieldElement(org.xml.sax.Attributes attributes, ReportRendererBase renderer)
		{
			string value = attributes.getValue("type");
			int num = XmlHelper.symbols.get(value);
			string text = attributes.getValue("value");
			Field field = null;
			Field result;
			switch (num)
			{
			case 10:
				field = Fields.FindSpecialFieldByName(text, renderer);
				break;
			case 11:
			{
				// Values beginning with "{#" or "#" are references to an existing field and are
				// resolved by name; anything else is a summary definition of the form "operation
				// rest".
				bool flag = text.StartsWith("{#", StringComparison.Ordinal) || text.StartsWith("#", StringComparison.Ordinal);
				if (flag)
				{
					field = Fields.ParseFieldFromRef(attributes, renderer);
				}
				else
				{
					// The operation name is the text before the first space. Example: "Sum ({a.b},
					// {c})" gives "Sum" and "({a.b}, {c})". A value with no space makes IndexOf
					// return -1, and Substring then throws.
					int num2 = text.IndexOf(" ", StringComparison.Ordinal);
					string text2 = text.Substring(0, num2);
					string str = text.Substring(num2 + 1);
					// Splitting on parentheses, commas and braces leaves the argument names among
					// empty or blank pieces; for "({a.b}, {c})" the non-blank pieces are "a.b" and
					// "c", and ParseSummaryField drops the rest.
					string[] strarr = System.Text.RegularExpressions.Regex.Split(str, "[(),{}]");
					field = Fields.ParseSummaryField(renderer, text2, strarr, text);
				}
				break;
			}
			case 12:
			{
				string value2 = attributes.getValue("id");
				// The id attribute is a one-based group-name field index, passed to
				// GetGroupNameFieldByIndex.
				int idx = Integer.valueOf(value2).intValue();
				field = Fields.GetGroupNameFieldByIndex(idx, renderer);
				break;
			}
			case 15:
				// Sort fields are found by name among the existing ones.
				field = renderer.getFields().getSortField(text);
				break;
			default:
				// Any other type is resolved as a reference; an exception here is logged, and the
				// element then becomes an UnknownField.
				try
				{
					field = Fields.ParseFieldFromRef(attributes, renderer);
				}
				catch (System.Exception ex)
				{
					BaseUtils.error(ex);
				}
				break;
			}
			// Never returns null: an unresolved field becomes an UnknownField placeholder named
			// "Unknown".
			result = ((field == null) ? new Fields.UnknownField() : field);
			return result;
		}

		/// <summary>
		/// Returns false for a null array; otherwise true as soon as one field's checkNameExists
		/// accepts str.
		/// </summary>
		internal static bool ContainsFieldName(Field[] farr, string str)
		{
			bool condition = farr == null;
			bool result;
			if (condition)
			{
				result = false;
			}
			else
			{
				int i = 0;
				bool condition2 = i < farr.Length;
				while (true)
				{
					bool flag = !condition2;
					if (flag)
					{
						break;
					}
					condition2 = farr[i].checkNameExists(str);
					bool flag2 = condition2;
					if (flag2)
					{
						result = true;
						return result;
					}
					i++;
					condition2 = (i < farr.Length);
				}
				result = false;
			}
			return result;
		}

		/// <summary>
		/// A datasource that fails IsSqlFieldSupported is refused with the fqm error before any
		/// field is built; the name is trimmed and the value type set before the field is appended.
		/// </summary>
		public virtual SQLField addSQLField(string name, int valueType, string sqlExpression, Datasource datasource)
		{
			bool flag = !this.IsSqlFieldSupported(datasource);
			bool bl = flag;
			if (bl)
			{
				object[] array = new object[0];
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqm, array);
			}
			SQLField sqlField = new SQLField(this.renderer, datasource);
			sqlField.setValueType(valueType);
			sqlField.SqlExpression = sqlExpression;
			sqlField.setName(name.Trim());
			// The field is already in renderer.sqlFields when its expression is set below; value
			// type -1 routes the expression through setSQLExpression, any other type through
			// SetExpression, and a null expression sets neither.
			this.renderer.sqlFields = (SQLField[])Fields.AppendField(this.renderer.sqlFields, sqlField);
			bool condition = sqlExpression != null;
			bool bl2 = condition;
			if (bl2)
			{
				bool flag2 = valueType == -1;
				bool bl3 = flag2;
				if (bl3)
				{
					sqlField.setSQLExpression(sqlExpression);
				}
				else
				{
					sqlField.SetExpression(sqlExpression);
				}
			}
			this.RaiseRefreshEvent(sqlField, 0);
			this.RefreshFormulaReferences(null);
			return sqlField;
		}

		/// <summary>
		/// An empty old alias means any table alias in the datasource's alias list matches, and
		/// only fields in use are renamed; ReplaceAliases also drops every SQL field in this mode.
		/// </summary>
		public virtual void changeAllAliases(string newAlias, Datasource dc)
		{
			this.ReplaceAliases("", newAlias, dc, true);
		}

		/// <summary>
		/// The operation must lie in 0..20; for example 21 raises the flx error after the field is
		/// built but before it is appended, so the collection stays unchanged.
		/// </summary>
		public virtual SummaryField addSummaryField(Field field, int operation, string name)
		{
			SummaryField.InitializeType();
			SummaryField summaryField = new SummaryField(this.renderer);
			summaryField.setName(name.Trim());
			summaryField.setField(field);
			summaryField.setSummaryFieldType(0);
			summaryField.PackedModes = 1;
			bool condition = operation >= 0 && operation <= 20;
			bool bl2 = condition;
			if (bl2)
			{
				summaryField.SummaryOperationCode = operation;
			}
			else
			{
				object[] array = new object[0];
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.flx, array);
			}
			// Appended only after validation, then announced and followed by a full formula
			// reference refresh.
			this.renderer.summaryFields = (SummaryField[])Fields.AppendField(this.renderer.summaryFields, summaryField);
			this.RaiseRefreshEvent(summaryField, 0);
			this.RefreshFormulaReferences(null);
			return summaryField;
		}

		/// <summary>
		/// The second field is set after the add has already raised its event and refreshed
		/// references, so listeners see the field without it.
		/// </summary>
		public virtual SummaryField addSummaryField(Field field, Field field2nd, int operation, string name)
		{
			SummaryField summaryField = this.addSummaryField(field, operation, name);
			summaryField.setField2nd(field2nd);
			return summaryField;
		}

		/// <summary>
		/// Bounds are checked against the record list's size, with a null list counting as empty.
		/// </summary>
		public virtual DatabaseField getDatabaseField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			this.CheckIndex(idx, this.renderer.GetRecordList());
			DatabaseField result = this.renderer.GetRecordList().GetField(idx);
			return result;
		}

		public virtual int getDatabaseFieldsCount()
		{
			bool condition = this.renderer.GetRecordList() == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.GetRecordList().Size();
			}
			return result;
		}

		/// <summary>
		/// Removes the column from the field's table source; unlike the other removes, no refresh
		/// event is raised and no reference check is made.
		/// </summary>
		public virtual void removeDatabaseField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.GetRecordList() == null;
			bool bl = !condition;
			if (bl)
			{
				this.CheckIndex(idx, this.renderer.GetRecordList());
				this.RemoveDatabaseFieldAt(this.renderer.GetRecordList(), idx);
			}
		}

		/// <summary>
		/// Case-insensitive lookup in which the first match wins; the scan stops with null at the
		/// first null entry.
		/// </summary>
		public virtual FormulaField getFormulaField(string fieldName)
		{
			bool condition = this.renderer.formulaFields == null;
			bool bl = condition;
			FormulaField result;
			if (bl)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < this.renderer.formulaFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					FormulaField formulaField = this.renderer.formulaFields[i];
					condition = (formulaField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					condition = formulaField.name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
					bl2 = condition;
					if (bl2)
					{
						result = formulaField;
						return result;
					}
					i++;
					condition = (i < this.renderer.formulaFields.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// A type below ColumnOrder.Length is mapped through ColumnOrder before indexing; a larger
		/// type indexes specialFields directly after a bounds check. Example: with a ColumnOrder of
		/// 5 entries, type 2 reads specialFields[ColumnOrder[2]] and type 7 reads specialFields[7].
		/// </summary>
		public virtual SpecialField getSpecialField(int type)
		{
			bool condition = type >= RenderDataCache.ColumnOrder.Length;
			SpecialField result;
			if (condition)
			{
				condition = (type >= this.renderer.specialFields.Length);
				bool bl = condition;
				if (bl)
				{
					throw new IndexOutOfBoundsException("Arrayindex out of Bounds:" + Convert.ToString(type));
				}
				result = this.renderer.specialFields[type];
			}
			else
			{
				result = this.renderer.specialFields[RenderDataCache.ColumnOrder[type]];
			}
			return result;
		}

		public virtual cytanor.report.formula.userfunctions.UserFunction getFunction(string name)
		{
			return this.renderer.userFunctions.getFunction(name);
		}

		/// <summary>
		/// Looks for a summary that already has the given operation, nth value, field names
		/// (compared case-insensitively) and group; null entries and summaries without a field are
		/// skipped.
		/// </summary>
		public virtual SummaryField sumFieldExists(int sumTyp, string field, string field2, string group, int nth, int condition)
		{
			if (this.renderer.summaryFields == null)
			{
				return null;
			}
			for (int i = 0; i < this.renderer.summaryFields.Length; i++)
			{
				SummaryField summaryField = this.renderer.summaryFields[i];
				if (summaryField == null)
				{
					continue;
				}
				if (summaryField.getField() == null
					|| summaryField.SummaryOperationCode != sumTyp
					|| summaryField.SummaryNthValue != nth
					|| !summaryField.getField().name.Equals(field, StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				bool secondFieldMatches;
				// Second fields match when both names are equal ignoring case, or when both are
				// absent; exactly one being absent is a mismatch.
				if (summaryField.SecondField != null && field2 != null)
				{
					secondFieldMatches = summaryField.SecondField.name.Equals(field2, StringComparison.OrdinalIgnoreCase);
				}
				else
				{
					secondFieldMatches = summaryField.SecondField == null && field2 == null;
				}
				if (!secondFieldMatches)
				{
					continue;
				}
				// Without a group name only an ungrouped summary matches; a grouped summary needs
				// a group whose field name equals group and whose getSectionWillBePrinted value
				// equals condition.
				if (group == null && summaryField.getGroup() == null)
				{
					return summaryField;
				}
				if (group != null && this.renderer.summaryFields[i].getGroup() != null)
				{
					if (summaryField.getGroup().getField() == null)
					{
						continue;
					}
					if (summaryField.getGroup().getField().name.Equals(group, StringComparison.OrdinalIgnoreCase) && summaryField.getGroup().getSectionWillBePrinted() == condition)
					{
						return summaryField;
					}
				}
			}
			return null;
		}

		public virtual int getSpecialFieldsCount()
		{
			bool condition = this.renderer.specialFields == null;
			int result;
			if (condition)
			{
				result = 0;
			}
			else
			{
				result = this.renderer.specialFields.Length;
			}
			return result;
		}

		/// <summary>
		/// The kind i1 picks the collection: kind 12 reads group-name fields by the one-based index
		/// i2, kind 14 asks the record list by name, an unknown kind returns null, and the rest are
		/// searched by name ignoring case.
		/// </summary>
		internal static Field FindFieldByTypeAndIndex(string str, int i1, int i2, ReportRendererBase renderer)
		{
			Field[] array;
			switch (i1)
			{
			case 10:
				array = renderer.specialFields;
				break;
			case 11:
				array = renderer.summaryFields;
				break;
			case 12:
				return Fields.GetGroupNameFieldByIndex(i2, renderer);
			case 13:
				array = renderer.formulaFields;
				break;
			case 14:
				return renderer.GetRecordList().GetFieldByName(str);
			case 15:
				array = renderer.sortFields;
				break;
			case 16:
				array = renderer.GetPromptFields();
				break;
			case 17:
				array = renderer.sqlFields;
				break;
			default:
				return null;
			}
			bool flag = array == null;
			bool flag2 = flag;
			Field result;
			if (flag2)
			{
				result = null;
			}
			else
			{
				int i3 = 0;
				bool flag3 = i3 < array.Length;
				while (true)
				{
					bool flag4 = !flag3;
					if (flag4)
					{
						break;
					}
					Field field = array[i3];
					flag3 = str.Equals(field.name, StringComparison.OrdinalIgnoreCase);
					bool flag5 = flag3;
					if (flag5)
					{
						result = field;
						return result;
					}
					i3++;
					flag3 = (i3 < array.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Registers the XML element names of the field collections with their integer codes, so
		/// the reader can look those names up.
		/// </summary>
		internal static void RegisterFieldTypeNames(cytanor.lib.list.StringIntMap sim)
		{
			sim.put("DatabaseFields", 142);
			sim.put("FormulaFields", 143);
			sim.put("SQLFields", 144);
			sim.put("PromptFields", 145);
			sim.put("GroupNameFields", 146);
			sim.put("SummaryFields", 147);
			sim.put("SortFields", 148);
		}

		/// <summary>
		/// Writes all field collections in a fixed order: formulas, prompts, SQL, summaries, sorts,
		/// user functions, then group-name fields. The model's formula array is normalised and
		/// replaced first, so saving changes the in-memory model.
		/// </summary>
		internal static void WriteFieldsXml(PrintWriter pw, Engine e, int i)
		{
			string indent = BaseUtils.getIndent(i);
			java.util.ArrayList arrayList = new java.util.ArrayList();
			bool condition = e.ReportModel.formulaFields != null;
			bool bl = condition;
			if (bl)
			{
				FormulaField[] formulas = e.ReportModel.formulaFields;
				int count = formulas.Length;
				int index = 0;
				bool flag = index < count;
				while (true)
				{
					bool flag2 = !flag;
					if (flag2)
					{
						break;
					}
					FormulaField formulaField = formulas[index];
					// Type 0 is kept as is; types 1 and 2 are kept and reset to 0 unless they are
					// the primary or secondary formula, which are dropped; type 3 is dropped; any
					// other type is reset to 0 and kept.
					switch (formulaField.formulaType)
					{
					case 0:
						arrayList.add(formulaField);
						break;
					case 1:
						if (formulaField != e.ReportModel.GetPrimaryFormula())
						{
							formulaField.formulaType = 0;
							arrayList.add(formulaField);
						}
						break;
					case 2:
						if (formulaField != e.ReportModel.GetSecondaryFormula())
						{
							formulaField.formulaType = 0;
							arrayList.add(formulaField);
						}
						break;
					case 3:
						break;
					default:
						formulaField.formulaType = 0;
						arrayList.add(formulaField);
						break;
					}
					index++;
					flag = (index < count);
				}
			}
			// The filtered list replaces the model's formula array, so dropped formulas leave the
			// model too.
			e.ReportModel.formulaFields = new FormulaField[arrayList.size()];
			arrayList.toArray(e.ReportModel.formulaFields);
			Fields.WriteFieldArrayXml(pw, e, i, e.ReportModel.formulaFields, "FormulaFields");
			// Prompts are reordered so each cascading parent comes before its children before they
			// are written.
			Fields.SortPromptFieldsByCascading(e.ReportModel);
			Fields.WriteFieldArrayXml(pw, e, i, e.ReportModel.GetPromptFields(), "PromptFields");
			Fields.WriteFieldArrayXml(pw, e, i, e.ReportModel.sqlFields, "SQLFields");
			// WriteFieldArrayXml writes nothing for a null array, so an empty SQLFields pair is
			// printed here instead, with no line breaks.
			bool flag3 = e.ReportModel.sqlFields == null;
			bool flag4 = flag3;
			if (flag4)
			{
				pw.print(indent + "<" + "SQLFields" + ">");
				pw.print(indent + "<" + "/" + "SQLFields" + ">");
			}
			Fields.WriteFieldArrayXml(pw, e, i, e.ReportModel.summaryFields, "SummaryFields");
			Fields.WriteFieldArrayXml(pw, e, i, e.ReportModel.sortFields, "SortFields");
			Fields.WriteUserFunctionsXml(pw, e.ReportModel.getFields(), i);
			bool condition2 = e.ReportModel.groupFields != null;
			bool flag5 = condition2;
			if (flag5)
			{
				pw.print(indent + "<" + "GroupNameFields" + ">\n");
				int k = 0;
				condition2 = (k < e.ReportModel.groupFields.Length);
				while (true)
				{
					flag5 = !condition2;
					if (flag5)
					{
						break;
					}
					// Only group fields with a FieldId of 0 or less are written; a field that
					// throws IllegalArgumentException while writing is logged and skipped, and the
					// rest are still written.
					condition2 = (e.ReportModel.groupFields[k].FieldId <= 0);
					bool flag7 = condition2;
					if (flag7)
					{
						try
						{
							e.ReportModel.groupFields[k].WriteXml(pw, i + 1);
						}
						catch (IllegalArgumentException ex)
						{
							BaseUtils.warning("issues saving group field " + e.ReportModel.groupFields[k].name + "...");
							BaseUtils.printStackTrace(ex);
						}
					}
					k++;
					condition2 = (k < e.ReportModel.groupFields.Length);
				}
				pw.print(indent + "<" + "/" + "GroupNameFields" + ">\n");
			}
		}

		/// <summary>
		/// Resolves a field by reference text alone; the index -1 is only used when the text
		/// resolves to a group-name field.
		/// </summary>
		internal static Field FindFieldByName(string str, ReportRendererBase renderer)
		{
			return Fields.FindFieldByTypeAndName(str, -1, renderer);
		}

		public virtual SQLField getSQLExpressionField(string fieldName)
		{
			bool condition = this.renderer.sqlFields == null;
			bool bl = condition;
			SQLField result;
			if (bl)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < this.renderer.sqlFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					SQLField sqlField = this.renderer.sqlFields[i];
					condition = (sqlField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					condition = sqlField.name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
					bl2 = condition;
					if (bl2)
					{
						result = sqlField;
						return result;
					}
					i++;
					condition = (i < this.renderer.sqlFields.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Moves one entry within farr in place: the entries between the two positions slide by one
		/// and the moved field lands at i2, after which a cause 3 event is raised. Equal indexes do
		/// nothing, not even load the engine.
		/// </summary>
		private void MoveField(int i1, int i2, Field[] farr)
		{
			bool condition = i1 == i2;
			bool bl = !condition;
			if (bl)
			{
				this.renderer.getEngine().EnsureLoaded();
				this.CheckIndex(i1, farr);
				this.CheckIndex(i2, farr);
				Field field = farr[i1];
				// Example i1=1, i2=4: source 2, target 1, length 3, so slots 2..4 move to 1..3 and
				// the field goes to 4. For i1=4, i2=1: source 1, target 2, length 3, so slots 1..3
				// move to 2..4 and the field goes to 1; Array.Copy handles the overlap.
				int num = System.Math.Min(i1 + 1, i2);
				int num2 = System.Math.Min(i1, i2 + 1);
				int length = System.Math.Abs(i1 - i2);
				System.Array.Copy(farr, num, farr, num2, length);
				farr[i2] = field;
				this.RaiseRefreshEvent(field, 3);
			}
		}

		/// <summary>
		/// The index is one-based: i = 1 returns groupFields[0].
		/// </summary>
		internal static Field GetGroupNameFieldByIndex(int i, ReportRendererBase renderer)
		{
			return renderer.groupFields[i - 1];
		}

		/// <summary>
		/// Throws IndexOutOfBoundsException for i below 0 or at or past the list size, with a null
		/// list counting as size 0; returns true otherwise, never false.
		/// </summary>
		private bool CheckIndex(int i, cytanor.report.list.DatabaseFieldList list)
		{
			bool condition = i < 0;
			bool bl = condition;
			if (bl)
			{
				throw new IndexOutOfBoundsException("The access to a field with zero based index less than zero (" + Convert.ToString(i) + ") is impossible.");
			}
			int num = (list != null) ? list.Size() : 0;
			bool condition2 = i >= num;
			if (condition2)
			{
				string tooLarge = string.Concat(new string[]
				{
					"The access to a field with zero based index ",
					Convert.ToString(i),
					" of ",
					Convert.ToString(num),
					" field(s) is impossible."
				});
				throw new IndexOutOfBoundsException(tooLarge);
			}
			return true;
		}

		/// <summary>
		/// Same rule for arrays: a null array has 0 entries, so any index fails on it.
		/// </summary>
		private bool CheckIndex(int i, Field[] farr)
		{
			bool condition = i < 0;
			bool bl = condition;
			if (bl)
			{
				throw new IndexOutOfBoundsException("The access to a field with zero based index less than zero (" + Convert.ToString(i) + ") is impossible.");
			}
			int num = (farr != null) ? farr.Length : 0;
			condition = (i >= num);
			bl = condition;
			if (bl)
			{
				string tooLarge = string.Concat(new string[]
				{
					"The access to a field with zero based index ",
					Convert.ToString(i),
					" of ",
					Convert.ToString(num),
					" field(s) is impossible."
				});
				throw new IndexOutOfBoundsException(tooLarge);
			}
			return true;
		}

		/// <summary>
		/// Builds or reuses a summary field from a parsed definition: str1 is the operation name,
		/// strarr the split argument pieces, and str2 the full original text used to recognise an
		/// existing summary.
		/// </summary>
		internal static Field ParseSummaryField(ReportRendererBase renderer, string str1, string[] strarr, string str2)
		{
			ArrayList arrayList = new ArrayList();
			string[] array = strarr;
			int num = array.Length;
			int num2 = 0;
			bool flag = num2 < num;
			while (true)
			{
				bool flag2 = !flag;
				if (flag2)
				{
					break;
				}
				string text = array[num2];
				bool flag3 = text.Trim().Length > 0;
				bool flag4 = flag3;
				if (flag4)
				{
					arrayList.add(text);
				}
				num2++;
				flag = (num2 < num);
			}
			// The first non-blank piece names the summarised field; an unknown field is logged and
			// yields null, and a second piece, if present, names the second field.
			int summaryOperation = SummaryField.getSummaryOperation(str1);
			Field field = Fields.FindFieldByName((string)arrayList.get(0), renderer);
			bool flag5 = field == null;
			bool flag6 = flag5;
			Field result;
			if (flag6)
			{
				BaseUtils.error("field unknown while parsing summary field definition: " + (string)arrayList.get(0));
				result = null;
			}
			else
			{
				Field field2 = null;
				bool flag7 = arrayList.size() > 1;
				bool flag8 = flag7;
				if (flag8)
				{
					field2 = Fields.FindFieldByName((string)arrayList.get(1), renderer);
				}
				SummaryField summaryField = new SummaryField(renderer);
				summaryField.setSummaryOperation(summaryOperation);
				summaryField.setField(field);
				bool flag9 = field2 != null;
				bool flag10 = flag9;
				if (flag10)
				{
					summaryField.setField2nd(field2);
				}
				try
				{
					Fields fields = renderer.getFields();
					int summaryFieldsCount = fields.getSummaryFieldsCount();
					for (int i = 0; i < summaryFieldsCount; i++)
					{
						SummaryField existing = fields.getSummaryField(i);
						// An existing summary is reused only if its field is equal, its operation
						// is the same and its name equals the whole definition text exactly
						// (case-sensitive).
						if (existing.getField().equals(field) && existing.getSummaryOperation() == summaryOperation && existing.getName().Equals(str2))
						{
							result = existing;
							return result;
						}
					}
					// Otherwise a name is generated from the field, operation and second field,
					// and the summary is added through addSummaryField, which validates the
					// operation, appends and raises the event; a ReportException there is logged
					// and null is returned.
					summaryField.setName(SummaryField.generateName(field.getName(), null, summaryOperation, (field2 == null) ? null : field2.getName()));
					SummaryField result2 = fields.addSummaryField(field, field2, summaryOperation, summaryField.getName());
					result = result2;
				}
				catch (ReportException t)
				{
					BaseUtils.printStackTrace(t);
					result = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Drops ff from the formula list of every variable node in the map and removes each
		/// variable left with no formulas, using the iterator's remove so the scan stays valid.
		/// </summary>
		private void RemoveFormulaReferences(cytanor.report.formula.VariableMap variables, FormulaField ff)
		{
			java.util.Collection values = variables.values();
			Iterator iterator = values.iterator();
			while (iterator.hasNext())
			{
				cytanor.report.formula.ast.VariableNode node = (cytanor.report.formula.ast.VariableNode)iterator.next();
				java.util.ArrayList formulas = node.GetFormulaFields();
				formulas.remove(ff);
				bool empty = formulas.size() == 0;
				if (empty)
				{
					iterator.remove();
				}
			}
		}

		/// <summary>
		/// Writes one user function as a Field element with type and value-type attributes; name
		/// and description properties appear only when non-null, while syntax and the formula text
		/// are always written.
		/// </summary>
		private static void WriteUserFunctionXml(cytanor.report.formula.userfunctions.UserFunction uf, int i, PrintWriter pw)
		{
			string indent = BaseUtils.getIndent(i);
			i++;
			java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
			pw.print(indent + "<" + "Field" + XmlHelper.FormatAttribute("type", "UserFunction") + XmlHelper.FormatAttribute("valueType", XmlHelper.IntToString(uf.getValueType())) + ">\n");
			bool condition = uf.getName() != null;
			bool flag = condition;
			if (flag)
			{
				XmlHelper.AppendProperty(stringBuilder, i, cytanor.report.formula.userfunctions.FormulaUserFunction.UserFunctionTag.NameTag.name(), uf.getName());
			}
			condition = (uf.getDescription() != null);
			flag = condition;
			if (flag)
			{
				XmlHelper.AppendProperty(stringBuilder, i, cytanor.report.formula.userfunctions.FormulaUserFunction.UserFunctionTag.DescriptionTag.name(), uf.getDescription());
			}
			XmlHelper.AppendProperty(stringBuilder, i, cytanor.report.formula.userfunctions.FormulaUserFunction.UserFunctionTag.BasicSyntaxTag.name(), XmlHelper.IntToString(uf.getSyntax()));
			stringBuilder.append(BaseUtils.getIndent(i));
			stringBuilder.append(XmlHelper.FormatTextElement(uf.getFormula()));
			stringBuilder.append('\n');
			pw.write(stringBuilder.toString());
			pw.print(indent + "<" + "/" + "Field" + ">\n");
		}

		/// <summary>
		/// Removes the column from the field's table source by short name; the renderer's record
		/// list is not changed here.
		/// </summary>
		private void RemoveDatabaseFieldAt(cytanor.report.list.DatabaseFieldList list, int i)
		{
			bool condition = list == null;
			bool flag = condition;
			if (!flag)
			{
				this.CheckIndex(i, list);
				DatabaseField databaseField = list.GetField(i);
				databaseField.tableSource.removeColumn(databaseField.getShortName());
			}
		}

		/// <summary>
		/// Writes farr wrapped in an element named str; fields listed in the formula context's GetSummaryFields()
		/// collection are left out. A null array writes nothing, not even the wrapper.
		/// </summary>
		internal static void WriteFieldArrayXml(PrintWriter pw, Engine e, int i, Field[] farr, string str)
		{
			string indent = BaseUtils.getIndent(i);
			bool flag = farr != null;
			bool flag2 = flag;
			if (flag2)
			{
				pw.print(indent + "<" + str + ">\n");
				java.util.ArrayList arrayList = e.ReportModel.GetFormulaContext().GetSummaryFields();
				int j = 0;
				flag = (j < farr.Length);
				while (true)
				{
					bool flag3 = !flag;
					if (flag3)
					{
						break;
					}
					// Membership uses the list's contains, so a field counts as excluded when it
					// equals an entry of the formula context's summary list.
					bool flag4 = arrayList.contains(farr[j]);
					bool flag5 = !flag4;
					if (flag5)
					{
						farr[j].WriteXml(pw, i + 1);
					}
					j++;
					flag = (j < farr.Length);
				}
				pw.print(indent + "<" + "/" + str + ">\n");
			}
		}

		/// <summary>
		/// A null Fields writes nothing; otherwise the UserFunctions wrapper is written even when
		/// there are no functions.
		/// </summary>
		private static void WriteUserFunctionsXml(PrintWriter pw, Fields f, int i)
		{
			string indent = BaseUtils.getIndent(i);
			bool flag = f != null;
			bool flag2 = flag;
			if (flag2)
			{
				pw.print(indent + "<" + "UserFunctions" + ">\n");
				int j = 0;
				flag = (j < f.getFunctionsCount());
				while (true)
				{
					bool flag3 = !flag;
					if (flag3)
					{
						break;
					}
					Fields.WriteUserFunctionXml(f.getFunction(j), i + 1, pw);
					j++;
					flag = (j < f.getFunctionsCount());
				}
				pw.print(indent + "<" + "/" + "UserFunctions" + ">\n");
			}
		}

		/// <summary>
		/// Returns null for a null renderer or text; otherwise braces are stripped, the field kind
		/// is taken from the text, and the first character is dropped for every kind except 14
		/// before the lookup.
		/// </summary>
		internal static Field FindFieldByTypeAndName(string str, int i, ReportRendererBase renderer)
		{
			bool flag = renderer == null || str == null;
			bool flag2 = flag;
			Field result;
			if (flag2)
			{
				result = null;
			}
			else
			{
				string str2 = Fields.StripBraces(str);
				int num = ReportRendererBase.GetFieldKind(str2);
				// Example: "{xName}" becomes "xName" and, for a kind other than 14, the lookup
				// uses "Name"; for kind 14 it uses "xName" whole.
				string text = (num == 14) ? str2 : str2.Substring(1);
				result = Fields.FindFieldByTypeAndIndex(text, num, i, renderer);
			}
			return result;
		}

		/// <summary>
		/// Returns a copy without entry i, or null for a null array; a field held only by elements
		/// and joins is detached first, and any other holder stops the removal with the fov error
		/// naming that holder.
		/// </summary>
		private Field[] RemoveFieldAt(Field[] farr, int i)
		{
			bool flag = farr == null;
			bool flag2 = flag;
			Field[] result;
			if (flag2)
			{
				result = null;
			}
			else
			{
				this.CheckIndex(i, farr);
				Field field = farr[i];
				BaseUtils.info(cytanor.report.i18n.Msg.getMsg("removing", new object[]
				{
					farr[i].paramString()
				}));
				flag = Fields.IsOnlyReferencedByElements(farr[i]);
				bool flag3 = flag;
				if (flag3)
				{
					Fields.DetachReferences(farr[i]);
				}
				else
				{
					java.lang.StringBuilder stringBuilder = new java.lang.StringBuilder();
					// Holder 0 exists on this path, because a field with no holders counts as held
					// only by elements and takes the other branch.
					ReferenceHolder referenceHolder = field.getReferenceHolders()[0];
					flag = (referenceHolder is Field);
					flag2 = flag;
					if (flag2)
					{
						stringBuilder.append(((Field)referenceHolder).getName());
					}
					else
					{
						flag = (referenceHolder is ReportComponent);
						flag2 = flag;
						if (flag2)
						{
							stringBuilder.append(((ReportComponent)referenceHolder).paramString());
						}
						else
						{
							stringBuilder.append(referenceHolder);
						}
					}
					throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fov, new object[]
					{
						field.getName(),
						stringBuilder
					});
				}
				// Example removing i=1 from 4 entries: the new array has 3 slots, slot 0 is
				// copied, then slots 2..3 go to 1..2 (length 3 - 1 = 2).
				Field[] array = farr[i].GetChildren(farr.Length - 1);
				System.Array.Copy(farr, 0, array, 0, i);
				System.Array.Copy(farr, i + 1, array, i, array.Length - i);
				result = array;
			}
			return result;
		}

		/// <summary>
		/// Removes the first and last characters when the text starts with '{', without checking
		/// the last one: "{abc}" becomes "abc".
		/// </summary>
		internal static string StripBraces(string str)
		{
			bool flag = str[0] == '{';
			bool flag2 = flag;
			if (flag2)
			{
				str = str.Substring(1, str.Length - 2);
			}
			return str;
		}

		/// <summary>
		/// A null field is refused; the field's group, or else a group whose field is this same
		/// object, decides the group checks below.
		/// </summary>
		public virtual SortField addSortField(Field field, int type)
		{
			bool flag = field == null;
			bool flag2 = flag;
			if (flag2)
			{
				throw new IllegalArgumentException("Fields.addSortField null is not a valid field");
			}
			Group group = field.getGroup();
			bool flag3 = group == null;
			bool flag4 = flag3;
			if (flag4)
			{
				int i = 0;
				flag3 = (i < this.renderer.GetGroups().Length);
				while (true)
				{
					flag4 = !flag3;
					if (flag4)
					{
						break;
					}
					flag3 = (this.renderer.GetGroups()[i].getField() != null && this.renderer.GetGroups()[i].getField() == field);
					flag4 = flag3;
					if (flag4)
					{
						group = this.renderer.GetGroups()[i];
						break;
					}
					i++;
					flag3 = (i < this.renderer.GetGroups().Length);
				}
			}
			// A field belonging to a group of type 0 cannot be sorted on and raises the fly error
			// with its name and type text.
			bool flag5 = group != null && group.getGroupType() == 0;
			bool flag6 = flag5;
			if (flag6)
			{
				object[] array = new object[]
				{
					field.getName(),
					field.getTypeAsString()
				};
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fly, array);
			}
			// A field that references any summary field (checked through ReportRuntimeSupport)
			// raises the foq error.
			flag3 = (field is ReferenceHolder && ReportRuntimeSupport.ContainsReferencedObject((ReferenceHolder)field, ClassLiteral<SummaryField>.Value, false));
			flag4 = flag3;
			if (flag4)
			{
				object[] array2 = new object[]
				{
					field.getName()
				};
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.foq, array2);
			}
			SortField sortField = new SortField(this.renderer);
			// The sort field is named after the field's reference name, so later lookups by
			// getSortField(string) use that name.
			sortField.setName(field.getRefName());
			sortField.setSort(type);
			this.renderer.sortFields = (SortField[])Fields.AppendField(this.renderer.sortFields, sortField);
			this.RaiseRefreshEvent(sortField, 0);
			return sortField;
		}

		/// <summary>
		/// Re-links every formula except ff that has a parsed tree and value type -1, raising cause
		/// 2 for each one whose reference counts changed, then re-links the primary formula without
		/// an event.
		/// </summary>
		private void RefreshFormulaReferences(FormulaField ff)
		{
			bool condition = !this.referencesEnabled;
			bool flag = condition;
			if (!flag)
			{
				bool condition2 = this.renderer.formulaFields != null;
				bool flag2 = condition2;
				if (flag2)
				{
					FormulaField[] formulas = this.renderer.formulaFields;
					int count = formulas.Length;
					int num = 0;
					condition2 = (num < count);
					while (true)
					{
						bool flag3 = !condition2;
						if (flag3)
						{
							break;
						}
						FormulaField formulaField = formulas[num];
						condition2 = (formulaField != null && formulaField != ff && formulaField.getFormulaTree() != null && formulaField.valueType == -1);
						bool flag4 = condition2;
						if (flag4)
						{
							int referenceHolderCount = formulaField.getReferenceHolderCount();
							int referencedObjectCount = formulaField.getReferencedObjectCount();
							formulaField.resetReferences();
							formulaField.setReferences();
							// A change is detected only through the holder and referenced-object
							// counts, so swapping one reference for another leaves the counts
							// equal and raises no event.
							condition2 = (referenceHolderCount != formulaField.getReferenceHolderCount() || referencedObjectCount != formulaField.getReferencedObjectCount());
							bool flag5 = condition2;
							if (flag5)
							{
								this.RaiseRefreshEvent(formulaField, 2);
							}
						}
						num++;
						condition2 = (num < count);
					}
				}
				FormulaField formulaField2 = this.renderer.GetPrimaryFormula();
				condition2 = (formulaField2 != null);
				flag = condition2;
				if (flag)
				{
					formulaField2.resetReferences();
					formulaField2.setReferences();
				}
			}
		}

		/// <summary>
		/// Maps the name to a special field type through SpecialFieldType.valueOf and its code; an
		/// unknown name or a bad index is swallowed and gives null, as does a null name.
		/// </summary>
		internal static Field FindSpecialFieldByName(string str, ReportRendererBase renderer)
		{
			bool condition = str != null;
			bool flag = condition;
			if (flag)
			{
				try
				{
					int idx = SpecialField.SpecialFieldType.valueOf(str).GetCode();
					Fields fields = renderer.getFields();
					SpecialField specialField = fields.getSpecialField(idx);
					return specialField;
				}
				catch (System.Exception)
				{
				}
			}
			return null;
		}

		/// <summary>
		/// Renames database fields from oldAlias to newAlias; with onlyUsedFields set, fields
		/// without holders, those held only by joins, and those used only by the primary formula
		/// while filtering is ignored are left alone.
		/// </summary>
		private void ReplaceAliases(string oldAlias, string newAlias, Datasource datasource, bool onlyUsedFields)
		{
			if (this.renderer == null)
			{
				return;
			}
			if (this.renderer.GetGroups() == null)
			{
				return;
			}
			ReportRendererBase report = this.renderer;
			int databaseFieldsCount = this.getDatabaseFieldsCount();
			cytanor.lib.list.StringList aliases = new cytanor.lib.list.StringList(datasource.getAliasList());
			// The old names are saved first, so a ReportException anywhere in the renaming loop
			// can put every field back before it is rethrown.
			string[] originalNames = new string[databaseFieldsCount];
			for (int i = 0; i < databaseFieldsCount; i++)
			{
				originalNames[i] = this.getDatabaseField(i).getName();
			}
			java.util.ArrayList fieldsToAdd = new java.util.ArrayList();
			try
			{
				TableSource tableSource = datasource.getTableSource(newAlias);
				for (int j = 0; j < databaseFieldsCount; j++)
				{
					DatabaseField databaseField = this.getDatabaseField(j);
					if (onlyUsedFields && databaseField.getReferenceHolderCount() <= 0)
					{
						continue;
					}
					if (onlyUsedFields)
					{
						bool onlyJoins = true;
						ReferenceHolder[] referenceHolders = databaseField.getReferenceHolders();
						for (int k = 0; k < referenceHolders.Length; k++)
						{
							if (!(referenceHolders[k] is Join))
							{
								onlyJoins = false;
								break;
							}
						}
						if (onlyJoins)
						{
							continue;
						}
						ReportProperties reportProperties = report.getReportProperties();
						if (reportProperties.isIgnoreFiltering() && Database.IsOnlyReferencedBy(databaseField, report.GetPrimaryFormula()))
						{
							continue;
						}
					}
					java.lang.StringBuilder columnName = new java.lang.StringBuilder();
					if (tableSource.getSql() != null)
					{
						string sql = tableSource.getSql();
						// Delimiters are returned as tokens, so "a.x as 'Col Name'" gives "a.x", "
						// ", "as", " ", "'", "Col", " ", "Name", "'"; the loop runs only while the
						// SQL still contains the field name (ignoring case) and no alias has been
						// found.
						StringTokenizer tokenizer = new StringTokenizer(sql, " \"'\n\r,", true);
						bool columnFound = false;
						bool aliasFollows = false;
						bool aliasFound = false;
						while (sql.ToLower().IndexOf(databaseField.getName().ToLower(), StringComparison.Ordinal) != -1 && !aliasFound && tokenizer.hasMoreTokens())
						{
							string token = tokenizer.nextToken();
							if (token.Equals(databaseField.getName(), StringComparison.OrdinalIgnoreCase))
							{
								columnFound = true;
							}
							else
							{
								// After the column name the next non-space token decides: "as"
								// means an alias follows, anything else ends the match.
								if (columnFound && !token.Equals(" "))
								{
									if (token.Equals("as", StringComparison.OrdinalIgnoreCase))
									{
										aliasFollows = true;
										columnFound = false;
										continue;
									}
									columnFound = false;
								}
								if (aliasFollows && !token.Equals(" "))
								{
									columnName.setLength(0);
									// A quoted alias is joined from every token up to the closing
									// quote, spaces included, so the example gives "Col Name".
									if (token.Equals("'"))
									{
										bool closed = false;
										while (tokenizer.hasMoreTokens() && !closed)
										{
											string part = tokenizer.nextToken();
											if (part.Equals("'"))
											{
												closed = true;
											}
											else
											{
												columnName.append(part);
											}
										}
									}
									else
									{
										columnName.setLength(0);
										columnName.append(token);
									}
									aliasFound = true;
								}
							}
						}
					}
					// The table alias is the name up to its first dot: "Orders.Id" gives "Orders".
					string tableAlias = databaseField.getName();
					int firstDot = tableAlias.IndexOf('.');
					if (firstDot >= 0)
					{
						tableAlias = tableAlias.Substring(0, firstDot);
					}
					int lastDot = tableAlias.LastIndexOf('.');
					if (lastDot >= 0)
					{
						tableAlias = tableAlias.Substring(lastDot + 1);
					}
					// A field matches when oldAlias is empty and its alias is one of the
					// datasource's aliases, or when its alias equals oldAlias.
					if ((oldAlias.Length == 0 && aliases.contains(tableAlias)) || tableAlias.Equals(oldAlias))
					{
						try
						{
							if (columnName.length() == 0)
							{
								// Without an alias from the SQL the column part is the name after
								// the alias and its dot: "Orders.Id" gives "Id", and the new name
								// becomes "NewAlias.Id".
								columnName.append(databaseField.getName().Substring(tableAlias.Length + 1));
							}
							string newName = newAlias + "." + columnName.toString();
							// If the new name already exists, an unreferenced field of that name
							// other than this one is set aside to be dropped after the loop, this
							// field is adopted by the table source, and its column label is copied
							// from the existing field.
							if (this.renderer.GetRecordList().ContainsName(newName))
							{
								DatabaseField existing = this.getDatabaseField(newName);
								if (!fieldsToAdd.contains(existing) && existing.getReferenceHolderCount() == 0 && existing != databaseField)
								{
									fieldsToAdd.add(existing);
									tableSource.AdoptField(databaseField);
								}
								databaseField.setColumnLabel(existing.getColumnLabel());
							}
							databaseField.setName(newName);
						}
						catch (ReportException)
						{
							// On a ReportException an unused field gets a new column in the target
							// table source and a name built from its short name; a used field
							// raises the fqa error, which the outer handler turns into a full
							// rollback.
							if (!databaseField.isUsed())
							{
								tableSource.addColumn(databaseField.getShortName(), databaseField.getValueType());
								databaseField.setName(newAlias + "." + databaseField.getShortName());
							}
							else
							{
								object[] array2 = new object[]
								{
									databaseField.getName(),
									newAlias
								};
								throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqa, array2);
							}
						}
					}
				}
				// Replaced fields are dropped only after the loop, so the field indexes stay
				// stable while renaming.
				Iterator it = fieldsToAdd.iterator();
				while (it.hasNext())
				{
					DatabaseField fieldToAdd = (DatabaseField)it.next();
					tableSource.DropReplacedField(fieldToAdd);
				}
			}
			catch (ReportException)
			{
				// Rollback: every database field gets back the name saved before the loop, and the
				// exception is rethrown.
				int count = this.getDatabaseFieldsCount();
				for (int i = 0; i < count; i++)
				{
					this.getDatabaseField(i).setName(originalNames[i]);
				}
				throw;
			}
			// After the database fields, dependent objects are renamed: summaries, primary and
			// secondary formulas, groups, SQL fields, sort names, subreport links and the formula
			// fields.
			for (int k = 0; report.summaryFields != null && k < report.summaryFields.Length; k++)
			{
				report.summaryFields[k].changeAliasName(oldAlias, newAlias);
			}
			if (report.GetPrimaryFormula() != null)
			{
				report.GetPrimaryFormula().RenameInFormula(oldAlias, newAlias, datasource);
			}
			if (report.GetSecondaryFormula() != null)
			{
				report.GetSecondaryFormula().RenameInFormula(oldAlias, newAlias, datasource);
			}
			for (int l = 0; l < report.GetGroups().Length; l++)
			{
				if (report.GetGroups()[l] != null)
				{
					report.GetGroups()[l].changeAllAliases(oldAlias, newAlias, datasource);
				}
			}
			if (this.renderer.sqlFields != null)
			{
				// With an empty old alias every SQL field is removed; going from the last index
				// down keeps the remaining indexes valid as the array shrinks.
				if (oldAlias.Length == 0)
				{
					for (int m = this.renderer.sqlFields.Length - 1; m >= 0; m--)
					{
						this.removeSQLField(m);
					}
				}
				else
				{
					for (int n = this.renderer.sqlFields.Length - 1; n >= 0; n--)
					{
						this.renderer.sqlFields[n].changeAliasName(oldAlias, newAlias);
					}
				}
			}
			for (int s = 0; s < this.renderer.sortFields.Length; s++)
			{
				this.renderer.sortFields[s].updateName();
			}
			// Failures while changing subreport links are swallowed and only written to the debug
			// log, so the rename goes on.
			try
			{
				Subreport subReportElement = report.getEngine().getSubReportElement();
				if (subReportElement != null)
				{
					for (int linkIndex = 0; linkIndex < subReportElement.SubreportLinks.Length; linkIndex++)
					{
						SubreportLink subreportLink = subReportElement.SubreportLinks[linkIndex];
						subreportLink.ChangeAliases(oldAlias, newAlias, datasource);
					}
				}
			}
			catch (System.Exception ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
			}
			int formulaCount = 0;
			if (this.renderer.formulaFields != null)
			{
				formulaCount = this.renderer.formulaFields.Length;
			}
			for (int f = 0; f < formulaCount; f++)
			{
				this.renderer.formulaFields[f].RenameInFormula(oldAlias, newAlias, datasource);
			}
			// A single cause 3 event with no field tells listeners the whole collection changed.
			this.RaiseRefreshEvent(null, 3);
		}

		/// <summary>
		/// SQL fields need plain tables only: any table source with its own SQL, with GetKnownType() equal to
		/// 2 or 3, or with a getType() other than 1 disqualifies the datasource, as does any prompt
		/// field bound to a stored-procedure parameter. An exception from getType() is logged in
		/// debug mode and does not disqualify.
		/// </summary>
		private bool IsSqlFieldSupported(Datasource d)
		{
			if (d == null)
			{
				throw new IllegalArgumentException("Parameter 'datasource' is null");
			}
			for (int i = 0; i < d.getTableSourceCount(); i++)
			{
				TableSource tableSource = d.getTableSource(i);
				if (tableSource.getSql() != null)
				{
					return false;
				}
				if (tableSource.GetKnownType() == 3 || tableSource.GetKnownType() == 2)
				{
					return false;
				}
				try
				{
					if (tableSource.getType() != 1)
					{
						return false;
					}
				}
				catch (System.Exception ex)
				{
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug(ex);
					}
				}
			}
			if (this.renderer.GetPromptFields() != null)
			{
				for (int j = 0; j < this.renderer.GetPromptFields().Length; j++)
				{
					if (this.renderer.GetPromptFields()[j].storedProcParameterName != null)
					{
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// True when every holder is an Element or a Join, including when there are no holders at
		/// all.
		/// </summary>
		private static bool IsOnlyReferencedByElements(Field f)
		{
			ReferenceHolder[] referenceHolders = f.getReferenceHolders();
			for (int i = 0; i < referenceHolders.Length; i++)
			{
				bool flag3 = !(referenceHolders[i] is Element) && !(referenceHolders[i] is Join);
				if (flag3)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Clears the field's own references if it holds any, then clears each holder's references
		/// and takes each element holder out of its parent section.
		/// </summary>
		private static void DetachReferences(Field f)
		{
			bool flag = f is ReferenceHolder;
			bool flag2 = flag;
			if (flag2)
			{
				((ReferenceHolder)f).resetReferences();
			}
			ReferenceHolder[] referenceHolders = f.getReferenceHolders();
			int i = 0;
			bool flag3 = i < referenceHolders.Length;
			while (true)
			{
				bool flag4 = !flag3;
				if (flag4)
				{
					break;
				}
				(referenceHolders[i]).resetReferences();
				flag = (referenceHolders[i] is Element);
				bool flag5 = flag;
				if (flag5)
				{
					Element element = (Element)referenceHolders[i];
					// An element's parent is cast to Section, and the element is removed only when
					// that section still contains it.
					Section section = (Section)element.getParent();
					bool flag6 = section.contains(element);
					bool flag7 = flag6;
					if (flag7)
					{
						section.remove(element);
					}
				}
				i++;
				flag3 = (i < referenceHolders.Length);
			}
		}

		/// <summary>
		/// User functions are kept by the renderer's userFunctions; this and the count below
		/// delegate to it.
		/// </summary>
		public virtual cytanor.report.formula.userfunctions.UserFunction getFunction(int index)
		{
			return this.renderer.userFunctions.getFunction(index);
		}

		public virtual int getFunctionsCount()
		{
			return this.renderer.userFunctions.getFunctionsCount();
		}

		/// <summary>
		/// Case-insensitive lookup in which the first match wins; the scan stops with null at the
		/// first null entry.
		/// </summary>
		public virtual SortField getSortField(string fieldName)
		{
			bool condition = this.renderer.sortFields == null;
			bool bl = condition;
			SortField result;
			if (bl)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < this.renderer.sortFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					SortField sortField = this.renderer.sortFields[i];
					condition = (sortField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					condition = sortField.name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
					bl2 = condition;
					if (bl2)
					{
						result = sortField;
						return result;
					}
					i++;
					condition = (i < this.renderer.sortFields.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Returns the position of f in the collection its type selects, compared by reference, or
		/// -1; types 10 and 12 are not searched and always give -1.
		/// </summary>
		private int IndexOfField(Field f)
		{
			int type = f.getType();
			int result;
			switch (type)
			{
			case 13:
			{
				int i = 0;
				bool flag = i < this.getFormulaFieldsCount();
				while (true)
				{
					bool flag2 = !flag;
					if (flag2)
					{
						break;
					}
					bool flag3 = this.getFormulaField(i) == f;
					bool flag4 = flag3;
					if (flag4)
					{
						result = i;
						return result;
					}
					i++;
					flag = (i < this.getFormulaFieldsCount());
				}
				break;
			}
			case 14:
			{
				int j = 0;
				bool flag5 = j < this.getDatabaseFieldsCount();
				while (true)
				{
					bool flag6 = !flag5;
					if (flag6)
					{
						break;
					}
					bool flag7 = this.getDatabaseField(j) == f;
					bool flag8 = flag7;
					if (flag8)
					{
						result = j;
						return result;
					}
					j++;
					flag5 = (j < this.getDatabaseFieldsCount());
				}
				break;
			}
			case 15:
			{
				int k = 0;
				bool flag9 = k < this.getSortFieldsCount();
				while (true)
				{
					bool flag10 = !flag9;
					if (flag10)
					{
						break;
					}
					bool flag11 = this.getSortField(k) == f;
					bool flag12 = flag11;
					if (flag12)
					{
						result = k;
						return result;
					}
					k++;
					flag9 = (k < this.getSortFieldsCount());
				}
				break;
			}
			case 16:
			{
				int l = 0;
				bool flag13 = l < this.getPromptFieldsCount();
				while (true)
				{
					bool flag14 = !flag13;
					if (flag14)
					{
						break;
					}
					bool flag15 = this.getPromptField(l) == f;
					bool flag16 = flag15;
					if (flag16)
					{
						result = l;
						return result;
					}
					l++;
					flag13 = (l < this.getPromptFieldsCount());
				}
				break;
			}
			case 17:
			{
				int m = 0;
				bool flag17 = m < this.getSQLExpressionFieldsCount();
				while (true)
				{
					bool flag18 = !flag17;
					if (flag18)
					{
						break;
					}
					bool flag19 = this.getSQLExpressionField(m) == f;
					bool flag20 = flag19;
					if (flag20)
					{
						result = m;
						return result;
					}
					m++;
					flag17 = (m < this.getSQLExpressionFieldsCount());
				}
				break;
			}
			case 11:
			{
				int n = 0;
				bool flag21 = n < this.getSummaryFieldsCount();
				while (true)
				{
					bool flag22 = !flag21;
					if (flag22)
					{
						break;
					}
					bool flag23 = this.getSummaryField(n) == f;
					bool flag24 = flag23;
					if (flag24)
					{
						result = n;
						return result;
					}
					n++;
					flag21 = (n < this.getSummaryFieldsCount());
				}
				break;
			}
			}
			result = -1;
			return result;
		}

		/// <summary>
		/// True only for exactly one datasource that passes IsSqlFieldSupported; zero or several
		/// datasources give false.
		/// </summary>
		public virtual bool onlyTablesAndOneConnection()
		{
			DatabaseTables databaseTables = this.renderer.GetDatabaseTables();
			int datasourceCount = databaseTables.getDatasourceCount();
			bool condition = datasourceCount > 1 || datasourceCount == 0;
			bool result;
			if (condition)
			{
				result = false;
			}
			else
			{
				Datasource datasource = databaseTables.getDatasource(0);
				result = this.IsSqlFieldSupported(datasource);
			}
			return result;
		}

		/// <summary>
		/// After removal the formula is also taken out of the global, shared and local variable
		/// maps, when a formula context exists.
		/// </summary>
		public virtual void removeFormulaField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.formulaFields == null;
			bool bl = condition;
			if (!bl)
			{
				this.CheckIndex(idx, this.renderer.formulaFields);
				FormulaField formulaField = this.renderer.formulaFields[idx];
				this.renderer.formulaFields = (FormulaField[])this.RemoveFieldAt(this.renderer.formulaFields, idx);
				this.RaiseRefreshEvent(formulaField, 1);
				bool condition2 = this.renderer.formulaContext != null;
				bool bl2 = condition2;
				if (bl2)
				{
					this.RemoveFormulaReferences(this.renderer.formulaContext.GetGlobalVariables(), formulaField);
					this.RemoveFormulaReferences(this.renderer.formulaContext.GetSharedVariables(), formulaField);
					this.RemoveFormulaReferences(this.renderer.formulaContext.GetLocalScope(), formulaField);
				}
			}
		}

		/// <summary>
		/// Same pattern as removeSummaryField: no-op on a null array, and a referenced field stops
		/// the removal before any event.
		/// </summary>
		public virtual void removeSQLField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.sqlFields == null;
			bool bl = condition;
			if (!bl)
			{
				this.CheckIndex(idx, this.renderer.sqlFields);
				SQLField sqlField = this.renderer.sqlFields[idx];
				this.renderer.sqlFields = (SQLField[])this.RemoveFieldAt(this.renderer.sqlFields, idx);
				this.RaiseRefreshEvent(sqlField, 1);
			}
		}

		public virtual void removeSortField(int idx)
		{
			this.renderer.getEngine().EnsureLoaded();
			bool condition = this.renderer.sortFields == null;
			bool bl = condition;
			if (!bl)
			{
				this.CheckIndex(idx, this.renderer.sortFields);
				SortField sortField = this.renderer.sortFields[idx];
				this.renderer.sortFields = (SortField[])this.RemoveFieldAt(this.renderer.sortFields, idx);
				this.RaiseRefreshEvent(sortField, 1);
			}
		}

		/// <summary>
		/// Reorders prompts so each cascading parent precedes its children, restarting the scan
		/// after every move until a full pass moves nothing.
		/// </summary>
		private static void SortPromptFieldsByCascading(ReportRendererBase renderer)
		{
			java.util.ArrayList list = new java.util.ArrayList();
			PromptField[] array = renderer.GetPromptFields();
			Collections.addAll(list, array);
			bool moved;
			do
			{
				moved = false;
				for (int i = 0; i < list.size(); i++)
				{
					PromptField promptField = (PromptField)list.get(i);
					DynamicValueProvider defaultValueProvider = promptField.getDefaultValueProvider();
					HasCascadingParent hasCascadingParent = defaultValueProvider as HasCascadingParent;
					if (hasCascadingParent != null)
					{
						PromptField parent = hasCascadingParent.getParent();
						int parentIndex = (parent != null) ? list.indexOf(parent) : -1;
						// Example [C, P] with P as C's parent: i = 0 and parentIndex = 1; removing
						// C gives [P], and inserting at 1 gives [P, C], placing the child right
						// after its parent.
						if (parentIndex > i)
						{
							list.remove(i);
							list.add(parentIndex, promptField);
							moved = true;
							break;
						}
					}
				}
			}
			while (moved);
			// The list has as many entries as the current array, so toArray fills that array and
			// it is stored back in the new order.
			renderer.SetPromptFields((PromptField[])list.toArray(renderer.GetPromptFields()));
		}

		/// <summary>
		/// Case-insensitive lookup in which the first match wins; the scan stops with null at the
		/// first null entry.
		/// </summary>
		public virtual SummaryField getSummaryField(string fieldName)
		{
			bool condition = this.renderer.summaryFields == null;
			bool bl = condition;
			SummaryField result;
			if (bl)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < this.renderer.summaryFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					SummaryField summaryField = this.renderer.summaryFields[i];
					condition = (summaryField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					condition = summaryField.name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
					bl2 = condition;
					if (bl2)
					{
						result = summaryField;
						return result;
					}
					i++;
					condition = (i < this.renderer.summaryFields.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// An exception from reading a group field's name is logged and that entry is skipped, so
		/// the scan goes on to the next one.
		/// </summary>
		public virtual GroupField getGroupNameField(string fieldName)
		{
			bool condition = this.renderer.groupFields == null;
			bool bl = condition;
			GroupField result;
			if (bl)
			{
				result = null;
			}
			else
			{
				int i = 0;
				condition = (i < this.renderer.groupFields.Length);
				while (true)
				{
					bl = !condition;
					if (bl)
					{
						break;
					}
					GroupField groupField = this.renderer.groupFields[i];
					condition = (groupField == null);
					bool bl2 = condition;
					if (bl2)
					{
						result = null;
						return result;
					}
					try
					{
						string name = groupField.getName();
						bool flag = name != null && name.Equals(fieldName, StringComparison.OrdinalIgnoreCase);
						bool flag2 = flag;
						if (flag2)
						{
							result = groupField;
							return result;
						}
					}
					catch (System.Exception ex)
					{
						bool isDebug = BaseUtils.isDebug();
						bool flag3 = isDebug;
						if (flag3)
						{
							BaseUtils.debug("problems checking group name in Fields.getGroupNameField...");
						}
						BaseUtils.printStackTrace(ex);
					}
					i++;
					condition = (i < this.renderer.groupFields.Length);
				}
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Moves within the renderer's prompt array in place; see MoveField for the index rules.
		/// </summary>
		public virtual void movePromptField(int from, int to)
		{
			this.MoveField(from, to, this.renderer.GetPromptFields());
		}

		/// <summary>
		/// Needs exactly one datasource made of plain tables (fqg error otherwise) and creates the
		/// field with value type -1 on that datasource.
		/// </summary>
		public virtual SQLField addSQLField(string name, string sqlExpression)
		{
			bool flag = !this.onlyTablesAndOneConnection();
			bool flag2 = flag;
			if (flag2)
			{
				object[] array = new object[0];
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fqg, array);
			}
			return this.addSQLField(name, -1, sqlExpression, this.renderer.GetDatabaseTables().getDatasource(0));
		}

		/// <summary>
		/// The name is resolved through the renderer's FindField; an unresolved name reaches
		/// addSortField(Field, int) as null and ends in IllegalArgumentException.
		/// </summary>
		public virtual SortField addSortField(string name, int type)
		{
			Field field = this.renderer.FindField(true, name);
			return this.addSortField(field, type);
		}

		/// <summary>
		/// Adds a sort with type 0 and then attaches the formula that decides the sort direction.
		/// </summary>
		public virtual SortField addSortField(Field field, FormulaField formula)
		{
			SortField sortField = this.addSortField(field, 0);
			sortField.setSortDirectionFormula(formula);
			return sortField;
		}

		public virtual void moveSortField(int from, int to)
		{
			this.MoveField(from, to, this.renderer.sortFields);
		}

		/// <summary>
		/// Creates the listener list on first use; the same listener added twice is kept twice and
		/// notified twice.
		/// </summary>
		public virtual void addListener(RenderDataCache.FieldsRefreshListener frl)
		{
			bool condition = this.listenerList == null;
			bool flag = condition;
			if (flag)
			{
				this.listenerList = new EventListenerList();
			}
			this.listenerList.add(ClassLiteral<RenderDataCache.FieldsRefreshListener>.Value, frl);
		}

		public virtual void removeListener(RenderDataCache.FieldsRefreshListener frl)
		{
			bool condition = this.listenerList == null;
			bool flag = condition;
			if (!flag)
			{
				this.listenerList.remove(ClassLiteral<RenderDataCache.FieldsRefreshListener>.Value, frl);
			}
		}

		/// <summary>
		/// The function is created and registered by the renderer's userFunctions and only then
		/// given its formula.
		/// </summary>
		public virtual cytanor.report.formula.userfunctions.UserFunction addFunction(string name, string formula, int syntax)
		{
			cytanor.report.formula.userfunctions.FormulaUserFunction function = this.renderer.userFunctions.CreateFunction(name, syntax);
			function.setFormula(formula);
			return function;
		}

		/// <summary>
		/// Finds the field by reference in its type's collection and removes it with the matching
		/// remove method; returns whether it was found, and kinds that IndexOfField does not search
		/// give false.
		/// </summary>
		public virtual bool removeField(Field field)
		{
			int index = this.IndexOfField(field);
			if (index != -1)
			{
				switch (field.getType())
				{
				case 11:
					this.removeSummaryField(index);
					break;
				case 13:
					this.removeFormulaField(index);
					break;
				case 14:
					this.removeDatabaseField(index);
					break;
				case 15:
					this.removeSortField(index);
					break;
				case 16:
					this.removePromptField(index);
					break;
				case 17:
					this.removeSQLField(index);
					break;
				}
			}
			return index != -1;
		}

		/// <summary>
		/// Placeholder returned by ParseFieldElement when a field cannot be resolved: it is named
		/// "Unknown", has value type -1, writes no content and has a null value.
		/// </summary>
		[Serializable]
		public class UnknownField : Field
		{
			public UnknownField()
			{
				this.name = "Unknown";
				this.setValueType(-1);
			}

			/// <summary>
			/// Returns an UnknownField array of size i, so AppendField and RemoveFieldAt can build
			/// arrays of this type.
			/// </summary>
			internal override Field[] GetChildren(int i)
			{
				return new Fields.UnknownField[i];
			}

			protected internal override void WriteContent(PrintWriter pw, int i)
			{
			}

			public override void setName(string newValue)
			{
				this.name = newValue;
			}

			public override string getName()
			{
				return base.getName();
			}

			internal override object getValue()
			{
				return null;
			}
		}
	}
}
