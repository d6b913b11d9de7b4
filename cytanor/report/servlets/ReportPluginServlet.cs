/*
 * Serves report requests under the "/report" path and forwards repository-style requests to
 * another plugin servlet, which it finds once and caches. service() sends OPTIONS, PROPFIND and
 * "/repository" URIs to that servlet, answers HEAD on "/reportserver" with 204, and otherwise
 * builds a Properties object from the request. That object is enriched, the client address is
 * checked against a limit, and the request is rendered either as an export (doExecRequest) or as
 * an HTML page (doWriteHtmlPage). The limit is held in static fields shared by every instance.
 * They are filled by a background thread that init() starts while no license config value is
 * registered; the thread's config value derives the allowed-address set and the maximum in
 * setValue. Until that happens, allowedAddresses is null and CheckClientAddress lets every client
 * through.
 */
namespace cytanor.report.servlets
{
	[global::IKVM.Attributes.SourceFile("SourceFile")]
	[global::IKVM.Attributes.Implements(new string[]
	{
		"cytanor.http.PluginServlet"
	})]
	[global::System.Serializable]
	public class ReportPluginServlet : global::javax.servlet.http.HttpServlet, global::cytanor.http.PluginServlet
	{
		// Addresses already admitted, or seeded from the local machine. Null means no client limit
		// applies. A copy-on-write set lets request threads test membership while other threads
		// add to it.
		[global::IKVM.Attributes.Signature("Ljava/util/concurrent/CopyOnWriteArraySet<Ljava/lang/String;>;")]
		private static global::java.util.concurrent.CopyOnWriteArraySet allowedAddresses;

		// Upper bound on the size of allowedAddresses; it is read only while that set is non-null.
		private static int maxClients;

		// Becomes non-null once ConfigLoadThread has registered its config value. init() checks it
		// so that a second load thread is not started.
		[global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
		private static global::cytanor.config.ConfigValue licenseKeyValue;

		// Servlet whose path spec is "/repository", set by InitRepository. It stays null if no
		// plugin matches.
		private global::cytanor.http.PluginServlet repositoryServlet;

		// Set to true on the first lookup attempt, even one that fails, so the plugin list is
		// searched at most once per instance.
		private bool repositoryInitialized;

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::System.Runtime.CompilerServices.SpecialName]
		public static void InitStatics()
		{
		}

		[global::IKVM.Attributes.LineNumberTable(123)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static global::cytanor.config.ConfigValue SetLicenseKeyValue(global::cytanor.config.ConfigValue cv)
		{
			// Returns the assigned value so the nested thread can store and use it in one
			// expression.
			return global::cytanor.report.servlets.ReportPluginServlet.licenseKeyValue = cv;
		}

		// Synchronized because service() reads repositoryInitialized without a lock, so several
		// request threads can arrive here together.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized | global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			86,
			130,
			105,
			130,
			168,
			113,
			124,
			115,
			104,
			130,
			99,
			109
		})]
		private void InitRepository()
		{
			// Re-checked inside the lock so that a thread that waited behind the first caller does
			// not search again.
			if (this.repositoryInitialized)
			{
				return;
			}
			// Set before searching, so a failed lookup is not retried; later OPTIONS, PROPFIND and
			// repository requests then fall through to report handling.
			this.repositoryInitialized = true;
			global::java.util.Iterator iterator = global::cytanor.plugin.ServerPluginManager.getInstance().get(global::ikvm.@internal.ClassLiteral<global::cytanor.http.PluginServlet>.Value).iterator();
			while (iterator.hasNext())
			{
				global::cytanor.http.PluginServlet plugin = (global::cytanor.http.PluginServlet)iterator.next();
				// The first registered plugin servlet whose path spec equals "/repository" wins;
				// any later matches are ignored.
				if (global::java.lang.String.instancehelper_equals(plugin.getPathSpec(), "/repository"))
				{
					this.repositoryServlet = plugin;
					return;
				}
			}
			// Only logged; repositoryServlet stays null and the caller goes on with normal report
			// processing.
			global::cytanor.report.BaseUtils.error("Repository can't init.");
		}

		// Empty extension point called by service() after the parameters are collected and before
		// the report name is resolved. Subclasses may change props here, and any Java exception
		// they throw is turned into an error page.
		[global::IKVM.Attributes.Throws(new string[]
		{
			"javax.servlet.ServletException",
			"java.io.IOException"
		})]
		[global::IKVM.Attributes.LineNumberTable(380)]
		public virtual void afterPropertiesStoredHook(global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res, global::java.util.Properties props)
		{
		}

		// Does nothing while allowedAddresses is null. Otherwise an address that is already known
		// passes at once. A new address is added first and then the size is tested; if the size
		// exceeds maxClients, the address is removed again and a MaxClients ReportException is
		// thrown. It carries the license text, the admitted set, the rejected address and the
		// default support address. Example: with maxClients 2 and set {a, b}, a new address c
		// makes the size 3 > 2, so c is removed and the exception is thrown. A new address d
		// arriving at {a} is kept.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Private | global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Final)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			56,
			162,
			107,
			108,
			137,
			145,
			109,
			114,
			109,
			108,
			123,
			223,
			17
		})]
		[global::IKVM.Attributes.Throws("cytanor.report.ReportException")]
		private static void CheckClientAddress(string str)
		{
			if (global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses != null)
			{
				// Character code 58 is ':'. Addresses containing it are treated as IPv6 and
				// normalized, so different spellings of one address map to a single set entry,
				// matching the normalized "::1" seeded in setValue.
				if (global::java.lang.String.instancehelper_indexOf(str, 58) >= 0)
				{
					str = global::cytanor.lib.util.IOFunctions.normalizeIPv6(str);
				}
				if (!global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses.contains(str))
				{
					global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses.add(str);
					if (global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses.size() > global::cytanor.report.servlets.ReportPluginServlet.maxClients)
					{
						global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses.remove(str);
						string text = global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses.toString();
						string text2 = ((global::cytanor.plugin.ApplicationDescription)global::cytanor.plugin.ServerPluginManager.getInstance().getSingleInstance(global::ikvm.@internal.ClassLiteral<global::cytanor.plugin.ApplicationDescription>.Value)).getDefaultSupportAddress();
						throw global::cytanor.report.ReportExceptionFactory.createReportException(global::cytanor.error.BaseErrorCode.MaxClients, new object[]
						{
							global::cytanor.report.config.LicenseKeyInfo.getCurrent().getLicenseText(),
							text,
							str,
							text2
						});
					}
				}
			}
		}

		// Export path, chosen when ResolveExportFormat returns true. It writes straight to the
		// response output stream and passes the current properties checker to the shared renderer.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			75,
			162,
			104,
			187
		})]
		[global::IKVM.Attributes.Throws("java.lang.Exception")]
		public virtual void doExecRequest(global::java.util.Properties props, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			global::javax.servlet.ServletOutputStream outputStream = res.getOutputStream();
			global::cytanor.report.util.WebUtils.a(req, res, outputStream, props, (global::cytanor.report.PropertiesChecker)global::cytanor.report.servlets.PropertiesCheckerConfig.checkerValue.get());
		}

		// HTML path. It sets the content type, stores a "report" URL in props, lets the configured
		// checker validate the properties, and then renders to the output stream.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			63,
			66,
			236,
			71,
			104,
			191,
			66,
			113,
			100,
			255,
			0,
			70,
			227,
			60,
			98,
			107,
			103,
			152,
			105,
			107
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"java.io.IOException",
			"cytanor.report.ReportException",
			"javax.servlet.ServletException"
		})]
		public virtual void doWriteHtmlPage(global::java.util.Properties props, global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			res.setContentType("text/html");
			string relevantParamsNoSort = global::cytanor.report.ReportKeyFactory.getRelevantParamsNoSort(props);
			// The URL is concatenated as http_server_port + application_context (default "") +
			// context (default "/") + "?" + the relevant parameters. Example: "X", "/app", no
			// context, "a=1" gives "X/app/?a=1". A missing http_server_port appends the text
			// "null". The property is put before the checker runs, so the checker sees it.
			props.put("report", new global::java.lang.StringBuilder().append(props.getProperty("http_server_port")).append(props.getProperty("application_context", "")).append(props.getProperty("context", "/")).append("?").append(relevantParamsNoSort).toString());
			try
			{
				global::cytanor.report.PropertiesChecker propertiesChecker = (global::cytanor.report.PropertiesChecker)global::cytanor.report.servlets.PropertiesCheckerConfig.checkerValue.get();
				// A null checker skips validation entirely.
				if (propertiesChecker != null)
				{
					propertiesChecker.checkHtmlPageProperties(props);
				}
			}
			catch (global::System.Exception ex)
			{
				// Converts the caught .NET exception to its Java form. A null result means it is
				// not a Java exception, and it is rethrown unchanged.
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Exception ex2 = exception;
				global::cytanor.report.BaseUtils.warning("Could not check HTML properties:");
				global::cytanor.report.BaseUtils.printStackTrace(ex2);
				// String.valueOf turns a missing message into "null". The failure is logged with
				// its stack trace and then rethrown as a ReportException with code 0, so service()
				// shows an error page and nothing is rendered.
				string message = global::java.lang.String.valueOf((object)global::java.lang.Throwable.instancehelper_getMessage(ex2));
				global::cytanor.report.ReportException ex3 = new global::cytanor.report.ReportException(message, 0);
				throw ex3;
			}
			global::javax.servlet.ServletOutputStream outputStream = res.getOutputStream();
			global::cytanor.report.util.WebUtils.a(req, res, outputStream, props);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			108,
			98,
			105
		})]
		public ReportPluginServlet()
		{
		}

		// Path under which the plugin manager registers this servlet; InitRepository looks up its
		// partner by the matching "/repository" value.
		[global::IKVM.Attributes.DynamicAnnotation(new object[]
		{
			(byte)64,
			"Ljavax/annotation/Nonnull;"
		})]
		[global::IKVM.Attributes.LineNumberTable(146)]
		public virtual string getPathSpec()
		{
			return "/report";
		}

		// Calls base.init first so the servlet config is stored before the shared servlet context
		// is recorded. The load thread runs asynchronously, so init can return, and
		// loadConfigurationFromWebXml can run, before the license value is registered.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			103,
			130,
			104,
			108,
			140,
			104,
			237,
			115,
			231,
			69,
			105
		})]
		[global::IKVM.Attributes.Throws("javax.servlet.ServletException")]
		public override void init(global::javax.servlet.ServletConfig config)
		{
			base.init(config);
			global::cytanor.shared.servlet.ServletUtils.setServletContext(config.getServletContext());
			global::cytanor.logging.LogManager.getLogger("Reporting");
			// A static check, so only the first instance initialized while no value is registered
			// starts the thread.
			if (global::cytanor.report.servlets.ReportPluginServlet.licenseKeyValue == null)
			{
				global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread configLoadThread = new global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread(this, "ReportPluginServlet.init");
				configLoadThread.start();
			}
			global::cytanor.report.util.ServletUtils.loadConfigurationFromWebXml(config);
		}

		// Shuts the report engine down before the base servlet is destroyed.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			80,
			66,
			107,
			134,
			105
		})]
		public override void destroy()
		{
			global::cytanor.report.BaseUtils.info("Servlet destroy called");
			global::cytanor.report.Engine.shutdown();
			base.destroy();
		}

		// Main request entry. Repository routing and the HEAD probe are handled before any
		// counting or parameter work; every other request is counted, turned into properties and
		// rendered.
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		[global::IKVM.Attributes.LineNumberTable(new byte[]
		{
			159,
			44,
			162,
			136,
			127,
			40,
			105,
			135,
			105,
			110,
			194,
			159,
			1,
			108,
			162,
			198,
			136,
			167,
			190,
			3,
			98,
			135,
			110,
			111,
			175,
			168,
			183,
			106,
			140,
			136,
			107,
			134,
			105,
			101,
			172,
			111,
			101,
			148,
			223,
			4,
			3,
			99,
			138
		})]
		[global::IKVM.Attributes.Throws(new string[]
		{
			"javax.servlet.ServletException",
			"java.io.IOException"
		})]
		public override void service(global::javax.servlet.http.HttpServletRequest req, global::javax.servlet.http.HttpServletResponse res)
		{
			string method = req.getMethod();
			// Matches by method or by a URI prefix of context path + "/repository". For example,
			// with context "/ctx", "/ctx/repository/x" is forwarded.
			if (global::java.lang.String.instancehelper_equals(method, "OPTIONS") || global::java.lang.String.instancehelper_equals(method, "PROPFIND") || global::java.lang.String.instancehelper_startsWith(req.getRequestURI(), new global::java.lang.StringBuilder().append(req.getContextPath()).append("/repository").toString()))
			{
				if (!this.repositoryInitialized)
				{
					this.InitRepository();
				}
				// If no repository servlet was found, these requests continue as ordinary report
				// requests.
				if (this.repositoryServlet != null)
				{
					this.repositoryServlet.service(req, res);
					return;
				}
			}
			// Answered with 204 No Content before the statistics counter is incremented or any
			// parameters are read.
			if (global::java.lang.String.instancehelper_equals(method, "HEAD") && global::java.lang.String.instancehelper_endsWith(req.getRequestURI(), "/reportserver"))
			{
				res.setStatus(204);
				return;
			}
			// Counted for every report-bound request, whereas incReportRequest further down counts
			// only those that pass the client check.
			global::cytanor.report.statistic.Accumulator.incTotalRequest();
			global::java.util.Properties allParameters = global::cytanor.shared.servlet.ServletUtils.getAllParameters(req);
			global::cytanor.report.util.g.o(allParameters);
			try
			{
				// Decoding failures of Java type are logged and swallowed; processing goes on with
				// the properties as they are.
				global::cytanor.report.ReportKeyFactory.decodeProps(allParameters);
			}
			catch (global::System.Exception ex)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Exception e = exception;
				global::cytanor.report.BaseUtils.printStackTrace(e);
			}
			string header = req.getHeader("Cookie");
			// The Cookie header is copied into the "cookie" property only when it is present and
			// non-empty.
			if (header != null && global::java.lang.String.instancehelper_length(header) > 0)
			{
				allParameters.put("cookie", header);
			}
			global::cytanor.report.util.ServletUtils.setContextProperties(req, allParameters);
			allParameters.put("locale", global::cytanor.http.servlet.ClientLocale.getThreadLocale().toString());
			// Any Java exception from the hook through rendering, including a MaxClients
			// rejection, becomes an error page via ServletErrorHandler; other exceptions
			// propagate.
			try
			{
				this.afterPropertiesStoredHook(req, res, allParameters);
				global::cytanor.report.servlets.ReportUrlResolver.LogProperties(allParameters, "after properties stored");
				global::cytanor.report.servlets.ReportUrlResolver.ResolveReportName(allParameters);
				// The client check runs after the report name is resolved and before the report
				// counter and rendering, so a rejected client renders nothing.
				global::cytanor.report.servlets.ReportPluginServlet.CheckClientAddress(global::cytanor.http.servlet.SessionStore.getRemoteAddr());
				global::cytanor.report.statistic.Accumulator.incReportRequest();
				bool flag = global::cytanor.report.ReportRuntimeSupport.ResolveExportFormat(allParameters);
				if (flag)
				{
					this.doExecRequest(allParameters, req, res);
				}
				else
				{
					// Only the HTML branch replaces a plain "password" value with its encrypted
					// form before rendering; the export branch receives it unchanged.
					string property = allParameters.getProperty("password", null);
					if (property != null)
					{
						allParameters.put("password", global::cytanor.report.RenderDataCache.encrypt(property));
					}
					this.doWriteHtmlPage(allParameters, req, res);
				}
			}
			catch (global::System.Exception ex2)
			{
				global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex2, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
				if (exception == null)
				{
					throw;
				}
				global::java.lang.Exception e2 = exception;
				global::cytanor.http.error.ServletErrorHandler.sendErrorPage(req, res, (global::System.Exception)e2);
				return;
			}
		}

		// Setters and getter used by the nested config classes to update the shared static limit
		// state.
		[global::IKVM.Attributes.LineNumberTable(123)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static global::java.util.concurrent.CopyOnWriteArraySet SetAllowedAddresses(global::java.util.concurrent.CopyOnWriteArraySet cowas)
		{
			return global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses = cowas;
		}

		[global::IKVM.Attributes.LineNumberTable(123)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static int SetMaxClients(int i)
		{
			return global::cytanor.report.servlets.ReportPluginServlet.maxClients = i;
		}

		[global::IKVM.Attributes.LineNumberTable(123)]
		[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Static | global::IKVM.Attributes.Modifiers.Synthetic)]
		internal static global::java.util.concurrent.CopyOnWriteArraySet GetAllowedAddresses()
		{
			return global::cytanor.report.servlets.ReportPluginServlet.allowedAddresses;
		}

		// Background thread started by init(); it keeps a reference to the servlet that created
		// it.
		[global::IKVM.Attributes.EnclosingMethod(null, "init", "(Ljavax.servlet.ServletConfig;)V")]
		[global::IKVM.Attributes.InnerClass(null, 0)]
		[global::System.Runtime.CompilerServices.SpecialName]
		internal class ConfigLoadThread : global::java.lang.Thread
		{
			[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
			internal global::cytanor.report.servlets.ReportPluginServlet owner;

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::System.Runtime.CompilerServices.SpecialName]
			public static void InitStatics()
			{
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(163)]
			internal ConfigLoadThread(global::cytanor.report.servlets.ReportPluginServlet rps, string str) : base(str)
			{
				this.owner = rps;
			}

			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			[global::IKVM.Attributes.LineNumberTable(new byte[]
			{
				159,
				101,
				98,
				102,
				247,
				110
			})]
			public override void run()
			{
				// StartupLocked is called before the config value is created. Storing the value in
				// licenseKeyValue stops later init() calls from starting another thread.
				global::cytanor.report.ReportRuntimeSupport.StartupLocked();
				global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread.LicenseConfigValue.InitStatics();
				global::cytanor.report.servlets.ReportPluginServlet.SetLicenseKeyValue(new global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread.LicenseConfigValue(this, global::cytanor.config.ConfigKey.LICENSEKEY));
			}

			/// <summary>
			/// Config value bound to the license key; every value assigned to it recomputes the
			/// shared client limit.
			/// </summary>
			[global::IKVM.Attributes.EnclosingMethod(null, "run", "()V")]
			[global::IKVM.Attributes.InnerClass(null, 0)]
			[global::IKVM.Attributes.Signature("Lcom/solrivik/config/ConfigValue<Ljava/lang/String;>;")]
			[global::System.Runtime.CompilerServices.SpecialName]
			internal class LicenseConfigValue : global::cytanor.config.ConfigValue
			{
				[global::IKVM.Attributes.Modifiers(global::IKVM.Attributes.Modifiers.Final | global::IKVM.Attributes.Modifiers.Synthetic)]
				internal global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread owner;

				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::System.Runtime.CompilerServices.SpecialName]
				public static void InitStatics()
				{
				}

				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(166)]
				internal LicenseConfigValue(global::cytanor.report.servlets.ReportPluginServlet.ConfigLoadThread rps, global::cytanor.config.ConfigKey ck) : base(ck)
				{
					this.owner = rps;
				}

				/// <summary>
				/// Validates value into license entries. Only the first valid entry is used, and if
				/// none is valid the static state is left as it was. A "clientcount" attribute
				/// gives an empty set with that maximum; Integer.parseInt throws
				/// NumberFormatException on non-numeric text. Otherwise, "standalone" set to true
				/// seeds the set with local addresses and sets the maximum to the set's size, so
				/// any further address makes the size exceed it. Anything else clears the set and
				/// the limit.
				/// </summary>
				[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
				[global::IKVM.Attributes.LineNumberTable(new byte[]
				{
					159,
					100,
					98,
					109,
					127,
					0,
					108,
					119,
					100,
					108,
					146,
					120,
					109,
					140,
					113,
					113,
					113,
					150,
					104,
					120,
					120,
					104,
					106,
					111,
					106,
					106,
					111,
					120,
					99,
					186,
					3,
					163,
					147,
					104,
					168,
					130,
					102
				})]
				[global::IKVM.Attributes.Throws("java.lang.IllegalArgumentException")]
				protected internal override void setValue([global::IKVM.Attributes.DynamicAnnotation(new object[]
				{
					(byte)64,
					"Ljavax/annotation/Nullable;"
				})] string value)
				{
					global::java.util.List validate = new global::cytanor.config.ConfigKeyParser().validate(value);
					global::java.util.Iterator iterator = validate.iterator();
					while (iterator.hasNext())
					{
						global::cytanor.config.LicenseInfo licenseInfo = (global::cytanor.config.LicenseInfo)iterator.next();
						if (licenseInfo.isValid())
						{
							string text = (string)licenseInfo.getAttributes().get("clientcount");
							if (text != null)
							{
								// A fresh set replaces the old one, so addresses admitted under a
								// previous value are forgotten.
								global::cytanor.report.servlets.ReportPluginServlet.SetAllowedAddresses(new global::java.util.concurrent.CopyOnWriteArraySet());
								global::cytanor.report.servlets.ReportPluginServlet.SetMaxClients(global::java.lang.Integer.parseInt(text));
							}
							else
							{
								string text2 = (string)licenseInfo.getAttributes().get("standalone");
								if (global::java.lang.Boolean.parseBoolean(text2))
								{
									// Example: if the seeds give 7 distinct entries, maxClients
									// becomes 7, and the first remote address makes the size 8 > 7
									// and is rejected. Duplicate seeds collapse in the set and do
									// not raise the limit.
									global::cytanor.report.servlets.ReportPluginServlet.SetAllowedAddresses(new global::java.util.concurrent.CopyOnWriteArraySet());
									try
									{
										// A failure here stops seeding, but entries already added
										// are kept.
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add("localhost");
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add("127.0.0.1");
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add("127.0.1.1");
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add(global::cytanor.lib.util.IOFunctions.normalizeIPv6("::1"));
										global::java.net.InetAddress localHost = global::java.net.InetAddress.getLocalHost();
										// Host names and addresses are lowercased before they are
										// stored.
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add(global::java.lang.String.instancehelper_toLowerCase(localHost.getHostName()));
										global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add(global::java.lang.String.instancehelper_toLowerCase(localHost.getHostAddress()));
										global::java.util.Enumeration networkInterfaces = global::java.net.NetworkInterface.getNetworkInterfaces();
										while (networkInterfaces.hasMoreElements())
										{
											global::java.net.NetworkInterface networkInterface = (global::java.net.NetworkInterface)networkInterfaces.nextElement();
											global::java.util.Enumeration solrivikAddresses = networkInterface.getInetAddresses();
											while (solrivikAddresses.hasMoreElements())
											{
												global::java.net.InetAddress solrivikAddress = (global::java.net.InetAddress)solrivikAddresses.nextElement();
												global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().add(global::java.lang.String.instancehelper_toLowerCase(solrivikAddress.getHostAddress()));
											}
										}
									}
									catch (global::System.Exception ex)
									{
										global::java.lang.Exception exception = global::IKVM.Runtime.ByteCodeHelper.MapException<global::java.lang.Exception>(ex, global::IKVM.Runtime.ByteCodeHelper.MapFlags.None);
										if (exception == null)
										{
											// Non-Java exceptions are rethrown; Java exceptions
											// from host or interface lookup are ignored, and
											// seeding ends with whatever was added.
											throw;
										}
									}
									// Computed from whatever was actually added, including a
									// partial set after a lookup failure.
									global::cytanor.report.servlets.ReportPluginServlet.SetMaxClients(global::cytanor.report.servlets.ReportPluginServlet.GetAllowedAddresses().size());
								}
								else
								{
									// A null set turns the client check off entirely in
									// CheckClientAddress.
									global::cytanor.report.servlets.ReportPluginServlet.SetAllowedAddresses((global::java.util.concurrent.CopyOnWriteArraySet)null);
									global::cytanor.report.servlets.ReportPluginServlet.SetMaxClients(0);
								}
							}
							return;
						}
					}
				}
			}
		}
	}
}
