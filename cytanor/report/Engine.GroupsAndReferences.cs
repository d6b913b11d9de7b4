/*
 * Handles a report engine's data binding, its reference graph, its groups and its prompts.
 * InitializeReferences first clears references on every subreport and then on the main report, and
 * only then sets them again in the same order, using resetReferences and setReferences on this
 * engine. setData loads column names and row arrays into the model's data source. If no columns
 * are given, ApplyFieldNames builds them from the record list and SQL fields. removeGroup detaches
 * summaries, fields and the group name field from a group, then rebuilds the groups array without
 * it.
 */
using System;
using System.Runtime.Serialization;
using cytanor.report.i18n;

namespace cytanor.report
{
	public partial class Engine : java.lang.Object, ReportGenerator, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface, ISerializable
	{
		/// <summary>
		/// Used when setData gets null columns: logs a warning and builds a name list instead.
		/// Because the rebuilt array is never null, the nested setData call takes the non-null
		/// branch and installs an empty row source rather than recursing again.
		/// </summary>
		private void ApplyFieldNames()
		{
			BaseUtils.warning(new java.lang.StringBuilder().append("[Engine.setData] ReportID: ").append(ReportModel.subreportId).append(". Array of columns is null.").toString());
			// One shared index runs through both loops, so the SQL field names come after all the
			// record field names.
			string[] names = new string[ReportModel.GetRecordList().Size() + ReportModel.sqlFields.Length];
			int index = 0;
			for (int i = 0; i < ReportModel.GetRecordList().Size(); ++i)
			{
				names[index] = ReportModel.GetRecordList().GetField(i).getName();
				index++;
			}
			for (int j = 0; j < ReportModel.sqlFields.Length; ++j)
			{
				names[index] = ReportModel.sqlFields[j].getName();
				index++;
			}
			setData(names, null);
		}

		/// <summary>
		/// Starts from "Query" and collects the alias of every table source in every datasource,
		/// then compares them case-insensitively; a taken name moves to "Query_1", "Query_2" and so
		/// on. For example, if "Query" and "query_1" exist, the result is "Query_2". With no
		/// DatabaseTables, "Query" is returned unchecked.
		/// </summary>
		private string CreateUniqueTableAlias()
		{
			string baseAlias = "Query";
			string alias = baseAlias;
			int suffix = 1;
			bool searching = true;
			DatabaseTables tables = getDatabaseTables();
			if (null != tables)
			{
				while (searching)
				{
					// The alias list is rebuilt on every pass, because each new candidate must be
					// checked against the full set.
					cytanor.lib.list.StringList aliases = new cytanor.lib.list.StringList();
					int datasourceCount = tables.getDatasourceCount();
					for (int i = 0; i < datasourceCount; ++i)
					{
						Datasource datasource = tables.getDatasource(i);
						for (int j = 0; j < datasource.getTableSourceCount(); ++j)
							aliases.addElement(datasource.getTableSource(j).getAlias());
					}
					if (aliases.containsIgnoreCase(alias))
					{
						java.lang.StringBuilder builder = new java.lang.StringBuilder().append(baseAlias).append("_");
						int number = suffix;
						suffix++;
						alias = builder.append(number).toString();
					}
					else
						searching = false;
				}
			}
			return alias;
		}

		/// <summary>
		/// An empty or missing list of enabled formats allows every format. Otherwise the current
		/// ExportFormat is normalized and compared case-insensitively against each entry. If
		/// nothing matches, an ExportFormatNotAllowed exception is thrown with the normalized
		/// format and the report URL.
		/// </summary>
		private void ValidateExportFormat()
		{
			string[] enabledFormats = getReportProperties().getEnabledFormats();
			if (enabledFormats == null || enabledFormats.Length == 0)
				return;
			string format = ExportFormat;
			// Several format spellings share one entry: "data" checks as "csv", any "ps…" as "ps",
			// and any "htm…" (such as "html") as "htm".
			if (java.lang.String.instancehelper_equals(format, "data"))
				format = "csv";
			else
				if (java.lang.String.instancehelper_startsWith(format, "ps"))
					format = "ps";
				else
					if (java.lang.String.instancehelper_startsWith(format, "htm"))
						format = "htm";
			for (int i = 0; i < enabledFormats.Length; ++i)
				if (java.lang.String.instancehelper_equalsIgnoreCase(enabledFormats[i], format))
					return;
			throw ReportExceptionFactory.createReportException(ReportErrorCode.ExportFormatNotAllowed, new object[] { format, ReportModel.reportUrl });
		}

		/// <summary>
		/// Walks every element of every section. For elements of type 39, which are cast to
		/// Subreport, each link's sub field is resolved. Then formula fields are compacted on the
		/// main report and on each non-null subreport.
		/// </summary>
		private void ResetSubreportFields()
		{
			java.util.ArrayList sections = ReportModel.GetSections();
			for (int i = 0; i < sections.size(); ++i)
			{
				Section section = (Section)sections.@get(i);
				Element[] elements = section.getElements();
				for (int j = 0; j < elements.Length; ++j)
				{
					Element element = elements[j];
					if (element.type == 39)
					{
						SubreportLink[] links = ((Subreport)element).SubreportLinks;
						for (int k = 0; k < links.Length; ++k)
						{
							SubreportLink link = links[k];
							// A link that fails to resolve is only logged, so the remaining links
							// and the compaction still run.
							try
							{
								link.getSubField();
							}
							catch (ReportException ex)
							{
								BaseUtils.printStackTrace(ex);
							}
						}
					}
				}
			}
			getFields().CompactFormulaFields();
			if (ReportModel.subReports != null)
				for (int i = 0; i < ReportModel.subReports.size(); ++i)
				{
					ReportRendererBase subreport = (ReportRendererBase)ReportModel.subReports.@get(i);
					if (subreport == null)
						continue;
					Fields fields = subreport.getFields();
					// A subreport without a Fields object gets a new one built for it before
					// compaction.
					if (fields == null)
						fields = new Fields(subreport);
					fields.CompactFormulaFields();
				}
		}

		/// <summary>
		/// Calling this a second time after it has completed throws. Every report is reset before
		/// any report is set, so no setReferences call runs while another report still holds its
		/// old references. Progress is marked with SetCurrentIndex(1) at the start and
		/// SetCurrentIndex(2) at the end.
		/// </summary>
		internal virtual void InitializeReferences()
		{
			if (GetReferenceState() == 2)
			{
				throw new java.lang.IllegalStateException("references already initialized");
			}
			this.SetCurrentIndex(1);
			long start = java.lang.System.currentTimeMillis();
			for (int i = 0; i < getSubReportCount(); ++i)
				getSubReport(i).resetReferences();
			resetReferences();
			for (int i = 0; i < getSubReportCount(); ++i)
				getSubReport(i).setReferences();
			setReferences();
			// Elapsed time is logged only for the main report and only in debug mode.
			if (ReportModel.IsMainReport() && BaseUtils.isDebug())
			{
				java.lang.Long elapsed = java.lang.Long.valueOf(java.lang.System.currentTimeMillis() - start);
				BaseUtils.debug(Msg.getMsg("initRefCounter", new object[] { elapsed }));
			}
			this.SetCurrentIndex(2);
		}

		internal virtual int GetReferenceState()
		{
			return ReferenceState;
		}

		/// <summary>
		/// Maps an area code and an offset to a group header or footer. The code is i1 minus 5:
		/// even codes pick the Header, odd codes the Footer, and half the code plus i2 gives the
		/// group index. For example, i1=8 and i2=1 give code 3 and index 1+1=2, so the result is
		/// groups[2].Footer. Negative codes, indexes past Length-2, missing groups and groups whose
		/// area pair type is not 30 all return null.
		/// </summary>
		private Area GetGroupArea(int i1, int i2)
		{
			if (ReportModel.GetGroups() == null)
				return null;
			int code = i1 - 5;
			if (code < 0)
				return null;
			int side = code % 2;
			int groupIndex = (code - side) / 2 + i2;
			if (groupIndex > ReportModel.GetGroups().Length - 2)
				return null;
			Group group = ReportModel.GetGroups()[groupIndex];
			if (group == null || group.getAreaPairType() != 30)
				return null;
			return code % 2 == 0 ? group.Header : group.Footer;
		}

		/// <summary>
		/// The bool-to-int-to-bool round trip passes b through unchanged. A ReportException is
		/// printed and not rethrown.
		/// </summary>
		internal virtual void SetReportFlag(bool b)
		{
			try
			{
				int bR = b ? 1 : 0;
				getReportProperties().SetReportFlag(bR != 0);
			}
			catch (ReportException ex)
			{
				BaseUtils.printStackTrace(ex);
			}
		}

		internal virtual void SetFieldsAutoUpdate(bool b)
		{
			try
			{
				// isFalse is the inverse of b, so b=true turns references off.
				bool isFalse = (b ? 0 : 1) != 0;
				getFields().SetReferencesEnabled(isFalse);
			}
			catch (ReportException ex)
			{
				// A failure is reported only in paranoid mode and is otherwise silent.
				if (BaseUtils.isParanoid())
					BaseUtils.paranoid("Engine: Could not set auto-update on Fields. The Fields object is currently not available.");
			}
		}

		/// <summary>
		/// Unknown group numbers are ignored. A null summaryFields array is replaced by an empty
		/// one so the loop below can run.
		/// </summary>
		public virtual void removeGroup(int grNum)
		{
			EnsureNotDisposed();
			Group group = getGroup(grNum);
			if (group == null)
				return;
			if (ReportModel.summaryFields == null)
				ReportModel.summaryFields = new SummaryField[0];
			for (int i = 0; i < ReportModel.summaryFields.Length; ++i)
			{
				int changed = 0;
				SummaryField summary = ReportModel.summaryFields[i];
				if (summary.getGroup() == group)
				{
					summary.setChangeField(null);
					changed = 1;
				}
				if (summary.ResetGroup == group)
				{
					summary.setResetField(null);
					changed = 1;
				}
				if (changed != 0)
				{
					string secondName;
					i += -1;
					// The summary name is regenerated only when the group field's name appears
					// after position 0 of the current name.
					if (java.lang.String.instancehelper_indexOf(summary.name, group.getField().name) > 0)
					{
						secondName = null;
						if (summary.SecondField != null)
							secondName = summary.SecondField.name;
						summary.name = SummaryField.generateName(summary.getField().name, null, summary.SummaryOperationCode, secondName);
					}
				}
			}
			// Only fields that point back to this exact group lose it; other referenced objects
			// are left alone.
			ReferencedObject[] referencedObjects = group.getReferencedObjects();
			for (int i = 0; i < referencedObjects.Length; ++i)
				if (referencedObjects[i] is Field)
				{
					Field field = (Field)referencedObjects[i];
					if (java.lang.Object.instancehelper_equals(group, field.getGroup()))
						field.setGroup(null);
				}
			group.refreshAreas();
			group.resetReferences();
			if (group.groupNameField != null)
				group.groupNameField.resetReferences();
			group.parentField = null;
			// The name field's index is read before the field is detached, then used to remove it
			// from Fields.
			int nameFieldIndex = -1;
			if (group.groupNameField != null)
				nameFieldIndex = group.groupNameField.indexOf();
			if (nameFieldIndex > -1)
				getFields().RemoveGroupNameFieldAt(nameFieldIndex);
			if (group.groupNameField != null)
				group.groupNameField.setGroup(null);
			group.groupNameField = null;
			// The main report (subreportId 0) shifts the source index by one. Trace for the main
			// report with 5 groups and grNum 1: old[0] and old[1] are kept, old[3] moves to slot 2
			// and old[4] to slot 3, so old[2] is dropped. The last group is always copied into the
			// last slot.
			Group[] groups = new Group[ReportModel.GetGroups().Length - 1];
			int offset = 0;
			if (ReportModel.subreportId == 0)
				offset = 1;
			for (int i = 0; i < grNum + offset; ++i)
				groups[i] = ReportModel.GetGroups()[i];
			for (int i = grNum + offset + 1; i < groups.Length; ++i)
				groups[i - 1] = ReportModel.GetGroups()[i];
			groups[groups.Length - 1] = ReportModel.GetGroups()[ReportModel.GetGroups().Length - 1];
			ReportModel.SetGroups(groups);
		}

		/// <summary>
		/// Clears references in this order: table sources, joins, the SF and GF formula fields,
		/// formula fields, group name fields, SQL expression fields, summary fields, sort fields,
		/// groups, then prompts.
		/// </summary>
		internal virtual void resetReferences()
		{
			TablesourceList tableSources = ReportModel.GetDatabaseTables().GetTableSources();
			for (int i = 0; i < tableSources.size(); ++i)
				((TableSource)tableSources.@get(i)).resetReferences();
			if (ReportModel.GetDatabaseTables().GetJoins() != null)
				for (int i = 0; i < ReportModel.GetDatabaseTables().GetJoins().size(); ++i)
					((Join)ReportModel.GetDatabaseTables().GetJoins().@get(i)).resetReferences();
			FormulaField sfField = getSFField();
			if (sfField != null)
				sfField.resetReferences();
			FormulaField gfField = getGFField();
			if (gfField != null)
				gfField.resetReferences();
			Fields fields = getFields();
			int formulaCount = fields.getFormulaFieldsCount();
			for (int i = 0; i < formulaCount; ++i)
				fields.getFormulaField(i).resetReferences();
			int groupNameCount = fields.getGroupNameFieldsCount();
			for (int i = 0; i < groupNameCount; ++i)
				fields.getGroupNameField(i).resetReferences();
			int sqlIndex = 0;
			while (true)
			{
				if (sqlIndex >= fields.getSQLExpressionFieldsCount())
					break;
				fields.getSQLExpressionField(sqlIndex).resetReferences();
				sqlIndex++;
			}
			int summaryIndex = 0;
			while (true)
			{
				if (summaryIndex >= fields.getSummaryFieldsCount())
					break;
				fields.getSummaryField(summaryIndex).resetReferences();
				summaryIndex++;
			}
			int sortIndex = 0;
			while (true)
			{
				if (sortIndex >= fields.getSortFieldsCount())
					break;
				fields.getSortField(sortIndex).resetReferences();
				sortIndex++;
			}
			Group[] groups = ReportModel.GetGroups();
			for (int i = 0; i < groups.Length; ++i)
				groups[i].resetReferences();
			int promptIndex = 0;
			while (true)
			{
				if (promptIndex >= fields.getPromptFieldsCount())
					break;
				fields.getPromptField(promptIndex).resetReferences();
				promptIndex++;
			}
		}

		/// <summary>
		/// The filter is enabled before any data is loaded. With null columns, names come from
		/// ApplyFieldNames and the data argument is ignored.
		/// </summary>
		public virtual void setData(string[] columns, object[][] data)
		{
			EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("[Engine.setData] with array for id: ").append(ReportModel.subreportId).toString());
			ReportRowProcessor dataSource = ReportModel.GetDataSource();
			dataSource.SetFilterEnabled(true);
			if (columns == null)
				ApplyFieldNames();
			else
			{
				ReportModel.GetDataSource().LoadFields(columns);
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(new java.lang.StringBuilder().append("[Engine.setData] number of Fields: ").append(columns.Length).toString());
				}
				if (data != null)
				{
					if (BaseUtils.isDebug())
					{
						int rowCount = data.Length;
						int columnCount = 0;
						// The debug column count comes from the first row only, and is 0 when
						// there are no rows or the first row is null.
						if (rowCount > 0 && data[0] != null)
							columnCount = data[0].Length;
						BaseUtils.debug(new java.lang.StringBuilder().append("[Engine.setData] data array with ").append(columnCount).append(" columns and ").append(rowCount).append(" rows.").toString());
					}
					if (cytanor.lib.util.DotNetUtils.isDotNet())
						ConvertDataToJava(data);
					// The row source gets a clone of the outer array, so later changes to the
					// caller's array do not replace rows. The row arrays inside are still shared.
					dataSource.SetRowSource2(new cytanor.report.rowsource.ArrayRowSource((object[][])data.Clone(), dataSource));
				}
				else
				{
					if (BaseUtils.isDebug())
						BaseUtils.debug("[Engine.setData] array 'data' is null");
					// Null data still installs an empty ArrayRowSource, so the data source always
					// ends with a row source.
					dataSource.SetRowSource2(new cytanor.report.rowsource.ArrayRowSource());
				}
				// The row source built above becomes the active one only at this point.
				dataSource.SetRowSource(dataSource.GetRowSource2());
			}
		}

		public virtual void setData(string[] columns, object[][] data, bool longColumnNames)
		{
			EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("[Engine.setData] with array and long column name for id: ").append(ReportModel.subreportId).toString());
			if (columns == null)
				ApplyFieldNames();
			else
			{
				// Each column without a dot is replaced, in the caller's array, by the first
				// record field whose name ends with "." plus that column. For example, "Amount"
				// can become "Orders.Amount". Columns that already contain a dot, or that match no
				// field, stay as they are.
				for (int i = 0; i < columns.Length; ++i)
				{
					string column = columns[i];
					if (java.lang.String.instancehelper_indexOf(column, ".") < 0)
					{
						string suffix = new java.lang.StringBuilder().append(".").append(column).toString();
						for (int j = 0; j < ReportModel.GetRecordList().Size(); ++j)
						{
							string fieldName = ReportModel.GetRecordList().GetField(j).name;
							if (java.lang.String.instancehelper_endsWith(fieldName, suffix))
							{
								columns[i] = fieldName;
								break;
							}
						}
					}
				}
				setData(columns, data);
			}
		}

		public virtual void setErrorMsg(string msg)
		{
			ErrorMessage = msg;
		}

		public virtual void setMetaProperties(java.util.Properties props)
		{
			// Null is rejected so MetaProperties always holds a properties object.
			if (props == null)
			{
				throw new java.lang.IllegalArgumentException("null not allowed");
			}
			MetaProperties = props;
		}

		/// <summary>
		/// The index runs across the main report's prompts and then each subreport's prompts in
		/// order. For example, with 2 main prompts and 3 prompts in subreports[0], index 3 becomes
		/// index 1 of subreports[0].
		/// </summary>
		public virtual void setPrompt(string prompt, int i)
		{
			EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set Prompt[").append(i).append("]: ").append(prompt).toString());
			if (i < 0)
			{
				BaseUtils.info("Prompt Index out of range");
				return;
			}
			ReportRendererBase report = ReportModel;
			int subreportIndex = 0;
			while (true)
			{
				if (i < report.GetPromptFields().Length || ReportModel.subReports == null)
					break;
				i -= report.GetPromptFields().Length;
				report = null;
				if (ReportModel.subReports.size() <= subreportIndex)
					break;
				java.util.ArrayList subReports = ReportModel.subReports;
				int index = subreportIndex;
				subreportIndex = index + 1;
				report = (ReportRendererBase)subReports.@get(index);
			}
			// A negative index or one past the last subreport is only logged, but a null prompt
			// slot at a valid index throws.
			if (report == null || i >= report.GetPromptFields().Length)
			{
				BaseUtils.info("Prompt Index out of range");
				return;
			}
			PromptField promptField = report.GetPromptFields()[i];
			if (promptField == null)
			{
				throw new java.lang.IllegalStateException(new java.lang.StringBuilder().append("No PromptField for ").append(prompt).append(" at r.prompts[").append(i).append("]").toString());
			}
			ApplyPromptValue(promptField, prompt);
		}

		/// <summary>
		/// Mirrors resetReferences over the same objects, except that prompt fields are set before
		/// groups here.
		/// </summary>
		internal virtual void setReferences()
		{
			TablesourceList tableSources = ReportModel.GetDatabaseTables().GetTableSources();
			for (int i = 0; i < tableSources.size(); ++i)
				((TableSource)tableSources.@get(i)).setReferences();
			if (ReportModel.GetDatabaseTables().GetJoins() != null)
				for (int i = 0; i < ReportModel.GetDatabaseTables().GetJoins().size(); ++i)
					((Join)ReportModel.GetDatabaseTables().GetJoins().@get(i)).setReferences();
			FormulaField sfField = getSFField();
			if (sfField != null)
				sfField.setReferences();
			FormulaField gfField = getGFField();
			if (gfField != null)
				gfField.setReferences();
			Fields fields = getFields();
			for (int i = 0; i < fields.getFormulaFieldsCount(); ++i)
				fields.getFormulaField(i).setReferences();
			for (int i = 0; i < fields.getGroupNameFieldsCount(); ++i)
				fields.getGroupNameField(i).setReferences();
			int sqlIndex = 0;
			while (true)
			{
				if (sqlIndex >= fields.getSQLExpressionFieldsCount())
					break;
				fields.getSQLExpressionField(sqlIndex).setReferences();
				sqlIndex++;
			}
			int summaryIndex = 0;
			while (true)
			{
				if (summaryIndex >= fields.getSummaryFieldsCount())
					break;
				fields.getSummaryField(summaryIndex).setReferences();
				summaryIndex++;
			}
			int sortIndex = 0;
			while (true)
			{
				if (sortIndex >= fields.getSortFieldsCount())
					break;
				fields.getSortField(sortIndex).setReferences();
				sortIndex++;
			}
			int promptIndex = 0;
			while (true)
			{
				if (promptIndex >= fields.getPromptFieldsCount())
					break;
				fields.getPromptField(promptIndex).setReferences();
				promptIndex++;
			}
			Group[] groups = ReportModel.GetGroups();
			for (int i = 0; i < groups.Length; ++i)
				groups[i].setReferences();
		}
	}
}
