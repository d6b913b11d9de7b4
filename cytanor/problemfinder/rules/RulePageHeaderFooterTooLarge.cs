/*
 * Reports an error when the combined height of the always-printed sections in areas 1 and 4
 * exceeds the printable page height. findErrors does all the work itself: it gathers the
 * qualifying sections from both areas, sums their heights and emits at most one error, attached to
 * area 1. The per-section check hook throws, and the label is empty.
 */
using System;
using System.Runtime.CompilerServices;
using cytanor.report;
using IKVM.Attributes;
using IKVM.Runtime;
using javax.swing;

namespace cytanor.problemfinder.rules
{
	[SourceFile("SourceFile")]
	public class RulePageHeaderFooterTooLarge : AbstractRuleSection
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(23)]
		public RulePageHeaderFooterTooLarge()
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(new byte[]
		{
			159, 135, 130, 103, 100, 195, 104, 118, 131, 104,
			104, 112, 112, 127, 5, 104, 114, 108, 159, 2,
			127, 2, 235, 59, 236, 75, 134, 127, 2, 107,
			99, 101, 255, 36, 70, 227, 60, 99, 104, 168
		})]
		public override java.util.List findErrors(Engine engine)
		{
			java.util.LinkedList linkedList = new java.util.LinkedList();
			// A null engine yields an empty list.
			if (engine == null)
			{
				return linkedList;
			}
			try
			{
				ReportProperties reportProperties = engine.getReportProperties();
				// Printable height is paper height less the top and bottom margins, for example
				// 1100 - 50 - 50 = 1000.
				int num = reportProperties.getPaperHeight() - reportProperties.getMarginBottom() - reportProperties.getMarginTop();
				int num2 = 0;
				java.util.ArrayList arrayList = new java.util.ArrayList();
				java.util.ArrayList arrayList2 = new java.util.ArrayList();
				arrayList2.add(engine.getArea(1));
				arrayList2.add(engine.getArea(4));
				java.util.Iterator enumerator = arrayList2.iterator();
				while (true)
				{
					if (!enumerator.hasNext())
					{
						break;
					}
					Area area = (Area)enumerator.next();
					// A missing area is skipped, so the other area is still checked.
					if (area == null)
					{
						continue;
					}
					for (int i = 0; i < area.getSectionCount(); i++)
					{
						Section section = area.getSection(i);
						// Only sections with no underlay flag or formula and no suppress flag or
						// formula count. A formula counts as absent when it is null or empty, so
						// underlaid or possibly suppressed sections stay out of the sum.
						if ((section.getUnderlayFollowFormula() == null || section.getUnderlayFollowFormula().isEmpty()) && !section.getUnderlayFollow() && (section.getSuppressFormula() == null || section.getSuppressFormula().isEmpty()) && !section.isSuppress())
						{
							arrayList.add(section);
						}
					}
				}
				java.util.Iterator enumerator2 = arrayList.iterator();
				while (true)
				{
					if (!enumerator2.hasNext())
					{
						break;
					}
					Section section2 = (Section)enumerator2.next();
					num2 += section2.getHeight();
				}
				// Example: sections of 600 and 450 total 1050, which is above 1000 and gives one
				// error. A total of exactly 1000 passes because the test is strictly greater.
				if (num2 > num)
				{
					linkedList.add(new ProblemFinderWarningImpl(engine.getArea(1), ProblemFinderWarning.Type.ErrorInstance, this, i18n.Msg.getMsg("ProblemFinder.Rule.PageHeaderFooterTooLarge.warn"), "", new AbstractAction[0]));
				}
			}
			catch (ReportException ex)
			{
				// A ReportException is logged only in debug mode, and the list is still returned.
				ReportException exception = ex;
				if (BaseUtils.isDebug())
				{
					BaseUtils.debug(exception);
				}
			}
			return linkedList;
		}

		[LineNumberTable(78)]
		public override string getRuleLabel()
		{
			return "";
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		[LineNumberTable(87)]
		public override ProblemFinderWarning check(Engine engine, Section section)
		{
			string text = "single section check not used here, as findEroors is overridden.";
			throw new java.lang.UnsupportedOperationException(text);
		}
	}
}
