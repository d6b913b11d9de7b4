/*
 * Base for rules that judge a report one section at a time. A subclass implements check for a
 * single section, and findErrors feeds it each section of the engine and gathers the non-null
 * results into one list.
 */
using cytanor.report;

namespace cytanor.problemfinder.rules
{
	public abstract class AbstractRuleSection : java.lang.Object, ProblemFinderRule
	{
		/// <summary>
		/// A null result means no finding for that section, and findErrors skips it.
		/// </summary>
		public abstract ProblemFinderWarning check(Engine e, Section s);

		public abstract string getRuleLabel();

		/// <summary>
		/// Runs check once per section in section order. Returns null on thread interrupt and the
		/// partial list on a report error.
		/// </summary>
		public virtual java.util.List findErrors(Engine engine)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			if (engine == null)
			{
				return linkedList;
			}
			try
			{
				java.util.Iterator iterator = engine.getSections().iterator();
				while (iterator.hasNext())
				{
					object obj = iterator.next();
					Section s = (Section)obj;
					ProblemFinderWarning problemFinderWarning = check(engine, s);
					if (problemFinderWarning != null)
					{
						((java.util.List)linkedList).add(problemFinderWarning);
					}
					// This test runs after the current section's warning is added, so an interrupt
					// discards every finding gathered so far, including that one.
					if (java.lang.Thread.currentThread().isInterrupted())
					{
						java.util.List result = null;
						return result;
					}
				}
			}
			catch (ReportException ex)
			{
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(ex);
				}
			}
			return linkedList;
		}

		public AbstractRuleSection()
		{
		}
	}
}
