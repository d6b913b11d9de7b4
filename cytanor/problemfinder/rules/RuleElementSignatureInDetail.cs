/*
 * Warns when a signature form element sits in a section of type 2. findErrors is overridden to
 * walk every section's elements directly. It stops at the first hit, so the returned list holds at
 * most one warning.
 */
using System;

namespace cytanor.problemfinder.rules
{
	public class RuleElementSignatureInDetail : AbstractRuleElement
	{
		
		protected internal override ProblemFinderWarning check(global::cytanor.report.Engine engine, global::cytanor.report.Element element)
		{
			if (element is global::cytanor.report.SignatureForm)
			{
				Object s = element.getParent();
				if (s is global::cytanor.report.Section)
				{
					global::cytanor.report.Section s2 = (global::cytanor.report.Section)s;
					if (s2.getType() == 2)
					{
						String c = global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.SignaturesInDetail.warn");
						// The same message serves as both text and detail, and no fix action is
						// offered.
						return new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, c, c, new javax.swing.AbstractAction[0]);
					}
				}
			}
			return null;
		}
		
		public RuleElementSignatureInDetail() : base()
		{
		}
		
		public override java.util.List findErrors(global::cytanor.report.Engine engine)
		{
			java.util.LinkedList a = new java.util.LinkedList();
			if (engine == null)
			{
				return a;
			}
			try
			{
				java.util.Iterator tules = engine.getSections().iterator();
				while (tules.hasNext())
				{
					foreach (global::cytanor.report.Element in2 in ((global::cytanor.report.Section)tules.next()).getElements())
					{
						ProblemFinderWarning c = check(engine, in2);
						if (c != null)
						{
							a.add(c);
							return a;
						}
						// An interrupted thread yields null rather than a partial list;
						// isInterrupted only reads the flag and leaves it set.
						if (java.lang.Thread.currentThread().isInterrupted())
						{
							return null;
						}
					}
				}
			}
			catch (global::cytanor.report.ReportException wsx)
			{
				// A ReportException ends the walk, and the list is returned as it stands, which
				// here is always empty because any hit returns at once.
				if (global::cytanor.report.BaseUtils.isDebug())
				{
					global::cytanor.report.BaseUtils.debug(wsx);
				}
			}
			return a;
		}
		
		public override String getRuleLabel()
		{
			return global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.SignaturesInDetail.label");
		}
	}
}
