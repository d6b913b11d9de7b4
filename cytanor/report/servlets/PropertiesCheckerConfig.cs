/*
 * Turns the text of a configuration setting into the PropertiesChecker to use. The static
 * constructor registers one PropertiesCheckerConfigValue under ConfigKey.PROPERTY_CHECKER, and its
 * convert delegates to CreateChecker. CreateChecker gives first place to a checker supplied by the
 * server plugin manager. Without one, it falls back to ReportRuntimeSupport.PropertiesValidator,
 * or to a new instance of the class named in the setting when that class loads. A load failure
 * only logs a warning and keeps the fallback.
 */
using System.Runtime.CompilerServices;
using cytanor.classloader;
using cytanor.config;
using cytanor.plugin;
using ikvm.@internal;
using IKVM.Runtime;

namespace cytanor.report.servlets
{
	public class PropertiesCheckerConfig : java.lang.Object
	{
		public static ConfigValue PropertiesCheckerValue
		{
			get
			{
				return checkerValue;
			}
		}

		internal static ConfigValue checkerValue;

		internal sealed class PropertiesCheckerConfigValue : ConfigValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			protected internal PropertiesChecker CreateChecker(string str)
			{
				// A plugin-provided checker wins outright, so the configured string is ignored
				// whenever one exists.
				PropertiesChecker propertiesChecker = (PropertiesChecker)ServerPluginManager.getInstance().getOptionalInstance(ClassLiteral<PropertiesChecker>.Value);
				if (propertiesChecker == null)
				{
					propertiesChecker = ReportRuntimeSupport.PropertiesValidator;
					string str2 = str.Trim();
					// A blank or whitespace-only setting keeps the default validator without
					// trying to load any class.
					if (str2.Length != 0)
					{
						try
						{
							propertiesChecker = (PropertiesChecker)LoaderUtils.classForName(str2, ClassLiteral<PropertiesChecker>.Value).newInstance(GetCallerId());
						}
						catch (System.Exception ex0)
						{
							// Any load or instantiation error lands here, leaving
							// propertiesChecker as the default validator.
							System.Exception ex2 = ByteCodeHelper.MapException<System.Exception>(ex0, ByteCodeHelper.MapFlags.None);
							if (BaseUtils.isWarning())
							{
								BaseUtils.warning("[PropertiesChecker] could not load class \"" + str2 + "\" reason:" + java.lang.Object.instancehelper_getClass(ex2).getName());
							}
						}
					}
				}
				if (propertiesChecker != null && BaseUtils.isDebug())
				{
					BaseUtils.debug("[PropertiesChecker] using class \"" + java.lang.Object.instancehelper_getClass(propertiesChecker).getName() + "\"");
				}
				return propertiesChecker;
			}

			protected internal override object convert(string str)
			{
				return CreateChecker(str);
			}

			private static CallerID callerId;

			/// <summary>
			/// Created on the first call and reused on every later call.
			/// </summary>
			internal static CallerID GetCallerId()
			{
				if (callerId == null)
					callerId = new PropertiesCheckerCallerId();
				return callerId;
			}

			internal sealed class PropertiesCheckerCallerId : CallerID
			{
				internal PropertiesCheckerCallerId()
				{
				}
			}

			internal PropertiesCheckerConfigValue(ConfigKey configKey) : base(configKey)
			{
			}
		}

		static PropertiesCheckerConfig()
		{
			PropertiesCheckerConfig.checkerValue = new PropertiesCheckerConfigValue(ConfigKey.PROPERTY_CHECKER);
		}
	}
}
