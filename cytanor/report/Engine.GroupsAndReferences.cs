using System;
using System.Runtime.Serialization;
using cytanor.report.i18n;

namespace cytanor.report
{
	public partial class Engine : java.lang.Object, ReportGenerator, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface, ISerializable
	{
		private void ApplyFieldNames()
		{
			BaseUtils.warning(new java.lang.StringBuilder().append("[Engine.setData] ReportID: ").append(ReportModel.subreportId).append(". Array of columns is null.").toString());
			// Column names are the record list fields followed by the SQL fields, in that order.
			// They are passed back with null data, which gives an empty row source.
			string[] cq = new string[ReportModel.GetRecordList().Size() + ReportModel.sqlFields.Length];
			int cr = 0;
			for (int cs = 0; cs < ReportModel.GetRecordList().Size(); ++cs)
			{
				cq[cr] = ReportModel.GetRecordList().GetField(cs).getName();
				cr++;
			}
			for (int ct = 0; ct < ReportModel.sqlFields.Length; ++ct)
			{
				cq[cr] = ReportModel.sqlFields[ct].getName();
				cr++;
			}
			setData(cq, null);
		}

		/// <summary>
		/// Returns "Query" if that alias is free, otherwise "Query_1", "Query_2" and so on,
		/// compared case-insensitively against every table source alias. The alias list is rebuilt
		/// on each pass. Without database tables, "Query" is returned unchecked.
		/// </summary>
		private string CreateUniqueTableAlias()
		{
			string cq = "Query";
			string cr = cq;
			int cs = 1;
			bool ct = true;
			DatabaseTables cu = getDatabaseTables();
			if (null != cu)
			{
				while (ct)
				{
					cytanor.lib.list.StringList cv = new cytanor.lib.list.StringList();
					int cw = cu.getDatasourceCount();
					for (int cx = 0; cx < cw; ++cx)
					{
						Datasource cy = cu.getDatasource(cx);
						for (int cz = 0; cz < cy.getTableSourceCount(); ++cz)
							cv.addElement(cy.getTableSource(cz).getAlias());
					}
					if (cv.containsIgnoreCase(cr))
					{
						java.lang.StringBuilder da = new java.lang.StringBuilder().append(cq).append("_");
						int db = cs;
						cs++;
						cr = da.append(db).toString();
					}
					else
						ct = false;
				}
			}
			return cr;
		}

		private void ValidateExportFormat()
		{
			// A null or empty list of enabled formats allows every export format, so no check is
			// made.
			string[] cq = getReportProperties().getEnabledFormats();
			if (cq == null || cq.Length == 0)
				return;
			// Format names are normalized before matching: "data" is checked as "csv", and any
			// name starting with "ps" or "htm" is checked as that prefix. The match is
			// case-insensitive, and the exception reports the normalized name.
			string cr = ExportFormat;
			if (java.lang.String.instancehelper_equals(cr, "data"))
				cr = "csv";
			else
				if (java.lang.String.instancehelper_startsWith(cr, "ps"))
					cr = "ps";
				else
					if (java.lang.String.instancehelper_startsWith(cr, "htm"))
						cr = "htm";
			for (int cs = 0; cs < cq.Length; ++cs)
				if (java.lang.String.instancehelper_equalsIgnoreCase(cq[cs], cr))
					return;
			throw ReportExceptionFactory.createReportException(ReportErrorCode.ExportFormatNotAllowed, new object[] { cr, ReportModel.reportUrl });
		}

		private void ResetSubreportFields()
		{
			java.util.ArrayList cq = ReportModel.GetSections();
			for (int cr = 0; cr < cq.size(); ++cr)
			{
				Section cs = (Section)cq.@get(cr);
				Element[] ct = cs.getElements();
				for (int cu = 0; cu < ct.Length; ++cu)
				{
					Element cv = ct[cu];
					if (cv.type == 39)
					{
						SubreportLink[] cw = ((Subreport)cv).SubreportLinks;
						for (int cx = 0; cx < cw.Length; ++cx)
						{
							SubreportLink cy = cw[cx];
							// The lookup is made for each link and any failure is only logged, so
							// one broken link does not stop the others.
							try
							{
								cy.getSubField();
							}
							catch (ReportException da)
							{
								BaseUtils.printStackTrace(da);
							}
						}
					}
				}
			}
			// Formula fields are compacted for the main report and for every non-null subreport. A
			// subreport without Fields gets a new Fields object first.
			getFields().CompactFormulaFields();
			if (ReportModel.subReports != null)
				for (int db = 0; db < ReportModel.subReports.size(); ++db)
				{
					ReportRendererBase dc = (ReportRendererBase)ReportModel.subReports.@get(db);
					if (dc == null)
						continue;
					Fields dd = dc.getFields();
					if (dd == null)
						dd = new Fields(dc);
					dd.CompactFormulaFields();
				}
		}

		/// <summary>
		/// Every reference is reset before any is set again, with subreports handled ahead of the
		/// main report. The state is 1 while this runs and 2 afterwards, and calling it again in
		/// state 2 throws.
		/// </summary>
		internal virtual void InitializeReferences()
		{
			if (GetReferenceState() == 2)
			{
				string cq = "references already initialized";
				throw new java.lang.IllegalStateException(cq);
			}
			this.SetCurrentIndex(1);
			long cr = java.lang.System.currentTimeMillis();
			for (int cs = 0; cs < getSubReportCount(); ++cs)
				getSubReport(cs).resetReferences();
			resetReferences();
			for (int ct = 0; ct < getSubReportCount(); ++ct)
				getSubReport(ct).setReferences();
			setReferences();
			if (ReportModel.IsMainReport() && BaseUtils.isDebug())
			{
				java.lang.Long cu = java.lang.Long.valueOf(java.lang.System.currentTimeMillis() - cr);
				BaseUtils.debug(Msg.getMsg("initRefCounter", new object[] { cu }));
			}
			this.SetCurrentIndex(2);
		}

		internal virtual int GetReferenceState()
		{
			return ReferenceState;
		}

		private Area GetGroupArea(int i1, int i2)
		{
			if (ReportModel.GetGroups() == null)
				return null;
			// The area codes start at 5 and alternate header and footer for each group. For
			// example, with i2 = 0, code 7 gives group 1's header and code 8 gives group 1's
			// footer. The last group is never returned, because the index must stay at or below
			// Length - 2.
			int cq = i1 - 5;
			if (cq < 0)
				return null;
			int cr = cq % 2;
			int cs = (cq - cr) / 2 + i2;
			if (cs > ReportModel.GetGroups().Length - 2)
				return null;
			Group cu = ReportModel.GetGroups()[cs];
			if (cu == null || cu.getAreaPairType() != 30)
				return null;
			return cq % 2 == 0 ? cu.Header : cu.Footer;
		}

		internal virtual void SetReportFlag(bool b)
		{
			try
			{
				int bR = b ? 1 : 0;
				getReportProperties().SetReportFlag(bR != 0);
			}
			catch (ReportException cr)
			{
				BaseUtils.printStackTrace(cr);
			}
		}

		internal virtual void SetFieldsAutoUpdate(bool b)
		{
			try
			{
				// The flag is inverted: passing true disables reference updates on Fields.
				bool isFalse = (b ? 0 : 1) != 0;
				getFields().SetReferencesEnabled(isFalse);
			}
			catch (ReportException cr)
			{
				// A missing Fields object is not an error here, and it is reported only in
				// paranoid mode.
				if (BaseUtils.isParanoid())
					BaseUtils.paranoid("Engine: Could not set auto-update on Fields. The Fields object is currently not available.");
			}
		}

		/// <summary>
		/// Detaches the group from summary fields, fields and its group name field before dropping
		/// it from the group array. An unknown group number does nothing.
		/// </summary>
		public virtual void removeGroup(int grNum)
		{
			EnsureNotDisposed();
			Group cq = getGroup(grNum);
			if (cq == null)
				return;
			if (ReportModel.summaryFields == null)
				ReportModel.summaryFields = new SummaryField[0];
			for (int cr = 0; cr < ReportModel.summaryFields.Length; ++cr)
			{
				int cs = 0;
				SummaryField ct = ReportModel.summaryFields[cr];
				if (ct.getGroup() == cq)
				{
					ct.setChangeField(null);
					cs = 1;
				}
				if (ct.ResetGroup == cq)
				{
					ct.setResetField(null);
					cs = 1;
				}
				if (cs != 0)
				{
					string cu;
					cr += -1;
					if (java.lang.String.instancehelper_indexOf(ct.name, cq.getField().name) > 0)
					{
						cu = null;
						if (ct.SecondField != null)
							cu = ct.SecondField.name;
						ct.name = SummaryField.generateName(ct.getField().name, null, ct.SummaryOperationCode, cu);
					}
				}
			}
			ReferencedObject[] cv = cq.getReferencedObjects();
			for (int cw = 0; cw < cv.Length; ++cw)
				if (cv[cw] is Field)
				{
					Field cx = (Field)cv[cw];
					if (java.lang.Object.instancehelper_equals(cq, cx.getGroup()))
						cx.setGroup(null);
				}
			cq.refreshAreas();
			cq.resetReferences();
			if (cq.groupNameField != null)
				cq.groupNameField.resetReferences();
			cq.parentField = null;
			int cy = -1;
			if (cq.groupNameField != null)
				cy = cq.groupNameField.indexOf();
			if (cy > -1)
				getFields().RemoveGroupNameFieldAt(cy);
			if (cq.groupNameField != null)
				cq.groupNameField.setGroup(null);
			cq.groupNameField = null;
			// The new array is one shorter, and the final group is always copied back into the
			// last slot. In the main report (subreportId 0), the copy is offset by one, so grNum
			// counts from the second entry.
			Group[] cz = new Group[ReportModel.GetGroups().Length - 1];
			int da = 0;
			if (ReportModel.subreportId == 0)
				da = 1;
			for (int db = 0; db < grNum + da; ++db)
				cz[db] = ReportModel.GetGroups()[db];
			for (int dc = grNum + da + 1; dc < cz.Length; ++dc)
				cz[dc - 1] = ReportModel.GetGroups()[dc];
			cz[cz.Length - 1] = ReportModel.GetGroups()[ReportModel.GetGroups().Length - 1];
			ReportModel.SetGroups(cz);
		}

		/// <summary>
		/// This visits the same objects as setReferences, so any kind of object added to one should
		/// be added to the other.
		/// </summary>
		internal virtual void resetReferences()
		{
			TablesourceList cq = ReportModel.GetDatabaseTables().GetTableSources();
			for (int cr = 0; cr < cq.size(); ++cr)
				((TableSource)cq.@get(cr)).resetReferences();
			if (ReportModel.GetDatabaseTables().GetJoins() != null)
				for (int cs = 0; cs < ReportModel.GetDatabaseTables().GetJoins().size(); ++cs)
					((Join)ReportModel.GetDatabaseTables().GetJoins().@get(cs)).resetReferences();
			FormulaField ct = getSFField();
			if (ct != null)
				ct.resetReferences();
			FormulaField cu = getGFField();
			if (cu != null)
				cu.resetReferences();
			Fields cv = getFields();
			int cw = cv.getFormulaFieldsCount();
			for (int cx = 0; cx < cw; ++cx)
				cv.getFormulaField(cx).resetReferences();
			int cy = cv.getGroupNameFieldsCount();
			for (int cz = 0; cz < cy; ++cz)
				cv.getGroupNameField(cz).resetReferences();
			int da = 0;
			while (true)
			{
				if (da >= cv.getSQLExpressionFieldsCount())
					break;
				cv.getSQLExpressionField(da).resetReferences();
				da++;
			}
			int db = 0;
			while (true)
			{
				if (db >= cv.getSummaryFieldsCount())
					break;
				cv.getSummaryField(db).resetReferences();
				db++;
			}
			int dc = 0;
			while (true)
			{
				if (dc >= cv.getSortFieldsCount())
					break;
				cv.getSortField(dc).resetReferences();
				dc++;
			}
			Group[] dd = ReportModel.GetGroups();
			for (int de = 0; de < dd.Length; ++de)
				dd[de].resetReferences();
			int df = 0;
			while (true)
			{
				if (df >= cv.getPromptFieldsCount())
					break;
				cv.getPromptField(df).resetReferences();
				df++;
			}
		}

		public virtual void setData(string[] columns, object[][] data)
		{
			EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("[Engine.setData] with array for id: ").append(ReportModel.subreportId).toString());
			ReportRowProcessor cq = ReportModel.GetDataSource();
			cq.SetFilterEnabled(true);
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
						int cr = data.Length;
						int cs = 0;
						if (cr > 0 && data[0] != null)
							cs = data[0].Length;
						BaseUtils.debug(new java.lang.StringBuilder().append("[Engine.setData] data array with ").append(cs).append(" columns and ").append(cr).append(" rows.").toString());
					}
					// On .NET, the values are converted in place before the row source is built.
					if (cytanor.lib.util.DotNetUtils.isDotNet())
						ConvertDataToJava(data);
					// Only the outer array is cloned, so the rows themselves are still shared with
					// the caller.
					cq.SetRowSource2(new cytanor.report.rowsource.ArrayRowSource((object[][])data.Clone(), (IReportDataView)cq));
				}
				else
				{
					if (BaseUtils.isDebug())
						BaseUtils.debug("[Engine.setData] array 'data' is null");
					cq.SetRowSource2(new cytanor.report.rowsource.ArrayRowSource());
				}
				((GroupedRowSource)cq).SetRowSource(cq.GetRowSource2());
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
				// Short column names, which contain no dot, are replaced by the first record field
				// ending in "." plus that name. This writes into the caller's columns array. Names
				// that match no field stay unchanged.
				for (int cr = 0; cr < columns.Length; ++cr)
				{
					string cs = columns[cr];
					if (java.lang.String.instancehelper_indexOf(cs, ".") < 0)
					{
						string ct = new java.lang.StringBuilder().append(".").append(cs).toString();
						for (int cu = 0; cu < ReportModel.GetRecordList().Size(); ++cu)
						{
							string cv = ReportModel.GetRecordList().GetField(cu).name;
							if (java.lang.String.instancehelper_endsWith(cv, ct))
							{
								columns[cr] = cv;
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
			// Null is rejected here so that MetaProperties always holds an object.
			if (props == null)
			{
				string cq = "null not allowed";
				throw new java.lang.IllegalArgumentException(cq);
			}
			MetaProperties = props;
		}

		/// <summary>
		/// The index i counts across the main report's prompts first, then each subreport's prompts
		/// in list order. For example, with 3 main prompts and 2 in the first subreport, i = 4
		/// selects that subreport's prompt 1. An index past every list only logs a message; a null
		/// slot throws.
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
			ReportRendererBase cq = ReportModel;
			int cr = 0;
			while (true)
			{
				if (i < cq.GetPromptFields().Length || ReportModel.subReports == null)
					break;
				i -= cq.GetPromptFields().Length;
				cq = null;
				if (ReportModel.subReports.size() <= cr)
					break;
				java.util.ArrayList ct = ReportModel.subReports;
				int cu = cr;
				cr = cu + 1;
				cq = (ReportRendererBase)ct.@get(cu);
			}
			if (cq == null || i >= cq.GetPromptFields().Length)
			{
				BaseUtils.info("Prompt Index out of range");
				return;
			}
			PromptField cv = cq.GetPromptFields()[i];
			if (cv == null)
			{
				string cw = new java.lang.StringBuilder().append("No PromptField for ").append(prompt).append(" at r.prompts[").append(i).append("]").toString();
				throw new java.lang.IllegalStateException(cw);
			}
			ApplyPromptValue(cv, prompt);
		}

		internal virtual void setReferences()
		{
			TablesourceList cq = ReportModel.GetDatabaseTables().GetTableSources();
			for (int cr = 0; cr < cq.size(); ++cr)
				((TableSource)cq.@get(cr)).setReferences();
			if (ReportModel.GetDatabaseTables().GetJoins() != null)
				for (int cs = 0; cs < ReportModel.GetDatabaseTables().GetJoins().size(); ++cs)
					((Join)ReportModel.GetDatabaseTables().GetJoins().@get(cs)).setReferences();
			FormulaField ct = getSFField();
			if (ct != null)
				ct.setReferences();
			FormulaField cu = getGFField();
			if (cu != null)
				cu.setReferences();
			Fields cv = getFields();
			for (int cw = 0; cw < cv.getFormulaFieldsCount(); ++cw)
				cv.getFormulaField(cw).setReferences();
			for (int cx = 0; cx < cv.getGroupNameFieldsCount(); ++cx)
				cv.getGroupNameField(cx).setReferences();
			int cy = 0;
			while (true)
			{
				if (cy >= cv.getSQLExpressionFieldsCount())
					break;
				cv.getSQLExpressionField(cy).setReferences();
				cy++;
			}
			int cz = 0;
			while (true)
			{
				if (cz >= cv.getSummaryFieldsCount())
					break;
				cv.getSummaryField(cz).setReferences();
				cz++;
			}
			int da = 0;
			while (true)
			{
				if (da >= cv.getSortFieldsCount())
					break;
				cv.getSortField(da).setReferences();
				da++;
			}
			int db = 0;
			while (true)
			{
				if (db >= cv.getPromptFieldsCount())
					break;
				cv.getPromptField(db).setReferences();
				db++;
			}
			Group[] dc = ReportModel.GetGroups();
			for (int dd = 0; dd < dc.Length; ++dd)
				dc[dd].setReferences();
		}
	}
}
