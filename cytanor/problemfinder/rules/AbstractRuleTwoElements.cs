/*
 * Runs a pairwise check over the elements of every section an engine supplies, and gathers the
 * warnings a subclass reports for each pair. findErrors walks the sections in iterator order and
 * hands each unordered pair of elements to CheckElementPair, so a subclass implements only that
 * hook. The single-element check inherited from AbstractRuleElement is closed off.
 */
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;

namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public abstract class AbstractRuleTwoElements : AbstractRuleElement
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(20)]
		public AbstractRuleTwoElements()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 136, 162, 103, 100, 163, 127, 5, 104, 109,
			103, 109, 103, 110, 101, 138, 109, 230, 57, 9,
			236, 77, 102, 127, 1, 99, 104, 168
		})]
		public override java.util.List findErrors(Engine engine)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			// A null engine yields an empty list rather than null.
			if (engine == null)
			{
				return linkedList;
			}
			try
			{
				java.util.Iterator enumerator = engine.getSections().iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					Section section = (Section)enumerator.next();
					Element[] elements = section.getElements();
					for (int i = 0; i < elements.Length; i++)
					{
						Element element = elements[i];
						// Starting j at i + 1 visits each unordered pair once and never pairs an
						// element with itself, so four elements give six calls.
						for (int j = i + 1; j < elements.Length; j++)
						{
							Element element2 = elements[j];
							ProblemFinderWarning problemFinderWarning = CheckElementPair(engine, element, element2);
							if (problemFinderWarning != null)
							{
								linkedList.add(problemFinderWarning);
							}
							// Interruption is polled after every pair. When it is set, the method
							// returns null instead of the partial list, so callers must handle
							// null.
							if (java.lang.Thread.currentThread().isInterrupted())
							{
								return null;
							}
						}
					}
				}
				return linkedList;
			}
			catch (ReportException ex)
			{
				ReportException exception = ex;
				// A ReportException ends the scan but keeps the warnings found so far, and it is
				// logged only in debug mode.
				if (cytanor.report.BaseUtils.isDebug())
				{
					cytanor.report.BaseUtils.debug(exception);
				}
				return linkedList;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(73)]
		protected internal sealed override ProblemFinderWarning check(Engine engine, Element element)
		{
			// Sealed and throwing, so no subclass can supply a per-element check and all work goes
			// through CheckElementPair.
			throw new java.lang.UnsupportedOperationException();
		}

		protected internal abstract ProblemFinderWarning CheckElementPair(Engine e1, Element e2, Element e3);
	}
}
