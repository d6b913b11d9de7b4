/*
 * Walks every element of every section of an engine in order, asks the subclass's check for a
 * warning on each, and collects the non-null results in a list. Subclasses supply check and the
 * rule label, and findErrors drives them. On a ReportException the warnings gathered so far are
 * returned.
 */
using cytanor.report;

namespace cytanor.problemfinder.rules
{
	public abstract class AbstractRuleElement : java.lang.Object, ProblemFinderRule
	{
		protected internal abstract ProblemFinderWarning check(Engine engine, Element element);

		public abstract string getRuleLabel();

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
					Section section = (Section)iterator.next();
					Element[] elements = section.getElements();
					Element[] array = elements;
					// The counter runs down, but the index array.Length - num runs up, so elements
					// are visited first to last.
					for (int num = array.Length; num > 0; num--)
					{
						Element e = array[array.Length - num];
						ProblemFinderWarning problemFinderWarning = check(engine, e);
						if (problemFinderWarning != null)
						{
							((java.util.List)linkedList).add(problemFinderWarning);
						}
						// Interruption is polled after each element, and an interrupted walk
						// returns null, not a partial list.
						if (java.lang.Thread.currentThread().isInterrupted())
						{
							java.util.List result = null;
							return result;
						}
					}
				}
				return linkedList;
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

		public AbstractRuleElement()
		{
		}
	}
}
