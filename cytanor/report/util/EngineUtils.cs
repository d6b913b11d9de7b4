/*
 * Builds report engines or bundles of engines from a Properties set, and forwards a few engine
 * lookups and prompt checks to helper classes. createReportGenerator picks one engine, or one
 * engine per name in the "reports" list gathered into an EngineBundle. Every engine goes through
 * createEngine, which asks the EngineFactory for it, runs the optional PropertiesChecker, and
 * prepares the shared cache when the command is "rfsh". The class holds no state of its own.
 */
using cytanor.report.cache;
using cytanor.report.config;
using cytanor.report.prompt;
using ikvm.@internal;
using IKVM.Attributes;
using java.util;
using System.Runtime.CompilerServices;

namespace cytanor.report.util
{
	/// <summary>
	/// This class contains utils to create a {@link Engine} or {@link ReportGenerator}.
	/// </summary>
	[SourceFile("SourceFile")]
	public class EngineUtils : java.lang.Object
	{
		/// <summary>
		/// Returns the free edition label whenever the runtime name of LicenseKeyInfo differs from
		/// the literal. Otherwise it returns the plus or standard label, depending on
		/// license.isPlus().
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[] {159, 102, 98, 119, 103, 105, 135})]
		public static string getClearReportsName(LicenseKeyInfo license)
		{
			if (ClassLiteral<LicenseKeyInfo>.Value.getName() != "cytanor.report.config.LicenseKeyInfo")
			{
				return "solrivik Clear Reports Free Edition";
			}
			if (license.isPlus())
			{
				return "solrivik Clear Reports Plus";
			}
			return "solrivik Clear Reports";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(141)]
		public static bool isDesigner()
		{
			return cytanor.config.structure.provider.AbstractStructureProvider.isDesigner();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 122, 98, 109, 109, 103, 144, 119,
			99, 127, 7, 110, 112, 111, 108, 111,
			241, 58, 236, 73, 141
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public static ReportGenerator createReportGenerator(Properties props, PropertiesChecker checker, EngineFactory factory, object req)
		{
			string reportName = props.getProperty("report");
			string reportList = props.getProperty("reports");
			ReportGenerator generator;
			// A single "report" takes priority: when "report" is set, or "reports" is absent, one
			// engine is created even if a list is also present.
			if (reportName != null || reportList == null)
			{
				generator = EngineUtils.createEngine(props, checker, factory, req);
			}
			else
			{
				// Statics are reset before the bundle is constructed, so each bundle starts fresh.
				// The export format is fixed for the whole bundle.
				EngineBundle.ResetStatics();
				EngineBundle engineBundle = new EngineBundle(props.getProperty("export_fmt"));
				generator = engineBundle;
				// The split is on ";". "a;b" yields two engines, and an empty list yields one
				// element, the empty name.
				string[] reportNames = java.lang.String.instancehelper_split(reportList, ";");
				int count = reportNames.Length;
				int i = 0;
				while (i < count)
				{
					string name = reportNames[i];
					// Each report gets its own clone, so its "report" value and the bundle entry
					// don't leak into props or into the next iteration's copy.
					Properties properties = (Properties)props.clone();
					properties.put("report", name);
					properties.put(ClassLiteral<EngineBundle>.Value, engineBundle);
					EngineUtils.createEngine(properties, checker, factory, req);
					if (properties.contains(ClassLiteral<EngineBundle>.Value))
					{
						string message = "EngineFactory does not handle EngineBundle";
						throw new java.lang.IllegalStateException(message);
					}
					i++;
				}
				// User properties are applied once, from the original props, after every member
				// engine has been created.
				ReportRuntimeSupport.ApplyUserProperties(engineBundle, props);
			}
			return generator;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(131)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static Prompt[] createSerializablePrompts(ReportGenerator generator)
		{
			return ReportHelpers.createSerializablePrompts(generator);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 131, 66, 137, 135, 255, 9, 73,
			227, 56, 98, 103, 104, 99, 104, 139,
			200, 120, 177
		})]
		[Throws(new string[]
		{
			"cytanor.report.ReportException"
		})]
		public static Engine createEngine(Properties props, PropertiesChecker checker, EngineFactory factory, object req)
		{
			Engine engine = factory.createEngine(props);
			// Checking is optional. Any exception from the checker is logged, with a warning line
			// for non-ReportException failures when warnings are enabled, and is then rethrown
			// unchanged, so no engine is returned.
			if (checker != null)
			{
				try
				{
					checker.checkProperties(engine, props, req);
				}
				catch (ReportException ex)
				{
					BaseUtils.printStackTrace(ex);
					throw;
				}
				catch (global::System.Exception ex2)
				{
					if (BaseUtils.isWarning())
					{
						BaseUtils.warning("Could not check properties:");
					}
					BaseUtils.printStackTrace(ex2);
					throw;
				}
			}
			// C# string == compares values, so a "cmd" of "rfsh" initializes the data source's
			// shared cache before the engine is handed out.
			if ("rfsh" == props.getProperty("cmd"))
			{
				ReportRuntimeSupport.GetEngineHolder(engine).GetDataSource().InitializeSharedCache();
			}
			return engine;
		}

		[LineNumberTable(new byte[]
		{
			159, 112, 65, 67, 104, 112
		})]
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Throws(new string[]
		{
			"cytanor.report.ReportException",
			"cytanor.report.PromptRequestWarning"
		})]
		public static void checkPrompts(Engine engine, bool attachPrompts)
		{
			// The engine's user properties are validated as its prompt values. attachPrompts is
			// passed through unchanged.
			Properties userProperties = engine.getUserProperties();
			PromptRefresh.ValidatePromptValues(ReportRuntimeSupport.GetEngineHolder(engine), userProperties, attachPrompts);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(32)]
		public EngineUtils()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(109)]
		[DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})]
		public static Engine getEngine([DynamicAnnotation(new object[]
		{
			64,
			"Ljavax/annotation/Nonnull;"
		})] Datasource ds)
		{
			return ReportHelpers.getEngine(ds);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(150)]
		public static Engine getEngineForField(Field field)
		{
			return ReportRuntimeSupport.getEngineForField(field);
		}
	}
}
