/*
 * Runs several report files as one combined document, one Engine per file. The first added file
 * must yield a DocumentController; its document format and formula scopes are reused to build
 * every later engine. Prompts, properties, locale and stop requests fan out to all engines.
 * execute() validates prompts across all engines, then runs them in order, threading a single
 * DocumentOutput through them and shifting each engine's page offset by the pages already
 * produced. Page count, page data and statistics come from the first engine only.
 */
using java.util;
using cytanor.report.output;

namespace cytanor.report
{
	public class EngineBundle : java.lang.Object, ReportGenerator
	{
		private readonly ArrayList engines;
		private readonly string format;
		private cytanor.report.renderer.doc.controller.DocumentFormat documentFormat;
		private cytanor.report.formula.FormulaScopes formulaScopes;
		private DocumentOutput output;
		/// <summary>
		/// Whitelist of output formats. The constructor validates against it, and the first
		/// report's enabled formats are narrowed to it.
		/// </summary>
		private static string[] enabledFormats;

		/// <summary>
		/// A null format defaults to "java". A format outside enabledFormats throws at
		/// construction, before any engine exists.
		/// </summary>
		public EngineBundle(string format) : base()
		{
			engines = new ArrayList();
			if (format == null)
			{
				format = "java";
			}
			this.format = format;
			if (!Arrays.asList(enabledFormats).contains(format))
			{
				throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fec, new object[]
				{
					format
				});
			}
		}

		/// <summary>Class initialisation hook: callers run it before the first bundle is created.</summary>
		public static void ResetStatics()
		{
		}

		static EngineBundle()
		{
			enabledFormats = new string[] { "java", "htm", "html", "htm.zip", "pdf", "ps", "txt", "rtf", "jar", "png", "jpeg", "jpg", "gif", "bmp", "xlsx", "ods" };
		}

		/// <summary>
		/// Throws when no report file has been added yet.
		/// </summary>
		public virtual Engine getEngine0() 
		{
			if (engines.size() == 0)
			{
				throw ReportExceptionFactory.createReportException
				(cytanor.report.i18n.ReportErrorCode.fkg, new object[0]);
			}
			return (Engine)engines.@get(0);
		}

		/// <summary>
		/// The first call creates the engine from the format string and captures the controller's
		/// source and formula context. Later calls build engines from those shared objects, so the
		/// format check runs only once. Only the first engine's enabled formats are narrowed to the
		/// bundle's list. For example, a report enabling "pdf" and "docx" keeps only "pdf", and a
		/// null list becomes the full whitelist.
		/// </summary>
		public virtual Engine addReportFile(string reportUrl)
		{
			Engine engine;
			if (documentFormat == null)
			{
				Engine.GetCallerId();
				engine = new Engine(format);
				if (!(engine.ReportModel is cytanor.report.renderer.doc.controller.DocumentController))
				{
					throw ReportExceptionFactory.createReportException(cytanor.report.i18n.ReportErrorCode.fec, new object[]
					{
						format
					});
				}
				cytanor.report.renderer.doc.controller.DocumentController controller = (cytanor.report.renderer.doc.controller.DocumentController)engine.ReportModel;
				documentFormat = controller.GetSource();
				formulaScopes = controller.formulaContext;
			}
			else
			{
				Engine.GetCallerId();
				engine = new Engine(documentFormat, formulaScopes);
			}
			engine.setReportFile(reportUrl);
			if (engines.size() == 0)
			{
				ReportProperties reportProperties = engine.getReportProperties();
				string[] reportFormats = reportProperties.getEnabledFormats();
				if (reportFormats == null)
				{
					reportProperties.setEnabledFormats(enabledFormats);
				}
				else
				{
					ArrayList arrayList = new ArrayList();
					arrayList.addAll(Arrays.asList(reportFormats));
					arrayList.retainAll(Arrays.asList(enabledFormats));
					reportProperties.setEnabledFormats((string[])arrayList.toArray(new string[arrayList.size()]));
				}
			}
			engines.@add(engine);
			return engine;
		}

		/// <summary>
		/// Prompts are merged by name across engines. A later engine's prompt with the same name
		/// replaces the value but keeps the position of the first occurrence, because LinkedHashMap
		/// keeps the original insertion order.
		/// </summary>
		internal virtual cytanor.report.prompt.Prompt[] GetPrompts()
		{
			LinkedHashMap linkedHashMap = new LinkedHashMap();
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine engine = (Engine)iterator.next();
				cytanor.report.prompt.Prompt[] serializablePrompts = ReportHelpers.createSerializablePrompts(engine);
				cytanor.report.prompt.Prompt[] array = serializablePrompts;
				int num = array.Length;
				for (int i = 0; i < num; i++)
				{
					cytanor.report.prompt.Prompt prompt = array[i];
					linkedHashMap.put(prompt.getName(), prompt);
				}
			}
			return (cytanor.report.prompt.Prompt[])linkedHashMap.values().toArray(new cytanor.report.prompt.Prompt[linkedHashMap.size()]);
		}

		/// <summary>
		/// If any engine asks for prompts, the warning is replaced by one carrying the merged
		/// prompts of every engine, so the caller can answer them all at once.
		/// </summary>
		private void CheckPrompts()
		{
			try
			{
				Iterator iterator = engines.iterator();
				while (true)
				{
					if (!iterator.hasNext())
					{
						break;
					}
					Engine pCount = (Engine)iterator.next();
					cytanor.report.util.EngineUtils.checkPrompts(pCount, false);
				}
			}
			catch (PromptRequestWarning)
			{
				throw new PromptRequestWarning("NeedPrompts", -601, GetPrompts());
			}
		}

		/// <summary>
		/// With no engines yet, a new EngineTimer is returned instead of throwing.
		/// </summary>
		public virtual EngineStatistics getStatistics() 
		{
			if (engines.size() == 0)
			{
				return new cytanor.report.renderer.@base.EngineTimer();
			}
			return ((Engine)engines.@get(0)).getStatistics();
		}

		public virtual void setUserProperties(Properties props)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				pCount.setUserProperties(props);
			}
		}

		public virtual void setClientLocale(Locale locale)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				pCount.setClientLocale(locale);
			}
		}

		public virtual void stop(string message)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				pCount.stop(message);
			}
		}

		/// <summary>
		/// The index i counts prompt fields across all engines in order. For example, with engines
		/// holding 2 and 3 prompt fields, i = 3 skips the first (num becomes 2) and sets local
		/// index 1 on the second. An index past the total sets nothing.
		/// </summary>
		public virtual void setPrompt(string prompt, int i)
		{
			int num = 0;
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				Fields fields = pCount.getFields();
				int v = i - num;
				if (fields.getPromptFieldsCount() > v)
				{
					pCount.setPrompt(prompt, v);
					break;
				}
				num += fields.getPromptFieldsCount();
			}
		}

		public virtual PromptField getPromptField(string name)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				PromptField promptField = pCount.getPromptField(name);
				if (promptField != null)
				{
					return promptField;
				}
			}
			return null;
		}

		public virtual void stopAfterPage(int maxPageNo)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				pCount.stopAfterPage(maxPageNo);
			}
		}

		public virtual void setPrompt(string name, string prompt)
		{
			for (Iterator iterator = engines.iterator(); iterator.hasNext(); )
			{
				Engine pCount = (Engine)iterator.next();
				pCount.setPrompt(name, prompt);
			}
		}

		public virtual void setDocumentOutput(DocumentOutput documentOutput)
		{
			output = documentOutput;
		}

		/// <summary>
		/// CheckPrompts must run first so that no engine starts while another still lacks prompt
		/// values.
		/// </summary>
		public virtual void execute()
		{
			CheckPrompts();
			int num = 0;
			for (int i = 0; i < engines.size(); i++)
			{
				Engine e = (Engine)engines.@get(i);
				e.Output = output;
				cytanor.report.renderer.doc.controller.DocumentController controller = 
				(cytanor.report.renderer.doc.controller.DocumentController)e.ReportModel;
				// Passes whether this is the first and whether it is the last engine in the
				// bundle.
				controller.SetSuppression(i == 0, i == engines.size() - 1);
				// The negative offset equals the pages already produced. For example, if the first
				// engine produced 4 pages, the second gets printHeight -4.
				controller.printHeight = -num;
				e.execute();
				num += e.getDocumentPageCount();
				// The output left by this engine is handed to the next, so all reports write into
				// one document.
				output = e.Output;
			}
		}

		/// <summary>
		/// The returned list is read-only, so engines can only be added through addReportFile.
		/// </summary>
		public virtual List getEngines()
		{
			return Collections.unmodifiableList(engines);
		}

		public virtual int getPageCount() 
		{
			return getEngine0().getPageCount();
		}

		public virtual byte[] getPageData(int page)
		{
			return getEngine0().getPageData(page);
		}
	}
}
