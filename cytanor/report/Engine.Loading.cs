/*
 * Loads a report into an engine and gives guarded access to the loaded model. LoadReport picks a
 * format, either a file behind the URL or one detected from the bytes (zip archive, or a
 * signature). It fills ReportModel with field auto-update on only while parsing, then resets
 * subreport fields and the reference state and runs InitializeReferences. Most public getters
 * first call EnsureLoaded or EnsureNotDisposed, which throw once the model is gone, the engine is
 * disposed, a stored load failure exists or no report URL was set. ReleaseRendering ends an
 * engine's life: it clears ReportModel, marks it disposed, wakes waiters and removes it from
 * instances.
 */
namespace cytanor.report
{
	using ikvm.@internal;
	using java.io;
	using java.lang;
	using java.lang.reflect;
	using java.net;
	using java.sql;
	using java.util;
	using cytanor.report.i18n;

	public partial class Engine : Object, ReportGenerator, cytanor.report.parser.NodeParser, java.io.Serializable.__Interface
	{
		/// <summary>
		/// When b is true the report is read from the file behind url and barr is ignored.
		/// Otherwise zip archives are unpacked first and any other bytes are classified by their
		/// signature.
		/// </summary>
		internal virtual void LoadReport(URL url, byte[] barr, bool b)
		{
			// Stays null unless the bytes are a zip archive. Every later use of reader is guarded
			// for that case.
			cytanor.report.parser.RFReader reader = null;
			int format;
			if (b)
			{
				format = 5;
			}
			else
			{
				cytanor.lib.io.FastByteArrayInputStream byteInput = new cytanor.lib.io.FastByteArrayInputStream(barr);
				cytanor.lib.io.FastBufferedInputStream bufferedInput = new cytanor.lib.io.FastBufferedInputStream(byteInput);
				if (cytanor.lib.util.IOFunctions.isZipFile(bufferedInput))
				{
					reader = new cytanor.report.parser.RFReader(bufferedInput);
					// From here barr holds the archive's report content, not the archive itself,
					// so the parsers below never see the zip wrapper.
					barr = reader.getContent();
				}
				if (reader != null)
				{
					string mimetype = reader.getMimetype();
					if (mimetype == null)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.UnsupportedMimeType, new object[1] { "<null>" });
					}
					// The mimetype must be a leading part of the constant.
					// "application/crystalclear" passes and "application/crystalclear.report.x"
					// fails.
					if (!"application/crystalclear.report".StartsWith(mimetype, global::System.StringComparison.Ordinal))
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.UnsupportedMimeType, new object[1] { mimetype });
					}
					format = 4;
				}
				else
				{
					// checkSig may return any number. Only 1, 2, 4 and 5 have a branch; anything
					// else ends in UnknownReportFormat. A 4 here reaches case 4 with a null
					// reader.
					format = BaseUtils.checkSig(barr);
				}
			}
			// Field auto-update is switched on only for the load. The finally block turns it off
			// again even when a branch throws.
			SetFieldsAutoUpdate(true);
			try
			{
				switch (format)
				{
				// ReportExceptions pass through unchanged. Other failures are logged and wrapped,
				// and the wrapper is kept as LastException, so later EnsureLoaded calls keep
				// failing with it.
				case 1:
					try
					{
						new OleDocumentReader().Load(ReportModel, url, barr);
					}
					catch (ReportException)
					{
						throw;
					}
					catch (global::System.Exception ex)
					{
						BaseUtils.printStackTrace(ex);
						ReportException loadError;
						LastException = (loadError = ReportExceptionFactory.createReportExceptionWithCause(ex, ReportErrorCode.ReportLoadFailed, new object[1] { url }));
						throw loadError;
					}
					// A load that returns without a group array counts as a failed load.
					if (ReportModel.GetGroups() == null)
					{
						throw ReportExceptionFactory.createReportException(ReportErrorCode.ReportLoadFailed, new object[1] { url });
					}
					getReportProperties().SetTextFormat(false);
					break;
				case 2:
				{
					// The bytes are decoded as UTF-8 text and parsed line by line; this format is
					// then flagged as text format.
					BufferedReader lineReader = new BufferedReader(new InputStreamReader(new ByteArrayInputStream(barr), "UTF8"));
					new ReportParser().Load(lineReader, ReportModel);
					getReportProperties().SetTextFormat(true);
					break;
				}
				case 4:
				{
					RenderDataCache.InitializeReportLayout(this);
					// This must come before getSummaryInfo below, whose EnsureLoaded throws
					// NoReportLoaded while reportUrl is still null.
					ReportModel.reportUrl = url;
					if (reader != null)
					{
						reader.initSummaryInfo(getSummaryInfo());
						setMetaProperties(reader.readMetaProperties());
					}
					cytanor.report.parser.ReportXmlHandler handler = cytanor.report.parser.ReportXmlHandler.Create();
					// Code that runs during Parse can fetch the reader, which may be null, under
					// this key.
					handler.GetSharedData().put("KEY_RF_READER", reader);
					handler.Parse(this, cytanor.report.parser.XMLTag.Report, barr);
					if (reader != null)
					{
						// Only archives can carry a thumbnail; a missing one leaves the summary's
						// thumbnail untouched.
						byte[] thumbnail = reader.getThumbnail();
						if (thumbnail != null)
						{
							getSummaryInfo().setThumbnailData(thumbnail);
						}
					}
					// The factory is given the reader even when it is null, as for plain XML
					// bytes.
					ReportModel.SetTranslations(cytanor.report.translation.TranslationFactory.Create(reader));
					SetReportFlag(true);
					if (reader != null && reader.isContainingCoreData())
					{
						// Core data loading runs only for archives that report containing it.
						cytanor.report.database.coredata.CoreData.onLoadingReportWithCoreData(ReportModel.getEngine(), reader, url);
					}
					cytanor.report.formula.debug.GenericBreakPointProvider.checkJson(this);
					break;
				}
				case 5:
				{
					RenderDataCache.InitializeReportLayout(this);
					// The URL is resolved to a local File and loaded from there; barr plays no
					// part in this branch.
					File file = cytanor.lib.util.IOFunctions.getFile(url);
					RenderDataCache.LoadReportFile(this, file, null);
					break;
				}
				default:
					throw ReportExceptionFactory.createReportException(ReportErrorCode.UnknownReportFormat, new object[1] { url });
				}
			}
			finally
			{
				SetFieldsAutoUpdate(false);
			}
			// Reference state 0 makes InitializeReferences start over for the new model. These
			// steps and the statistics run only after a load that did not throw.
			ResetSubreportFields();
			SetCurrentIndex(0);
			InitializeReferences();
			cytanor.report.statistic.Accumulator.countReportTemplates(url);
			cytanor.report.statistic.Accumulator.countReportFormats(ExportFormat);
		}

		/// <summary>
		/// Needs a loaded report. With a null connection, only the catalog is cleared on d and
		/// nothing is logged or attached.
		/// </summary>
		internal virtual void SetConnection(Connection c, Datasource d)
		{
			BaseUtils.info(new StringBuilder().append("set connection ").append(c).toString());
			EnsureLoaded();
			if (c != null)
			{
				try
				{
					DatabaseMetaData metaData = c.getMetaData();
					Database.LogDriverInfo(metaData, false, true);
				}
				catch (SQLException throwable)
				{
					// SQLException from reading metadata is rethrown wrapped, and the connection
					// is then not attached.
					throw ReportExceptionFactory.createReportExceptionWithCause(throwable);
				}
				d.setConnection(c);
			}
			// The catalog is reset on every call, with or without a new connection.
			d.setCatalog(null);
			d.SetCatalogFlag(false);
		}

		/// <summary>
		/// Converts every cell in place through a reflected convertNet2Java method. If that class
		/// cannot be found, it returns quietly and the data stays as it was.
		/// </summary>
		private void ConvertDataToJava(object[][] objects)
		{
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug("[Engine.setData] converting data from .NET to Java...");
			}
			Class utils;
			try
			{
				utils = Class.forName("sun.jdbc.odbc.JdbcOdbcUtils", GetCallerId());
			}
			catch (ClassNotFoundException)
			{
				return;
			}
			try
			{
				Method method = utils.getMethod("convertNet2Java", new Class[1] { ClassLiteral<java.lang.Object>.Value }, GetCallerId());
				for (int i = 0; i < objects.Length; i++)
				{
					object[] array = objects[i];
					for (int j = 0; j < array.Length; j++)
					{
						object value = array[j];
						try
						{
							// The converted value replaces the cell in the caller's array. A cell
							// whose conversion throws is logged and keeps its original value.
							array[j] = method.invoke(null, new object[1] { value }, GetCallerId());
						}
						catch (global::System.Exception ex)
						{
							BaseUtils.printStackTrace(ex);
						}
					}
				}
			}
			catch (global::System.Exception throwable)
			{
				// A failure to find the method is logged and no cell is converted.
				BaseUtils.printStackTrace(throwable);
			}
		}

		/// <summary>
		/// Ends a pass over the report: every section forgets its resolved suppress state, so the
		/// next pass evaluates its formulas again.
		/// </summary>
		internal static void FinishSections(Engine e)
		{
			ArrayList sections = e.ReportModel.GetSections();
			int size = sections.size();
			for (int i = 0; i < size; i++)
			{
				((Section)sections.get(i)).ResetResolvedCache();
			}
		}

		internal virtual void SetCurrentIndex(int i)
		{
			ReferenceState = i;
		}

		/// <summary>
		/// Inserts the new group just before the last group slot. For a main report with groups
		/// [g0,g1,g2,g3] the result is [g0,g1,g2,new,g3]. For a subreport with [g0,g1] it is
		/// [g0,new,g1]. The main report needs at least 3 groups and a subreport at least 2.
		/// </summary>
		internal virtual Group CreateGroup(Field groupField)
		{
			EnsureNotDisposed();
			if (ReportModel.GetGroups() == null)
			{
				throw new IllegalStateException("The report structure is corrupt. Please report this error.");
			}
			Group group = new Group(groupField, ReportModel);
			group.setRawSort(0);
			Group[] array = new Group[ReportModel.GetGroups().Length + 1];
			array[0] = ReportModel.GetGroups()[0];
			int num = 1;
			if (ReportModel.subreportId == 0)
			{
				if (ReportModel.GetGroups().Length < 3)
				{
					throw new IllegalStateException("The report structure is corrupt. Please report this error.");
				}
				num = 2;
				array[1] = ReportModel.GetGroups()[1];
			}
			else if (ReportModel.GetGroups().Length < 2)
			{
				throw new IllegalStateException("The report structure is corrupt. Please report this error.");
			}
			for (; num < array.Length - 2; num++)
			{
				array[num] = ReportModel.GetGroups()[num];
			}
			array[array.Length - 2] = group;
			array[array.Length - 1] = ReportModel.GetGroups()[ReportModel.GetGroups().Length - 1];
			ReportModel.SetGroups(array);
			Area.InitializeTypes();
			group.Header = new Area(31, ReportModel);
			Section section = group.Header.addSection();
			section.XPosition = ReportModel.getReportProperties().getMarginLeft();
			// Each new section spans the printable width. With a paper width of 12240 and margins
			// of 1440 on both sides, the section starts at 1440 and is 9360 wide.
			section.width = ReportModel.getReportProperties().getPaperWidth() - ReportModel.getReportProperties().getMarginRight() - ReportModel.getReportProperties().getMarginLeft();
			Area.InitializeTypes();
			group.Footer = new Area(32, ReportModel);
			Section section2 = group.Footer.addSection();
			section2.XPosition = ReportModel.getReportProperties().getMarginLeft();
			section2.width = ReportModel.getReportProperties().getPaperWidth() - ReportModel.getReportProperties().getMarginRight() - ReportModel.getReportProperties().getMarginLeft();
			return group;
		}

		private void ResetStatus()
		{
			ReportRuntimeSupport.StartupLocked();
			Status = new EngineStatus();
		}

		public virtual Fields getFields()
		{
			EnsureLoaded();
			return ReportModel.getFields();
		}

		public virtual FormulaField getGFField()
		{
			EnsureLoaded();
			return ReportModel.GetSecondaryFormula();
		}

		public virtual Group getGroup(int grNum)
		{
			EnsureLoaded();
			// Group numbers are 1-based here: grNum 1 reads index 0 of the model's groups.
			return ReportModel.getGroup(grNum - 1);
		}

		/// <summary>
		/// The group whose group field is field; a new group (CreateGroup) when no group of the report has it yet,
		/// as when a group name field read from a report file names its group by the field.
		/// </summary>
		internal virtual Group GetGroup(Field field)
		{
			foreach (Group group in ReportModel.GetGroups())
			{
				if (group != null && group.getField() != null && group.getField().Equals(field))
				{
					return group;
				}
			}
			// CreateGroup stores the new group in the model, so a later call with the same field
			// finds it instead of adding another.
			return CreateGroup(field);
		}

		/// <summary>The date and time the report prints as its print date.</summary>
		public virtual java.util.Date getPrintDate()
		{
			EnsureLoaded();
			return ReportModel.GetReportDate();
		}

		/// <summary>
		/// Turns this engine into the engine of a part of its report, as a link of a rendered page
		/// asks (the link's query, decoded once): "subreport=N" (an on-demand subreport link,
		/// type=0) makes subreport N this engine's report, rendered on its own, and the link's
		/// other parameters (its prompt values) are applied to it; "instance" with "group" and
		/// "sf" (a group tree node, type=3) makes this a drill-down engine showing that group.
		/// </summary>
		internal virtual void LoadSubreport(string value)
		{
			EnsureLoaded();
			Properties p = new Properties();
			ReportRuntimeSupport.ParseParameters(value, p, false);
			string number = p.getProperty("subreport");
			if (number != null)
			{
				// The number is trimmed and parsed with Integer.parseInt, so text that is not a
				// number throws there.
				ReportRendererBase subreport = ReportModel.GetSubReport(Integer.parseInt(number.Trim()));
				subreport.setOnDemand(true);
				subreport.SetEngine(this);
				// From here on ReportModel is the subreport, so a drill-down requested in the same
				// query runs on the subreport.
				ReportModel = subreport;
				EventHub = subreport.GetRenderState();
				ReportRuntimeSupport.ApplyUserProperties(this, p);
			}
			if (p.getProperty("instance") != null)
			{
				IsLoadedAsSub = true;
				ReportModel.ExecuteDrillDown(p);
			}
		}

		/// <summary>
		/// Lets InitializeReferences run again after properties were applied to an engine whose
		/// references were already set up: the finished state (2) goes back to 0.
		/// </summary>
		internal virtual void ResetIfPending()
		{
			if (GetReferenceState() == 2)
			{
				SetCurrentIndex(0);
			}
		}

		public static int getMajorVersion()
		{
			return 19;
		}

		public virtual Engine getParent()
		{
			EnsureNotDisposed();
			// Null for a top-level report, which has no parent renderer.
			return (ReportModel.GetParentRenderer() != null) ? ReportModel.GetParentRenderer().getEngine() : null;
		}

		public virtual URL getReportFile()
		{
			EnsureNotDisposed();
			return ReportModel.GetReportUrl();
		}

		public virtual ReportProperties getReportProperties()
		{
			EnsureNotDisposed();
			return ReportModel.getReportProperties();
		}

		public virtual string getReportTitle()
		{
			EnsureLoaded();
			return ReportModel.getSummaryInfo().getReportTitle();
		}

		public virtual FormulaField getSFField()
		{
			EnsureLoaded();
			return ReportModel.GetPrimaryFormula();
		}

		public virtual Engine getSubReport(int idx)
		{
			EnsureLoaded();
			return ReportModel.GetSubReport(idx).getEngine();
		}

		public virtual int getSubReportCount()
		{
			EnsureLoaded();
			return ReportModel.getSubReportCount();
		}

		public virtual SummaryInfo getSummaryInfo()
		{
			EnsureLoaded();
			return ReportModel.getSummaryInfo();
		}

		public virtual Properties getUserProperties()
		{
			// Subreports hand the request up to their parent engine, and so on up to the main
			// report. The engine's own userProperties serves only the main report or a released
			// engine.
			if (ReportModel != null && ReportModel.subreportId != 0)
			{
				return ReportModel.GetParentRenderer().getEngine().getUserProperties();
			}
			return userProperties;
		}

		private void EnsureNotDisposed()
		{
			// A cleared ReportModel counts as disposed too, so every guarded method fails after
			// ReleaseRendering.
			if (ReportModel == null || IsDisposed)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.EngineDisposed, new object[0]);
			}
		}

		internal virtual void EnsureLoaded()
		{
			EnsureNotDisposed();
			// A stored load failure makes every EnsureLoaded call throw a fresh wrapper around it.
			if (LastException != null)
			{
				ReportException ex = ReportExceptionFactory.createReportExceptionWithCause(LastException);
				BaseUtils.printStackTrace(ex);
				throw ex;
			}
			if (ReportModel.reportUrl == null)
			{
				object[] args = new object[0];
				throw ReportExceptionFactory.createReportException(ReportErrorCode.NoReportLoaded, args);
			}
		}

		/// <summary>
		/// Reads the current stack trace as text. It is true when "cytanor.designer" appears once,
		/// after position 0, with "cytanor.viewer" somewhere after it. Otherwise it is true when a
		/// DatabaseReportData.get frame appears after position 0.
		/// </summary>
		private static bool IsCalledFromDesigner()
		{
			ByteArrayOutputStream byteArrayOutputStream = new ByteArrayOutputStream();
			PrintWriter s = new PrintWriter(byteArrayOutputStream);
			new Throwable().printStackTrace(s);
			s.flush();
			string trace = byteArrayOutputStream.toString();
			int num = trace.IndexOf("cytanor.designer", global::System.StringComparison.Ordinal);
			int num2 = trace.IndexOf("cytanor.viewer", global::System.Math.Max(num, 0), global::System.StringComparison.Ordinal);
			int num3 = trace.IndexOf("cytanor.designer", num + 1, global::System.StringComparison.Ordinal);
			if (0 < num && 0 < num2 && num3 < 0)
			{
				return true;
			}
			int num4 = trace.IndexOf(" cytanor.report.DatabaseReportData.get", global::System.StringComparison.Ordinal);
			return 0 < num4;
		}

		internal virtual void ReleaseRendering()
		{
			// A second call does nothing, because the first one already cleared ReportModel.
			if (ReportModel == null)
			{
				return;
			}
			// The total time is divided by 1,000,000 and logged as milliseconds, so 2,500,000,000
			// becomes 2500.
			long num = EventHub.getTotalSystemTime() / 1000000;
			URL url = ReportModel.reportUrl;
			if (url != null)
			{
				BaseUtils.status(new StringBuilder().append("Rendered report ").append(url.getFile()).append(" in ").append(num)
					.append("ms.")
					.toString());
			}
			ReportModel = null;
			IsDisposed = true;
			// Wakes every thread waiting on LockObject after the engine is marked disposed.
			lock (LockObject)
			{
				Object.instancehelper_notifyAll(LockObject);
			}
			FireEngineFinished(url, num);
			if (BaseUtils.isDebug())
			{
				BaseUtils.debug(EventHub);
			}
			instances.remove(this);
		}

		/// <summary>
		/// Fails with WaitNotAllowed when AllowWait is off. Otherwise it waits on this engine's
		/// monitor for at most the cache timeout, and the caller must hold that monitor, as Java's
		/// wait requires.
		/// </summary>
		private void WaitForCompletion()
		{
			if (!AllowWait)
			{
				throw ReportExceptionFactory.createReportException(ReportErrorCode.WaitNotAllowed, new object[0]);
			}
			try
			{
				Object.instancehelper_wait(this, cytanor.report.cache.store.ReportOutputCache.GetTimeoutMillis());
			}
			catch (InterruptedException throwable)
			{
				// An interrupted wait is rethrown as a ReportException with the interruption as
				// its cause.
				throw ReportExceptionFactory.createReportExceptionWithCause(throwable);
			}
		}
	}
}
