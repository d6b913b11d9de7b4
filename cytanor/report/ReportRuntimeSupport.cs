using System;

using java.util.concurrent.locks;

using cytanor.logging;
using cytanor.config;
using cytanor.plugin;
using cytanor.report.cache.store;
using cytanor.classloader;
using cytanor.report.i18n;
using cytanor.report.renderer.@base;

namespace cytanor.report
{
	[Serializable]
	public sealed class ReportRuntimeSupport : ReportKeyFactory
	{
		private static ReentrantLock startupLock = new ReentrantLock();

		private static ConfigValue reloadOnNewRequest;

		private static ConfigValue useNativeFonts;

		private static FontConfiguration fontConfiguration = null;

		internal static string[] SearchPaths = new string[0];

		public static string[] SearchPathList
		{
			get
			{
				return SearchPaths;
			}
		}

		private static ConfigValue useClientLocale;

		private static ConfigValue defaultRenderingFormat;

		private static java.util.Hashtable hostNameCache = new java.util.Hashtable();

		private static ConfigValue languageResource;

		public static PropertiesChecker PropertiesValidator;

		private static bool restartPending;

		private static int licenseLevel;

		static ReportRuntimeSupport()
		{
			reloadOnNewRequest = new VgenConfigValue(ConfigKey.RELOAD_ON_NEW_REQUEST);
			ConfigKey.FONT_PATH.setDefault(BaseLocator.getBaseDirectory().createChild("fonts").ToString());
			useNativeFonts = new ConfigValue(ConfigKey.USE_NATIVE_FONTS);
			useClientLocale = new ClientLocaleConfigValue(ConfigKey.USE_CLIENT_LOCALE);
			defaultRenderingFormat = new ConfigValue(ConfigKey.DEFAULT_RENDERING_FORMAT);
			languageResource = new LanguageResourceConfigValue(ConfigKey.LANGUAGE_RESOURCE);
			LogManager.addSourceFactory(new EngineSourceFactory());
			BaseUtils.SetErrorHandler(new EngineErrorSink());
			LogManager.setTraceCounter(new EngineTraceCounter());
			BaseUtils.setLogStream(LogManager.getLogStream());
			restartPending = true;
			licenseLevel = 3;
		}

		private ReportRuntimeSupport()
		{
		}

		public static java.util.ArrayList FindReferencedObjects(ReferenceHolder rh, java.lang.Class c, bool firstOnly)
		{
			java.util.ArrayList result = new java.util.ArrayList();
			if (rh != null)
			{
				CollectReferencedObjects(result, rh, c, firstOnly);
			}
			return result;
		}

		public static bool ContainsReferencedObject(ReferenceHolder rh, java.lang.Class c, bool firstOnly)
		{
			return FindReferencedObjects(rh, c, firstOnly).size() > 0;
		}

		public static java.util.ResourceBundle GetResourceBundle(ReportRendererBase renderer)
		{
			if (!renderer.IsMainReport())
			{
				renderer = renderer.GetParentRenderer();
			}
			return GetBundleForLocale(renderer, renderer.currentLocale);
		}

		public static string TryGetResourceString(java.util.ResourceBundle rb, string key)
		{
			try
			{
				if (key == null)
				{
					return null;
				}
				return rb.getString(key);
			}
			catch (java.util.MissingResourceException)
			{
				return key;
			}
		}

		public static void ParseParameters(string str, java.util.Properties p, bool warnDuplicates)
		{
			if ((str == null) || (java.lang.String.instancehelper_length(str) == 0))
			{
				return;
			}
			string query = java.lang.String.instancehelper_replace(str, '?', '&');
			int ampIndex = java.lang.String.instancehelper_indexOf(query, 38);
			string first;
			if (ampIndex == -1)
			{
				first = query;
			}
			else
			{
				first = java.lang.String.instancehelper_substring(query, 0, java.lang.String.instancehelper_indexOf(query, 38));
			}
			if (java.lang.String.instancehelper_indexOf(first, 61) != -1)
			{
				ParseParameterPairs(query, p, warnDuplicates);
			}
			else
			{
				p.put("report", first);
				ParseParameterPairs(java.lang.String.instancehelper_substring(query, java.lang.String.instancehelper_indexOf(query, 38) + 1), p, warnDuplicates);
			}
		}

		internal static void Shutdown()
		{
			cytanor.report.statistic.Accumulator.backup();
			cytanor.report.pool.PoolManager.getDefault().shutdown();
			ServerPluginManager.getInstance().reset();
			ReportRendererBase.shutdown();
			cytanor.report.reader.ReaderService reader = ReportSession.GetReport();
			if (reader != null)
			{
				reader.stop();
				ReportSession.SetReport(null);
			}
			cytanor.report.cache.Cache.shutdown();
			ConfigurationUtils.stop();
			restartPending = true;
		}

		public static void StartupLocked()
		{
			try
			{
				startupLock.lockInterruptibly();
			}
			catch (java.lang.InterruptedException ex)
			{
				throw new java.lang.RuntimeException(ex);
			}
			try
			{
				Startup();
			}
			finally
			{
				startupLock.unlock();
			}
		}

		public static int GetLicenseLevel()
		{
			return licenseLevel;
		}

		public static bool UseNativeFonts()
		{
			return ((java.lang.Boolean)useNativeFonts.@get()).booleanValue();
		}

		internal static string GetWhilePrintingError(FormulaField ff, string usage)
		{
			int evaluateTime = 2;
			try
			{
				evaluateTime = ff.getEvaluateTime();
			}
			catch (ReportException)
			{
			}
			if (evaluateTime == 2)
			{
				return "A 'while printing' formula '" + ff.getName() + "' can not be used in " + usage;
			}
			return null;
		}

		protected internal static bool IsCacheableFormat(int i)
		{

			switch (i)
			{
				case 6:
				case 7:
				case 8:
				case 9:
				case 10:
				case 11:
				case 14:
				case 15:
				{
					return true;
				}
			}
			return false;
		}

		public static void ParseParameterPairs(string str, java.util.Properties p, bool warnDuplicates)
		{
			int start = 0;
			int end;
			while ((end = java.lang.String.instancehelper_indexOf(str, 38, start)) != -1)
			{
				string pair = java.lang.String.instancehelper_substring(str, start, end);
				int equalsIndex = java.lang.String.instancehelper_indexOf(pair, 61);
				if (equalsIndex != -1)
				{
					string rawKey = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_substring(pair, 0, equalsIndex));
					string rawValue = java.lang.String.instancehelper_substring(pair, equalsIndex + 1);
					string key = cytanor.report.util.ServerUtils.decode(rawKey);
					string value = cytanor.report.util.ServerUtils.decode(rawValue);
					if ((p.getProperty(key) != null && warnDuplicates) && BaseUtils.isDebug())
					{
						BaseUtils.debug("Warning, the following property has been specified at least twice: " + key);
					}
					p.put(key, value);
				}
				start = end + 1;
			}
			string lastPair = java.lang.String.instancehelper_substring(str, start);
			int lastEquals = java.lang.String.instancehelper_indexOf(lastPair, 61);
			if (lastEquals != -1)
			{
				string rawKey = java.lang.String.instancehelper_toLowerCase(java.lang.String.instancehelper_substring(lastPair, 0, lastEquals));
				string rawValue = java.lang.String.instancehelper_substring(lastPair, lastEquals + 1);
				string key = cytanor.report.util.ServerUtils.decode(rawKey);
				string value = cytanor.report.util.ServerUtils.decode(rawValue);
				if ((p.getProperty(key) != null && warnDuplicates) && BaseUtils.isDebug())
				{
					BaseUtils.debug("Warning, the following property has been specified at least twice: " + key);
				}
				p.put(key, value);
			}
		}

		private static Datasource GetDatasourceByIndex(Engine e, int index)
		{
			DatabaseTables tables = e.ReportModel.GetDatabaseTables();
			if (index < tables.getDatasourceCount())
			{
				return tables.getDatasource(index);
			}
			int remaining = index - tables.getDatasourceCount();
			for (int i = 0; (e.ReportModel.subReports != null) && (i < e.ReportModel.subReports.size()); i++)
			{
				DatabaseTables subTables = ((ReportRendererBase)e.ReportModel.subReports.@get(i)).GetDatabaseTables();
				if (remaining < subTables.getDatasourceCount())
				{
					return subTables.getDatasource(remaining);
				}
				remaining -= subTables.getDatasourceCount();
			}
			return null;
		}

		private static int ApplyReorder(Engine e, string str, int pos)
		{
			string order = java.lang.String.instancehelper_toLowerCase(str);
			int groupCount = e.getGroupCount();
			for (int groupIndex = 1; (groupIndex <= groupCount) && (pos < java.lang.String.instancehelper_length(order)); groupIndex++, pos++)
			{
				char direction = java.lang.String.instancehelper_charAt(order, pos);
				int sort;
				if (direction == 'a')
				{
					sort = 0;
				}
				else if (direction == 'd')
				{
					sort = 1;
				}
				else
				{
					continue;
				}
				Group group = e.getGroup(groupIndex);
				group.setSort(sort);
				group.setGroupDirectionFormula(null);
			}
			Fields fields = e.getFields();
			int sortCount = fields.getSortFieldsCount();
			for (int sortIndex = 0; (sortIndex < sortCount) && (pos < java.lang.String.instancehelper_length(order)); sortIndex++, pos++)
			{
				int sort;
				switch (java.lang.String.instancehelper_charAt(order, pos))
				{
					case 'a':
					{
						sort = 0;
						break;
					}
					case 'b':
					{
						sort = 16;
						break;
					}
					case 'd':
					{
						sort = 1;
						break;
					}
					case 'e':
					{
						sort = 17;
						break;
					}
					default:
					{
						continue;
					}
				}
				SortField sortField = fields.getSortField(sortIndex);
				sortField.setSort(sort);
				sortField.setSortDirectionFormula(null);
			}
			int subReportCount = e.getSubReportCount();
			for (int i = 0; i < subReportCount; i++)
			{
				Engine subReport = e.getSubReport(i);
				pos = ApplyReorder(subReport, order, pos);
			}
			return pos;
		}

		public static void ApplyUserProperties(ReportGenerator rg, java.util.Properties p)
		{
			rg.setUserProperties(p);
			string locale = p.getProperty("locale");
			if (locale != null && ((java.lang.Boolean)useClientLocale.@get()).booleanValue() && java.lang.String.instancehelper_length(locale) >= 2)
			{
				rg.setClientLocale(cytanor.lib.util.LocaleUtils.valueOf(locale));
			}
			if (p.getProperty("stopafterpage") != null)
			{
				rg.stopAfterPage(java.lang.Integer.parseInt(p.getProperty("stopafterpage", "0")));
			}
			java.util.Enumeration names = p.propertyNames();
			while (names.hasMoreElements())
			{
				string name = (string)names.nextElement();
				string lowerName = java.lang.String.instancehelper_toLowerCase(name);
				int type = -1;
				int prefixLength = -1;
				foreach (cytanor.report.util.CCConstants.FunctionType functionType in cytanor.report.util.CCConstants.FunctionType.values())
				{
					if (java.lang.String.instancehelper_startsWith(lowerName, functionType.name()))
					{
						prefixLength = java.lang.String.instancehelper_length(functionType.name());
						type = functionType.GetCode();
					}
				}
				if (type == -1)
				{
					continue;
				}
				string value = p.getProperty(name);
				if (value == null)
				{
					continue;
				}
				string suffix = java.lang.String.instancehelper_substring(name, prefixLength);
				if (java.lang.String.instancehelper_isEmpty(suffix))
				{
					continue;
				}
				if (type == 6 && rg.getPromptField(suffix) != null)
				{
					if (!java.lang.String.instancehelper_equals(suffix, "onrefresh"))
					{
						rg.setPrompt(suffix, value);
					}
				}
				else
				{
					int index;
					try
					{
						index = java.lang.Integer.valueOf(suffix).intValue();
					}
					catch (Exception)
					{
						continue;
					}
					switch (type)
					{
						case 5:
						case 6:
						{
							rg.setPrompt(value, index);
							break;
						}
						case 8:
						{
							string password = cytanor.lib.util.Encryption.decrypt(value);
							Datasource datasource = GetDatasourceByIndex((Engine)rg, index);
							if (datasource != null)
							{
								datasource.setPassword(password);
							}
							break;
						}
						case 14:
						{
							Datasource datasource = GetDatasourceByIndex((Engine)rg, index);
							if (datasource != null)
							{
								datasource.setDataSourceConfigurationName(value);
							}
							break;
						}
					}
				}
			}
		}

		public static java.util.ResourceBundle GetBundleForLocale(ReportRendererBase renderer, java.util.Locale locale)
		{
			if (!renderer.IsMainReport())
			{
				renderer = renderer.GetParentRenderer();
			}
			if (locale == null)
			{
				locale = renderer.currentLocale;
			}
			cytanor.report.translation.Translations translations = renderer.getTranslations();
			return translations != null ? translations.getResourceBundle(locale) : LoadLanguageBundle(locale);
		}

		private static void CollectReferencedObjects(java.util.ArrayList al, ReferenceHolder rh, java.lang.Class c, bool firstOnly)
		{
			ReferencedObject[] referenced = rh.getReferencedObjects();
			foreach (ReferencedObject item in referenced)
			{
				if (java.lang.Object.instancehelper_getClass(item) == c)
				{
					al.@add(item);
					if (firstOnly)
					{
						return;
					}
				}
				if (item is ReferenceHolder)
				{
					CollectReferencedObjects(al, (ReferenceHolder)item, c, firstOnly);
				}
			}
		}

		private static string DescribeHostAddresses(string str)
		{
			java.lang.StringBuffer builder = new java.lang.StringBuffer();
			bool designer = cytanor.report.util.EngineUtils.isDesigner();
			if (designer && (java.lang.String.instancehelper_length(str) == 0))
			{
				return builder.toString();
			}
			builder.append("Host name/IP address:                ");
			try
			{
				var addresses = ConfigurationManager.getInstance().getAvailableIPAddresses();
				if (BaseUtils.canLog() && BaseUtils.isInfo())
				{
					for (int i = 0; i < addresses.Length; i++)
					{
						var address = addresses[i];
						if (i > 0)
						{
							builder.append("; ");
						}
						object shown = hostNameCache.@get(address);
						if (shown == null)
						{
							hostNameCache.put(address, address);
							address.getHostName();
							shown = address;
						}
						builder.append(shown.ToString());
					}
				}
			}
			catch (Exception ex)
			{
				BaseUtils.error(ex);
			}
			return builder.toString();
		}

		private static void CheckLicense(string key)
		{
			licenseLevel = 4096;
			if (new cytanor.report.config.LicenseKeyInfo(key).isValid())
			{
				licenseLevel++;
			}
			if (licenseLevel % 2 != 0)
			{
				Shutdown();
				BaseUtils.warning("Unexpected error 10013");
			}
		}

		private static void LogSafely(string str)
		{
			try
			{
				BaseUtils.info(str);
			}
			catch (Exception)
			{
			}
		}

		public static java.util.ResourceBundle LoadLanguageBundle(java.util.Locale locale)
		{
			string resource = (string)languageResource.@get();
			if (resource == null)
			{
				return null;
			}
			if (locale == null)
			{
				locale = java.util.Locale.getDefault();
			}
			try
			{
				return LoaderUtils.getBundle(resource, locale, ikvm.@internal.ClassLiteral<ReportRuntimeSupport>.Value);
			}
			catch (Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			return null;
		}

		private static string GetCacheTypeName(int i)
		{

			switch (i)
			{
				case 0:
				{
					return "Memory Cache";
				}
				case 1:
				{
					return "Database Cache";
				}
				case 2:
				{
					return "Harddisk Cache";
				}
				default:
				{
					return "Not a valid cache type id: " + i;
				}
			}
		}

		public static bool ResolveExportFormat(java.util.Properties p)
		{
			string init = java.lang.String.instancehelper_toLowerCase(p.getProperty("init", ""));
			if (java.lang.String.instancehelper_startsWith(init, "."))
			{
				init = java.lang.String.instancehelper_substring(init, 1);
				p.put("init", init);
			}
			string format = init;
			if (java.lang.String.instancehelper_length(init) > 0)
			{
				p.put("export_fmt", init);
				if (((java.lang.Boolean)reloadOnNewRequest.@get()).booleanValue())
				{
					p.put("cmd", "rfsh");
				}
				else
				{
					p.put("cmd", init);
				}
			}
			else
			{
				format = p.getProperty("export_fmt", "");
				if (java.lang.String.instancehelper_isEmpty(format) && ((java.lang.Boolean)reloadOnNewRequest.@get()).booleanValue() && !p.containsKey("cmd"))
				{
					p.put("cmd", "rfsh");
				}
			}
			string lowerFormat = java.lang.String.instancehelper_toLowerCase(format);
			if (java.lang.String.instancehelper_startsWith(lowerFormat, "ps"))
			{
				p.put("content", "application/ps");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "pdf"))
			{
				p.put("content", "application/pdf");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "rtf"))
			{
				p.put("content", "application/msword");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "xlsx"))
			{
				p.put("content", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "xls"))
			{
				p.put("content", "application/vnd.ms-excel");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "xml"))
			{
				p.put("content", "text/xml; charset=utf-8");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "txt"))
			{
				string encoding = p.getProperty("encoding", java.lang.System.getProperty("file.encoding"));
				p.put("content", "text/plain; charset=" + encoding);
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "csv") || java.lang.String.instancehelper_startsWith(lowerFormat, "data"))
			{
				string encoding = p.getProperty("encoding", java.lang.System.getProperty("file.encoding"));
				p.put("content", "text/x-comma-separated-values; charset=" + encoding);
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "svg"))
			{
				p.put("content", "image/svg+xml");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "jra"))
			{
				p.put("content", "application/jra");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "jar"))
			{
				p.put("content", "application/java-archive");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "png"))
			{
				p.put("content", "image/png");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "gif"))
			{
				p.put("content", "image/gif");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "jpg"))
			{
				p.put("content", "image/jpeg");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "jpeg"))
			{
				p.put("content", "image/jpeg");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "bmp"))
			{
				p.put("content", "image/bmp");
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "htm"))
			{
				string page = p.getProperty("page", "");
				if (java.lang.String.instancehelper_length(init) > 0 && java.lang.String.instancehelper_length(page) == 0)
				{
					p.put("cmd", init);
				}
				if (java.lang.String.instancehelper_endsWith(page, ".png"))
				{
					p.put("content", "image/png");
				}
				else if (java.lang.String.instancehelper_startsWith(lowerFormat, "htm.zip"))
				{
					p.put("content", "application/zip");
				}
				else
				{
					string pageName = p.getProperty("page");
					string contentType = "text/html; charset=utf-8";
					if (pageName != null && java.lang.String.instancehelper_endsWith(pageName, ".js"))
					{
						contentType = "application/javascript; charset=utf-8";
					}
					p.put("content", contentType);
				}
			}
			else if (java.lang.String.instancehelper_startsWith(lowerFormat, "ods"))
			{
				p.put("content", "application/vnd.oasis.opendocument.spreadsheet");
			}
			else
			{
				p.put("content", "application/crystalclear");
				string viewer = p.getProperty("viewer", "");
				if (java.lang.String.instancehelper_length(viewer) > 0)
				{
					if (java.lang.String.instancehelper_equals(viewer, "java2"))
					{
						if (java.lang.String.instancehelper_length(lowerFormat) == 0)
						{
							p.put("export_fmt", "java");
							return true;
						}
						if (java.lang.String.instancehelper_equals(lowerFormat, "font") || java.lang.String.instancehelper_equals(lowerFormat, "java"))
						{
							return true;
						}
						throw ReportExceptionFactory.createReportException(ReportErrorCode.fsg, new object[] { lowerFormat });
					}
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fsi, new object[] { viewer });
				}
				if (java.lang.String.instancehelper_equals(lowerFormat, "java"))
				{
					return false;
				}
				if (java.lang.String.instancehelper_length(lowerFormat) == 0)
				{
					p.put("export_fmt", defaultRenderingFormat.@get());
					return ResolveExportFormat(p);
				}
				throw ReportExceptionFactory.createReportException(ReportErrorCode.fsg, new object[] { lowerFormat });
			}
			return true;
		}

		private static java.util.ArrayList CollectDatasources(Engine e)
		{
			int tableSourceCount = e.getDatabaseTables().GetTableSourceCount();
			int subReportCount = (e.ReportModel.subReports != null) ? e.ReportModel.subReports.size() : 0;
			java.util.ArrayList datasources = new java.util.ArrayList(tableSourceCount + subReportCount);
			for (int i = 0; i < e.getDatabaseTables().getDatasourceCount(); i++)
			{
				datasources.@add(e.getDatabaseTables().getDatasource(i));
			}
			for (int i = 0; (e.ReportModel.subReports != null) && (i < e.ReportModel.subReports.size()); i++)
			{
				Engine subEngine = ((ReportRendererBase)e.ReportModel.subReports.@get(i)).getEngine();
				for (int j = 0; j < subEngine.getDatabaseTables().getDatasourceCount(); j++)
				{
					datasources.@add(subEngine.getDatabaseTables().getDatasource(j));
				}
			}
			return datasources;
		}

		public static bool IsTopLevelEngine(Engine e)
		{
			try
			{
				if (e.isSubEngine())
				{
					return IsTopLevelEngine(e.getParent());
				}
			}
			catch (ReportException)
			{
			}
			return e.GetReferenceState() == 0;
		}

		private static void Startup()
		{
			ServerPluginManager manager = ServerPluginManager.getInstance();
			if (manager.getState() == ServerPluginManager.ServerPluginManagerState.INIT && !restartPending)
			{
				return;
			}
			restartPending = false;
			try
			{
				ServerPluginManager.ServerPluginManagerState state = manager.getState();
				if (state == ServerPluginManager.ServerPluginManagerState.PRE_INIT || state == ServerPluginManager.ServerPluginManagerState.RESET)
				{
					ServerPluginDescription description = ServerPluginDescription.create(new cytanor.report.plugins.ReportingServerPlugin(), LoaderUtils.getUpdateableClassLoader());
					manager.init(description);
				}
				else
				{
					BaseUtils.info("ServerPluginManager state: " + manager.getState());
					BaseUtils.info("ServerPluginManager available plugins: " + java.util.Arrays.toString(manager.getAvailablePlugins()));
					BaseUtils.info("ServerPluginManager loaded plugins: " + java.util.Arrays.toString(manager.getLoadedPlugins()));
				}
			}
			catch (java.lang.Exception ex)
			{
				BaseUtils.printStackTrace(ex);
			}
			InstallFontLocator();
			CheckLicense("");
			if (BaseUtils.canLog())
			{
				cytanor.report.config.LicenseKeyInfo license = cytanor.report.config.LicenseKeyInfo.getCurrent();
				string productName = cytanor.report.util.EngineUtils.getClearReportsName(license);
				BaseUtils.info("\n" + productName + " version:         " + Engine.getVersion());
				string licenseKey = (string)ConfigKey.LICENSEKEY.getCurrent();
				string shortKey = licenseKey;
				if (java.lang.String.instancehelper_length(shortKey) > 23)
				{
					shortKey = java.lang.String.instancehelper_substring(shortKey, 0, 23) + "...";
				}
				BaseUtils.info("\n" + productName + " license:         " + (!license.isValid() ? license.getErrorMessage() : license.getLicenseText()) + " - " + shortKey + "\n");
				string licensee = license.getLicensee();
				if ((licensee != null) && (java.lang.String.instancehelper_length(licensee) > 0))
				{
					BaseUtils.info("Licensee:                            " + licensee + "\n");
				}
				if (!license.isValid() || license.hasExpiredDate())
				{
					LogSafely("License Key:                         " + shortKey + "\n");
				}
				LogSafely(DescribeHostAddresses(shortKey));
				LogSafely("Number of processors available:      " + java.lang.Runtime.getRuntime().availableProcessors());
				LogSafely("Cache type:                          " + GetCacheTypeName(ReportOutputCache.GetCachedType()) + "\n");
			}
			cytanor.report.statistic.Accumulator.print();
			BaseUtils.setLogStream(LogManager.getLogStream());
		}

		private static void InstallFontLocator()
		{
			lock (ikvm.@internal.ClassLiteral<cytanor.font.FontMapper.FontLocator>.Value)
			{
				if (fontConfiguration == null)
				{
					fontConfiguration = new FontConfiguration();
				}
				else if (cytanor.font.FontMapper.GetLocator() == fontConfiguration)
				{
					return;
				}
			}
			cytanor.font.FontMapper.SetLocator(fontConfiguration);
			fontConfiguration.Release(ConfigurationManager.getInstance());
		}

		public static ReportRendererBase GetEngineHolder(Engine e)
		{
			return e.ReportModel;
		}

		public static ReportRendererBase GetElementHolder(Element e)
		{
			return e.Renderer;
		}

		public static cytanor.report.formula.FormulaEngine2 GetFormulaContext(Engine e)
		{
			return e.ReportModel.GetFormulaContext();
		}

		public static Engine getEngineForField(Field @field)
		{
			return @field.Definition.getEngine();
		}

		public static Element GetOwnerElement(Element e)
		{
			return e.CloneElement();
		}

		public static int GetRowIndex(Element e)
		{
			return e.IndentWidth;
		}

		public static void SetRowIndex(Element e, int i)
		{
			e.IndentWidth = i;
		}

		public static Group GetOuterGroup(Group g)
		{
			return g.cloneGroup();
		}

		public static void RequirePromptValue(PromptField pf)
		{
			pf.resetPromptValue();
		}

		public static void ApplyReportProperties(object obj1, Engine e, java.util.Properties p, PropertiesChecker pc, object obj2, bool reportFileSet)
		{
			if (p.getProperty("report") == null && !reportFileSet)
			{
				if (e.getReportFile() == null)
				{
					throw ReportExceptionFactory.createReportException(ReportErrorCode.fkg, new object[0]);
				}
				BaseUtils.warning(Msg.getMsg("NoRptFile", new object[0]));
				return;
			}

			if (!reportFileSet)
			{
				e.setReportFile(p.getProperty("report"));
			}

			if (p.getProperty("sf") != null)
			{
				e.setSF(p.getProperty("sf"));
			}

			ApplyUserProperties(e, p);

			string password = p.getProperty("password");
			if (password != null)
			{
				try
				{
					password = cytanor.lib.util.Encryption.decrypt(password);
				}
				catch (Exception ex)
				{
					BaseUtils.printStackTrace(ex);
				}
			}
			string datasourceName = p.getProperty("datasource");
			if ((datasourceName != null) || (password != null))
			{
				java.util.ArrayList datasources = CollectDatasources(e);
				java.util.Iterator iterator = datasources.iterator();
				while (iterator.hasNext())
				{
					Datasource datasource = (Datasource)iterator.next();
					if (datasourceName != null)
					{
						datasource.setDataSourceConfigurationName(datasourceName);
					}
					if (password != null)
					{
						datasource.setPassword(password);
					}
				}
			}
			string subreportOnDemand = p.getProperty("subreport_ondemand");
			if (subreportOnDemand != null)
			{
				e.LoadSubreport(subreportOnDemand);
			}
			string subreport = p.getProperty("subreport");
			if (subreport != null)
			{
				e.LoadSubreport(subreport);
			}
			string groupFormula = p.getProperty("gf");
			if (groupFormula != null)
			{
				e.setGF(groupFormula);
			}
			string reorder = p.getProperty("reorder");
			if (reorder != null && !java.lang.String.instancehelper_isEmpty(reorder))
			{
				ApplyReorder(e, reorder, 0);
			}
			if (pc != null)
			{
				try
				{
					pc.checkProperties(e, p, obj2);
				}
				catch (ReportException)
				{
					throw;
				}
				catch (Exception ex)
				{
					BaseUtils.warning("Could not check properties:");
					BaseUtils.printStackTrace(ex);
				}
			}
			e.ResetIfPending();
			e.InitializeReferences();
		}

		internal static string GetRelevantParams(java.util.Properties p)
		{
			return ReportKeyFactory.getRelevantParamsNoSort(p);
		}

		internal static void UpdateSummaryCounters(ReportRendererBase renderer)
		{
			SummaryField[] summaryFields = renderer.summaryFields;
			for (int i = 0; i < summaryFields.Length; ++i)
			{
				SummaryField summary;
				if ((summary = summaryFields[i]) == null)
				{
					continue;
				}
				if (summary.NumericOption > 0)
				{
					for (int j = 0; j < renderer.GetGroups().Length; ++j)
					{
						Group group = renderer.GetGroups()[j];
						if (group.getField() != null)
						{
							if (--summary.NumericOption == 0)
							{
								summary.setGroup(group);
								break;
							}
						}
					}
				}
				if (summary.AuxiliaryIndex <= 0)
				{
					continue;
				}
				for (int k = 0; k < renderer.GetGroups().Length; ++k)
				{
					Group resetGroup = renderer.GetGroups()[k];
					if (resetGroup.getField() == null)
					{
						continue;
					}
					if (--summary.AuxiliaryIndex == 0)
					{
						summary.ResetGroup = resetGroup;
						break;
					}
				}
			}
		}

		internal static void SetDrillDownFormula(Region r, Engine e)
		{
			if (r.SuppressFormula == null)
			{
				return;
			}
			FormulaField formula = new FormulaField(e.ReportModel);
			formula.SetFormulaText(r.SuppressFormula.getFormula());
			formula.setSyntax(r.SuppressFormula.getSyntax());
			formula.name = "drilldown";
			formula.formulaType = 3;
			r.setSuppressOnDrillDownFormula(formula);
		}

		internal static java.util.Properties MergeProperties(java.util.Properties first, java.util.Properties second)
		{
			java.util.Properties merged = new java.util.Properties();
			java.util.Enumeration firstKeys = first.keys();
			while (firstKeys.hasMoreElements())
			{
				string key = (string)firstKeys.nextElement();
				merged.put(key, first.getProperty(key));
			}
			java.util.Enumeration secondKeys = second.keys();
			while (secondKeys.hasMoreElements())
			{
				string key = (string)secondKeys.nextElement();
				merged.put(key, second.getProperty(key));
			}
			return merged;
		}

		internal static Validity ValidateField(Field f)
		{
			if (f is Validatable)
			{
				Validity validity = ((Validatable)f).validate();
				Validity.States state = validity.getState();
				if (state == Validity.States.ErrorState)
				{
					return new Validity(Validity.States.DependingErrorState, validity.getErrorData());
				}
				if (state == Validity.States.DependingErrorState)
				{
					return validity;
				}
			}
			if (f.getType() == 13)
			{
				try
				{
					if (((FormulaField)f).getEvaluateTime() == 2)
					{
						return new Validity(Validity.States.WarningState, (object)Msg.getMsg(ReportErrorCode.fuc.name(), new object[] { f.getName() }));
					}
				}
				catch (ReportException ex)
				{
					return new Validity(Validity.States.ErrorState, (object)ex);
				}
			}
			return new Validity(Validity.States.ValidState, (object)null);
		}

		public static void RenderChart(Chart2 c, java.awt.Graphics2D gd)
		{
			c.RenderChart(gd);
		}

		internal sealed class EngineSourceFactory : SourceFactory
		{
			internal EngineSourceFactory()
			{
			}

			public override SourceDescription getSourceDescription()
			{
				if (RenderSession.exists())
				{
					Engine engine = RenderSession.getCurrent().getEngine();
					return new EngineSourceDescription(this, engine);
				}
				return base.getSourceDescription();
			}

			internal class EngineSourceDescription : SourceDescription
			{
				internal Engine engine;

				internal EngineSourceFactory sourceFactory;

				internal EngineSourceDescription(EngineSourceFactory factory, Engine e)
				{
					sourceFactory = factory;
					engine = e;
				}

				public virtual Engine GetRootEngine()
				{
					Engine root = engine;
					if (root != null)
					{
						try
						{
							Engine parent = root.getParent();
							if (parent != null)
							{
								root = parent;
							}
						}
						catch (ReportException ex)
						{
							if (ex.getErrorCode() != ReportErrorCode.flg.getErrorCodeNumber() && BaseUtils.isDebug())
							{
								BaseUtils.debug(ex);
							}
						}
					}
					return root;
				}

				public virtual java.util.Properties getProperties()
				{
					Engine root = GetRootEngine();
					java.util.Properties properties = null;
					if (root != null)
					{
						properties = root.getUserProperties();
					}
					javax.servlet.http.HttpServletRequest request = cytanor.http.servlet.SessionStore.getHttpServletRequest();
					if (properties == null && request != null)
					{
						properties = cytanor.shared.servlet.ServletUtils.getAllParameters(request);
					}
					if (properties == null && root != null)
					{
						properties = new java.util.Properties();
						try
						{
							properties.setProperty("report", java.lang.String.valueOf(root.getReportFile()));
						}
						catch (java.lang.Exception)
						{
						}
					}
					if (request != null)
					{
						if (properties == null)
						{
							properties = new java.util.Properties();
						}
						properties.setProperty("RequestURL", java.lang.String.valueOf(request.getRequestURL()));
					}
					return properties;
				}

				public virtual object getSource()
				{
					return GetRootEngine();
				}
			}
		}

		internal sealed class LanguageResourceConfigValue : ConfigValue
		{
			internal LanguageResourceConfigValue(ConfigKey key) : base(key)
			{
			}

			protected internal override void setValue(string strValue)
			{
				if (!cytanor.lib.util.StringFunctions.isEmpty(strValue))
				{
					try
					{
						LoaderUtils.getBundle(strValue, java.util.Locale.getDefault(), ikvm.@internal.ClassLiteral<ReportRuntimeSupport>.Value);
					}
					catch (Exception ex)
					{
						strValue = null;
						BaseUtils.printStackTrace(ex);
					}
				}
				else
				{
					strValue = null;
				}
				base.setValue(strValue);
			}
		}

		private sealed class FontConfiguration : cytanor.font.FontMapper.FontLocator
		{
			private ConfigValue nativeFonts;

			private ConfigValue fontPath;

			internal FontConfiguration()
			{
				nativeFonts = new NativeFontsConfigValue(this, ConfigKey.USE_NATIVE_FONTS);
				fontPath = new FontPathConfigValue(this, ConfigKey.FONT_PATH);
			}

			public override bool IsAvailable()
			{
				return ((java.lang.Boolean)nativeFonts.@get()).booleanValue();
			}

			public override string getFontPath()
			{
				return (string)fontPath.@get();
			}

			internal class FontPathConfigValue : ConfigValue
			{
				internal FontConfiguration owner;

				internal FontPathConfigValue(FontConfiguration configuration, ConfigKey key) : base(Outer(configuration, key))
				{
				}

				protected override void setOuter(object state)
				{
					owner = (FontConfiguration)state;
				}

				protected internal override void setValue(string strValue)
				{
					base.setValue(strValue);
					if (owner.fontPath != null)
					{
						owner.Release(ConfigurationManager.getInstance());
					}
				}
			}

			internal class NativeFontsConfigValue : ConfigValue
			{
				internal FontConfiguration owner;

				internal NativeFontsConfigValue(FontConfiguration configuration, ConfigKey key) : base(Outer(configuration, key))
				{
				}

				protected override void setOuter(object state)
				{
					owner = (FontConfiguration)state;
				}

				protected internal override void setValue(string strValue)
				{
					base.setValue(strValue);
					owner.Refresh(ConfigurationManager.getInstance());
				}
			}
		}

		internal sealed class ClientLocaleConfigValue : ConfigValue
		{
			internal ClientLocaleConfigValue(ConfigKey key) : base(key)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				cytanor.report.util.UrlParameters.SetParameterIncluded("locale", ((java.lang.Boolean)base.@get()).booleanValue());
			}
		}

		internal sealed class EngineTraceCounter : TraceCounter
		{
			internal EngineTraceCounter()
			{
			}

			public override bool traceLimitExceeded(LoggingEvent @event)
			{
				SourceDescription description = @event.getSourceDescription();
				if (description != null && description.getSource() is Engine)
				{
					Engine engine = (Engine)description.getSource();
					int count;
					if (@event.getLevel().getValue() > 1)
					{
						count = engine.PageHeight++;
					}
					else
					{
						count = engine.PageWidth++;
					}
					if (count > 10)
					{
						if (count == 11)
						{
							BaseUtils.info("stack trace disabled for further errors");
						}
						return true;
					}
				}
				return base.traceLimitExceeded(@event);
			}
		}

		internal sealed class EngineErrorSink : BaseUtils.IErrorHandler
		{
			internal EngineErrorSink()
			{
			}

			public void error(object msg)
			{
				if (msg is Exception && RenderSession.exists())
				{
					Exception exception = (Exception)msg;
					Engine engine = RenderSession.getCurrent().getEngine();
					ReportRendererBase renderer = engine.ReportModel;
					if (renderer != null)
					{
						try
						{
							int subreportId = renderer.subreportId;
							if (!renderer.IsMainReport())
							{
								engine = engine.getParent();
							}
							EngineStatus status = engine.getStatus();
							if (status.getErrorCount() < 10)
							{
								status.AddError(new EngineError(exception, subreportId, java.lang.Throwable.instancehelper_getMessage(exception)));
							}
						}
						catch (ReportException)
						{
						}
					}
				}
			}
		}

		internal sealed class VgenConfigValue : ConfigValue
		{
			internal VgenConfigValue(ConfigKey key) : base(key)
			{
			}

			protected internal override void setValue(string strValue)
			{
				base.setValue(strValue);
				cytanor.report.util.UrlParameters.SetParameterIncluded("vgen", ((java.lang.Boolean)base.@get()).booleanValue());
			}
		}
	}
}
