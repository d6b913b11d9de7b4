/*
 * Turns a loaded report and its subreports into prompt descriptions, applies locale, numeral
 * language, catalog, schema, data and connection settings to the report model, and runs and
 * queries report execution. Most setters call EnsureLoaded first so that they act on a loaded
 * model. execute marks the engine with AllowWait, checks the license, validates settings, opens
 * datasource connections and runs the model. The synchronized readers getPageData, getPageCount
 * and getDocumentPageCount block in WaitForCompletion until rendering has progressed far enough.
 * They then rethrow any error that execute stored in LastException.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using java.lang;
using java.util;

namespace cytanor.report
{
	public partial class Engine : java.lang.Object, ReportGenerator, global::cytanor.report.parser.NodeParser, java.io.Serializable.__Interface, global::System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Flattens the main report and its subreports into one Prompt array. The main report's
		/// fields come first, then each subreport's fields in list order. Subreport prompts are
		/// named "#index#field": a field "Region" in the subreport at reportIndex 2 becomes
		/// "#2#Region", while main report names stay unprefixed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static global::cytanor.report.prompt.Prompt[] BuildPrompts(ReportRendererBase mainReport)
		{
			ResourceBundle bundle = ReportRuntimeSupport.GetResourceBundle(mainReport);
			// The main report is added first so that reportIndex 0 always means the main report
			// and only subreport prompt names get a prefix.
			ArrayList reports = new ArrayList();
			reports.add(mainReport);
			if (mainReport.subReports != null)
			{
				reports.addAll((Collection)mainReport.subReports);
			}
			ArrayList prompts = new ArrayList();
			for (int reportIndex = 0; reportIndex < reports.size(); reportIndex++)
			{
				ReportRendererBase report = (ReportRendererBase)reports.get(reportIndex);
				// The field count is read once, but GetPromptFields is called again for each field
				// inside the loop.
				int fieldCount = report.GetPromptFields().Length;
				for (int fieldIndex = 0; fieldIndex < fieldCount; fieldIndex++)
				{
					PromptField field = report.GetPromptFields()[fieldIndex];
					// Subreport link fields produce no entry at all, so a position in the result
					// does not match a field index.
					if (field.isSubreportLink())
					{
						continue;
					}
					global::cytanor.report.prompt.Prompt prompt = new global::cytanor.report.prompt.Prompt();
					prompt.setIsValueSet(field.isValueSet());
					// Unused fields are still added at the end of the loop, but they carry only
					// the value-set flag and the not-used mark.
					if (!field.isUsed())
					{
						prompt.setNotUsed(true);
					}
					else
					{
						if (reportIndex > 0)
						{
							prompt.setName(new java.lang.StringBuilder().append("#").append(reportIndex).append("#").append(field.name).toString());
							// A failure to read the subreport title is only logged, and the prompt
							// is still added without a subreport name.
							try
							{
								prompt.setSubreportName(report.getEngine().getReportTitle());
							}
							catch (ReportException ex)
							{
								global::cytanor.report.BaseUtils.printStackTrace(ex);
							}
						}
						else
						{
							prompt.setName(field.name);
						}
						// With a resource bundle, the display name and prompt text are looked up
						// using the raw field name and prompt text as keys. Without a bundle, the
						// raw values are used directly.
						if (bundle != null)
						{
							prompt.setDisplayName(ReportRuntimeSupport.TryGetResourceString(bundle, field.name));
							prompt.setPromptText(ReportRuntimeSupport.TryGetResourceString(bundle, field.promptText));
						}
						else
						{
							prompt.setDisplayName(field.name);
							prompt.setPromptText(field.promptText);
						}
						DefaultValue[] defaultValues = field.getDefaultValues();
						// A null default list is treated as empty, so the value and description
						// arrays both have length zero.
						if (defaultValues == null)
						{
							defaultValues = new DefaultValue[0];
						}
						object[] values = new object[defaultValues.Length];
						string[] descriptions = new string[defaultValues.Length];
						for (int valueIndex = 0; valueIndex < defaultValues.Length; valueIndex++)
						{
							values[valueIndex] = defaultValues[valueIndex].getValue();
							descriptions[valueIndex] = defaultValues[valueIndex].getDescription();
						}
						// Values are converted according to the field's valueType, and the
						// descriptions stay parallel to them by index.
						prompt.setDefaultValues(global::cytanor.report.util.PromptUtils.defaultPromptValues(values, field.valueType));
						prompt.setDescs(descriptions);
						if (field.value != null)
						{
							prompt.setValue(global::cytanor.report.util.PromptUtils.defaultPrompt(field.value, field.valueType));
						}
						// A range bound is set only when range use is enabled and that bound is
						// not null. Each side is checked on its own.
						if (field.minRangeValue != null && field.getUseRange())
						{
							prompt.setMinValue(global::cytanor.report.util.PromptUtils.defaultPrompt(field.minRangeValue, field.valueType));
						}
						if (field.maxRangeValue != null && field.getUseRange())
						{
							prompt.setMaxValue(global::cytanor.report.util.PromptUtils.defaultPrompt(field.maxRangeValue, field.valueType));
						}
						prompt.setValueType(field.valueType);
						// The remainder by 128 keeps the low seven bits of a non-negative
						// valueType, so 130 gives 2.
						prompt.setValueTypeNewProt(field.valueType % 128);
						prompt.setMulti(field.allowMultipleValues);
						// discreteOrRangeType 0 gives discrete only, 1 gives range only, and 2
						// gives both discrete and range.
						prompt.setDiscrete(field.discreteOrRangeType % 2 == 0);
						prompt.setRange(field.discreteOrRangeType > 0);
						// The edit mask is empty unless the field is a password field.
						prompt.setEditMask((!field.isPasswordField()) ? "" : "password");
						prompt.setEditable(field.isEditable());
						prompt.setOnlyDescs(field.isDescriptionOnly());
						// The Informix flag is set only for fields with a table source whose
						// datasource's data factory is a DatabaseInformix.
						if (field.tableSource != null)
						{
							Datasource datasource = field.tableSource.getDatasource();
							global::cytanor.report.database.DataFactory dataFactory = datasource.getDataFactory();
							if (dataFactory is DatabaseInformix)
							{
								prompt.setInformixPrompt(true);
							}
						}
						// With a bundle, the current prompt text is used as a lookup key a second
						// time. Each non-null entry of the array returned by getDescs is then
						// replaced in place by its bundle lookup.
						if (bundle != null)
						{
							prompt.setPromptText(ReportRuntimeSupport.TryGetResourceString(bundle, prompt.getPromptText()));
							string[] descs = prompt.getDescs();
							for (int descIndex = 0; descIndex < descs.Length; descIndex++)
							{
								if (descs[descIndex] != null)
								{
									descs[descIndex] = ReportRuntimeSupport.TryGetResourceString(bundle, descs[descIndex]);
								}
							}
						}
						// A cascading parent name is recorded only when the value provider
						// implements HasCascadingParent and actually returns a parent.
						DynamicValueProvider valueProvider = field.getDefaultValueProvider();
						if (valueProvider is HasCascadingParent)
						{
							PromptField parent = ((HasCascadingParent)valueProvider).getParent();
							if (parent != null)
							{
								prompt.setCascadingParent(parent.getName());
							}
						}
					}
					prompts.add(prompt);
				}
			}
			// The list is copied into a typed array, keeping the order in which the prompts were
			// added.
			global::cytanor.report.prompt.Prompt[] result = new global::cytanor.report.prompt.Prompt[prompts.size()];
			for (int promptIndex = 0; promptIndex < prompts.size(); promptIndex++)
			{
				result[promptIndex] = (global::cytanor.report.prompt.Prompt)prompts.get(promptIndex);
			}
			return result;
		}

		/// <summary>
		/// The creator is the static ReportBase.versionText, so it is shared by every engine in the
		/// process.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static string getCreator()
		{
			return ReportBase.versionText;
		}

		/// <summary>
		/// Rejects null with a NullPointerException. Otherwise it replaces the process-wide creator
		/// text for all engines.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void setCreator(string creator)
		{
			if (creator == null)
			{
				string message = "The creator specified with setCreator is null.";
				throw new NullPointerException(message);
			}
			ReportBase.versionText = creator;
		}

		/// <summary>
		/// Loads the report and logs the locale. It warns when LocaleUtils reports a problem, then
		/// passes the locale to the model with the client flag false. A null locale skips the check
		/// and is passed through as is.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setLocale([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Locale locale)
		{
			EnsureLoaded();
			if (BaseUtils.isInfo())
			{
				BaseUtils.info(new java.lang.StringBuilder().append("Set locale: ").append(locale).toString());
			}
			if (locale != null && BaseUtils.isWarning())
			{
				string problem = global::cytanor.lib.util.LocaleUtils.checkLocale(locale);
				if (problem != null)
				{
					BaseUtils.warning(new java.lang.StringBuilder().append("setLocale: ").append(problem).toString());
				}
			}
			((ReportBase)ReportModel).SetLocale(locale, false);
		}

		/// <summary>
		/// Same steps as setLocale, except for the log text and that the model receives the client
		/// flag true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual void setClientLocale([DynamicAnnotation(new object[] { (byte)64, "Ljavax/annotation/Nonnull;" })] Locale locale)
		{
			EnsureLoaded();
			if (BaseUtils.isInfo())
			{
				BaseUtils.info(new java.lang.StringBuilder().append("Set client locale: ").append(locale).toString());
			}
			if (locale != null && BaseUtils.isWarning())
			{
				string problem = global::cytanor.lib.util.LocaleUtils.checkLocale(locale);
				if (problem != null)
				{
					BaseUtils.warning(new java.lang.StringBuilder().append("setClientLocale: ").append(problem).toString());
				}
			}
			((ReportBase)ReportModel).SetLocale(locale, true);
		}

		/// <summary>
		/// Returns the model's current locale, which is set by setLocale or setClientLocale.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual Locale getLocale()
		{
			EnsureLoaded();
			return ReportModel.currentLocale;
		}

		/// <summary>
		/// Forwards the value to the loaded model without checking it.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setNumeralLanguage(int language)
		{
			EnsureLoaded();
			ReportModel.setNumeralLanguage(language);
		}

		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual int getNumeralLanguage()
		{
			EnsureLoaded();
			return ReportModel.getNumeralLanguage();
		}

		/// <summary>
		/// Returns the stored Hashtable reference itself, as set by setUserData.
		/// </summary>
		public virtual Hashtable getUserData()
		{
			return UserData;
		}

		public virtual void setUserData(Hashtable hash)
		{
			UserData = hash;
		}

		/// <summary>
		/// Can run only once per engine. AllowWait is set before any other work, so a second call
		/// throws the flk error. The engine is registered in instances with a null value.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void execute()
		{
			ReportRuntimeSupport.StartupLocked();
			if (AllowWait)
			{
				object[] noArguments = new object[0];
				throw ReportExceptionFactory.createReportException(global::cytanor.report.i18n.ReportErrorCode.flk, noArguments);
			}
			AllowWait = true;
			instances.put(this, (object)null);
			try
			{
				// An invalid license is accepted only when running in the designer and called from
				// it, and then only the logged text changes. Otherwise a LicenseInvalid error
				// carrying the license error message is thrown.
				global::cytanor.report.config.LicenseKeyInfo licenseInfo = global::cytanor.report.config.LicenseKeyInfo.getCurrent();
				string licenseText = licenseInfo.getLicenseText();
				if (!licenseInfo.isValid())
				{
					if (global::cytanor.report.util.EngineUtils.isDesigner() && IsCalledFromDesigner())
					{
						licenseText = "solrivik Designer License";
					}
					else
					{
						throw ReportExceptionFactory.createReportException(global::cytanor.error.BaseErrorCode.LicenseInvalid, new object[]
						{
							licenseInfo.getErrorMessage()
						});
					}
				}
				BaseUtils.info(new java.lang.StringBuilder().append(global::cytanor.report.util.EngineUtils.getClearReportsName(licenseInfo)).append(" - ").append(licenseText).toString());
				EnsureLoaded();
				// When either of the two low bits of the license level is set, execute returns
				// after loading. It skips permission checks and rendering, and AllowWait stays
				// true.
				if ((ReportRuntimeSupport.GetLicenseLevel() & 3) != 0)
				{
					return;
				}
				// Before rendering, it checks the execute right, validates the export format and
				// prompt values, and optionally prepares core data. The report date is set to now
				// only when no date was set before, so an earlier date is kept.
				global::cytanor.report.permissions.PermissionChecker.checkExecuteRight(getReportFile());
				ValidateExportFormat();
				PromptRefresh.ValidatePromptValues(ReportModel, userProperties, true);
				if (global::cytanor.report.database.coredata.CoreDirectory.GetLogDataEnabled())
				{
					global::cytanor.report.DatabaseCore.PrepareCoreData(this, userProperties);
				}
				if (ReportModel.GetReportDate() == null)
				{
					((ReportBase)ReportModel).SetReportDate(new java.util.Date());
				}
				// Connections are ensured for the main engine and then for each subreport engine.
				// Errors that map to java.lang.Exception are only logged and execution continues.
				// Anything else is rethrown.
				try
				{
					EnsureDatasourceConnections(this);
					int subReportCount = getSubReportCount();
					for (int subReportIndex = 0; subReportIndex < subReportCount; subReportIndex++)
					{
						Engine subEngine = getSubReport(subReportIndex);
						EnsureDatasourceConnections(subEngine);
					}
				}
				catch (global::System.Exception ex)
				{
					java.lang.Exception connectionError = global::IKVM.Runtime.ByteCodeHelper.MapException<java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
					if (connectionError == null)
					{
						throw;
					}
					global::cytanor.report.BaseUtils.printStackTrace(connectionError);
				}
				// The rendered-reports counter is decremented in finally so it stays balanced when
				// RunInThread throws. The main execution slice is recorded only on success.
				try
				{
					global::cytanor.report.statistic.Accumulator.incRenderedReports();
					FireEngineStarted(getReportFile());
					ReportModel.RunInThread();
				}
				finally
				{
					global::cytanor.report.statistic.Accumulator.decRenderedReports();
				}
				EventHub.AddMainExecutionSlice();
			}
			catch (global::System.Exception ex)
			{
				// The first error is kept: LastException is set only if it was empty, so the
				// user-friendly message comes from the earliest failure. Subreports are still
				// processed with their errors ignored, rendering is released, and the current
				// error is thrown wrapped.
				global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (LastException == null)
				{
					LastException = error;
				}
				try
				{
					ReportModel.ProcessSubreports();
				}
				catch (global::System.Exception)
				{
				}
				ReleaseRendering();
				setErrorMsg(global::cytanor.lib.util.StringFunctions.getUserFriendlyErrorMessage(LastException));
				throw ReportExceptionFactory.createReportExceptionWithCause(error);
			}
		}

		/// <summary>
		/// Pages are numbered from 1. The loop waits until the engine is disposed or the model is
		/// gone, or, for a model that is not paged, until the output holds more pages than
		/// requested. With 5 pages ready, page 3 returns early, but the last page waits for
		/// completion. A page above the final count returns null.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual byte[] getPageData(int page)
		{
			if (page < 1)
			{
				string message = new java.lang.StringBuilder().append("invalid page number: ").append(page).toString();
				throw new IllegalArgumentException(message);
			}
			while (!(IsDisposed || ReportModel == null || (Output != null && page < Output.getPageCount() && !ReportModel.IsPaged())))
			{
				WaitForCompletion();
			}
			if (LastException != null)
			{
				ReportException reportException = ReportExceptionFactory.createReportExceptionWithCause(LastException);
				BaseUtils.printStackTrace(reportException);
				throw reportException;
			}
			if (page > Output.getPageCount())
			{
				return null;
			}
			return Output.getPageData(page);
		}

		/// <summary>
		/// Font IDs start at 1 and map to index ID minus 1. It returns null when there is no output
		/// or there are no fonts. With 3 fonts, ID 2 reads index 1, and ID 7 is clamped to the last
		/// index, 2.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual byte[] getFontData(int fontID)
		{
			if (fontID < 1)
			{
				string message = new java.lang.StringBuilder().append("invalid font ID: ").append(fontID).toString();
				throw new IllegalArgumentException(message);
			}
			if (Output == null || Output.getFontCount() == 0)
			{
				return null;
			}
			if (fontID > Output.getFontCount())
			{
				return Output.getFontData(Output.getFontCount() - 1);
			}
			return Output.getFontData(fontID - 1);
		}

		/// <summary>
		/// Reports only the disposed flag.
		/// </summary>
		public virtual bool isFinish()
		{
			return IsDisposed;
		}

		/// <summary>
		/// Blocks until the engine is disposed or the model is released, then rethrows any stored
		/// error. It returns 0 when there is no output.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		public virtual int getPageCount()
		{
			while (!IsDisposed && ReportModel != null)
			{
				WaitForCompletion();
			}
			if (LastException != null)
			{
				ReportException reportException = ReportExceptionFactory.createReportExceptionWithCause(LastException);
				BaseUtils.printStackTrace(reportException);
				throw reportException;
			}
			if (Output == null)
			{
				return 0;
			}
			return Output.getPageCount();
		}

		/// <summary>
		/// Waits in the same way as getPageCount but returns CurrentPage instead of the output's
		/// page count.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.Synchronized)]
		public virtual int getDocumentPageCount()
		{
			while (!IsDisposed && ReportModel != null)
			{
				WaitForCompletion();
			}
			if (LastException != null)
			{
				ReportException reportException = ReportExceptionFactory.createReportExceptionWithCause(LastException);
				BaseUtils.printStackTrace(reportException);
				throw reportException;
			}
			return CurrentPage;
		}

		/// <summary>
		/// An empty catalog is treated as null. The value is applied only to datasource 0 of the
		/// main report and of each subreport, and any failure is rethrown wrapped in a
		/// ReportException.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setCatalog(string catalog)
		{
			EnsureLoaded();
			try
			{
				if (catalog != null && catalog.Length == 0)
				{
					catalog = null;
				}
				ReportModel.GetDatabaseTables().getDatasource(0).setCatalog(catalog);
				if (ReportModel.subReports != null)
				{
					for (int index = 0; index < ReportModel.subReports.size(); index++)
					{
						((ReportRendererBase)ReportModel.subReports.get(index)).GetDatabaseTables().getDatasource(0).setCatalog(catalog);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				throw ReportExceptionFactory.createReportExceptionWithCause(error);
			}
		}

		/// <summary>
		/// Same rules as setCatalog: an empty schema becomes null and is applied to datasource 0 of
		/// the main report and every subreport.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setSchema(string schema)
		{
			EnsureLoaded();
			try
			{
				if (schema != null && schema.Length == 0)
				{
					schema = null;
				}
				ReportModel.GetDatabaseTables().getDatasource(0).setSchema(schema);
				if (ReportModel.subReports != null)
				{
					for (int index = 0; index < ReportModel.subReports.size(); index++)
					{
						((ReportRendererBase)ReportModel.subReports.get(index)).GetDatabaseTables().getDatasource(0).setSchema(schema);
					}
				}
			}
			catch (global::System.Exception ex)
			{
				global::System.Exception error = global::IKVM.Runtime.ByteCodeHelper.MapException<global::System.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				throw ReportExceptionFactory.createReportExceptionWithCause(error);
			}
		}

		/// <summary>
		/// A null column list only calls ApplyFieldNames and returns. A null data list is logged
		/// and replaced by an empty list. Each row becomes an object array, and a row of any other
		/// type is left as a null entry. The result is passed to the array overload.
		/// </summary>
		[Signature("(Ljava/util/List<Ljava/lang/String;>;Ljava/util/List<*>;Z)V")]
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setData(java.util.List columns, java.util.List data, bool longColumnNames)
		{
			EnsureLoaded();
			BaseUtils.info(new java.lang.StringBuilder().append("[Engine.setData] with Vector for id: ").append(ReportModel.subreportId).toString());
			if (columns == null)
			{
				ApplyFieldNames();
				return;
			}
			if (data == null)
			{
				BaseUtils.warning("[Engine.setData] Vector 'data' is null.");
				data = Collections.emptyList();
			}
			try
			{
				string[] columnNames = new string[columns.size()];
				for (int columnIndex = 0; columnIndex < columnNames.Length; columnIndex++)
				{
					// String.valueOf turns a null column name into the text "null".
					columnNames[columnIndex] = java.lang.String.valueOf((object)columns.get(columnIndex));
				}
				object[][] rows = new object[data.size()][];
				for (int rowIndex = 0; rowIndex < rows.Length; rowIndex++)
				{
					object row = data.get(rowIndex);
					if (row is java.util.Vector)
					{
						rows[rowIndex] = ((java.util.Vector)row).toArray();
					}
					else if (row is java.util.List)
					{
						rows[rowIndex] = ((java.util.List)row).toArray();
					}
					else if (row is object[])
					{
						rows[rowIndex] = (object[])row;
					}
				}
				setData(columnNames, rows, longColumnNames);
			}
			catch (global::System.Exception ex)
			{
				// Runtime exceptions are logged before being rethrown unchanged; all other
				// exceptions are rethrown without logging.
				RuntimeException runtimeException = global::IKVM.Runtime.ByteCodeHelper.MapException<RuntimeException>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (runtimeException == null)
				{
					throw;
				}
				BaseUtils.printStackTrace(runtimeException);
				throw;
			}
		}

		/// <summary>
		/// Requires only that the engine is not disposed. It binds the connection to datasource 0
		/// of the main report only, not to subreports.
		/// </summary>
		[Throws(new string[] { "cytanor.report.ReportException" })]
		[MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void setConnection(java.sql.Connection con)
		{
			EnsureNotDisposed();
			SetConnection(con, ReportModel.GetDatabaseTables().getDatasource(0));
		}

		/// <summary>
		/// Only stores the flag.
		/// </summary>
		public virtual void setConnectionCloseOnFinishing(bool closeConnectionOnFinishing)
		{
			CloseConnectionOnFinishing = closeConnectionOnFinishing;
		}
	}
}
