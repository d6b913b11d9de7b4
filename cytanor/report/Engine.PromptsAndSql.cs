/*
 * Public Engine operations for a report: capping or stopping rendering, feeding result sets or row
 * arrays, replacing the record and group selection formulas, setting prompt values, overriding
 * SQL, and spreading credentials and data source names to subreports. Most instance methods call
 * EnsureLoaded first and then work on ReportModel. Credential and configuration setters write to
 * datasource 0 of the main report and of each entry in its subReports list. Output-based queries
 * such as the page limit, cache size and group tree return an empty result when no Output exists.
 */
using System;

namespace cytanor.report
{
	public partial class Engine : java.lang.Object, ReportGenerator, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface, System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// The cap is stored in the model's reportFlags. A zero or negative value is stored as 0,
		/// so -5 becomes 0. Nothing happens when no model is loaded.
		/// </summary>
		public virtual void stopAfterPage(int maxPageNo)
		{
			ReportRendererBase report = this.ReportModel;
			if (report != null)
			{
				if (maxPageNo <= 0)
				{
					maxPageNo = 0;
				}
				report.reportFlags = maxPageNo;
			}
		}
		
		public virtual void stop()
		{
			this.stop("API call Engine.stop()");
		}
		
		public virtual bool isPageLimitExceeded()
		{
			// True only when Output exists and reports that its limit was exceeded. A null Output
			// gives false.
			return !(this.Output == null || !this.Output.isPageLimitExceeded());
		}
		
		public static void stopAll()
		{
			// Each key of the static instances map is removed through the iterator before that
			// engine is stopped. This empties the map without a concurrent-modification error, and
			// null keys are skipped.
			java.util.Iterator iterator = Engine.instances.keySet().iterator();
			while (true)
			{
				if (!iterator.hasNext())
				{
					break;
				}
				Engine engine = (Engine) iterator.next();
				iterator.remove();
				if (engine != null)
				{
					engine.stop("API call Engine.stopAll()");
				}
			}
		}
		
		public virtual void setData(java.sql.ResultSet resultSet)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("[Engine.setData] with ResultSet for report id: ").append(this.ReportModel.subreportId).toString());
			// A null ResultSet only logs a warning and applies field names, so no rows are loaded.
			if (resultSet == null)
			{
				BaseUtils.warning("[Engine.setData] The ResultSet that was specified with setData is null.");
				this.ApplyFieldNames();
			}
			else
			{
				Database database = (Database) this.ReportModel.GetDatabaseTables().getDatasource(0).ResolveDataFactory(false);
				// 1 when this is a subreport whose database callback returns false from
				// getReportDataPerInstance(); 0 for the main report, or when per-instance data is
				// requested.
				int filterMultipleTimes = !(!this.ReportModel.IsMainReport() && !database.getReportDataPerInstance()) ? 0 : 1;
				// Filtering is switched on only in the case flagged above, where a subreport
				// reuses one shared result set and must filter it for each instance. In that case
				// the selection is also deactivated.
				this.ReportModel.GetDataSource().SetFilterEnabled(filterMultipleTimes != 0);
				if (filterMultipleTimes != 0)
				{
					this.ReportModel.GetDataSource().SetSelectionActive(false);
					if (BaseUtils.isDebug())
					{
						BaseUtils.debug("We will filter the result-set multiple times.  Please note that this may be inefficient; please consider overriding the database callback getReportDataPerInstance() to return true");
					}
				}
				// Columns are filled only after the filter and selection flags are set.
				database.FillColumns(resultSet, this.ReportModel);
			}
		}
		
		public virtual void setData(string tableAlias, java.sql.ResultSet rs)
		{
			// Both table-alias overloads hand the data to whichever dataset FindDatasetForTable
			// returns for the alias.
			this.FindDatasetForTable(tableAlias).setData(tableAlias, rs);
		}
		
		public virtual void setData(string tableAlias, string[] columns, object[][] rows)
		{
			this.FindDatasetForTable(tableAlias).setData(tableAlias, columns, rows);
		}
		
		public static void setLogStream(java.io.PrintStream stream)
		{
			BaseUtils.setLogStream(stream);
			// The JDBC DriverManager log also goes to this stream, but only when the LOG_DRIVER
			// setting equals Boolean.TRUE.
			if (cytanor.config.ConfigKey.LOG_DRIVER.getCurrent().Equals(java.lang.Boolean.TRUE))
			{
				java.sql.DriverManager.setLogStream(stream);
			}
			// BaseUtils is given the stream a second time if its getter does not return that same
			// stream after the driver step.
			if (BaseUtils.getLogStream() != stream)
			{
				BaseUtils.setLogStream(stream);
			}
		}
		
		public static void setLogLevel(int level)
		{
			BaseUtils.setLogLevel(level);
		}
		
		public static java.io.PrintStream getLogStream()
		{
			return BaseUtils.getLogStream();
		}
		
		public static int getLogLevel()
		{
			return BaseUtils.getLogLevel();
		}
		
		public virtual void setGF(string gf)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set GF: ").append(gf).toString());
			// References of the old group formula are reset before it is replaced. The new formula
			// has type 2 and its references are set after the text is assigned.
			if (this.ReportModel.GetSecondaryFormula() != null)
			{
				this.ReportModel.GetSecondaryFormula().resetReferences();
			}
			ReportRendererBase report = this.ReportModel;
			// The FormulaField statics are initialized before the replacement formula object is
			// built.
			FormulaField.InitializeFormulaFieldStatics();
			report.SetSecondaryFormula(new FormulaField(this.ReportModel));
			this.ReportModel.GetSecondaryFormula().setFormulaType(2);
			this.ReportModel.GetSecondaryFormula().setFormula(gf);
			if (this.ReportModel.GetSecondaryFormula() != null)
			{
				this.ReportModel.GetSecondaryFormula().setReferences();
			}
		}
		
		public virtual string getGF()
		{
			this.EnsureLoaded();
			if (this.ReportModel.GetSecondaryFormula() == null)
			{
				// Returns null when no group formula exists, and does not create one.
				return null;
			}
			return this.ReportModel.GetSecondaryFormula().getFormula();
		}
		
		public virtual void setSF(string sf)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set SF: ").append(sf).toString());
			// The record selection formula is rebuilt the same way as the group formula, but with
			// type 1 and the name "Record_Selection".
			if (this.ReportModel.GetPrimaryFormula() != null)
			{
				this.ReportModel.GetPrimaryFormula().resetReferences();
			}
			ReportRendererBase report = this.ReportModel;
			FormulaField.InitializeFormulaFieldStatics();
			report.SetPrimaryFormula(new FormulaField(this.ReportModel));
			this.ReportModel.GetPrimaryFormula().setFormulaType(1);
			this.ReportModel.GetPrimaryFormula().setFormula(sf);
			this.ReportModel.GetPrimaryFormula().name = "Record_Selection";
		}
		
		public virtual string getSF()
		{
			this.EnsureLoaded();
			if (this.ReportModel.GetPrimaryFormula() == null)
			{
				// Returns null when no record selection formula exists.
				return null;
			}
			return this.ReportModel.GetPrimaryFormula().getFormula();
		}
		
		public virtual void setPrompt(string name, string prompt)
		{
			this.EnsureLoaded();
			ReportRendererBase report = this.ReportModel;
			// A null name returns without effect, after the report has been loaded.
			if (name == null)
			{
				return;
			}
			BaseUtils.info(new java.lang.StringBuilder().append("Set Prompt[").append(name).append("]: ").append(prompt).toString());
			PromptField promptField = report.FindPromptField(name);
			if (promptField != null)
			{
				this.ApplyPromptValue(promptField, prompt);
			}
			else
			{
				// An unknown prompt name only logs a warning, and no exception is thrown.
				BaseUtils.warning("prompt could not be found!");
			}
		}
		
		/// <summary>
		/// Prompts are matched by position, so vector element i goes to prompt field i. Extra
		/// elements are ignored and fields past the vector's size are left alone. For example, with
		/// 3 fields and 2 elements, fields 0 and 1 are set and field 2 is untouched.
		/// </summary>
		[Obsolete]
		public virtual void setPrompts(java.util.Vector prompts)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set Prompts: ").append(prompts).toString());
			if (this.ReportModel.GetPromptFields() == null)
			{
				// A null prompt array is replaced by an empty one, so the loop below runs zero
				// times.
				this.ReportModel.SetPromptFields(new PromptField[0]);
			}
			int index = 0;
			while (true)
			{
				if (index >= this.ReportModel.GetPromptFields().Length)
				{
					break;
				}
				if (prompts.size() > index)
				{
					PromptField promptField = this.ReportModel.GetPromptFields()[index];
					this.ApplyPromptValue(promptField, (string) prompts.elementAt(index));
				}
				index++;
			}
		}
		
		public virtual object getPrompt(int i)
		{
			this.EnsureLoaded();
			// Throws IndexOutOfBoundsException for a negative index, an index past the end, or a
			// missing prompt array.
			if (this.ReportModel.GetPromptFields() == null || this.ReportModel.GetPromptFields().Length <= i || i < 0)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			return this.ReportModel.GetPromptFields()[i].getValue();
		}
		
		public virtual PromptField getPromptField(string name)
		{
			this.EnsureLoaded();
			return this.ReportModel.FindPromptField(name);
		}
		
		public virtual int getPromptCount()
		{
			return this.ReportModel.GetPromptFields().Length;
		}
		
		public virtual void setSql(string statement)
		{
			DatabaseTables tables = this.getDatabaseTables();
			// Applies the statement to datasource 0 under a newly generated table alias, with true
			// as the last argument.
			tables.ApplySqlToDatasource(statement, this.CreateUniqueTableAlias(), tables.getDatasource(0), true);
		}
		
		public virtual void setSqlIgnoreMetaData(string statement)
		{
			DatabaseTables tables = this.getDatabaseTables();
			// Same as setSql, but passes false as the last argument to ApplySqlToDatasource.
			tables.ApplySqlToDatasource(statement, this.CreateUniqueTableAlias(), tables.getDatasource(0), false);
		}
		
		public virtual void setSql(string statement, bool useColumnIndexFromReportDesign)
		{
			DatabaseTables tables = this.getDatabaseTables();
			// Uses the fixed alias "Query" instead of a generated alias.
			tables.ApplySqlToDatasource(statement, "Query", tables.getDatasource(0), true);
		}
		
		public virtual string[] getDefaultSqlOfAllStatements(bool leavePrompts)
		{
			int keepPrompts = (leavePrompts ? 1 : 0);
			this.EnsureNotDisposed();
			// A report with no used fields yields a one-element array holding an empty string.
			if (!this.ReportModel.HasUsedFields())
			{
				return new string[]{ "" };
			}
			DatabaseTables tables = this.getDatabaseTables();
			string[] statements = null;
			try
			{
				statements = tables.GetQueryColumns(keepPrompts != 0);
			}
			catch (ReportException ex)
			{
				BaseUtils.error("Connection refused.");
				BaseUtils.error(ex);
			}
			if (statements != null && statements.Length > 0)
			{
				return statements;
			}
			// Builds one default statement per datasource, in datasource order. Two datasources
			// give a two-element array.
			cytanor.lib.list.StringList list = new cytanor.lib.list.StringList();
			int index = 0;
			while (true)
			{
				if (index >= tables.getDatasourceCount())
				{
					break;
				}
				Datasource datasource = tables.getDatasource(index);
				list.addElement(tables.GetDefaultSql(keepPrompts != 0, datasource));
				index++;
			}
			return list.toArray();
		}
		
		public virtual void setUser(string user)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set User: ").append(user).toString());
			// The user is applied to datasource 0 of the main report and of each entry in its
			// subReports list.
			this.ReportModel.GetDatabaseTables().getDatasource(0).setUsername(user);
			if (this.ReportModel.subReports != null)
			{
				int index = 0;
				while (true)
				{
					if (index >= this.ReportModel.subReports.size())
					{
						break;
					}
					((ReportRendererBase) this.ReportModel.subReports.get(index)).GetDatabaseTables().getDatasource(0).setUsername(user);
					index++;
				}
			}
		}
		
		public virtual void setPassword(string password)
		{
			this.EnsureLoaded();
			// The password itself is never written to the log.
			BaseUtils.info("Set Password: ****");
			this.ReportModel.GetDatabaseTables().getDatasource(0).setPassword(password);
			if (this.ReportModel.subReports != null)
			{
				// The subreport count is read once, before the loop starts.
				int count = this.ReportModel.subReports.size();
				int index = 0;
				while (true)
				{
					if (index >= count)
					{
						break;
					}
					((ReportRendererBase) this.ReportModel.subReports.get(index)).GetDatabaseTables().getDatasource(0).setPassword(password);
					index++;
				}
			}
		}
		
		public virtual string getErrorMsg()
		{
			return this.ErrorMessage;
		}
		
		public virtual Subreport getSubReportElement()
		{
			// A report without a parent has no subreport element, so null is returned.
			if (this.getParent() == null)
			{
				return null;
			}
			ReportRendererBase parentReport = this.getParent().ReportModel;
			java.util.ArrayList sections = parentReport.GetSections();
			int sectionIndex = 0;
			while (true)
			{
				if (sectionIndex >= sections.size())
				{
					break;
				}
				Section section = (Section) sections.get(sectionIndex);
				int elementIndex = 0;
				while (true)
				{
					if (elementIndex >= section.GetElementList().size())
					{
						break;
					}
					// Sections and their elements are scanned in order. The first Subreport whose
					// SubreportId equals this report's subreportId is returned, and null is
					// returned if none matches.
					if (section.GetElementList().get(elementIndex) is Subreport && ((Subreport) section.GetElementList().get(elementIndex)).SubreportId == this.ReportModel.subreportId)
					{
						return (Subreport) section.GetElementList().get(elementIndex);
					}
					elementIndex++;
				}
				sectionIndex++;
			}
			return null;
		}
		
		public virtual void setDataSourceConfigurationName(string datasourceName)
		{
			this.EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("Set DataSourceConfigurationName:").append(datasourceName).toString());
			if (datasourceName == null)
			{
				// A null name is stored as an empty string.
				datasourceName = "";
			}
			this.ReportModel.GetDatabaseTables().getDatasource(0).setDataSourceConfigurationName(datasourceName);
			if (this.ReportModel.subReports != null)
			{
				int index = 0;
				while (true)
				{
					if (index >= this.ReportModel.subReports.size())
					{
						break;
					}
					((ReportRendererBase) this.ReportModel.subReports.get(index)).GetDatabaseTables().getDatasource(0).setDataSourceConfigurationName(datasourceName);
					index++;
				}
			}
		}
		
		public static int getMinorVersion()
		{
			// Always returns the constant 2.
			return 2;
		}
		
		public static string getVersion()
		{
			return BaseUtils.getVersion();
		}
		
		public virtual cytanor.report.translation.Translations getTranslations()
		{
			this.EnsureLoaded();
			cytanor.report.translation.Translations translations = this.ReportModel.getTranslations();
			// Missing translations are created empty and stored on the model, so later calls
			// return that same object.
			if (translations == null)
			{
				translations = cytanor.report.translation.TranslationFactory.CreateEmpty();
				this.ReportModel.SetTranslations(translations);
			}
			return translations;
		}
		
		public virtual void setReportTitle(string title)
		{
			this.EnsureLoaded();
			this.ReportModel.getSummaryInfo().setReportTitle(title);
		}
		
		public virtual void setTime(long time)
		{
			// Stored directly in ElapsedTicks without any conversion.
			this.ElapsedTicks = time;
		}
		
		public virtual long getTime()
		{
			return this.ElapsedTicks;
		}
		
		public virtual int getCacheSize()
		{
			// Without Output the size is 0. Otherwise the sum counts the byte lengths of pages 1
			// through getPageCount, fonts 0 through getFontCount minus 1, and the group tree,
			// skipping any null arrays. For example, pages of 1000 and 500 bytes, one 200-byte
			// font and a 50-byte tree give 1750.
			if (this.Output == null)
			{
				return 0;
			}
			int size = 0;
			int pageNo = 1;
			while (true)
			{
				if (pageNo > this.Output.getPageCount())
				{
					break;
				}
				byte[] pageData = this.Output.getPageData(pageNo);
				if (pageData != null)
				{
					size += pageData.Length;
				}
				pageNo++;
			}
			int fontIndex = 0;
			while (true)
			{
				if (fontIndex >= this.Output.getFontCount())
				{
					break;
				}
				byte[] fontData = this.Output.getFontData(fontIndex);
				if (fontData != null)
				{
					size += fontData.Length;
				}
				fontIndex++;
			}
			byte[] groupTree = this.Output.getGroupTree();
			if (groupTree != null)
			{
				size += groupTree.Length;
			}
			return size;
		}
		
		public virtual void setReportFile(string url)
		{
			try
			{
				// The resolver is tried first. If it returns null, the text is parsed as a URL.
				java.net.URL reportUrl = cytanor.report.servlets.ReportUrlResolver.ResolveReportUrl(url);
				if (reportUrl == null)
				{
					try
					{
						reportUrl = new java.net.URL(url);
					}
					catch (java.net.MalformedURLException)
					{
						// A malformed URL whose first ':' is at index 2 or lower, or that has no
						// ':', is treated as a file path. A path like "C:\r.rpt" has its colon at
						// index 1, so it becomes a file URL. In "abcd:x" the colon is at index 4,
						// so that exception is rethrown.
						if (java.lang.String.instancehelper_indexOf(url, ':') > 2)
						{
							throw;
						}
						reportUrl = cytanor.lib.util.IOFunctions.getFileURL(url);
					}
				}
				this.setReportFile(reportUrl);
			}
			catch (java.net.MalformedURLException ex)
			{
				// Any MalformedURLException from these steps is wrapped in a ReportException that
				// names the URL. It is stored as LastException before being thrown.
				ReportException reportException = ReportExceptionFactory.createReportExceptionWithCause(ex, cytanor.report.i18n.ReportErrorCode.fel, new object[]{ url });
				this.LastException = reportException;
				throw reportException;
			}
		}
		
		public virtual void relocateFile(java.net.URL newurl)
		{
			this.EnsureNotDisposed();
			// Only the model's reportUrl is replaced, and nothing is reloaded.
			this.ReportModel.reportUrl = newurl;
		}
		
		public virtual byte[] getGroupTree()
		{
			lock (this.LockObject)
			{
				// Blocks until IsDisposed becomes true. Each wait lasts at most 10 seconds and
				// releases LockObject while waiting. Interrupts are swallowed.
				while (!this.IsDisposed)
				{
					try
					{
						java.lang.Object.instancehelper_wait(this.LockObject, 10000L);
					}
					catch (java.lang.InterruptedException)
					{
					}
				}
			}
			// After the wait, returns Output's group tree, or null when there is no Output.
			if (this.Output != null)
			{
				return this.Output.getGroupTree();
			}
			return null;
		}
	}

}
