/*
 * Takes output, user properties, locale, prompts and a page limit, and runs the report through
 * execute. It also exposes the page count, per-page bytes, statistics and a stop call that takes a
 * reason.
 */
using cytanor.report.output;
using java.util;

namespace cytanor.report
{
	public interface ReportGenerator
	{
		void setDocumentOutput(DocumentOutput output);

		void setUserProperties(Properties properties);

		void setClientLocale(Locale locale);

		void stopAfterPage(int page);

		void setPrompt(string name, string value);

		PromptField getPromptField(string name);

		void setPrompt(string name, int value);

		void execute();

		int getPageCount();

		byte[] getPageData(int page);

		EngineStatistics getStatistics();

		void stop(string reason);
	}
}
