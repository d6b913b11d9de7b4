/*
 * Serves report prompt data (default value lists, validation messages and serializable prompt
 * descriptions) from report generators that are built once and cached per key. Each public method
 * turns the report property map into Properties, picks an engine factory and looks up or creates
 * the generator for the key built from these and the current request. Work that sets prompt values
 * runs inside a lock on that generator, because the same cached instance is shared between calls.
 * reset rebuilds the same key so the next call creates a fresh generator.
 */
using System;
using cytanor.config.structure.model;
using cytanor.http.servlet;
using cytanor.report;
using cytanor.report.cache;
using cytanor.report.i18n;
using cytanor.report.util;
using IKVM.Runtime;
using java.util;
using java.util.function;
using javax.servlet.http;

namespace cytanor.report.prompt
{
	public class PromptManager : java.lang.Object
	{
		/// <summary>
		/// Adapts CollectDefaultValue to the Function callback that a DynamicValueProvider calls
		/// once per DefaultValue.
		/// </summary>
		private sealed class DefaultValueCollector : Function
		{
			private readonly DefaultValueMatcher matcher;

			/// <summary>
			/// A one-element array, so every callback decrements the same counter of matches still
			/// to skip.
			/// </summary>
			private readonly int[] remaining;

			private readonly List result;

			private readonly int limit;

			internal DefaultValueCollector(DefaultValueMatcher matcher, int[] remaining, List result, int limit)
			{
				this.matcher = matcher;
				this.remaining = remaining;
				this.result = result;
				this.limit = limit;
			}

			public object apply(object value)
			{
				return PromptManager.CollectDefaultValue(this.matcher, this.remaining, this.result, this.limit, (DefaultValue)value);
			}

			public Function compose(Function before)
			{
				return Function.__n67dba47f1395bfb0dcac5b18(this, before);
			}

			public Function andThen(Function after)
			{
				return Function.__n371e0bbe69d3da72c8a9571a(this, after);
			}
		}

		private static PromptManager instance;

		private cytanor.cache.MemoryStoreMap generators;

		public PromptManager()
		{
			this.generators = new cytanor.cache.MemoryStoreMap();
			this.generators.setTimeout(60, true);
		}

		/// <summary>
		/// Skips matching values until remaining drops below zero, then adds them. With fromIndex 2
		/// and limit 3, the first two matches only decrement, and the third, fourth and fifth are
		/// added. After the fifth, size 3 is not below 3, so false is returned. Values that do not
		/// match never change the counter and return true.
		/// </summary>
		private static java.lang.Boolean CollectDefaultValue(DefaultValueMatcher matcher, int[] remaining, List result, int limit, DefaultValue defaultValue)
		{
			LocalizedKey localizedKey = matcher.MatchDefaultKey(defaultValue);
			if (localizedKey != null)
			{
				int before = remaining[0];
				remaining[0] = before - 1;
				if (before <= 0)
				{
					result.add(localizedKey);
					return java.lang.Boolean.valueOf(result.size() < limit);
				}
			}
			return java.lang.Boolean.valueOf(true);
		}

		/// <summary>
		/// A cache miss creates and stores the generator, so later calls with equal properties,
		/// factory and request share it.
		/// </summary>
		private ReportGenerator GetReportGenerator(Map m)
		{
			Properties properties = this.CreateProperties(m);
			EngineFactory engineFactory = this.GetEngineFactory(properties);
			HttpServletRequest httpServletRequest = SessionStore.getHttpServletRequest();
			PropertiesChecker propertiesChecker = Cache.getPropertiesChecker();
			ReportCacheKey key = Cache.getCache().createKey(properties, propertiesChecker, engineFactory, httpServletRequest);
			ReportGenerator reportGenerator = (ReportGenerator)this.generators.get(key);
			if (reportGenerator == null)
			{
				reportGenerator = EngineUtils.createReportGenerator(properties, propertiesChecker, engineFactory, httpServletRequest);
				this.generators.put(key, reportGenerator);
			}
			return reportGenerator;
		}

		private Properties CreateProperties(Map m)
		{
			Properties properties = new Properties();
			// Locale is put before the copy, so a "locale" entry in m replaces the thread locale.
			properties.put("locale", ClientLocale.getThreadLocale().toString());
			Iterator iterator = m.entrySet().iterator();
			while (iterator.hasNext())
			{
				Map.Entry entry = (Map.Entry)iterator.next();
				// Keys starting with "prompt" stay out of the cache key, so changing prompt values
				// reuses the same generator.
				if (!((string)entry.getKey()).StartsWith("prompt", StringComparison.Ordinal))
				{
					properties.setProperty((string)entry.getKey(), (string)entry.getValue());
				}
			}
			// Set last, so any export_fmt in m is always replaced with "htm".
			properties.put("export_fmt", "htm");
			return properties;
		}

		private EngineFactory GetEngineFactory(Properties p)
		{
			string s = p.getProperty("ajaxpeer");
			// Ad hoc peers use the factory stored in the HTTP session under the simple class name,
			// and fall back to the shared one when none is stored.
			if (s != null && s.StartsWith("adhoc", StringComparison.Ordinal))
			{
				EngineFactory engineFactory = (EngineFactory)SessionStore.getHttpSession().getAttribute(ikvm.@internal.ClassLiteral<EngineFactory>.Value.getSimpleName());
				if (engineFactory != null)
				{
					return engineFactory;
				}
			}
			return Cache.getEngineFactory();
		}

		public static PromptManager getInstance()
		{
			if (PromptManager.instance == null)
			{
				// The second null check inside the lock keeps two threads that both saw null from
				// creating two managers.
				lock (ikvm.@internal.ClassLiteral<PromptManager>.Value)
				{
					if (PromptManager.instance == null)
					{
						PromptManager.instance = new PromptManager();
					}
				}
			}
			return PromptManager.instance;
		}

		public virtual void reset(Map reportProps)
		{
			Properties properties = this.CreateProperties(reportProps);
			PropertiesChecker propertiesChecker = Cache.getPropertiesChecker();
			EngineFactory engineFactory = this.GetEngineFactory(properties);
			HttpServletRequest httpServletRequest = SessionStore.getHttpServletRequest();
			// Uses the same steps as GetReportGenerator, so it removes exactly the entry that
			// method would return.
			this.generators.remove(Cache.getCache().createKey(properties, propertiesChecker, engineFactory, httpServletRequest));
		}

		public virtual List getDefaultValues(DefaultValuesQuery query)
		{
			ReportGenerator reportGenerator = this.GetReportGenerator(query.reportProps);
			// A bundle exposes its engine through getEngine0. Any other generator is cast to
			// Engine directly.
			Engine engine = (!(reportGenerator is EngineBundle)) ? ((Engine)reportGenerator) : ((EngineBundle)reportGenerator).getEngine0();
			PromptField promptField = reportGenerator.getPromptField(query.promptName);
			List list = new ArrayList();
			DefaultValueMatcher matcher;
			lock (reportGenerator)
			{
				matcher = new DefaultValueMatcher(promptField, query.filter, engine);
				if (query.promptValues != null)
				{
					Iterator iterator = query.promptValues.entrySet().iterator();
					while (iterator.hasNext())
					{
						Map.Entry entry = (Map.Entry)iterator.next();
						try
						{
							reportGenerator.setPrompt((string)entry.getKey(), (string)entry.getValue());
						}
						catch (ReportException ex)
						{
							if (BaseUtils.isDebug())
							{
								BaseUtils.debug(ex);
							}
						}
					}
				}
				DynamicValueProvider defaultValueProvider = promptField.getDefaultValueProvider();
				if (defaultValueProvider != null)
				{
					// A provider streams values, so paging happens as they arrive. Static arrays
					// are filtered first and sliced after.
					int[] remaining = new int[]
					{
						query.fromIndex
					};
					int num = query.toIndex - query.fromIndex;
					ArrayList result = (ArrayList)list;
					defaultValueProvider.getDefaultValues(new PromptManager.DefaultValueCollector(matcher, remaining, result, num));
				}
				else
				{
					DefaultValue[] defaultValues = promptField.getDefaultValues();
					if (defaultValues != null)
					{
						foreach (DefaultValue dv in defaultValues)
						{
							LocalizedKey localizedKey = matcher.MatchDefaultKey(dv);
							if (localizedKey != null)
							{
								list.add(localizedKey);
							}
						}
						// Both bounds are clamped to the size. With 5 matches, fromIndex 1 and
						// toIndex 10, this gives subList(1, 5), and a fromIndex past the end gives
						// an empty list.
						list = list.subList(java.lang.Math.min(query.fromIndex, list.size()), java.lang.Math.min(query.toIndex, list.size()));
					}
				}
				// Runs for each supplied prompt after the listing, with failures only logged, so
				// the generator's prompts are rechecked against the values set above.
				if (query.promptValues != null)
				{
					Iterator iterator3 = query.promptValues.entrySet().iterator();
					while (iterator3.hasNext())
					{
						Map.Entry entry2 = (Map.Entry)iterator3.next();
						PromptField promptField2 = reportGenerator.getPromptField((string)entry2.getKey());
						if (promptField2 != null)
						{
							try
							{
								ReportRuntimeSupport.RequirePromptValue(promptField2);
							}
							catch (ReportException ex3)
							{
								if (BaseUtils.isDebug())
								{
									BaseUtils.debug(ex3);
								}
							}
						}
					}
				}
			}
			// Runs outside the lock and after paging, so the first page for this prompt can hold
			// up to two entries beyond toIndex - fromIndex.
			if (promptField.getPromptType() == 8 && promptField.isEditable() && query.fromIndex == 0)
			{
				string[] array2 = new string[]
				{
					"false",
					"true"
				};
				foreach (string key in array2)
				{
					bool found = false;
					Iterator iterator5 = list.iterator();
					while (iterator5.hasNext())
					{
						LocalizedKey localizedKey2 = (LocalizedKey)iterator5.next();
						if (Objects.equals(localizedKey2.getKey(), key))
						{
							found = true;
							break;
						}
					}
					if (!found)
					{
						list.add(new LocalizedKey(key, matcher.FormatValue(java.lang.Boolean.valueOf(key))));
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns prompt name mapped to an error message, and holds no entry for prompts that
		/// passed or that the generator does not know.
		/// </summary>
		public virtual Map validate(DefaultValuesQuery query)
		{
			Map h = new HashMap();
			ReportGenerator reportGenerator = this.GetReportGenerator(query.reportProps);
			lock (reportGenerator)
			{
				Iterator iterator = query.promptValues.entrySet().iterator();
				while (iterator.hasNext())
				{
					Map.Entry e = (Map.Entry)iterator.next();
					string text = (string)e.getKey();
					PromptField promptField = reportGenerator.getPromptField(text);
					if (promptField == null)
					{
						continue;
					}
					try
					{
						// A value the generator refuses to set becomes this prompt's map entry.
						reportGenerator.setPrompt(text, (string)e.getValue());
						object value = promptField.getValue();
						promptField.setPromptValue(value);
						int defaultValueCount = promptField.getDefaultValueCount();
						// A non-editable prompt whose value is null passes only if one of its
						// default values is also null. When the scan ends with i equal to the
						// count, none was, and the fle message is recorded.
						if (!promptField.isEditable() && value == null && defaultValueCount > 0)
						{
							int i = 0;
							while (i < defaultValueCount)
							{
								DefaultValue defaultValue = promptField.getDefaultValue(i);
								if (Objects.equals(value, defaultValue.getValue()))
								{
									break;
								}
								i++;
							}
							if (i == defaultValueCount)
							{
								h.put(text, ReportErrorCode.fle.getMsg(new object[]
								{
									text
								}));
							}
						}
					}
					catch (Exception ex)
					{
						// Only exceptions that map to a Java exception are reported in the map.
						// Anything else is rethrown.
						java.lang.Exception ex2 = ByteCodeHelper.MapException<java.lang.Exception>(ex, ByteCodeHelper.MapFlags.None);
						if (ex2 == null)
						{
							throw;
						}
						h.put(text, java.lang.Throwable.instancehelper_getMessage(ex2));
					}
					// Runs even after a failed set, with failures only logged.
					try
					{
						ReportRuntimeSupport.RequirePromptValue(promptField);
					}
					catch (ReportException ex3)
					{
						if (BaseUtils.isDebug())
						{
							BaseUtils.debug(ex3);
						}
					}
				}
			}
			return h;
		}

		public virtual Prompt[] createSerializablePrompts(Map reportProps)
		{
			ReportGenerator reportGenerator = this.GetReportGenerator(reportProps);
			// Unlike CreateProperties, this copies every entry including prompt keys, so user
			// prompt values reach ApplyUserProperties.
			Properties properties = new Properties();
			properties.putAll(reportProps);
			lock (reportGenerator)
			{
				ReportRuntimeSupport.ApplyUserProperties(reportGenerator, properties);
				return EngineUtils.createSerializablePrompts(reportGenerator);
			}
		}
	}
}
