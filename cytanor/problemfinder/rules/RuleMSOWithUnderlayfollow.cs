/*
 * Reports multi-section line elements whose start y exceeds their end y and whose start section
 * has underlay-follow set, either by flag or by formula. The warning offers
 * ClearUnderlayFollowAction, which turns off both the flag and its formula on the start section.
 * When the end section comes straight after the start section in the engine's section list, the
 * finding is raised to an error.
 */
using System;

namespace cytanor.problemfinder.rules
{
	public class RuleMSOWithUnderlayfollow : AbstractRuleElement
	{
		[Serializable]
		internal sealed class ClearUnderlayFollowAction : javax.swing.AbstractAction
		{
			internal global::cytanor.report.Section TargetSection;
			internal RuleMSOWithUnderlayfollow Rule;
			
			
			internal ClearUnderlayFollowAction(RuleMSOWithUnderlayfollow rmsowu, String str, global::cytanor.report.Section s) : base(str)
			{
				Rule = rmsowu;
				TargetSection = s;
			}
			public override void actionPerformed(java.awt.@event.ActionEvent e)
			{
				TargetSection.setUnderlayFollow(false);
				// The formula is cleared as well, because check fires when either the flag or the
				// formula is set.
				TargetSection.setUnderlayFollowFormula(null);
			}
		}
		
		public RuleMSOWithUnderlayfollow() : base()
		{
		}
		
		public override String getRuleLabel()
		{
			return global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.MSOWithUnderlayfollow.label");
		}
		
		protected internal override ProblemFinderWarning check(global::cytanor.report.Engine engine, global::cytanor.report.Element element)
		{
			if (element is global::cytanor.report.AbstractLineElement)
			{
				if (((global::cytanor.report.AbstractLineElement)element).isMultiSectionElement())
				{
					global::cytanor.report.AbstractLineElement a = (global::cytanor.report.AbstractLineElement)element;
					global::cytanor.report.Section s = (global::cytanor.report.Section)a.getParent();
					global::cytanor.report.Section s2 = a.getEndSection();
					if ((s.getUnderlayFollow() || s.getUnderlayFollowFormula() != null))
					{
						if (a.getY() > a.getY2())
						{
							ClearUnderlayFollowAction b = new RuleMSOWithUnderlayfollow.ClearUnderlayFollowAction(this, global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.MSOWithUnderlayfollow.AutofixDetail"), s);
							ProblemFinderWarning.Type c1 = ProblemFinderWarning.Type.WarningInstance;
							String fe = global::cytanor.problemfinder.i18n.Msg.getElementDisplayName(element);
							String c = global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.MSOWithUnderlayfollow.warn", fe);
							try
							{
								java.util.List c3 = engine.getSections();
								// Adjacent means consecutive positions: a start at index 3 and an
								// end at index 4 give an error, while an end at index 5 stays a
								// warning.
								if (c3.indexOf(s) + 1 == c3.indexOf(s2))
								{
									c1 = ProblemFinderWarning.Type.ErrorInstance;
									c = global::cytanor.problemfinder.i18n.Msg.getMsg("ProblemFinder.Rule.MSOWithUnderlayfollow.error", fe);
								}
							}
							catch (global::cytanor.report.ReportException wsx)
							{
								// If the section list cannot be read, the exception is logged and
								// the finding stays a warning.
								global::cytanor.report.BaseUtils.warning(wsx);
							}
							return new ProblemFinderWarningImpl(element, c1, this, c, fe, new javax.swing.AbstractAction[]{b});
						}
					}
				}
			}
			return null;
		}
	}
}
