/*
 * Warns about a subreport that can grow when it sits in a section of type 1, and offers
 * DisableCanGrowAction to switch can-grow off. check passes over subreports that are on demand or
 * cannot grow, ones in other section types, and ones whose own engine has no available database
 * columns.
 */
using System;

namespace cytanor.problemfinder.rules
{
	public class RuleSubreportInPageHeader : AbstractRuleElement
	{
		[Serializable]
		internal sealed class DisableCanGrowAction : javax.swing.AbstractAction
		{
			internal global::cytanor.report.Element TargetElement;
			internal RuleSubreportInPageHeader Rule;
			
			
			internal DisableCanGrowAction(RuleSubreportInPageHeader rsiph, String str, global::cytanor.report.Element e) : base(str)
			{
				Rule = rsiph;
				TargetElement = e;
			}
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				TargetElement.setCanGrow(false);
			}
		}
		
		public RuleSubreportInPageHeader() : base()
		{
		}
		
		public override String getRuleLabel()
		{
			return global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.SubreportInPageHeader.label");
		}
		
		protected internal override ProblemFinderWarning check(global::cytanor.report.Engine engine, global::cytanor.report.Element element)
		{
			if (element is global::cytanor.report.Subreport)
			{
				try
				{
					global::cytanor.report.Subreport s = (global::cytanor.report.Subreport)element;
					if (s.isOnDemand())
					{
						return null;
					}
					else
					{
						if (!s.isCanGrow())
						{
							return null;
						}
						else
						{
							// The cast assumes the subreport's parent is a Section.
							if (((global::cytanor.report.Section)s.getParent()).getType() != 1)
							{
								return null;
							}
							else
							{
								// The column count comes from the subreport's own engine, not the
								// outer one passed in.
								if (s.getEngine().getDatabaseTables().getAllAvailableColumns().Length == 0)
								{
									return null;
								}
								else
								{
									DisableCanGrowAction a = new RuleSubreportInPageHeader.DisableCanGrowAction(this, global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.PageFooterCanGrow.AutofixDetail"), element);
									String title = s.getEngine().getReportTitle();
									// The message names the subreport's report title and its
									// section, and the title also serves as the detail text.
									return new ProblemFinderWarningImpl(element, ProblemFinderWarning.Type.WarningInstance, this, global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.SubreportInPageHeader.warn", title, global::cytanor.problemfinder.i18n.Msg.getSectionName((global::cytanor.report.Section)s.getParent())), title, new javax.swing.AbstractAction[]{a});
								}
							}
						}
					}
				}
				catch (global::cytanor.report.ReportException wsx)
				{
					// A ReportException during these checks means no warning is returned for this
					// element.
					if (global::cytanor.report.BaseUtils.isDebug())
					{
						global::cytanor.report.BaseUtils.debug(wsx);
					}
				}
			}
			return null;
		}
	}
}
